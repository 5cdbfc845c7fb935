/*
 * Appends the agent's log lines to garmeLin.log in the program's folder through
 * Ups_Service.Log.append; logError can also show the text to the user in an error box.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace garmeLin
{
    // журнал агента: текстовый файл рядом с программой
    public static class Log
    {
        public static string FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "garmeLin.log");

        static void write(string msg)
        {
            Ups_Service.Log.append(FileName, msg);
        }

        public static void debugInfo(string msg)
        {
            write(msg);
        }

        public static void debugError(Exception ex, string msg)
        {
            // The exception's full text, including its stack trace, follows the message.
            write(msg + ": " + ex.ToString());
        }

        // showUser: the error is also shown to the user
        public static void logError(string msg, bool showUser = true)
        {
            write(msg);
            if (showUser)
                MessageBox.Show(msg, Global.dlgName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
