using System;
using System.IO;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // one database file for the run, and the service's one-time start-up (messages, commands, parser)
    static class Shared
    {
        static bool _ready;

        public static void Init()
        {
            lock (typeof(Shared))
            {
                if (_ready)
                    return;
                Ups_Service.SQLiteAdapter.DatabasePath = Path.Combine(Path.GetTempPath(), "ups-tests-" + Guid.NewGuid().ToString("N"), "events.db");
                Ups_Service.MainThread.Init();
                // Service1.OnStart subscribes the port's handler again when the service starts
                Ups_Service.MyComPort.whenDataReceived = null;
                garmeLin.sqliteHelper.Connect();
                garmeLin.ShutdownManager.Init();
                _ready = true;
            }
        }

        public static bool WaitFor(Func<bool> condition, int seconds)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(100))
            {
                if (condition())
                    return true;
            }
            return condition();
        }
    }
}
