// Host stand-in: under Mono it does for Ups_Service what Windows does and no more. It starts and
// stops Service1 as the service control manager would, and it raises the serial port's
// DataReceived when bytes are waiting, as the Windows serial driver does (Mono never raises it).
using System;
using System.IO.Ports;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using Ups_Service;

namespace ServiceHost
{
    public static class Program
    {
        static readonly MethodInfo OnDataReceived = typeof(SerialPort).GetMethod(
            "OnDataReceived", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(SerialDataReceivedEventArgs) }, null);
        static readonly ConstructorInfo DataReceivedArgs = typeof(SerialDataReceivedEventArgs).GetConstructor(
            BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(SerialData) }, null);

        static void Main()
        {
            Service1 service = new Service1();
            Start(service);
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            Console.WriteLine("Service {0} started; Ctrl+C stops it", Service1.Name);
            stop.WaitOne();
            Stop(service);
        }

        public static void Start(ServiceBase service)
        {
            typeof(ServiceBase).GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, new object[] { new string[0] });
            new Thread(RaiseDataReceived) { IsBackground = true }.Start();
        }

        public static void Stop(ServiceBase service)
        {
            typeof(ServiceBase).GetMethod("OnStop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, null);
        }

        static void RaiseDataReceived()
        {
            while (true)
            {
                try
                {
                    SerialPort port = MyComPort.Port;
                    if (port != null && port.IsOpen && port.BytesToRead > 0)
                        OnDataReceived.Invoke(port, new[] { DataReceivedArgs.Invoke(new object[] { SerialData.Chars }) });
                }
                catch (Exception)
                {
                    // the port was closed while it was looked at
                }
                Thread.Sleep(20);
            }
        }
    }
}
