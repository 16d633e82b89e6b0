using System;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace TransferApplication.Helpers
{
    /// <summary>
    /// Runs SQL against a SQLite file: a full path, or a bare file name that lies in the program's
    /// folder. One connection per call; a missing file is an error and is never created.
    /// </summary>
    public class QueryManager
    {
        private static SQLiteConnection Open(string db)
        {
            string path = Path.IsPathRooted(db) ? db : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, db);
            if (!File.Exists(path)) throw new FileNotFoundException("Database not found: " + path);
            var connection = new SQLiteConnection("Data Source=" + path + ";Pooling=False");
            connection.Open();
            return connection;
        }

        /// <summary>
        /// True when the SQL ran; failures go to the error file only, since the activity log
        /// itself writes through this method.
        /// </summary>
        public bool ExecuteQuery(string sql, string db, params SQLiteParameter[] parameters)
        {
            try
            {
                using (var connection = Open(db))
                using (var command = new SQLiteCommand(sql, connection))
                {
                    command.Parameters.AddRange(parameters);
                    command.ExecuteNonQuery();
                    return true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.logErrorinFile(ex);
                return false;
            }
        }

        public DataTable GetDataTablebyQuery(string sql, string db)
        {
            var table = new DataTable();
            using (var connection = Open(db))
            using (var adapter = new SQLiteDataAdapter(sql, connection))
            {
                adapter.Fill(table);
            }
            return table;
        }

        public static void DisposeSQLite()
        {
            SQLiteConnection.ClearAllPools();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
