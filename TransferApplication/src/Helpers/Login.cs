/*
 * Holds the logged-in session in static properties, which SetSession fills from one of two
 * sources. ShowLoginScreen uses a remembered login row in the SQLite database, and LogIn uses a
 * licence that has just been verified. Both read the login's parameter row, build the member
 * object stored in Globals.ElmeraMemberInstance, and then refill the translations. SQL is built by
 * replacing placeholders in query constants with values whose single quotes are doubled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SecurityManager;
using TransferHelper;

namespace TransferApplication.Helpers
{
    /// <summary>
    /// The logged-in site: loads a remembered login at start, stores a verified one, and ends the
    /// session at logout.
    /// </summary>
    public class Login
    {
        /// <summary>
        /// Zero until SetSession runs; UpdatePassword appends it to its query.
        /// </summary>
        public static int Id { get; set; }
        public static string SiteId { get; set; }
        public static string InstituteServerURL { get; set; }
        public static string TransferServerURL { get; set; }
        public static string PatchServerUrl { get; set; }

        /// <summary>
        /// Setting it to false forgets the remembered login.
        /// </summary>
        public static bool RememberMe
        {
            get { return _rememberMe; }
            set
            {
                _rememberMe = value;
                // Only false reaches the database; setting true changes the field alone.
                // SetSession writes the field directly so that loading a session runs no query.
                if (!value) new QueryManager().ExecuteQuery(Constants.QUERY_UPDATE_LOGIN_REMEMBER_ME, Globals.TransferAppDbPath);
            }
        }
        private static bool _rememberMe;

        /// <summary>
        /// False when a remembered login with a password and its parameters exists; it is then
        /// loaded and the patient screen opens directly.
        /// </summary>
        public bool ShowLoginScreen()
        {
            try
            {
                // With no database path, or on first-time setup, the login screen is shown without
                // any query.
                if (string.IsNullOrEmpty(Globals.TransferAppDbPath) || Globals.IsFirstTimeSetup()) return true;
                var qm = new QueryManager();
                DataTable login = qm.GetDataTablebyQuery(Constants.QUERY_SELECT_LOGIN_FILEPATH, Globals.TransferAppDbPath);
                // Only the first login row is considered, and it counts as remembered only if its
                // password column is non-empty.
                if (login.Rows.Count == 0 || string.IsNullOrEmpty(login.Rows[0]["Password"].ToString())) return true;
                // The parameter rows belong to that login's Id, which is substituted into the
                // query text.
                DataTable parameters = qm.GetDataTablebyQuery(Constants.QUERY_LOGINPARAMETERS_SELECT.Replace(Constants.PARAM_LOGIN_PARAM_LOGINID, login.Rows[0]["Id"].ToString()), Globals.TransferAppDbPath);
                if (parameters.Rows.Count == 0) return true;
                DataRow row = login.Rows[0];
                SetSession(Convert.ToInt32(row["Id"]), row["InstituteServerUrl"].ToString(), row["TransferServerUrl"].ToString(), row["PatchServerUrl"].ToString(),
                    row["RememberMe"].ToString().ToLower() == "true", parameters.Rows[0]);
                return false;
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing database or missing columns, is logged and falls
                // back to the login screen.
                ExceptionHandler.logError(ex);
                return true;
            }
        }

        /// <summary>
        /// Verifies the licence file through the security component (which refuses what it cannot
        /// verify by throwing), then stores the login and opens the session.
        /// </summary>
        public static void LogIn(string filePath, string password, bool rememberMe, string languageId)
        {
            LicenceInfo licence = LicenceVerifier.Verify(filePath, password);
            var qm = new QueryManager();
            // The file path has its quotes doubled inline to look up whether this licence file
            // already has a login row.
            DataTable existing = qm.GetDataTablebyQuery(Constants.QUERY_SELECT_LOGIN.Replace(Constants.PARAM_FILEPATH, filePath.Replace("'", "''")), Globals.TransferAppDbPath);
            // An existing row is updated under its Id, otherwise a new row is inserted; the Id
            // placeholder is replaced before the shared placeholders.
            string query = (existing.Rows.Count == 0 ? Constants.QUERY_INSERT_LOGIN : Constants.QUERY_UPDATE_LOGIN.Replace(Constants.PARAM_LOGIN_ID, existing.Rows[0]["Id"].ToString()))
                .Replace(Constants.PARAM_FILEPATH, Escape(filePath))
                .Replace(Constants.PARAM_PASSWORD, Escape(password))
                .Replace(Constants.PARAM_LASTLOGINDATE, Utils.FormatDateTime(DateTime.Now, Constants.DATEFORMAT_SQLITE_STORAGE))
                .Replace(Constants.PARAM_REMEMBERME, rememberMe.ToString())
                .Replace(Constants.PARAM_INSTITUTESERVERURL, Escape(licence.InstituteServerUrl))
                .Replace(Constants.PARAM_TRANSFERSERVERURL, Escape(licence.TransferServerUrl))
                .Replace(Constants.PARAM_ALTERNATETRANSFERSERVERURL, Escape(licence.AlternateTransferServerUrl))
                .Replace(Constants.PARAM_PATCHSERVERURL, Escape(licence.PatchServerUrl));
            // A failed write becomes an exception whose message is the key text
            // msgContactAdministrator.
            if (!qm.ExecuteQuery(query, Globals.TransferAppDbPath)) throw new Exception("msgContactAdministrator");
            // Read again because a freshly inserted row's Id is known only from the database.
            DataTable login = qm.GetDataTablebyQuery(Constants.QUERY_SELECT_LOGIN.Replace(Constants.PARAM_FILEPATH, filePath.Replace("'", "''")), Globals.TransferAppDbPath);
            string insert = Constants.QUERY_LOGINPARAMETERS_INSERT.Replace(Constants.PARAM_LOGIN_PARAM_LOGINID, login.Rows[0]["Id"].ToString());
            foreach (KeyValuePair<string, string> parameter in licence.Parameters)
                insert = insert.Replace("'@" + parameter.Key + "'", "'" + Escape(parameter.Value) + "'");
            // Runs after the loop, so when the licence supplies LanguageId its placeholder is
            // already gone and the chosen language is not applied.
            if (!string.IsNullOrEmpty(languageId)) insert = insert.Replace("'@LanguageId'", "'" + Escape(languageId) + "'");
            qm.ExecuteQuery(insert, Globals.TransferAppDbPath);
            DataTable parameters = qm.GetDataTablebyQuery(Constants.QUERY_LOGINPARAMETERS_SELECT.Replace(Constants.PARAM_LOGIN_PARAM_LOGINID, login.Rows[0]["Id"].ToString()), Globals.TransferAppDbPath);
            // Takes the first parameter row of this login and opens the session with the licence's
            // URLs rather than the stored ones.
            SetSession(Convert.ToInt32(login.Rows[0]["Id"]), licence.InstituteServerUrl, licence.TransferServerUrl, licence.PatchServerUrl, rememberMe, parameters.Rows[0]);
            // Logged after SetSession so that SiteId is already set.
            ActivityLog.Insert(ActivityLog.LOGIN_TITLE, ActivityLog.LOGIN_DESCRIPTION + SiteId, false);
        }

        public static void UpdatePassword()
        {
            // The session Id is appended to the end of the query text.
            new QueryManager().ExecuteQuery(Constants.QUERY_UPDATE_PASSWORD + Id, Globals.TransferAppDbPath);
        }

        private static string Escape(string value)
        {
            // Null becomes empty; O'Hara becomes O''Hara so it fits inside a quoted SQL literal.
            return (value ?? string.Empty).Replace("'", "''");
        }

        private static void SetSession(int id, string instituteServerUrl, string transferServerUrl, string patchServerUrl, bool rememberMe, DataRow parameters)
        {
            Id = id;
            InstituteServerURL = instituteServerUrl;
            TransferServerURL = transferServerUrl;
            PatchServerUrl = patchServerUrl;
            _rememberMe = rememberMe;
            // DBNull columns become empty strings through ToString, except DemoVersion, which
            // stays null so that "absent" can be told apart from "empty".
            var member = new ELMERAMember
            {
                SiteName = parameters["SiteName"].ToString(),
                SiteID = parameters["SiteID"].ToString(),
                Street = parameters["Street"].ToString(),
                Postal = parameters["Postal"].ToString(),
                City = parameters["City"].ToString(),
                InstituteName = parameters["InstituteName"].ToString(),
                Department = parameters["Department"].ToString(),
                ProductVersion = parameters["ProductVersion"].ToString(),
                Language = parameters["LanguageId"].ToString(),
                Country = parameters["Country"].ToString(),
                ApxID = parameters["ApxID"].ToString(),
                KKHID = parameters["KKHID"].ToString(),
                LKKNBID = parameters["LKKNBID"].ToString(),
                DemoVersion = parameters["DemoVersion"] == DBNull.Value ? null : parameters["DemoVersion"].ToString(),
                RemainingNo = parameters["RemainingNo"].ToString(),
                Expiration = parameters["Expiration"].ToString(),
                ExternalID = parameters["ExternalID"].ToString()
            };
            // The language picks all three date formats; any other value, including an empty one,
            // gets the Deutsch formats.
            if (member.Language == Constants.LANG_ENGLISH)
            { member.DateFormat = Constants.DATEFORMAT_ENGLISH; member.DisplayDateFormat = Constants.DISPLAYDATEFORMAT_ENGLISH; member.MaskingDateFormat = Constants.MASKINGDATEFORMAT_ENGLISH; }
            else if (member.Language == Constants.LANG_ITALY)
            { member.DateFormat = Constants.DATEFORMAT_ITALY; member.DisplayDateFormat = Constants.DISPLAYDATEFORMAT_ITALY; member.MaskingDateFormat = Constants.MASKINGDATEFORMAT_ITALY; }
            else if (member.Language == Constants.LANG_SPANISH)
            { member.DateFormat = Constants.DATEFORMAT_SPANISH; member.DisplayDateFormat = Constants.DISPLAYDATEFORMAT_SPANISH; member.MaskingDateFormat = Constants.MASKINGDATEFORMAT_SPANISH; }
            else
            { member.DateFormat = Constants.DATEFORMAT_DEUTSCH; member.DisplayDateFormat = Constants.DISPLAYDATEFORMAT_DEUTSCH; member.MaskingDateFormat = Constants.MASKINGDATEFORMAT_DEUTSCH; }
            SiteId = member.SiteID;
            Globals.ElmeraMemberInstance = member;
            // Runs last, once the new member is in Globals.
            new FormControls().FillTranslationDictionary();
        }
    }
}
