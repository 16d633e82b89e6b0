/*
 * Writes, prunes and reads activity-log rows in the application's SQLite database through
 * QueryManager. Insert fills a query template by text replacement, doubling single quotes in the
 * text values and stamping the current local time in the storage format. DeleteArchive removes
 * aged archive rows, and Retrieve rewrites each stored timestamp into the member's display format.
 * All three use Globals.TransferAppDbPath, so it must be set before any of them runs.
 */
using System;
using System.Data;
using TransferHelper;

namespace TransferApplication.Helpers
{
    public class ActivityLog
    {
        public const string LOGIN_TITLE = "Session start";
        public const string LOGIN_DESCRIPTION = "Current session logged in by :";
        public const string HOLTER_TITLE = "Holter details";

        /// <summary>
        /// Returns what ExecuteQuery reports, or false when building or running the query throws; a
        /// null activity or description throws at its Replace call and so yields false.
        /// </summary>
        public static bool Insert(string activity, string description, bool isError)
        {
            var qm = new QueryManager();
            try
            {
                var query = Constants.QUERY_ACTIVITY_LOG_INSERT;

                query = query.Replace(Constants.PARAM_ACTIVITY_NAME, activity.Replace("'", "''"));
                query = query.Replace(Constants.PARAM_ACTIVITY_DESCRIPTION, description.Replace("'", "''"));
                // bool.ToString gives "True" or "False", and that text goes into the query.
                query = query.Replace(Constants.PARAM_ACTIVITY_ISERROR, isError.ToString());
                query = query.Replace(Constants.PARAM_ACTIVITY_CREATEDDATETIME, Utils.FormatDateTime(DateTime.Now, Constants.DATEFORMAT_SQLITE_STORAGE));

                return qm.ExecuteQuery(query, Globals.TransferAppDbPath);
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
            }
        }


        public static void DeleteArchive()
        {
            try
            {
                var qm = new QueryManager();
                // The row's age is local now minus CreatedDatetime in days, cast to a whole
                // number; for example, a row 89.9 days old casts to 89 and stays. Any failure is
                // swallowed.
                qm.ExecuteQuery("   Delete from tArchiveActivityLog where Cast(( JulianDay(datetime(strftime('%Y-%m-%d %H:%M:%S', datetime('now','localtime')))) - JulianDay(CreatedDatetime)) as Integer) >= 90;"
                    , Globals.TransferAppDbPath);
            }
            catch (Exception)
            {
            }
        }

        public static DataTable Retrieve()
        {
            var qm = new QueryManager();
            var dt = new DataTable();
            try
            {
                var query = Constants.QUERY_ACTIVITY_LOG_SELECT;

                dt = qm.GetDataTablebyQuery(query, Globals.TransferAppDbPath);


                foreach (DataRow dr in dt.Rows)
                {
                    // The stored text is parsed with the storage format and written back in the
                    // member's DateFormat plus 24-hour time.
                    dr["CreatedDatetime"] = Utils.FormatDateTime(Utils.ValidateDateTime(dr["CreatedDatetime"].ToString(), Constants.DATEFORMAT_SQLITE_STORAGE), Globals.ElmeraMemberInstance.DateFormat + " HH:mm:ss");
                }

            }
            catch (Exception exp)
            {
                // After logging, the table comes back as filled so far, which may be empty or only
                // partly reformatted.
                ExceptionHandler.logError(exp);
            }
            return dt;
        }
    }
}
