/*
 * Wraps System.Data.SQLite so callers can open a connection, build a command with named parameters
 * taken from a dictionary, and run it. Overloads that take an open connection leave its lifetime
 * to the caller, and some also accept a transaction. Overloads that take a connection string open
 * their own connection and dispose it once the call completes. GetCommand builds the same
 * parameterized command but returns it without running it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace Seldatix
{
    public class DBManager
    {
        /// <summary>
        /// Opens the connection before returning it; the caller owns it and must dispose it, as the
        /// connection-string overloads below do with using.
        /// </summary>
        public static SQLiteConnection GetConnection(string connectionstring)
        {
            var cnn = new SQLiteConnection(connectionstring);
            cnn.Open();
            return cnn;
        }

        /// <summary>
        /// Reads the connection string from the static Globals.WatchDog field, so that field must
        /// be assigned before this is called or a NullReferenceException is thrown.
        /// </summary>
        public static SQLiteConnection GetConnection()
        {
            var cnn = new SQLiteConnection(Globals.WatchDog.ConnectionString);
            cnn.Open();
            return cnn;
        }

        /// <summary>
        /// Runs the statement inside the caller's transaction on the caller's open connection and
        /// returns the affected-row count; the connection stays open and exceptions reach the
        /// caller.
        /// </summary>
        public static int ExecuteNonQuery(SQLiteConnection cnn, string query, Dictionary<string, object> param,
            SQLiteTransaction trans)
        {
            var cmd = new SQLiteCommand(query, cnn, trans);

            // A null or empty dictionary skips binding, so the query runs exactly as written.
            if ((param != null) && (param.Count > 0))
            {
                foreach (var item in param)
                {
                    if (item.GetType() == typeof (DateTime))
                    {
                        cmd.Parameters.Add(item.Key, DbType.Date);
                        cmd.Parameters[item.Key].Value = item.Value;
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue(item.Key, item.Value);
                    }
                }
            }

            return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same as the overload above but with no transaction argument; the connection still
        /// belongs to the caller.
        /// </summary>
        public static int ExecuteNonQuery(SQLiteConnection cnn, string query, Dictionary<string, object> param)
        {
            var cmd = new SQLiteCommand(query, cnn);

            if ((param != null) && (param.Count > 0))
            {
                foreach (var item in param)
                {
                    if (item.GetType() == typeof (DateTime))
                    {
                        cmd.Parameters.Add(item.Key, DbType.Date);
                        cmd.Parameters[item.Key].Value = item.Value;
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue(item.Key, item.Value);
                    }
                }
            }

            return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Opens and disposes its own connection for this one statement and swallows every
        /// exception, so a failed connect or statement returns 0, the same value as a statement
        /// that changed no rows.
        /// </summary>
        public static int ExecuteNonQuery(string connectionstring, string query, Dictionary<string, object> param)
        {
            using (var cnn = GetConnection(connectionstring))
            {
                var cmd = new SQLiteCommand(query, cnn);
                try
                {
                    if ((param != null) && (param.Count > 0))
                    {
                        foreach (var item in param)
                        {
                            // A null value is bound as an empty string rather than database NULL,
                            // so {"@name": null} stores '' in the column.
                            if (item.Value != null)
                            {
                                // Tests the value's runtime type, so a DateTime value is bound as
                                // DbType.Date; any other value lets AddWithValue infer the type
                                // from the object.
                                if (item.Value.GetType() == typeof (DateTime))
                                {
                                    cmd.Parameters.Add(item.Key, DbType.Date);
                                    cmd.Parameters[item.Key].Value = item.Value;
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue(item.Key, item.Value);
                                }
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue(item.Key, "");
                            }
                        }
                    }
                    return cmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                }
                return 0;
            }
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the query yields no rows, using
        /// the caller's connection and transaction.
        /// </summary>
        public static object ExecuteScalar(SQLiteConnection cnn, string query, Dictionary<string, object> param,
            SQLiteTransaction trans)
        {
            var cmd = new SQLiteCommand(query, cnn, trans);

            if ((param != null) && (param.Count > 0))
            {
                foreach (var item in param)
                {
                    if (item.GetType() == typeof (DateTime))
                    {
                        cmd.Parameters.Add(item.Key, DbType.Date);
                        cmd.Parameters[item.Key].Value = item.Value;
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue(item.Key, item.Value);
                    }
                }
            }

            return cmd.ExecuteScalar();
        }

        public static object ExecuteScalar(SQLiteConnection cnn, string query, Dictionary<string, object> param)
        {
            var cmd = new SQLiteCommand(query, cnn);

            if ((param != null) && (param.Count > 0))
            {
                foreach (var item in param)
                {
                    if (item.GetType() == typeof (DateTime))
                    {
                        cmd.Parameters.Add(item.Key, DbType.Date);
                        cmd.Parameters[item.Key].Value = item.Value;
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue(item.Key, item.Value);
                    }
                }
            }

            return cmd.ExecuteScalar();
        }

        /// <summary>
        /// The scalar is read before the using block disposes the connection, so the returned
        /// object does not rely on that connection staying open.
        /// </summary>
        public static object ExecuteScalar(string connectionstring, string query)
        {
            using (var cnn = GetConnection(connectionstring))
            {
                return (new SQLiteCommand(query, cnn)).ExecuteScalar();
            }
        }
        /// <summary>
        /// Each call opens a fresh connection, so statements run through this overload share no
        /// transaction with one another.
        /// </summary>
        public static object ExecuteScalar(string connectionstring, string query, Dictionary<string, object> param)
        {
            using (var cnn = GetConnection(connectionstring))
            {
                var cmd = new SQLiteCommand(query, cnn);

                if ((param != null) && (param.Count > 0))
                {
                    foreach (var item in param)
                    {
                        if (item.GetType() == typeof (DateTime))
                        {
                            cmd.Parameters.Add(item.Key, DbType.Date);
                            cmd.Parameters[item.Key].Value = item.Value;
                        }
                        else
                        {
                            cmd.Parameters.AddWithValue(item.Key, item.Value);
                        }
                    }
                }

                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Builds and parameterizes the command without running it, so the caller picks how to
        /// execute it, for example with ExecuteReader, and must keep cnn open until then.
        /// </summary>
        public static SQLiteCommand GetCommand(string query, SQLiteConnection cnn, Dictionary<string, object> param)
        {
            var cmd = new SQLiteCommand(query, cnn);

            if ((param != null) && (param.Count > 0))
            {
                foreach (var item in param)
                {
                    if (item.GetType() == typeof (DateTime))
                    {
                        cmd.Parameters.Add(item.Key, DbType.Date);
                        cmd.Parameters[item.Key].Value = item.Value;
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue(item.Key, item.Value);
                    }
                }
            }

            return cmd;
        }
    }
}
