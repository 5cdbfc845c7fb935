/*
 * Keeps one shared SerialPort for the UPS link and finds it by trying the system's COM ports in
 * turn, starting from a remembered index. OpenPort reuses an open port or runs the search, which
 * rebuilds the port as 8-N-1 at the current baud rate. Received data is passed to the single
 * whenDataReceived delegate. ClosePortSync disposes and clears the port.
 */
using System;

using System.IO.Ports;
using System.Threading;

namespace Ups_Service
{
	static class MyComPort
	{
		public static int _baundrate = 2400;
		static SerialPort _port = null;
		/// <summary>
		/// Index into the GetPortNames array of the port to try first. It is kept between searches,
		/// so a reopen starts from the last port used, and NextPort advances it by one. It wraps
		/// back to 0 only inside findComPort.
		/// </summary>
		static int _ComPortNum = 0;

		public static SerialPort Port 
		{
			get
			{
				return _port;
			}
		}

		/// <summary>
		/// Открыть порт.
		/// Если порт уже открыт, то возвращается true
		/// </summary>
		public static bool OpenPort()
		{
			if (_port != null)
			{
				if( _port.IsOpen)
					return true;
			}

			try
			{
				return findComPort();	
			}
			catch (Exception e)
			{
				Log.logError(e, "OpenPort");
			}
			return false;
		}

		/// <summary>
		/// Закрыть порт. Ожидает закрытия порта до 5 сек
		/// </summary>
		public static bool ClosePortSync()
		{
			if (_port == null)
				return false;

			if (!_port.IsOpen)
				return false;

			try
			{
				_port.Close();
				int i = 50;
				for (; (i > 0) && _port.IsOpen; i--)
					Thread.Sleep(100);
				_port.Dispose();
				_port = null;
			}
			catch (Exception e)
			{
				Log.logError(e, "ClosePortSync");
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Переключиться на следующий COM-порт в системе (без открытия)
		/// </summary>
		public static void NextPort()
		{
			_ComPortNum++;
		}



		/// <summary>
		/// Не закрыт ли порт
		/// </summary>
		public static bool IsOpen()
		{
			if (_port == null)
				return false;
			return _port.IsOpen;
		}




		// создать и открыть порт
		// false - при ошибке
		static bool opencomport(string portname)
		{
			if (_port != null)
			{
				try
				{
					_port.Dispose();
					_port = null;
				}
				catch
				{
				}
			}
			try
			{
				_port = new SerialPort();

				_port.BaudRate = _baundrate;
				_port.StopBits = StopBits.One;
				_port.Parity = Parity.None;
				_port.DataBits = 8;
				_port.ReadTimeout = 1000;
				_port.WriteTimeout = 1000;
				_port.ReadBufferSize = 1024;
				// ReadLine and WriteLine on this port use a carriage return as the line end.
				_port.NewLine = "\r";

				_port.PortName = portname;
				_port.DataReceived += new SerialDataReceivedEventHandler(onReceive);
				_port.Open();
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}


		// false - при ошибке
		// перебрать все СОМ-порты для подключения ИБП
		static bool findComPort()
		{
			// получить список имен портов системы
			string[] ports; 
			try
			{
				ports = SerialPort.GetPortNames();
			}
			catch( Exception e)
			{
				Log.logError(e, "findComPort" );
			    return false;
			}

			if (ports.Length == 0)
				return false;

			// Runs ports.Length + 1 times, e.g. 4 attempts for 3 ports, wrapping the index to 0 as
			// needed and pausing 100 ms after each failure.
			for (int i = ports.Length; i >= 0; i--)
			{
				if (_ComPortNum >= ports.Length)
					_ComPortNum = 0;


				if (opencomport(ports[_ComPortNum]))
					return true;
				_ComPortNum++;

				Thread.Sleep(100);

			}

			return false;

		}	


		public delegate void dDataReceived(SerialPort port);

		public static dDataReceived whenDataReceived;

		// это событие приема массива байт
		static void onReceive(object sender, SerialDataReceivedEventArgs e)
		{
			try
			{
				if (whenDataReceived == null)
				{
					Log.logError("whenDataReceived == null");
					return;
				}

				if (e.EventType == SerialData.Eof)
					return;

				if (sender == null)
				{
					Log.logError("ComPort:onReceive : sender is null");
					return;
				}

				if (!(sender is SerialPort))
				{
					Log.logError("ComPort:onReceive : sender is " + sender.GetType().ToString() );
					return;
				}

				// Runs on the serial port's event thread; exceptions from the callback are logged
				// here rather than escaping.
				whenDataReceived(sender as SerialPort);
			}
			catch (Exception ex)
			{
				Log.logError(ex, "MyComPort.OnReceive");
			}
		}

	
	}
}
