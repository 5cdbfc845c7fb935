using System;
using System.IO;

namespace Ups_Service
{
    // журнал ошибок службы: текстовый файл рядом с программой
    static class Log
    {
        public static string FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ups_Service.log");
        static readonly object _locker = new object();

        public static void logError(string msg)
        {
            append(FileName, msg);
        }

        // adds a dated line to a log file; the agent's log writes through it too
        internal static void append(string fileName, string msg)
        {
            lock (_locker)
            {
                try
                {
                    File.AppendAllText(fileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + msg + Environment.NewLine);
                }
                catch
                {
                }
            }
        }

        public static void logError(Exception ex, string msg)
        {
            logError(msg + ": " + ex.ToString());
        }
    }
}
