using System;
using System.IO.Ports;

namespace Ups_Service
{
	// команда - передаётся в функцию процесса задачу
	class Cmd
	{
		/// <summary>
		/// The callback gets the answer together with the command that produced it, through ca.cmd.
		/// </summary>
		public delegate void dOnCmdResponse(CmdAnswer ca);
		
    public bool isDigit;
    public String sValue;
    public Byte[] bValue;
    public String outCmd;

    // событие вызывается при получении ответа после выполнения команды
    public dOnCmdResponse onResponce;        // событие вызывается при получении ответа 


    public bool logSend = false;		// включить отладочное окно (в котором выводится результат выполнения) на время выполнения команды (только для синхронного режима)

    /// <summary>
    /// Defaults: text mode (isDigit false), no payload, no outgoing command, no callback and no
    /// logging.
    /// </summary>
    public Cmd()
    {
      isDigit = false;
      sValue = null;
      bValue = null;
      outCmd = null;

      onResponce = null;

      logSend = false;

    }

	}

	// результат выполнения
	// после выполнения команды передаётся в событие onResponce или в функцию getCmdResult
	class CmdAnswer
	{
		// запускаемая команда
		public Cmd cmd;

        // результат: при isDigit==false  - возможно преобразовать в string если в запускаемой команде бы бит isDigit = false.
		public string sAnswer;

        // результат: при isDigit== true -  возможно преобразовать в Int64 если в запускаемой команде бы бит isDigit = true
        public Byte[] bAnswer;
  }


}
