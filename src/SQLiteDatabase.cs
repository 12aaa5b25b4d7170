/*
 * Gives the rest of the program SQLite access to the catalog file. Every query goes through Run,
 * which reuses the instance's held connection in transaction mode and otherwise opens and disposes
 * a fresh one per call. Command binds row values by position as @p0, @p1 and so on, which Insert
 * and Update use to pair columns with values. Insert, Update and Delete turn exceptions into 0 or
 * false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace Easy_Disk_Catalog_Maker
{
    /// <summary>
    /// Access to the catalog file. An instance made with transaction true keeps one connection
    /// and transaction open until CommitTransaction or RollbackTransaction; otherwise each call opens its own connection.
    /// </summary>
    public class SQLiteDatabase
    {
        /// <summary>
        /// Shared connection string read by every instance and call. It must be set before any
        /// instance is built or used.
        /// </summary>
        public static string DBConnection;

        public static string PreviewsDirectory;

        private readonly SQLiteConnection _connection;
        private readonly SQLiteTransaction _transaction;

        /// <summary>
        /// In transaction mode the connection opens here, so a bad connection string throws from
        /// the constructor. Otherwise it throws only from the first call.
        /// </summary>
        public SQLiteDatabase(bool transaction)
        {
            if (!transaction) return;
            _connection = new SQLiteConnection(DBConnection);
            _connection.Open();
            _transaction = _connection.BeginTransaction();
        }

        public static void CreateDB(string path)
        {
            SQLiteConnection.CreateFile(path);
        }

        /// <summary>
        /// Reverses SecurityElement.Escape, which the writers apply to names, paths and comments.
        /// </summary>
        public static string RetrieveOriginal(string text)
        {
            // "&amp;" is replaced last, so an escaped "&amp;lt;" ends as "&lt;" rather than "<".
            // Null input gives null.
            return text?.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"")
                .Replace("&apos;", "'").Replace("&amp;", "&");
        }

        private T Run<T>(Func<SQLiteConnection, T> action)
        {
            // In transaction mode the held connection is used and left open for the following
            // calls.
            if (_connection != null) return action(_connection);

            using (var connection = new SQLiteConnection(DBConnection))
            {
                connection.Open();
                return action(connection);
            }
        }

        private static SQLiteCommand Command(SQLiteConnection connection, string sql, Dictionary<string, string> data = null,
            Dictionary<string, object> parameters = null)
        {
            var command = new SQLiteCommand(sql, connection);
            var i = 0;
            // Numbering follows data.Values, which keeps the same order as data.Keys, so @p2
            // carries the third key's value.
            foreach (var value in data?.Values ?? Enumerable.Empty<string>())
            {
                command.Parameters.AddWithValue("@p" + i++, value);
            }

            // Named parameters are added under their keys as given, so callers include the "@"
            // prefix themselves.
            foreach (var parameter in parameters ?? new Dictionary<string, object>())
            {
                command.Parameters.AddWithValue(parameter.Key, parameter.Value);
            }

            return command;
        }

        /// <summary>
        /// Runs a query; values named in parameters (e.g. "@id") are bound to the command.
        /// </summary>
        public DataTable GetDataTable(string sql, Dictionary<string, object> parameters = null)
        {
            return Run(connection =>
            {
                var dataTable = new DataTable();
                using (var command = Command(connection, sql, null, parameters))
                using (var adapter = new SQLiteDataAdapter(command))
                {
                    adapter.Fill(dataTable);
                }

                return dataTable;
            });
        }

        public int ExecuteNonQuery(string sql, Dictionary<string, object> parameters = null)
        {
            return Run(connection =>
            {
                using (var command = Command(connection, sql, null, parameters))
                {
                    return command.ExecuteNonQuery();
                }
            });
        }

        /// <summary>
        /// Inserts a row and returns its new id, or 0 when the insert fails.
        /// </summary>
        public long Insert(string tableName, Dictionary<string, string> data)
        {
            var columns = string.Join(", ", data.Keys);
            // For keys Name and Size this gives "Name, Size" and "@p0, @p1". Table and column
            // names go into the SQL text; only the values are bound.
            var values = string.Join(", ", data.Keys.Select((key, i) => "@p" + i));
            try
            {
                return Run(connection =>
                {
                    using (var command = Command(connection, $"insert into {tableName}({columns}) values({values});", data))
                    {
                        command.ExecuteNonQuery();
                    }

                    // LastInsertRowId belongs to the connection that ran the insert, so it is read
                    // inside the same Run callback.
                    return connection.LastInsertRowId;
                });
            }
            catch (Exception)
            {
                // 0 signals failure, since SQLite assigns positive row ids.
                return 0;
            }
        }

        public bool Update(string tableName, Dictionary<string, string> data, string where)
        {
            // Keys Alias and Comment give "Alias = @p0, Comment = @p1". The where text is inserted
            // verbatim. The result is true only if at least one row changed, so a where matching
            // nothing gives false.
            var set = string.Join(", ", data.Keys.Select((key, i) => $"{key} = @p{i}"));
            try
            {
                return Run(connection =>
                {
                    using (var command = Command(connection, $"update {tableName} set {set} where {where};", data))
                    {
                        return command.ExecuteNonQuery() > 0;
                    }
                });
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool Delete(string tableName, string where)
        {
            try
            {
                // Goes through ExecuteNonQuery and therefore Run, so in transaction mode it joins
                // the held connection. No deleted rows gives false.
                return ExecuteNonQuery($"delete from {tableName} where {where};") > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void CommitTransaction()
        {
            // Both steps are null-conditional, so on an instance made without a transaction this
            // does nothing. Otherwise it closes the held connection, so each instance serves one
            // transaction.
            _transaction?.Commit();
            _connection?.Close();
        }

        public void RollbackTransaction()
        {
            _transaction?.Rollback();
            _connection?.Close();
        }

        /// <summary>
        /// Empties every table of the catalog.
        /// </summary>
        public void ClearDB()
        {
            // Lists user tables from sqlite_master, skipping SQLite's internal "sqlite_" tables.
            // Each is emptied row by row while its structure stays; brackets quote the table name.
            foreach (DataRow table in GetDataTable("select name from sqlite_master where type = 'table' and name not like 'sqlite_%'").Rows)
            {
                ExecuteNonQuery($"delete from [{table["name"]}];");
            }
        }

        public void CompactDB()
        {
            // VACUUM cannot run inside an open transaction, so this works only on an instance made
            // with transaction false.
            ExecuteNonQuery("vacuum;");
        }
    }
}
