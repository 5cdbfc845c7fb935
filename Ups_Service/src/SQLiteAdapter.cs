using System;
using System.Data.SQLite;
using System.IO;

namespace Ups_Service
{
    /// <summary>
    /// The one database file of the service and the agent. messages holds the event log (pubDate is
    /// a Windows file time); counters counts every inserted text by a trigger, so clearing the log
    /// leaves the statistics; config holds the agent's settings.
    /// </summary>
    static class SQLiteAdapter
    {
        /// <summary>
        /// The file sits under CommonApplicationData, so the service, running as LocalSystem, and
        /// the agent open the same file.
        /// </summary>
        public static string DatabasePath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Power_Agent", "events.db");

        /// <summary>
        /// IF NOT EXISTS lets this script run again on every start without error. The trigger first
        /// inserts a row with 0, ignored if the row exists, then adds 1. So the first "A" gives
        /// count 1 and a second gives 2, even after messages is cleared.
        /// </summary>
        const string Schema = @"
CREATE TABLE IF NOT EXISTS messages (id INTEGER PRIMARY KEY AUTOINCREMENT, msg TEXT NOT NULL, pubDate INTEGER NOT NULL);
CREATE TABLE IF NOT EXISTS counters (msg TEXT PRIMARY KEY, count INTEGER NOT NULL);
CREATE TABLE IF NOT EXISTS config (name TEXT PRIMARY KEY, value TEXT);
CREATE TRIGGER IF NOT EXISTS count_messages AFTER INSERT ON messages BEGIN
    INSERT OR IGNORE INTO counters (msg, count) VALUES (NEW.msg, 0);
    UPDATE counters SET count = count + 1 WHERE msg = NEW.msg;
END;";

        public static SQLiteConnection Open()
        {
            // SQLite creates a missing database file but not its folder, so the folder is made
            // first. This does nothing when the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(DatabasePath));
            // Default Timeout is in seconds: a command waits up to 5 s for a lock held by the
            // other process before it throws.
            SQLiteConnection connection = new SQLiteConnection("Data Source=" + DatabasePath + ";Default Timeout=5");
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Errors are logged, not thrown. If this fails, later inserts fail and are logged in the
        /// same way.
        /// </summary>
        public static void initTable()
        {
            try
            {
                using (SQLiteConnection connection = Open())
                using (SQLiteCommand cmd = new SQLiteCommand(Schema, connection))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Log.logError(ex, "SQLiteAdapter.initTable");
            }
        }

        public static void InsertEvent(string msg)
        {
            try
            {
                using (SQLiteConnection connection = Open())
                using (SQLiteCommand cmd = new SQLiteCommand("INSERT INTO messages (msg, pubDate) VALUES (@msg, @pubDate)", connection))
                {
                    cmd.Parameters.AddWithValue("@msg", msg);
                    // ToFileTime converts local time to UTC file time, so stored values do not
                    // depend on the time zone. DateTime.FromFileTime turns them back into local
                    // time.
                    cmd.Parameters.AddWithValue("@pubDate", DateTime.Now.ToFileTime());
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // A failed insert is only logged, so the caller goes on and the event is lost.
                Log.logError(ex, "SQLiteAdapter.InsertEvent");
            }
        }
    }
}
