/*
 * Talks to a device over a serial port and relays what it reports to ServiceAdapter. A polling
 * thread opens a port and probes it with the first command until a settings reply of at least 219
 * bytes marks the link as connected. It then alternates between commands queued by the application
 * and a fixed cycle of polling commands, waiting up to five seconds for each reply.
 * DataReceivedHandler builds replies from port data, as binary frames for digital commands or text
 * up to a carriage return otherwise, and queues them. The polling thread drains that queue and
 * runs each command's handler. A second thread turns application requests into queued commands.
 * _currentCommand links the two sides: it is set before a write and cleared once a full reply is
 * queued. Start relies on Init having registered the callback and built the command list.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Text;
using System.Threading;

using System.IO.Ports;


namespace Ups_Service
{
    static public class MainThread
    {
        /// <summary>
        /// Seconds the polling thread sleeps before touching the port again. It is checked only at
        /// the top of each polling cycle and counted down once per second.
        /// </summary>
        private static volatile int countDownBeforePause = 0;
        /// <summary>
        /// Time of the last onResume call that got past its debounce check. Both resume methods
        /// read it under _lastResumeLocker.
        /// </summary>
        public static DateTime _lastResume = DateTime.Now;
        public static object _lastResumeLocker = new object();
        private static Thread thread_req = null;
        private static Thread thread_command = null;
        /// <summary>
        /// Set by Start. Every SQLite event insert here is skipped while this is false, and the
        /// Init reply reports it as one of its flags.
        /// </summary>
        private static bool useDatabase = false;
        /// <summary>
        /// Read by the two thread loops only after an exception, because the polling body never
        /// returns while the command list is non-empty.
        /// </summary>
        private static volatile bool isRunning = true;
        /// <summary>
        /// Set true only by a settings reply of at least 219 bytes. A short reply, a reopened port
        /// or a failed command clears it, which makes the polling thread probe again.
        /// </summary>
        private static volatile bool _isConnected = false;

        /// <summary>
        /// Filled by DataReceivedHandler and emptied by parseMessages on the polling thread. Access
        /// is locked on the queue itself.
        /// </summary>
        private static Queue<CmdAnswer> qCmdAnswers = new Queue<CmdAnswer>();
        /// <summary>
        /// Filled by the application thread. The polling thread takes one entry per cycle, ahead of
        /// the fixed command cycle.
        /// </summary>
        private static Queue<Cmd> qCommands = new Queue<Cmd>();

        private static Cmd[] commands;
        /// <summary>
        /// Non-null while a reply is awaited. The callback clears it when the reply is complete,
        /// which ends the wait in do_command.
        /// </summary>
        private static volatile Cmd _currentCommand = null;

        /// <summary>
        /// Seconds. do_command checks every 100 ms, so 5 gives 50 checks.
        /// </summary>
        private static int cmdTimeout = 5;
        /// <summary>
        /// -1 means no flag seen yet, so the first Q1 reading is stored without posting a message.
        /// </summary>
        private static int beeperState = -1;


        /// <summary>
        /// Any exception is logged and not rethrown, so a failure in an early step leaves the later
        /// steps undone.
        /// </summary>
        public static void Init()
        {
            try
            {
                MyComPort.whenDataReceived += new  MyComPort.dDataReceived(DataReceivedHandler);
                Messages.Init();
                InitCommands();
                Parser.Init(true);
            }
            catch (Exception ex)
            {
                Log.logError(ex, "Init");
            }
        }

        public static void Start()
        {
            try
            {
                isRunning = true;
                useDatabase = true;
                SQLiteAdapter.initTable();

                ServiceAdapter.Init();

                // The old thread is aborted and given a second to end. If it still holds
                // _thread_request_locker, the new thread's TryEnter fails and the new thread exits
                // without polling.
                if (thread_req != null)
                {
                    try
                    {
                        thread_req.Abort();
                        Thread.Sleep(1000);
                    }
                    catch (Exception ex)
                    {
                        Log.logError(ex, "thread_req.Abort");
                    }
                }
                thread_req = new Thread(new ThreadStart(thread_request_start));
                // Foreground threads keep the process alive until they end.
                thread_req.IsBackground = false;
                thread_req.Start();

                if (thread_command != null)
                {
                    try
                    {
                        thread_command.Abort();
                        Thread.Sleep(1000);
                    }
                    catch (Exception ex)
                    {
                        Log.logError(ex, "thread_command.Abort");
                    }
                }
                thread_command = new Thread(new ThreadStart(ReadFromApplicationThread_start));
                thread_command.IsBackground = false;
                thread_command.Start();
            }
            catch (Exception ex)
            {
                Log.logError(ex, "Ошибка запуска");
            }
        }

        public static void Stop()
        {
            // Cleared first so a loop that catches an exception during the abort breaks out
            // instead of retrying.
            isRunning = false;

            // a start that failed early left no threads
            if (thread_req != null)
                thread_req.Abort();
            thread_req = null;

            if (thread_command != null)
                thread_command.Abort();
            thread_command = null;

            if (MyComPort.IsOpen())
            {
                MyComPort.ClosePortSync();
            }
            ServiceAdapter.Close();
        }

        /// <summary>
        /// 300 one-second steps hold the polling thread for about five minutes once it reaches the
        /// top of its next cycle, so it does not reopen the port closed below.
        /// </summary>
        public static void onPaused()
        {
            countDownBeforePause = 300;
            if (MyComPort.IsOpen())
            {
                MyComPort.ClosePortSync();
            }
        }
        /// <summary>
        /// Calls less than 2000 ms after the last accepted resume are ignored. Otherwise it holds
        /// polling with the countdown while it resets the parser, marks the link down and closes
        /// the port. It then zeroes the countdown, so the next cycle reopens the port and probes
        /// again. Because connectionState is cleared directly, the later onDisconnected call posts
        /// no ALARM, and onConnected posts the established message again.
        /// </summary>
        public static void onResume()
        {
            try
            {
                lock (_lastResumeLocker)
                {
                    if ((DateTime.Now - _lastResume).TotalMilliseconds < 2000)
                        return;
                    _lastResume = DateTime.Now;
                }
                countDownBeforePause = 300;
                Parser.onDisconnect();
                ServiceAdapter.connectionState = false;
                if (MyComPort.IsOpen())
                {
                    MyComPort.ClosePortSync();
                }
                countDownBeforePause = 0;
            }
            catch (Exception ex)
            {
                countDownBeforePause = 0;
                Log.logError(ex, "onResume");
            }
        }
        /// <summary>
        /// Goes on only if 10 s have passed since the last accepted resume. For example, with a
        /// resume at 0 s, a reserve call at 4 s is ignored and one at 12 s runs onResume, which
        /// then passes its own 2 s check.
        /// </summary>
        public static void onResumeReserve()
        {
            try
            {
                lock (_lastResumeLocker)
                {
                    if ((DateTime.Now - _lastResume).TotalMilliseconds < 10000)
                        return;
                }
                onResume();
            }
            catch (Exception ex)
            {
                countDownBeforePause = 0;
                Log.logError(ex, "onResumeReserve");
            }
        }
        /// <summary>
        /// Order matters: commands[0] is the probe used while not connected, and the polling thread
        /// also sends all five entries in order as its fixed cycle. The "F" entry has no handler,
        /// so parseMessages posts its reply as "F:" followed by the text.
        /// </summary>
        private static void InitCommands()
        {
            commands = new Cmd[]
            {
                
                new Cmd() { 
                       // The register count here matches the 219-byte minimum checked in
                       // onSettingReceive.
                       isDigit = true, 
                        bValue= DigitalProtocol.CmdGetRegister(Parser.SettingsStart, 219),
                        onResponce = new Cmd.dOnCmdResponse(onSettingReceive)
                } ,
                new Cmd() { 
                       isDigit = true, 
                        bValue= DigitalProtocol.CmdGetRegister(4198, Parser.StatusLength),
                        onResponce = new Cmd.dOnCmdResponse((ca) => {
                            // A status message is posted only when the parser returns non-null,
                            // but sendNewMode runs after every status reply.
                            string status = Parser.parseStatusRegister(ca.bAnswer);
                            if (status != null)
                            {
                                ServiceAdapter.addMessage("STATUS:" + status);
                            }
                            Parser.sendNewMode();
                        })
                
                } ,
                new Cmd() { isDigit = true, 
                        bValue= DigitalProtocol.CmdControl(4350, Encoding.ASCII.GetBytes("QECT")),
                        onResponce = new Cmd.dOnCmdResponse((ca) => {
                            Parser.parseJournal(ca);
                }) } ,
                new Cmd() { isDigit = false, sValue= "F", outCmd= "F" } ,
                new Cmd() { isDigit = false, sValue= "Q1", outCmd= "Q1", 
                    onResponce = new Cmd.dOnCmdResponse(onQ1Receive) }
            
            };


        }

        /// <summary>
        /// The only place that sets _isConnected. Each part of the settings is posted under its own
        /// prefix, and only when its parser returns non-null.
        /// </summary>
        private static void onSettingReceive(CmdAnswer ca)
        {
            if (ca.bAnswer.Length < 219)
            {
                _isConnected = false;
                return;
            }
            if (!_isConnected)
            {
                _isConnected = true;
            }
            string nominalVals = Parser.ParserNominalVals(ca.bAnswer);
            if (nominalVals != null)
            {
                ServiceAdapter.addMessage("SNOM:" + nominalVals);
            }

            string model = Parser.ParseModel(ca.bAnswer);
            if (model != null)
            {
                ServiceAdapter.addMessage("MODEL:" + model);
            }
            string time = Parser.formTime(ca.bAnswer);
            if (time != null)
            {
                ServiceAdapter.addMessage("TIME:" + time);
            }
            string rs = Parser.formRS485(ca.bAnswer);
            if (rs != null)
            {
                ServiceAdapter.addMessage("RS485:" + rs);
            }

        }
        /// <summary>
        /// The reply is split on single spaces. The eighth word holds the flags, and its eighth
        /// character '1' gives state 1, with any other character giving 0; for example, flags
        /// "00000001" give 1. Too few words or a short flag string leave the state unchanged. A
        /// change to 0 posts and stores the WARNING message, and a change to 1 the MSG message.
        /// </summary>
        private static void parseQ1Flags(string q1)
        {
            string[] words = q1.Split(' ');
            if (words.Length < 8)
            {
                return;
            }
            string flags = words[7];
            if (flags.Length < 8)
            {
                return;
            }
            int newState = flags[7] == '1' ? 1 : 0;
            if (beeperState != newState)
            {
                if (beeperState == -1)
                {
                    beeperState = newState;
                    return;
                }
                beeperState = newState;
                if (beeperState == 0)
                {
                    string msg = "WARNING:Звуковая сигнализация выключена";
                    ServiceAdapter.addMessage(msg);
                    if (useDatabase)
                    {
                        SQLiteAdapter.InsertEvent(msg);
                    }
                }
                else
                {
                    string msg = "MSG:Звуковая сигнализация включена";
                    ServiceAdapter.addMessage(msg);
                    if (useDatabase)
                    {
                        SQLiteAdapter.InsertEvent(msg);
                    }
                }
            }
        }
        private static void onQ1Receive(CmdAnswer ca)
        {
            ServiceAdapter.addMessage("Q1:" + ca.sAnswer);
            parseQ1Flags(ca.sAnswer);
        }

        /// <summary>
        /// Held by the running polling loop, so a second polling thread started while the first is
        /// inside exits at once.
        /// </summary>
        private static object _thread_request_locker = new object();
        private static void thread_request_start()
        {
            if (Monitor.TryEnter(_thread_request_locker))
            {
                try
                {
                    thread_request();
                }
                finally
                {
                    Monitor.Exit(_thread_request_locker);
                }
            }
        }
        /// <summary>
        /// The body returns only when the command list is empty or an exception escapes. Other
        /// exceptions are logged and the loop restarts after 100 ms unless isRunning is false,
        /// while an abort ends it.
        /// </summary>
        private static void thread_request()
        {
            while (isRunning)
            {
                try
                {
                    thread_request_body();
                }
                catch (ThreadAbortException ex)
                {
                    break;
                }
                catch (Exception ex)
                {
                    Log.logError("Ошибка в основном потоке" + ex.ToString());
                    if (!isRunning)
                        break;
                    Thread.Sleep(100);
                }
            }
        }
        /// <summary>
        /// Set by the callback whenever data arrives with no command pending. After opening a port,
        /// the polling thread waits for the line to go quiet while this keeps being set.
        /// </summary>
        private static volatile bool _portHasTrash = false;


        /// <summary>
        /// Sends the command, then waits in 100 ms steps for the callback to clear _currentCommand.
        /// It returns false if the port closes or the time runs out. The result of send_command_com
        /// is ignored, so a failed write shows up as a timeout. On success every queued answer is
        /// handled here on the polling thread.
        /// </summary>
        private static bool do_command(Cmd cmd)
        {

            if (cmd == null)
            {
                return false;
            }

            send_command_com(cmd);
            int t = cmdTimeout * 10;
            while (t-- > 0 && _currentCommand != null)
            {
                Thread.Sleep(100);
                if (!MyComPort.IsOpen())
                {
                    return false;
                }
            }
            if (_currentCommand != null)
            {
                return false;
            }

            parseMessages();
            return true;
        }

        /// <summary>
        /// Posts and stores the message only on a change from not connected to connected.
        /// </summary>
        private static void onConnected()
        {
            if (!ServiceAdapter.connectionState)
            {
                ServiceAdapter.addMessage("MSG:Соединение установлено");
                if (useDatabase)
                {
                    SQLiteAdapter.InsertEvent("MSG:Соединение установлено");
                }
                ServiceAdapter.connectionState = true;
            }
        }

        /// <summary>
        /// The ALARM is posted only on a change from connected, but the parser is reset on every
        /// call.
        /// </summary>
        private static void onDisconnected()
        {
            if (ServiceAdapter.connectionState)
            {
                ServiceAdapter.addMessage("ALARM:Соединение прервано");
                if (useDatabase)
                {
                    SQLiteAdapter.InsertEvent("ALARM:Соединение прервано");
                }

                ServiceAdapter.connectionState = false;
            }
            Parser.onDisconnect();
        }


        /// <summary>
        /// Each outer pass honours any pause, ensures an open, probed port, then sends one command.
        /// </summary>
        private static void thread_request_body()
        {
            if (commands.Length == 0)
            {
                Log.logError("Список команд пуст!");
                return;
            }
            int coutCommand = 0;
            while (true)
            {
                while (countDownBeforePause > 0)
                {
                    Thread.Sleep(1000);
                    countDownBeforePause--;
                }

                while (true)
                {

                    // If the first open fails, the disconnect is reported once and opening is
                    // retried every 500 ms with no limit. After a successful open it waits at
                    // least one 500 ms step, and up to 20 steps (about 10 s) while unsolicited
                    // data keeps arriving.
                    if (!MyComPort.IsOpen())
                    {
                        _isConnected = false;
                        _currentCommand = null;
                        if (!MyComPort.OpenPort())
                        {
                            onDisconnected();
                            while (!MyComPort.OpenPort())
                            {
                                Thread.Sleep(500);
                            }
                        }
                        int k = 20;
                        do
                        {
                            _portHasTrash = false;
                            Thread.Sleep(500);
                            k--;
                        }
                        while (_portHasTrash && k > 0);
                    }

                    if (_isConnected)
                        break;

                    // A probe that gets no valid settings reply leads to closing this port and
                    // trying the next one.
                    do_command(commands[0]);
                    if (_isConnected)
                        break;
                    onDisconnected();
                    MyComPort.ClosePortSync();
                    MyComPort.NextPort();
                    Log.logError("Пробуем другой порт");
                    Thread.Sleep(500);
                }

                if (!ServiceAdapter.connectionState)
                {
                    onConnected();
                }

                Cmd currCommand = null;

                // Application commands go first. Only when none is queued is the next fixed
                // command used, with the index wrapping: with five commands it runs 0 to 4, then 0
                // again.
                lock (qCommands)
                {
                    if (qCommands.Count > 0)
                    {
                        currCommand = qCommands.Dequeue();
                    }
                }

                if (currCommand == null)
                {

                    if (coutCommand >= commands.Length)
                    {
                        coutCommand = 0;
                    }
                    currCommand = commands[coutCommand++];
                }

                // A failed command clears _isConnected, so the next pass probes the same port
                // again and moves on only if that probe also fails.
                if (!do_command(currCommand))
                {
                    _isConnected = false;
                }


            }
        }

        /// <summary>
        /// _currentCommand is set before writing so that a fast reply already finds the command it
        /// answers. Binary commands are written raw, while text commands go through WriteLine,
        /// which adds the port's line ending. A write exception returns false and leaves
        /// _currentCommand set.
        /// </summary>
        static private bool send_command_com(Cmd command)
        {
            // what a reply that timed out or was cut off by a closed port left buffered is dropped
            serialOffset = 0;
            serialBufferStr = "";
            _currentCommand = command;
            try
            {
                if (_currentCommand.isDigit)
                {
                    if (command.logSend)
                    {
                        Log.logError(Parser.HexToString(_currentCommand.bValue));
                    }
                    MyComPort.Port.Write(_currentCommand.bValue, 0, _currentCommand.bValue.Length);
                }
                else
                {
                    MyComPort.Port.WriteLine(_currentCommand.sValue);
                }
            }
            catch (Exception ex)
            {
                Log.logError(ex, "send_command_com");
                return false;
            }
            return true;
        }


        /// <summary>
        /// Holds one binary frame being built across callbacks. serialOffset counts the valid bytes
        /// in it, and serialBufferStr builds up a text reply.
        /// </summary>
        static byte[] serialBuffer = new byte[1024];
        static int serialOffset = 0;
        static string serialBufferStr = "";
        /// <summary>
        /// Frame layout: byte 0 is the start byte and byte 1 the function code. A read reply has a
        /// big-endian data length in bytes 2-3 and its data from byte 4, with a total of length+6.
        /// Control and write replies have the length in bytes 4-5 and data from byte 6, with a
        /// total of length+8. The two trailing bytes are counted but not copied or checked here.
        /// For example, a read reply with length bytes 0x00 0xDB (219) is decoded only after 225
        /// bytes have arrived.
        /// </summary>
        static private void parseBinaryData(SerialPort sp)
        {
            if (sp.BytesToRead == 0)
                return;
            int bytesRead = sp.Read(serialBuffer, serialOffset, serialBuffer.Length - serialOffset);
            // A single stray byte arriving into an empty buffer is dropped instead of being
            // stored.
            if (serialOffset == 0 && bytesRead == 1 && serialBuffer[0] != DigitalProtocol.StartByte)
                return;
            int byteCount = bytesRead + serialOffset;

            // Fewer than 6 bytes cannot hold either header, so the code waits for more.
            if (byteCount < 6)
            {
                serialOffset += bytesRead;
                return;
            }

            // Resynchronises by moving everything from the first start byte to the front of the
            // buffer. If there is no start byte, the buffer is emptied.
            if (serialBuffer[0] != DigitalProtocol.StartByte)
            {
                int i = Array.IndexOf(serialBuffer, DigitalProtocol.StartByte, 0, byteCount);
                if (i >= 0)
                {
                    for (int n = 0; n < byteCount - i; n++)
                    {
                        serialBuffer[n] = serialBuffer[n + i];
                    }
                    byteCount = byteCount - i;
                    serialOffset -= i;
                    if (byteCount < 6)
                    {
                        serialOffset = byteCount;
                        return;
                    }
                }
                else
                {
                    serialOffset = 0;
                    return;
                }
            }

            bool twoWord = false;
            if (serialBuffer[1] == DigitalProtocol.FuncRead)
            {
                twoWord = false;
            }
            else if (serialBuffer[1] == DigitalProtocol.FuncControl || serialBuffer[1] == DigitalProtocol.FuncWrite)
            {
                twoWord = true;
            }
            else
            {
                // An unknown function code discards everything collected so far.
                serialOffset = 0;
                return;
            }
            int dataLength = 0;
            if (twoWord)
            {
                dataLength = serialBuffer[4] * 256 + serialBuffer[5];
            }
            else
            {
                dataLength = serialBuffer[2] * 256 + serialBuffer[3];
            }
            int realDataLength = dataLength;
            if (twoWord)
            {
                dataLength += 8;
            }
            else
            {
                dataLength += 6;
            }
            // An incomplete frame stays buffered until later callbacks fill it.
            if (byteCount < dataLength)
            {
                serialOffset += bytesRead;
                return;
            }

            // Clearing _currentCommand ends the wait in do_command. Resetting the offset drops any
            // bytes that came after the frame in the same read.
            CmdAnswer ca = new CmdAnswer() { cmd = _currentCommand };
            ca.bAnswer = new byte[realDataLength];
            if (twoWord)
            {
                Array.Copy(serialBuffer, 6, ca.bAnswer, 0, realDataLength);
            }
            else
            {
                Array.Copy(serialBuffer, 4, ca.bAnswer, 0, realDataLength);
            }

            lock (qCmdAnswers)
            {
                qCmdAnswers.Enqueue(ca);
            }
            _currentCommand = null;
            serialOffset = 0;
        }

        /// <summary>
        /// Runs whenever MyComPort reports data. Exceptions are logged and swallowed, so a bad read
        /// leaves the pending command to time out.
        /// </summary>
        static private void DataReceivedHandler(SerialPort sp)
        {
            if (sp == null)
            {
                Log.logError("DataReceivedHandler : port is null");
                return;
            }

            try
            {

                // With nothing awaited, up to 1024 bytes are read and discarded, and the line is
                // flagged as noisy for the port-open wait.
                if (_currentCommand == null)
                {
                    //никакого ответа не ждем
                    //пофиг, принимаем все и выбрасываем
                    Byte[] buff = new Byte[1024];
                    sp.Read(buff, 0, 1024);
                    _portHasTrash = true;
                    return;
                }

                if (_currentCommand.isDigit)
                {
                    parseBinaryData(sp);
                    return;
                }
                else
                {
                    // A text reply ends at the first '\r'. The whole collected string is queued,
                    // including that '\r' and anything received after it in the same read.
                    serialBufferStr += sp.ReadExisting();
                    if (serialBufferStr.IndexOf('\r') != -1)
                    {
                        lock (qCmdAnswers)
                        {
                            qCmdAnswers.Enqueue(new CmdAnswer()
                            {
                                cmd = _currentCommand,
                                sAnswer = serialBufferStr
                            });
                        }
                        _currentCommand = null;
                        serialBufferStr = "";
                    }
                }

            }
            catch (Exception ex)
            {
                Log.logError(ex, "DataReceivedHandler");
            }
        }

        /// <summary>
        /// A command's handler takes priority over outCmd. Answers to commands with neither are
        /// dequeued and dropped.
        /// </summary>
        static private void parseMessages()
        {
            while (qCmdAnswers.Count > 0)
            {
                CmdAnswer curCa;
                lock (qCmdAnswers)
                {
                    curCa = qCmdAnswers.Dequeue();
                }
                if (curCa.cmd.onResponce != null)
                {
                    curCa.cmd.onResponce(curCa);
                }
                else if (curCa.cmd.outCmd != null)
                {
                    if (curCa.cmd.isDigit)
                    {
                        ServiceAdapter.addMessage(curCa.cmd.outCmd + ":" + Parser.HexToString(curCa.bAnswer));
                    }
                    else
                    {
                        ServiceAdapter.addMessage(curCa.cmd.outCmd + ":" + curCa.sAnswer);
                    }
                }
            }
        }

        /// <summary>
        /// Expects "SET register value" with a decimal register and an unsigned value. If either
        /// fails to parse, the error is logged and nothing is queued. Registers listed in
        /// Parser.OneByteRegisters are written as one byte, others as two. The reply is posted only
        /// when outCmd is non-null, so plain SET posts nothing while RESET posts under its own
        /// name.
        /// </summary>
        private static void onCmdSet(string[] words, string outCmd)
        {
            if (words.Length < 3)
            {
                return;
            }
            int register;

            UInt32 value;

            try
            {
                register = Convert.ToInt32(words[1]);


                value = Convert.ToUInt32(words[2]);


            }
            catch (Exception ex)
            {
                Log.logError(ex, "onCmdSet");
                return;
            }

            
            int bytesCount;
            if (Parser.OneByteRegisters.Contains(register))
            {
                bytesCount = 1;
            }
            else
            {
                bytesCount = 2;
            }

            byte[] bCmd = DigitalProtocol.CmdSetRegister(register, bytesCount, value);
            Cmd comCmd = new Cmd()
            {
                isDigit = true,
                bValue = bCmd,
                outCmd = outCmd,
                onResponce = new Cmd.dOnCmdResponse((ca) =>
                {
                    if (ca.cmd.outCmd != null)
                    {
                        ServiceAdapter.addMessage(ca.cmd.outCmd + ":" + Parser.HexToString(ca.bAnswer));
                    }

                })
            };
            lock (qCommands)
            {
                qCommands.Enqueue(comCmd);
            }

        }

        /// <summary>
        /// Expects "SET2 register hexbytes". The hex text becomes raw bytes through
        /// Parser.StringToHex, and the empty handler means the reply is read and dropped without a
        /// message.
        /// </summary>
        private static void onCmdSet2(string[] words)
        {
            if (words.Length < 3)
            {
                return;
            }
            int register;

            byte[] values;

            try
            {
                register = Convert.ToInt32(words[1]);

                values = Parser.StringToHex(words[2]);



            }
            catch (Exception ex)
            {
                Log.logError(ex, "onCmdSet");
                return;
            }
            byte[] bCmd = DigitalProtocol.CmdSetRegisterByte(register, values);
            Cmd comCmd = new Cmd()
            {
                isDigit = true,
                bValue = bCmd,
                onResponce = new Cmd.dOnCmdResponse((ca) =>
                {
                })
            };
            lock (qCommands)
            {
                qCommands.Enqueue(comCmd);
            }
        }

        /// <summary>
        /// Splits one request on spaces and dispatches on the first word. JOURNAL is answered at
        /// once; every other request is queued for the polling thread. Any unknown word sends the
        /// whole request to the device as a text line, and the reply is posted with the request as
        /// its prefix; for example, "Q1" is posted as "Q1:" followed by the reply.
        /// </summary>
        private static void parseCommand(string cmd)
        {
            if (cmd == null || cmd.Length == 0)
            {
                return;
            }
            string[] words = cmd.Split(' ');
            if (words.Length == 0)
            {
                return;
            }
            switch (words[0])
            {

                case "SET":

                    onCmdSet(words, null);
                    break;
                case "SET2":
                    onCmdSet2(words);
                    break;
                case "CLREV":
                    {
                        byte[] values = new byte[] { 0xfd };
                        Cmd comCmd = new Cmd()
                        {
                            isDigit = true,
                            bValue = DigitalProtocol.CmdControl(4349, values),
                            onResponce = new Cmd.dOnCmdResponse((ca) =>
                            {

                            })
                        };
                        lock (qCommands)
                        {
                            qCommands.Enqueue(comCmd);
                        }
                    }
                    break;
                // Answered from data the parser already holds, with no traffic on the port.
                case "JOURNAL":
                    ServiceAdapter.addMessage(string.Format("JOURNAL:{0}", Parser.exportJournal()));
                    break;
                case "RESET":

                    // Reuses the SET path with a fixed register and value, tagged so that the
                    // reply is posted as "RESET:".
                    onCmdSet(new[] { "SET", "4351", "65535" }, "RESET");
                    break;
                // POWERON and POWEROFF write the same control register and differ only in the
                // value byte, which is 1 here and 0 for POWEROFF.
                case "POWERON":
                    {
                        byte[] values = new byte[] { 1 };
                        Cmd comCmd = new Cmd()
                        {
                            isDigit = true,
                            bValue = DigitalProtocol.CmdControl(4214, values),
                            onResponce = new Cmd.dOnCmdResponse((ca) =>
                            {
                                ServiceAdapter.addMessage("POWERON:" + Parser.HexToString(ca.bAnswer));
                            })
                        };
                        lock (qCommands)
                        {
                            qCommands.Enqueue(comCmd);
                        }
                    }
                    break;
                case "POWEROFF":

                    {
                        byte[] values = new byte[1];
                        Cmd comCmd = new Cmd()
                        {
                            isDigit = true,
                            bValue = DigitalProtocol.CmdControl(4214, values),
                            onResponce = new Cmd.dOnCmdResponse((ca) =>
                            {
                                ServiceAdapter.addMessage("POWEROFF:" + Parser.HexToString(ca.bAnswer));
                            })
                        };
                        lock (qCommands)
                        {
                            qCommands.Enqueue(comCmd);
                        }
                    }
                    return;

                default:
                    {
                        Cmd comCmd = new Cmd()
                        {
                            isDigit = false,
                            sValue = cmd,
                            outCmd = cmd

                        };
                        lock (qCommands)
                        {
                            qCommands.Enqueue(comCmd);
                        }
                    }

                    break;
            }

        }

        /// <summary>
        /// Same single-instance guard as _thread_request_locker, for the command-reading thread.
        /// </summary>
        static private object _ReadFromApplicationThread_locker = new object();
        private static void ReadFromApplicationThread_start()
        {
            if (Monitor.TryEnter(_ReadFromApplicationThread_locker))
            {
                try
                {
                    ReadFromApplicationThread();
                }
                finally
                {
                    Monitor.Exit(_ReadFromApplicationThread_locker);
                }
            }
        }

        /// <summary>
        /// Polls ServiceAdapter every 100 ms. Init replies with four characters: the connection,
        /// USB and database flags as '1' or '0', then the parser's mode character. For example,
        /// connected, no USB and database on gives "101" followed by the mode, after which pending
        /// messages are reset. A Cmd request may hold several commands split by ':', with empty
        /// parts skipped. ResponseCmd is sent once all of them are queued, not once they are
        /// executed.
        /// </summary>
        private static void ReadFromApplicationThread()
        {
            ServiceAdapter.Commands cmd = ServiceAdapter.Commands.None;
            string param = "";
            while (true)
            {
                try
                {
                    while (true)
                    {
                        if (ServiceAdapter.Read(out cmd, out param))
                        {
                            switch (cmd)
                            {
                                case ServiceAdapter.Commands.Init:
                                    param = string.Format("{0}{1}{2}{3}",
                                        ServiceAdapter.connectionState ? '1' : '0',
                                        ServiceAdapter.usbState ? '1' : '0',
                                        useDatabase ? '1' : '0',
                                        Parser.getCurrentModeChar()
                                        );
                                    ServiceAdapter.Send(ServiceAdapter.Commands.ResponseInit, param);
                                    ServiceAdapter.ResetMessages();
                                    break;
                                case ServiceAdapter.Commands.Req:
                                    ServiceAdapter.sendMessages();
                                    break;
                                case ServiceAdapter.Commands.Cmd:
                                    {

                                        ServiceAdapter.Reset();
                                        string[] cmds = param.Split(':');
                                        foreach (var c in cmds)
                                        {
                                            if (c.Length > 0)
                                            {
                                                parseCommand(c);

                                            }
                                        }
                                        ServiceAdapter.Send(ServiceAdapter.Commands.ResponseCmd, null);
                                    }
                                    break;

                            }

                        }
                        Thread.Sleep(100);
                    }
                }
                catch (ThreadAbortException ex)
                {
                    break;
                }
                catch (ThreadInterruptedException ex)
                {
                    break;
                }
                catch (Exception ex)
                {
                    Log.logError(ex, "Ошибка в потоке чтения команд");
                    if (!isRunning)
                        break;
                    Thread.Sleep(100);
                }
            }
        }

    }
}
