/*
 * Keeps an in-memory copy of the config table under a lock and writes the whole copy back with
 * saveConfig; the other methods query the messages and counters tables through connections from
 * SQLiteAdapter. Connect must run first: it prepares the tables, loads the settings and, if the
 * counters have no start time yet, sets one. getConfig and updateConfig touch only the copy, so a
 * change reaches the database only after saveConfig.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using Ups_Service;

namespace garmeLin
{
    /// <summary>
    /// The agent's side of the service's database (SQLiteAdapter): the event log, the event counters
    /// and the agent's settings. Settings are read once at Connect and written by saveConfig.
    /// </summary>
    public static class sqliteHelper
    {
        /// <summary>
        /// Name-to-value copy of the config table; every access locks it.
        /// </summary>
        static readonly Dictionary<string, string> _config = new Dictionary<string, string>();
        // the counters count from this file time on (set when they are reset)
        const string CountStartKey = "count_start";

        public static void Connect()
        {
            SQLiteAdapter.initTable();
            lock (_config)
            {
                _config.Clear();
                using (SQLiteConnection connection = SQLiteAdapter.Open())
                using (SQLiteCommand cmd = new SQLiteCommand("SELECT name, value FROM config", connection))
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        _config[reader.GetString(0)] = reader.IsDBNull(1) ? "" : reader.GetString(1);
                }
            }
            // the counters count from the oldest event the database holds when the agent first runs
            if (getConfig(CountStartKey) == "")
            {
                // MIN returns NULL for an empty table, which arrives as DBNull; in that case the
                // current time is used.
                object min = scalar("SELECT MIN(pubDate) FROM messages", null);
                setCountStart(min == DBNull.Value ? DateTime.Now.ToFileTime() : Convert.ToInt64(min));
            }
        }

        // "" when the setting was never saved
        public static string getConfig(string name)
        {
            lock (_config)
            {
                string value;
                return _config.TryGetValue(name, out value) ? value : "";
            }
        }

        public static void updateConfig(string name, string value)
        {
            lock (_config)
            {
                // A null value is stored as "", so getConfig cannot tell it apart from an unsaved
                // setting.
                _config[name] = value ?? "";
            }
        }

        /// <summary>
        /// Writes every cached setting, changed or not, in one transaction, so an exception before
        /// Commit leaves the table as it was.
        /// </summary>
        public static void saveConfig()
        {
            lock (_config)
            {
                using (SQLiteConnection connection = SQLiteAdapter.Open())
                using (SQLiteTransaction transaction = connection.BeginTransaction())
                {
                    foreach (KeyValuePair<string, string> setting in _config)
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand("INSERT OR REPLACE INTO config (name, value) VALUES (@name, @value)", connection, transaction))
                        {
                            // The name and value are passed as parameters, so neither needs
                            // quoting.
                            cmd.Parameters.AddWithValue("@name", setting.Key);
                            cmd.Parameters.AddWithValue("@value", setting.Value);
                            cmd.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        public static void addMessage(string msg)
        {
            SQLiteAdapter.InsertEvent(msg);
        }

        // oldest first
        public static List<appMessage> getMessages()
        {
            List<appMessage> messages = new List<appMessage>();
            using (SQLiteConnection connection = SQLiteAdapter.Open())
            using (SQLiteCommand cmd = new SQLiteCommand("SELECT id, msg, pubDate FROM messages ORDER BY id", connection))
            using (SQLiteDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                    messages.Add(new appMessage { id = reader.GetInt32(0), msg = reader.GetString(1), pubDate = reader.GetInt64(2) });
            }
            return messages;
        }

        static object scalar(string sql, string parameter)
        {
            // Each call opens its own connection, and @p is bound only when a parameter is given.
            // ExecuteScalar returns null when no row comes back.
            using (SQLiteConnection connection = SQLiteAdapter.Open())
            using (SQLiteCommand cmd = new SQLiteCommand(sql, connection))
            {
                if (parameter != null)
                    cmd.Parameters.AddWithValue("@p", parameter);
                return cmd.ExecuteScalar();
            }
        }

        // the file time the counters count from
        public static long getMinDate()
        {
            long start;
            // If the setting is unset or unreadable, TryParse sets start to 0.
            long.TryParse(getConfig(CountStartKey), out start);
            return start;
        }

        static void setCountStart(long fileTime)
        {
            updateConfig(CountStartKey, fileTime.ToString());
            // Saves every cached setting, not just this one.
            saveConfig();
        }

        // resets the counters; the log stays
        public static void cleanCount()
        {
            // The counters are emptied before the new start time is saved, so the start time is
            // the moment of the reset.
            cleanTable("counters");
            setCountStart(DateTime.Now.ToFileTime());
        }

        // empties one of the database's tables; the counters stay unless it is theirs
        public static void cleanTable(string table)
        {
            // Only these two names are accepted, and the check runs before any connection opens.
            // Emptying "messages" does not move the counters' start time.
            if (table != "messages" && table != "counters")
                throw new ArgumentException("unknown table " + table);
            using (SQLiteConnection connection = SQLiteAdapter.Open())
            using (SQLiteCommand cmd = new SQLiteCommand("DELETE FROM " + table, connection))
            {
                cmd.ExecuteNonQuery();
            }
        }

        public static int getCountMessagesByName(string msg)
        {
            object count = scalar("SELECT count FROM counters WHERE msg = @p", msg);
            // Gives 0 when the message has no row.
            return count == null ? 0 : Convert.ToInt32(count);
        }

        public static int getCountMessagesByNameStarts(string prefix)
        {
            // Sums the counts of every msg whose first length(prefix) characters equal the prefix;
            // for example, "MSG:" adds all rows starting with "MSG:". An empty prefix matches
            // every row, and COALESCE turns a sum over no rows into 0.
            return Convert.ToInt32(scalar("SELECT COALESCE(SUM(count), 0) FROM counters WHERE substr(msg, 1, length(@p)) = @p", prefix));
        }
    }
}
