/*
 * Holds the application settings in static properties and keeps them in step with one settings row
 * in the database. Transact chooses an insert when the table has no row and an update otherwise,
 * fills the template by text replacement with quotes doubled, and on success calls Initiate to
 * reload. Initiate reads the first row into the properties, sets or clears the global proxy, and,
 * when an ECG directory is set, derives the temp, outbox, sent and license folders, creates any
 * that are missing and cleans sent and temp. The properties keep their defaults until Initiate has
 * loaded a row.
 */
using System;
using System.IO;
using TransferHelper;

namespace TransferApplication.Helpers
{
    public static class ApplicationParameters
    {
        public static bool CleanUp { get; set; }
        public static bool IsProxy { get; set; }
        public static string ProxyUserName { get; set; }

        public static string ProxyPassword { get; set; }

        public static string ProxyHost { get; set; }

        public static string ProxyPort { get; set; }

        public static string ECGDirectory { get; set; }

        public static string Version_Update { get; set; }

        public static string CleanupInterval { get; set; }

        public static string DriveLetter { get; set; }

        public static string ImportDirectory { get; set; }
        public static bool AutoUpdate { get; set; }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal; null passes
        /// through, and string.Replace with a null new value removes the placeholder instead.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public static void Transact(string isProxy
       , string cleanUp, string proxyUserName, string proxyPort
       , string proxyPassword, string proxyHost, string cleanupInterval, string ecgDirectory, string versionUpdate, string driveLetter, string importDir, string autoUpdate)
        {
            try
            {
                var query = string.Empty;
                var qm = new QueryManager();
                var dt = qm.GetDataTablebyQuery(Constants.QUERY_APPLICATION_PARAMETERS_SELECT, Globals.TransferAppDbPath);

                // Only the row count decides between insert and update; the existing values are
                // not compared.
                if (dt.Rows.Count == 0)
                    query = Constants.QUERY_APPLICATION_PARAMETERS_INSERT;
                else
                    query = Constants.QUERY_APPLICATION_PARAMETERS_UPDATE;


                query = query.Replace(Constants.PARAM_ISPROXY, EscapeSql(isProxy));
                query = query.Replace(Constants.PARAM_DATACLEANUP, EscapeSql(cleanUp));

                query = query.Replace(Constants.PARAM_PROXYUSERNAME, EscapeSql(proxyUserName));
                query = query.Replace(Constants.PARAM_PROXYPASSWORD, EscapeSql(proxyPassword));
                query = query.Replace(Constants.PARAM_PROXYHOST, EscapeSql(proxyHost));
                query = query.Replace(Constants.PARAM_CLEANUPINTERVAL, EscapeSql(cleanupInterval));
                query = query.Replace(Constants.PARAM_ECGDIRECTORY, EscapeSql(ecgDirectory));
                query = query.Replace(Constants.PARAM_VERSION_UPDATE, EscapeSql(versionUpdate));
                query = query.Replace(Constants.PARAM_DRIVELETTER, EscapeSql(driveLetter));
                query = query.Replace(Constants.PARAM_IMPORTDIRECTORY, EscapeSql(importDir));
                query = query.Replace(Constants.PARAM_PROXYPORT, EscapeSql(proxyPort));
                query = query.Replace(Constants.PARAM_AUTOUPDATE, EscapeSql(autoUpdate));
                // Initiate runs only when ExecuteQuery reports success, so a false result leaves
                // the properties and globals as they were.
                if (qm.ExecuteQuery(query, Globals.TransferAppDbPath))
                    Initiate();
            }
            catch (Exception exp)
            {
                // Any failure in the select, the replacements or the write reaches the caller.
                throw exp;
            }
        }

        public static void Initiate()
        {
            try
            {
                // Before first-time setup has finished, nothing is loaded and the globals are left
                // untouched.
                if (Globals.IsFirstTimeSetup()) return;
                var qm = new QueryManager();
                var dt = qm.GetDataTablebyQuery(Constants.QUERY_APPLICATION_PARAMETERS_SELECT, Globals.TransferAppDbPath);
                if (dt.Rows.Count == 0)
                {
                    return;
                }
                // A missing column value (database null) makes the flag false; text other than
                // "True" or "False" throws.
                IsProxy = dt.Rows[0]["IsProxy"] != DBNull.Value && Convert.ToBoolean(dt.Rows[0]["IsProxy"].ToString());
                // Unlike IsProxy, the raw value goes to Convert.ToBoolean, so a stored number
                // converts as nonzero meaning true, while stored text must be "True" or "False".
                CleanUp = dt.Rows[0]["DataCleanUp"] != DBNull.Value && Convert.ToBoolean(dt.Rows[0]["DataCleanUp"]);
                // A database null is DBNull, never null, so this test is never true;
                // DBNull.ToString gives an empty string, so a null column still ends up empty.
                ProxyUserName = dt.Rows[0]["ProxyUserName"] == null ? string.Empty : dt.Rows[0]["ProxyUserName"].ToString();
                ProxyPassword = dt.Rows[0]["ProxyPassword"] == null ? string.Empty : dt.Rows[0]["ProxyPassword"].ToString();
                ProxyHost = dt.Rows[0]["ProxyHost"] == null ? string.Empty : dt.Rows[0]["ProxyHost"].ToString();
                // When the column value is null, the cleanup interval falls back to the default.
                CleanupInterval = dt.Rows[0]["CleanupInterval"] == DBNull.Value ? Constants.CLEANUP_INTERVAL : dt.Rows[0]["CleanupInterval"].ToString();
                ECGDirectory = dt.Rows[0]["ECGDirectory"] == null ? string.Empty : dt.Rows[0]["ECGDirectory"].ToString();
                Version_Update = dt.Rows[0]["Version_Update"] == null ? string.Empty : dt.Rows[0]["Version_Update"].ToString();
                ProxyPort = dt.Rows[0]["ProxyPort"] == null ? string.Empty : dt.Rows[0]["ProxyPort"].ToString();
                DriveLetter = dt.Rows[0]["DriveLetter"] == null ? string.Empty : dt.Rows[0]["DriveLetter"].ToString();
                ImportDirectory = dt.Rows[0]["ImportDirectory"] == null ? string.Empty : dt.Rows[0]["ImportDirectory"].ToString();
                AutoUpdate = dt.Rows[0]["AutoUpdate"] != DBNull.Value && Convert.ToBoolean(dt.Rows[0]["AutoUpdate"]);
                // The global proxy is rebuilt on every load while IsProxy is on and cleared when
                // it is off.
                if (IsProxy)
                {
                    Globals.Proxy = Globals.GetProxy();

                }
                else
                {
                    Globals.Proxy = null;
                }
                // With no ECG directory the folder globals keep whatever values they had before.
                if (!string.IsNullOrEmpty(ECGDirectory))
                {
                    // The import directory is created on its own path, independent of the ECG
                    // directory.
                    if (!string.IsNullOrEmpty(ImportDirectory) && !Directory.Exists(ImportDirectory))
                        Directory.CreateDirectory(ImportDirectory);
                    // Only the temp path ends with a separator; the other three end at the folder
                    // name.
                    Globals.TempDirectory = ECGDirectory + Path.DirectorySeparatorChar + Constants.FOLDER_TEMP + Path.DirectorySeparatorChar;
                    Globals.OutBoxDirectory = ECGDirectory + Path.DirectorySeparatorChar + Constants.FOLDER_OUTBOX;
                    Globals.SentDirectory = ECGDirectory + Path.DirectorySeparatorChar + Constants.FOLDER_SENT;
                    Globals.LicenseDirectory = ECGDirectory + Path.DirectorySeparatorChar + "licx";
                    if (!Directory.Exists(Globals.TempDirectory))
                        Directory.CreateDirectory(Globals.TempDirectory);
                    if (!Directory.Exists(Globals.LicenseDirectory))
                        Directory.CreateDirectory(Globals.LicenseDirectory);
                    if (!Directory.Exists(Globals.OutBoxDirectory))
                        Directory.CreateDirectory(Globals.OutBoxDirectory);
                    if (!Directory.Exists(Globals.SentDirectory))
                        Directory.CreateDirectory(Globals.SentDirectory);
                    // Sent and temp are cleaned on every load, which includes each successful
                    // Transact.
                    Globals.CleanDirectory(Globals.SentDirectory);
                    Globals.CleanDirectory(Globals.TempDirectory);

                }

            }
            catch (Exception exp)
            {
                // The original exception is logged, and callers get only a generic exception with
                // a fixed message.
                ExceptionHandler.logError(exp);
                throw new Exception("App Parameters not set properly");
            }
        }
    }
}
