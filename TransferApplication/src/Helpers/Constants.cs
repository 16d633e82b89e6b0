/*
 * Holds file and folder names, SQLite query text, query tokens, status codes, date formats and
 * fixed strings for the transfer application, all as static or const members read through the
 * class name. Most queries carry @-prefixed tokens, usually inside SQL quotes, whose text matches
 * a PARAM_ field, so a value reaches the database only when that token is replaced in the query
 * string. Several queries are built at type initialization by concatenating the FILESTATUS_
 * integers into their text, which relies on static fields being initialized in textual order. The
 * activity-log queries work as a chain: rows are inserted with a timestamp, moved to an archive
 * table after 30 whole days, and removed from the archive after 90. The login queries pair up the
 * same way: one clears every remember-me flag, and another reads back the most recently used login
 * that still has the flag set.
 */
using System;

namespace TransferApplication.Helpers
{
    #region Transferconstants
    /// <summary>
    /// The class is not static, but every member is static or const. Plain static string and int
    /// fields can still be reassigned at runtime. The queries built from FILESTATUS_* take their
    /// text once, when the type is initialized, so a later change to those fields does not reach
    /// them.
    /// </summary>
    public class Constants
    {
        #region Database Constants
        /// <summary>
        /// Plain file names with no folder part, so they resolve against whatever base directory
        /// the caller joins them to.
        /// </summary>
        public static string dbSF = "TransDb.txt";
        public static string appdbSF = "AppDb.txt";
        public static string APITOKEN = "YOUR_API_TOKEN";
        public static string COUNTRY_GERMANY = "DE";
        public static string COUNTRY_UK = "EN";
        /// <summary>
        /// Unlike most members here, these are const, so their values are copied into each calling
        /// assembly when it is compiled; changing them needs those callers rebuilt. A URL is formed
        /// by joining a scheme, a host and URL_SEPARATOR pieces.
        /// </summary>
        public const string HTTPS = "https://";
        public const string HTTP = "http://";
        public const string URL_SEPARATOR = "/";


        public static string PROTOCOL_SRADOC = "SRAdoc";
        /// <summary>
        /// Built at initialization with the platform's directory separator. On Windows the result
        /// is the relative path "SYS\FAROS.CFG", which must still be joined to a base folder.
        /// </summary>
        public static string FAROS_CFG = "SYS" + System.IO.Path.DirectorySeparatorChar + "FAROS.CFG";
        public static string FAROS_LOG = "LOG";
        public static string ELMERA_IMPORT_XML = "elmera_import.xml";

        /// <summary>
        /// Verbatim string, so the backslashes are literal and the path is absolute on a fixed
        /// drive.
        /// </summary>
        public static string APP_FOLDER_IMPORT = @"C:\ixbedex-holter-transfer\apximport";
        /// <summary>
        /// Stored as text, not as a number, so any arithmetic with it first needs a parse of "14".
        /// </summary>
        public static string CLEANUP_INTERVAL = "14";
        /// <summary>
        /// These names have no folder part. The folder names are meant to be combined with a base
        /// path such as APP_FOLDER.
        /// </summary>
        public const string TRANSFERAPP_DB = "TransferAppDB.sqlite";
        public const string FILE_DB_PATH = "SYSDB.dll";
        public const string FOLDER_DB = "db";
        public const string FOLDER_TEMP = "temp";
        public const string FOLDER_OUTBOX = "outbox";
        public const string FOLDER_SENT = "sent";
        public const string FOLDER_LICX = "licx";
        /// <summary>
        /// Joins the machine-wide application data folder, the platform separator and the simple
        /// name of the assembly holding this class. On a typical Windows install this gives
        /// "C:\ProgramData\&lt;assembly name&gt;". Renaming the assembly moves the folder.
        /// </summary>
        public static string APP_FOLDER = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData)
                                      + System.IO.Path.DirectorySeparatorChar
                                      + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
        #endregion

        #region Database Constants
        /// <summary>
        /// This token does not appear in any query in this class.
        /// </summary>
        public static string PARAM_SERVER = "@Server";
        /// <summary>
        /// This layout sorts as text in the same order as in time and is a form SQLite's date
        /// functions parse. The JulianDay age checks in the archive queries depend on rows being
        /// stored this way.
        /// </summary>
        public static string DATEFORMAT_SQLITE_STORAGE = "yyyy-MM-dd HH:mm:ss";
        public static string DATEFORMAT_SQLITE_SHORTDATE_STORAGE = "yyyy-MM-dd";
        /// <summary>
        /// "MMM" writes the current culture's abbreviated month name, so the exported text changes
        /// with the machine's culture.
        /// </summary>
        public static string EXCEL_EXPORT_DATE_FORMAT = "dd-MMM-yyyy";
        public const string TRANSFERAPP_DB_SYSTEM = "TransferAppSysDB.sqlite";
        #endregion

        #region Constant Names
        /// <summary>
        /// The extensions keep their leading dot, the same shape Path.GetExtension returns, so the
        /// two can be compared directly.
        /// </summary>
        public static string FILE_EXTENSION_SIGNATURE = ".sig";
        public static string FILE_EXTENSION_APX = ".apx";
        /// <summary>
        /// Absolute verbatim paths with fixed drive letters, not relative to APP_FOLDER.
        /// </summary>
        public static string FILE_NAME_HTML = @"C:\ekg_data\ELMERA.html";
        public static string CERTIFICATE_STORED_FILE_NAME = @"System.Application.dll";
        #endregion

        #region Constant Values
        /// <summary>
        /// Three distinct levels, 0 to 2, for how much patient data gets validated.
        /// </summary>
        public static int VALIDATENOTHING = 0;
        public static int VALIDATEHEIGHT_WEIGHT = 1;
        public static int VALIDATEEVERYTHING = 2;
        /// <summary>
        /// The status list query exposes mgeneral.Id as StatusId, and the grid query exposes
        /// tXmlData.Status under the same name, so these codes line up with mgeneral rows. Their
        /// values are also baked into the XML insert and status-update queries at initialization.
        /// </summary>
        public static int FILESTATUS_PENDING = 73;
        public static int FILESTATUS_SENT = 74;
        public static int FILESTATUS_ERROR = 75;
        #endregion

        #region Query Parameters
        public static string PARAM_HOLTER_READFROM = "@ReadFrom";
        public static string PARAM_HOLTER_FILENAME = "@FileName";
        public static string PARAM_TYPE_POPUP_COMBO_SELECT = "@Type";
        public static string PARAM_LANGUAGEID = "@LanguageId";
        public static string PARAM_GRIDVIEW_FILENAME_DELETE = "@FileName";
        /// <summary>
        /// The token sits inside quotes in the signature queries, so the replaced MAC text becomes
        /// a string literal.
        /// </summary>
        public static string PARAM_MACSTRING = "@MacString";
        public static string PARAM_STOREDDATETIME = "@StoredDatetime";
        public static string PARAM_ID = "@Id";
        public static string PARAM_GRIDVIEW_ID = "@Id";
        public static string PARAM_ISPROXY = "@IsProxy";
        public static string PARAM_DATACLEANUP = "@DataCleanUp";
        public static string PARAM_PROXYUSERNAME = "@ProxyUserName";
        public static string PARAM_PROXYPASSWORD = "@ProxyPassword";
        public static string PARAM_PROXYHOST = "@ProxyHost";
        public static string PARAM_CLEANUPINTERVAL = "@CleanupInterval";
        public static string PARAM_ECGDIRECTORY = "@ECGDirectory";
        public static string PARAM_VERSION_UPDATE = "@Version_Update";
        public static string PARAM_PROXYPORT = "@ProxyPort";
        public static string PARAM_DRIVELETTER = "@DriveLetter";
        public static string PARAM_IMPORTDIRECTORY = "@ImportDirectory";
        public static string PARAM_AUTOUPDATE = "@AutoUpdate";
        public static string PARAM_MODEL_NAME = "@ModelName";
        #endregion


        #region Queries
        /// <summary>
        /// Reads the Value of the single zAttribute row with that fixed Id. No row gives an empty
        /// result rather than an error.
        /// </summary>
        public static string QUERY_ADMIN_PASSWORD_SELECT = @"Select Value from zAttribute where Id = 1000";

        /// <summary>
        /// Newest entries for the given MAC string come first because of the descending id order.
        /// </summary>
        public static string QUERY_SIGNATURE_LIST_SELECT = @"Select * from SignatureList where MacString = '@MacString' order by id desc";

        /// <summary>
        /// Both values are quoted, so StoredDatetime is stored as text. It should follow
        /// DATEFORMAT_SQLITE_STORAGE to sort and compare by time.
        /// </summary>
        public static string QUERY_SIGNATURE_LIST_INSERT = @"Insert into SignatureList (MacString,StoredDatetime) VALUES ('@MacString','@StoredDatetime')";

        public static string QUERY_APPLICATION_PARAMETERS_SELECT = @"Select * from ApplicationParameters";

        public static string QUERY_ACTIVITY_LOG_SELECT = @"Select * from tActivityLog order by CreatedDatetime desc";

        /// <summary>
        /// The table and column names are in single quotes, which SQLite accepts as identifiers in
        /// this position. CreatedDateTime must be in the DATEFORMAT_SQLITE_STORAGE layout:
        /// JulianDay returns NULL for text it cannot parse, NULL never satisfies "&gt;= 30", and
        /// such rows would never be archived.
        /// </summary>
        public static string QUERY_ACTIVITY_LOG_INSERT = @"INSERT INTO 'tActivityLog' 
                                                            (
                                                                'Activity',
                                                                'Description',
                                                                'IsError',
                                                                'CreatedDateTime'
                                                            )
                                                            VALUES
                                                            (
                                                                '@Activity',
                                                                '@Description',
                                                                '@IsError',
                                                                '@CreatedDateTime'
                                                            );";
        /// <summary>
        /// These match the four tokens in the activity-log insert above, one to one.
        /// </summary>
        public static string PARAM_ACTIVITY_NAME = "@Activity";
        public static string PARAM_ACTIVITY_DESCRIPTION = "@Description";
        public static string PARAM_ACTIVITY_ISERROR = "@IsError";
        public static string PARAM_ACTIVITY_CREATEDDATETIME = "@CreatedDateTime";

        /// <summary>
        /// This is an SQL expression, not a value. It yields the current local time as "YYYY-MM-DD
        /// HH:MM:SS" only when it is placed unquoted in a query; inside quotes it would be stored
        /// as the literal text.
        /// </summary>
        public const string LOCALEDATE = "datetime(strftime('%Y-%m-%d %H:%M:%S', datetime('now','localtime')))";

        /// <summary>
        /// Runs as two statements: first it copies every tActivityLog row at least 30 whole days
        /// old into the archive, then it deletes the same rows. The age is the JulianDay difference
        /// truncated by the integer cast. A row 30 days and 2 hours old gives about 30.08, then 30,
        /// and moves. A row 29 days and 23 hours old gives about 29.96, then 29, and stays. "select
        /// *" fills the five archive columns by position, so tActivityLog's column order must match
        /// that list.
        /// </summary>
        public const string QUERY_ACTIVITYLOG_ARCHIVE = @"  Insert into tArchiveActivityLog (ActivityLogId ,Activity,Description,IsError,CreatedDatetime)
                                                            select * from tActivityLog  where Cast(( JulianDay(datetime(strftime('%Y-%m-%d %H:%M:%S', datetime('now','localtime')))) - JulianDay(CreatedDatetime)) as Integer) >= 30;
                                                            Delete from tActivityLog
                                                            where  Cast(( JulianDay(datetime(strftime('%Y-%m-%d %H:%M:%S', datetime('now','localtime')))) - JulianDay(CreatedDatetime)) as Integer) >= 30;";
        /// <summary>
        /// ISSUE:8514 MACRO - Activity log file Purge / keep only last 90 days
        /// </summary>
        public const string QUERY_ARCHIVE_ACTIVITYLOG_DELETE = @"   Delete from tArchiveActivityLog where Cast(( JulianDay(datetime(strftime('%Y-%m-%d %H:%M:%S', datetime('now','localtime')))) - JulianDay(CreatedDatetime)) as Integer) >= 90;";

        /// <summary>
        /// The twelve columns and twelve quoted tokens sit in the same order. Because every value
        /// is quoted, numbers such as the port and flags such as IsProxy are stored as text.
        /// </summary>
        public static string QUERY_APPLICATION_PARAMETERS_INSERT= @"Insert into ApplicationParameters
                                                                    (
                                                                        IsProxy,
                                                                        DataCleanUp,
                                                                        ProxyUserName,
                                                                        ProxyPassword,
                                                                        ProxyHost,
                                                                        CleanupInterval,
                                                                        ECGDirectory,
                                                                        Version_Update,
                                                                        ProxyPort,
                                                                        DriveLetter,
                                                                        ImportDirectory,
                                                                        AutoUpdate
                                                                    )
                                                                    VALUES
                                                                    (
                                                                        '@IsProxy',
                                                                        '@DataCleanUp', 
                                                                        '@ProxyUserName', 
                                                                        '@ProxyPassword', 
                                                                        '@ProxyHost', 
                                                                        '@CleanupInterval', 
                                                                        '@ECGDirectory', 
                                                                        '@Version_Update', 
                                                                        '@ProxyPort', 
                                                                        '@DriveLetter',
                                                                        '@ImportDirectory',
                                                                        '@AutoUpdate'
                                                                    )";

        /// <summary>
        /// There is no WHERE clause, so every row of ApplicationParameters gets the same values.
        /// The statement acts as a single-record settings update, and it changes nothing when the
        /// table is still empty, so the insert above must run first.
        /// </summary>
        public static string QUERY_APPLICATION_PARAMETERS_UPDATE= @"Update ApplicationParameters
                                                                     set    IsProxy = '@IsProxy', 
                                                                            DataCleanUp = '@DataCleanUp', 
                                                                            ProxyUserName = '@ProxyUserName', 
                                                                            ProxyPassword = '@ProxyPassword', 
                                                                            ProxyHost = '@ProxyHost', 
                                                                            CleanupInterval = '@CleanupInterval', 
                                                                            ECGDirectory = '@ECGDirectory', 
                                                                            Version_Update = '@Version_Update', 
                                                                            ProxyPort = '@ProxyPort', 
                                                                            DriveLetter = '@DriveLetter',
                                                                            ImportDirectory = '@ImportDirectory',
                                                                            AutoUpdate = '@AutoUpdate'";

        public static string QUERY_GRIDVIEW_STATUS_SELECT = "Select Id as StatusId, (Select Text from mgeneralbyLanguage where LanguageId = @LanguageId and mgeneralId = mgeneral.Id)  as Status,Value from mgeneral";

        /// <summary>
        /// ISSUE:8509 MACRO - Multiple Holter formats are not estimated
        /// </summary>
        public static string QUERY_GRIDVIEW_SELECT = "Select Id,IFNULL(Name_M_First_names,'') as Firstname , IFNULL(Name_M_Last_name,'') as Lastname  ,Patient_M_Patient_id as PatientId, FileName ,Patient_M_Patients_birth_date as DOB, Status as StatusId,CreatedDatetime,Equipment_M_Institution_name as Institute from tXmlData ";
        
        /// <summary>
        /// Removes every row with that exact file name, not just one, if the name appears more than
        /// once.
        /// </summary>
        public static string QUERY_GRIDVIEW_DELETE_FILENAME = "Delete from tXmlData where FileName = '@FileName'";

        public static string QUERY_GRIDVIEW_DELETE_ID = "Delete from tXmlData where Id = '@Id'";

        public static string QUERY_POPUP_COMBO_SELECT = @"Select (Select Sequence from mgeneral where mgeneral.Id = mgeneralId) as sequencenumber,mgeneralId as Id,Text as Name from mgeneralbylanguage where mgeneralId in (Select Id from mgeneral  where MasterType = (Select Id from zAttribute where Type = 'MasterType' and Value = '@Type')) and languageId = @LanguageId  order by sequencenumber";

        /// <summary>
        /// ISSUE:8509 MACRO - Multiple Holter formats are not estimated
        /// </summary>
        public static string QUERY_IDENTIFY_HOLTER_FILE_NAME_SELECT = "Select hd.*,(Select h.ModelName from Holter h where h.Id = hd.HolterId ) as HolterName from HolterFiles hd where lower(hd.InputFileName)  like '%@FileName%' and hd.IsExtensionOnly = 'FALSE' and hd.HolterId in (Select Holter.Id from Holter where Readfrom in (@ReadFrom))";

        public static string QUERY_IDENTIFY_HOLTER_FILE_EXTENSION_SELECT = "Select hd.*,(Select h.ModelName from Holter h where h.Id = hd.HolterId ) as HolterName from HolterFiles hd where lower(hd.InputFileName)   like '%@FileName%' and hd.IsExtensionOnly = 'TRUE' and hd.HolterId in (Select Holter.Id from Holter where Readfrom in (@ReadFrom))";

        /// <summary>
        /// Compares the lowercased ModelName for equality, so the model name must be supplied in
        /// lowercase to match. Rows with ReadFrom 51 are excluded.
        /// </summary>
        public static string QUERY_HOLTER_ONLY_IMPORT = "Select ModelName from Holter where ReadFrom <> 51 and lower(ModelName) = '@ModelName'";
        #endregion

        #region ECG XML Insert
        /// <summary>
        /// Each column has a token of the same name in the same position, with one exception:
        /// Status receives FILESTATUS_PENDING concatenated at initialization, so the stored text
        /// holds a bare 73 and every new row starts pending. The token for the time-zone column is
        /// spelled "TimezoneId" while the column is "TimeZoneId", so a case-sensitive replacement
        /// must use the token's spelling.
        /// </summary>
        public static string QUERY_INSERT_XMLDATA = @"INSERT INTO tXmlData (
                         Name_M_First_names,
                         Name_M_Last_name,
                         Patient_M_Patients_birth_date,
                         Patient_M_Patient_id,
                         Patient_M_Patients_sex,
                         Patient_M_Other_id,
                         Patient_M_Patient_comments,
                         ClinicalTrialSubject_M_Clinical_trial_sponsor_name,
                         ClinicalTrialSubject_M_Clinical_trial_protocol_id,
                         ClinicalTrialSubject_M_Clinical_trial_protocol_name,
                         ClinicalTrialSubject_M_Clinical_trial_site_id,
                         ClinicalTrialSubject_M_Clinical_trial_site_name,
                         ClinicalTrialSubject_M_Clinical_trial_subject_id,
                         ClinicalTrialSubject_M_Clinical_trial_subject_reading_id,
                         Medical_M_Medical_alerts,
                         Medical_M_Contrast_allergies,
                         Medical_M_Additional_patient_history,
                         Medical_M_Pregnancy_status,
                         Medical_M_Special_needs,
                         Medical_M_Patient_state,
                         Study_M_Study_instance_uid,
                         Study_M_Study_date,
                         Study_M_Study_description,
                         PatientStudy_M_Patients_age,
                         PatientStudy_M_Patients_size,
                         PatientStudy_M_Patients_weight,
                         PatientStudy_M_Patients_occupation,
                         PatientStudy_M_Smoking_status,
                         PatientStudy_M_Admitting_diagnosis_code_sequence,
                         Series_M_Series_instance_uid,
                         Series_M_Modality,
                         Series_M_Series_date_time,
                         Series_M_Protocol_name,
                         Series_M_Series_comment,
                         Equipment_M_Manufacturer,
                         Equipment_M_Institution_name,
                         Equipment_M_Institutional_department_name,
                         Equipment_M_Manufacturers_model_name,
                         Equipment_M_Device_serial_number,
                         Equipment_M_Software_versions,
                         InstitutionAddress_M_Street,
                         InstitutionAddress_M_City,
                         InstitutionAddress_M_Region,
                         InstitutionAddress_M_Country,
                         InstitutionAddress_M_Language,
                         InstitutionAddress_M_Postal_code,
                         InstitutionAddress_M_Phone,
                         InstitutionAddress_M_Mobile_phone,
                         InstitutionAddress_M_Fax,
                         InstitutionAddress_M_Email,
                         InstitutionAddress_M_CcEmail,
                         InstitutionAddress_M_Reply,
                         InstitutionAddress_M_Web_url,
                         InstitutionAddress_M_Apx_id,
                         InstitutionAddress_M_Kkh_id,
                         InstitutionAddress_M_Lkknb_id,
                         InstitutionAddress_M_External_id,
                         InstitutionAddress_M_TimeZoneId,
                         Content_M_Sop_instance_uid,
                         Content_M_Sop_class_uid,
                         Content_M_Instance_number,
                         Content_M_Acquisition_date_time,
                         Content_M_Content_date_time,
                         Content_M_Extension,
                         Content_M_Mime_type,
                         Content_M_Content_url,
                         Content_M_Signature,
                         Referenced_content_sequence_Referenced_sop_instance_uid,
                         [Status],
                         CreatedDatetime,
                         FileName,
                         SentDatetime
                     )
                     VALUES (
                         '@Name_M_First_names',
                         '@Name_M_Last_name',
                         '@Patient_M_Patients_birth_date',
                         '@Patient_M_Patient_id',
                         '@Patient_M_Patients_sex',
                         '@Patient_M_Other_id',
                         '@Patient_M_Patient_comments',
                         '@ClinicalTrialSubject_M_Clinical_trial_sponsor_name',
                         '@ClinicalTrialSubject_M_Clinical_trial_protocol_id',
                         '@ClinicalTrialSubject_M_Clinical_trial_protocol_name',
                         '@ClinicalTrialSubject_M_Clinical_trial_site_id',
                         '@ClinicalTrialSubject_M_Clinical_trial_site_name',
                         '@ClinicalTrialSubject_M_Clinical_trial_subject_id',
                         '@ClinicalTrialSubject_M_Clinical_trial_subject_reading_id',
                         '@Medical_M_Medical_alerts',
                         '@Medical_M_Contrast_allergies',
                         '@Medical_M_Additional_patient_history',
                         '@Medical_M_Pregnancy_status',
                         '@Medical_M_Special_needs',
                         '@Medical_M_Patient_state',
                         '@Study_M_Study_instance_uid',
                         '@Study_M_Study_date',
                         '@Study_M_Study_description',
                         '@PatientStudy_M_Patients_age',
                         '@PatientStudy_M_Patients_size',
                         '@PatientStudy_M_Patients_weight',
                         '@PatientStudy_M_Patients_occupation',
                         '@PatientStudy_M_Smoking_status',
                         '@PatientStudy_M_Admitting_diagnosis_code_sequence',
                         '@Series_M_Series_instance_uid',
                         '@Series_M_Modality',
                         '@Series_M_Series_date_time',
                         '@Series_M_Protocol_name',
                         '@Series_M_Series_comment',
                         '@Equipment_M_Manufacturer',
                         '@Equipment_M_Institution_name',
                         '@Equipment_M_Institutional_department_name',
                         '@Equipment_M_Manufacturers_model_name',
                         '@Equipment_M_Device_serial_number',
                         '@Equipment_M_Software_versions',
                         '@InstitutionAddress_M_Street',
                         '@InstitutionAddress_M_City',
                         '@InstitutionAddress_M_Region',
                         '@InstitutionAddress_M_Country',
                         '@InstitutionAddress_M_Language',
                         '@InstitutionAddress_M_Postal_code',
                         '@InstitutionAddress_M_Phone',
                         '@InstitutionAddress_M_Mobile_phone',
                         '@InstitutionAddress_M_Fax',
                         '@InstitutionAddress_M_Email',
                         '@InstitutionAddress_M_CcEmail',
                         '@InstitutionAddress_M_Reply',
                         '@InstitutionAddress_M_Web_url',
                         '@InstitutionAddress_M_Apx_id',
                         '@InstitutionAddress_M_Kkh_id',
                         '@InstitutionAddress_M_Lkknb_id',
                         '@InstitutionAddress_M_External_id',
                         '@InstitutionAddress_M_TimezoneId',
                         '@Content_M_Sop_instance_uid',
                         '@Content_M_Sop_class_uid',
                         '@Content_M_Instance_number',
                         '@Content_M_Acquisition_date_time',
                         '@Content_M_Content_date_time',
                         '@Content_M_Extension',
                         '@Content_M_Mime_type',
                         '@Content_M_Content_url',
                         '@Content_M_Signature',
                         '@Referenced_content_sequence_Referenced_sop_instance_uid',
                         " + FILESTATUS_PENDING + ",'@CreatedDatetime','@FileName','@SentDatetime');";
        #endregion


        #region LoginParameters
        public static string PARAM_LOGIN_PARAM_LOGINID = "@LoginId";
        public static string PARAM_LOGIN_PARAM_SITENAME = "@SiteName";
        public static string PARAM_LOGIN_PARAM_SITEID = "@SiteID";
        public static string PARAM_LOGIN_PARAM_STREET = "@Street";
        public static string PARAM_LOGIN_PARAM_POSTAL = "@Postal";
        public static string PARAM_LOGIN_PARAM_CITY = "@City";
        public static string PARAM_LOGIN_PARAM_INSTITUTENAME = "@InstituteName";
        public static string PARAM_LOGIN_PARAM_DEPARTMENT = "@Department";
        public static string PARAM_LOGIN_PARAM_PRODUCTVERSION = "@ProductVersion";
        public static string PARAM_LOGIN_PARAM_LANGUAGEID = "@LanguageId";
        public static string PARAM_LOGIN_PARAM_COUNTRY = "@Country";
        public static string PARAM_LOGIN_PARAM_APXID = "@ApxID";
        public static string PARAM_LOGIN_PARAM_KKHID = "@KKHID";
        public static string PARAM_LOGIN_PARAM_LKKNBID = "@LKKNBID";
        public static string PARAM_LOGIN_PARAM_DEMOVERSION = "@DemoVersion";
        public static string PARAM_LOGIN_PARAM_REMAININGNO = "@RemainingNo";
        public static string PARAM_LOGIN_PARAM_EXPIRATION = "@Expiration";
        public static string PARAM_LOGIN_PARAM_EXTERNALID = "@ExternalID";
        #endregion

        #region LOGIN
        public static string PARAM_FILEPATH = "@FilePath";
        public static string PARAM_PASSWORD = "@Password";
        public static string PARAM_INSTITUTESERVERURL = "@InstituteServerURL";
        public static string PARAM_TRANSFERSERVERURL = "@TransferServerURL";
        public static string PARAM_ALTERNATETRANSFERSERVERURL = "@AlternateTransferServerURL";
        public static string PARAM_LASTLOGINDATE = "@LastLogInDate";
        public static string PARAM_REMEMBERME = "@RememberMe";
        public static string PARAM_PATCHSERVERURL = "@PatchServerUrl";
        public static string PARAM_LOGIN_ID = "@Id";

        /// <summary>
        /// Ends with "where Id = ", so the login id must be appended to the text before it runs. It
        /// blanks the stored password of that one row.
        /// </summary>
        public static string QUERY_UPDATE_PASSWORD = "Update Login set Password = '' where Id = ";
        /// <summary>
        /// Matches the file path exactly, with no case folding.
        /// </summary>
        public static string QUERY_SELECT_LOGIN = "Select Id from  Login where FilePath = '@FilePath' ";
        /// <summary>
        /// Picks the most recent login whose RememberMe reads 'true' in any letter case. "Most
        /// recent" follows the stored LastLoginDate text, so the order is by time only when dates
        /// use a sortable layout such as DATEFORMAT_SQLITE_STORAGE.
        /// </summary>
        public static string QUERY_SELECT_LOGIN_FILEPATH = "Select * from  Login where lower(RememberMe) = 'true' order by LastLoginDate desc  limit 1";
        /// <summary>
        /// All eight values are quoted, so RememberMe is stored as text; the select above finds it
        /// only if that text lowercases to 'true'.
        /// </summary>
        public static string QUERY_INSERT_LOGIN = "Insert into Login (FilePath,Password,LastLogInDate,RememberMe,InstituteServerURL,TransferServerURL,AlternateTransferServerURL,PatchServerUrl) values ('@FilePath','@Password','@LastLogInDate','@RememberMe','@InstituteServerURL','@TransferServerURL','@AlternateTransferServerURL','@PatchServerUrl') ";
        public static string QUERY_UPDATE_LOGIN = "Update Login set FilePath = '@FilePath',Password = '@Password',LastLogInDate = '@LastLogInDate' ,RememberMe = '@RememberMe',InstituteServerURL = '@InstituteServerURL' ,TransferServerURL = '@TransferServerURL',AlternateTransferServerURL = '@AlternateTransferServerURL',PatchServerUrl='@PatchServerUrl'  where Id = @Id";
        /// <summary>
        /// Sets RememberMe to '0' on every Login row. After this the remembered-login select
        /// returns nothing until a row is saved again with a true flag.
        /// </summary>
        public static string QUERY_UPDATE_LOGIN_REMEMBER_ME = "Update Login set RememberMe = '0'";
        #endregion
        #region ECGTOOLSCONST
        /// <summary>
        /// tXMLData, tXmlData and txmlData name the same table, because SQLite identifiers are
        /// case-insensitive. This update writes the file name and the signature of one row by its
        /// bare-number Id.
        /// </summary>
        public static string UPDATEFILENAME_QUERY = @"update tXMLData set FileName = '@FileName',Content_M_Signature = '@Signature' where Id = @Id";
        public static string SELECT_FILE_EXISTS = @"Select Id from tXmlData where FileName = '@FileName'";
        /// <summary>
        /// The concatenation produces "Status = 74" in the text. The sent time comes from SQLite's
        /// local clock, not from the caller.
        /// </summary>
        public static string UPDATE_STATUS_QUERY_SENT = "update tXMLData set Status = " + FILESTATUS_SENT + " , SentDateTime = datetime('now','localtime') where Id = @Id";
        /// <summary>
        /// Resets the newest row by CreatedDatetime, not by Id, back to pending and blanks its sent
        /// time. If two rows share the newest timestamp, SQLite decides which one limit 1 picks.
        /// </summary>
        public static string UPDATE_STATUS_QUERY_PENDING = "update tXMLData set Status = " + FILESTATUS_PENDING + ", SentDateTime = '' where Id = (Select Id from txmlData order by CreatedDatetime desc limit 1)";
        /// <summary>
        /// Records the error text as a quoted literal, so the replaced message becomes one string
        /// value.
        /// </summary>
        public static string UPDATE_ERROR_STATUS_QUERY = "update tXMLData set Status = " + FILESTATUS_ERROR + ",ErrorMessage = '@ErrorMessage' where Id = @Id";
        public static string QUERY_SELECT_XMLDATA = @"Select * from tXMLData order by Id desc limit 1";
        /// <summary>
        /// The concatenation gives "Status in (75,73)": every row that has failed or is still
        /// waiting, and none that was sent.
        /// </summary>
        public static string QUERY_SELECT_XMLDATA_ERROR_PENDING = "Select * from tXMLData where Status in (" + FILESTATUS_ERROR + "," + FILESTATUS_PENDING + ")";

        /// <summary>
        /// Returns every mGeneral row's Id and Value; mGeneral and mgeneral are the same table in
        /// SQLite.
        /// </summary>
        public static string QUERY_CODES_SELECT = "select Id , Value from mGeneral";

        /// <summary>
        /// The query diagnosiscodes insert
        /// </summary>
        public static string QUERY_DIAGNOSISCODES_INSERT = "insert into tDiagnosisCodes (tXmlId,DiagnosisCOdeId ,CodeMeaning ,CodingVersion ,CodingScheme) ";

        /// <summary>
        /// The query diagnosiscodes delete
        /// </summary>
        public static string QUERY_DIAGNOSISCODES_DELETE = "delete from tDiagnosisCodes where tXmlId = @Id";

        /// <summary>
        /// The query diagnosiscodes select
        /// </summary>
        public static string QUERY_DIAGNOSISCODES_SELECT = @"Select DiagnosisCodeId,CodeMeaning , CodingVersion ,CodingScheme from tDIagnosisCodes where tXmlId =@RecId";

        /// <summary>
        /// The query loginparameters insert
        /// </summary>
        public static string QUERY_LOGINPARAMETERS_INSERT = @"Insert into LoginParameters 
                                                                        (
	                                                                        'LoginId',
	                                                                        'SiteName',
	                                                                        'SiteID',
	                                                                        'Street',
	                                                                        'Postal',
	                                                                        'City',
	                                                                        'InstituteName',
	                                                                        'Department',
	                                                                        'ProductVersion',
	                                                                        'LanguageId',
	                                                                        'Country',
	                                                                        'ApxID',
	                                                                        'KKHID',
	                                                                        'LKKNBID',
	                                                                        'DemoVersion',
	                                                                        'RemainingNo',
	                                                                        'Expiration',
	                                                                        'ExternalID'
                                                                        )
                                                                        values
                                                                        (
	                                                                        '@LoginId',
	                                                                        '@SiteName',
	                                                                        '@SiteID',
	                                                                        '@Street',
	                                                                        '@Postal',
	                                                                        '@City',
	                                                                        '@InstituteName',
	                                                                        '@Department',
	                                                                        '@ProductVersion',
	                                                                        '@LanguageId',
	                                                                        '@Country',
	                                                                        '@ApxID',
	                                                                        '@KKHID',
	                                                                        '@LKKNBID',
	                                                                        '@DemoVersion',
	                                                                        '@RemainingNo',
	                                                                        '@Expiration',
	                                                                        '@ExternalID'
                                                                        )";

        /// <summary>
        /// The query loginparameters select
        /// </summary>
        public static string QUERY_LOGINPARAMETERS_SELECT = @"Select 
	                                                                LoginId,
	                                                                SiteName,
	                                                                SiteID,
	                                                                Street,
	                                                                Postal,
	                                                                City,
	                                                                InstituteName,
	                                                                Department,
	                                                                ProductVersion,
	                                                                LanguageId,
	                                                                Country,
	                                                                ApxID,
	                                                                KKHID,
	                                                                LKKNBID,
	                                                                DemoVersion,
	                                                                RemainingNo,
	                                                                Expiration,
	                                                                ExternalID
                                                            from    LoginParameters
                                                            where   LoginId = @LoginId
                                                            order by id desc limit 1";
        #endregion

        /// <summary>
        /// The holter name
        /// </summary>
        public static string HOLTERNAME = @"CardioScout";

        /// <summary>
        /// Protocol id strings. Each V2 id ends with a suffix that matches one of the protocol-name
        /// fields further down.
        /// </summary>
        public static readonly string ixbedexProtocolID_V1 = "ixbedex0001_0905";
        public static readonly string ixbedexProtocolID_V2_PHYS = "ixbedex0001_1006_PHYSICIAN";
        public static readonly string ixbedexProtocolID_V2_24 = "ixbedex0001_1006_ELMERA24";
        public static readonly string ixbedexProtocolID_V2_PHYS_AND_24 = "ixbedex0001_1006_PHYS_AND_ELMERA24";

        public static readonly string ixbedexProtocolID_V2_PHARM = "ixbedex0001_1006_PHARMACY";

        public static readonly string ixbedexProtocolID_V2_CLINIC = "ixbedex0001_1006_CLINIC";

        public static readonly string ixbedexProtocolID_V2_CLINIC_A = "ixbedex0001_1006_CLINIC_A";

        /// <summary>
        /// A marker value kept apart from the protocol ids.
        /// </summary>
        public static readonly string ixbedexProtocolID_EXPIRED = "EXPIRED";

        /// <summary>
        /// The ixbedex protocol name v1
        /// </summary>
        public static readonly string ixbedexProtocolName_V1 = "elmera4";
        /// <summary>
        /// These follow the V2 protocol ids above in the same order, so an id and its name can be
        /// paired by their suffix.
        /// </summary>
        public static readonly string ixbedexProtocolName_V2_PHYS = "elmera4_physician";
        public static readonly string ixbedexProtocolName_V2_24 = "elmera4_24";
        public static readonly string ixbedexProtocolName_V2_PHYS_AND_24 = "elmera4_phys_and_24";
        public static readonly string ixbedexProtocolName_V2_PHARM = "elmera4_pharmacy";

        public static readonly string ixbedexProtocolName_V2_CLINIC = "elmera4_clinic";

        public static readonly string ixbedexProtocolName_V2_CLINIC_A = "elmera4_clinic_a";
        /// <summary>
        /// The ixbedex sponsor
        /// </summary>
        public static readonly string ixbedexSponsor = "ixbedex medical technologies gmbh";

        /// <summary>
        /// The elmera document
        /// </summary>
        public static readonly string ELMERA_DOC = "elmera_doc";
        /// <summary>
        /// Lowercase identifiers compared as exact text.
        /// </summary>
        public static readonly string ELMERA_24 = "elmera_24";
        public static readonly string ELMERA_DOC_AND_24 = "elmera_doc_and_24";
        public static readonly string ELMERA_SCREEN = "elmera_screen";

        public static readonly string ELMERA_CLINIC = "elmera_clinic";
        public static readonly string ELMERA_CLINIC_A = "elmera_clinic_a";

        public static readonly string ELMERA_CLINIC_A_OVERVIEW = "elmera_clinic_a_overview";

        /// <summary>
        /// The elmera full export
        /// </summary>
        public static readonly string ELMERA_FULL_EXPORT = "elmera_full_export";

        /// <summary>
        /// Uppercase tokens compared as exact text, so case matters.
        /// </summary>
        public static readonly string RE_ACQUISITION = "RE_ACQUISITION";
        public static readonly string TEST_ACQUISITION = "TEST_ACQUISITION";
        public static readonly string PATIENT_EDIT = "PATIENT_EDIT";
        public static readonly string DEMO_APP = "DEMO";
        public static readonly string EVDETO = "EVDETO";
        public static readonly string TELVETRA = "TELVETRA";
        public static readonly string BOD = "BOD";
        /// <summary>
        /// The dicom yes string
        /// </summary>
        public static readonly string DICOM_YES_STRING = "YES";

        /// <summary>
        /// The dicom no string
        /// </summary>
        public static readonly string DICOM_NO_STRING = "NO";

        /// <summary>
        /// The dicom unknown string
        /// </summary>
        public static readonly string DICOM_UNKNOWN_STRING = "UNKNOWN";

        /// <summary>
        /// The sex male
        /// </summary>
        public static readonly string SEX_MALE = "M";

        /// <summary>
        /// The sex female
        /// </summary>
        public static readonly string SEX_FEMALE = "F";

        /// <summary>
        /// The sex unknown
        /// </summary>
        public static readonly string SEX_UNKNOWN = "U";

        /// <summary>
        /// The smoking yes
        /// </summary>
        public static readonly string SMOKING_YES = "YES";

        /// <summary>
        /// The smoking no
        /// </summary>
        public static readonly string SMOKING_NO = "NO";

        /// <summary>
        /// The smoking unknown
        /// </summary>
        public static readonly string SMOKING_UNKNOWN = "UNKNOWN";

        /// <summary>
        /// The lang english
        /// </summary>
        public static readonly string LANG_ENGLISH = "1";

        /// <summary>
        /// The lang deutsch
        /// </summary>
        public static readonly string LANG_DEUTSCH = "2";

        /// <summary>
        /// The lang italy
        /// </summary>
        public static readonly string LANG_ITALY = "3";

        /// <summary>
        /// The lang spanish
        /// </summary>
        public static readonly string LANG_SPANISH = "4";

        /// <summary>
        /// The dateformat english
        /// </summary>
        public static readonly string DATEFORMAT_ENGLISH = "dd/MM/yyyy";

        /// <summary>
        /// The displaydateformat english
        /// </summary>
        public static readonly string DISPLAYDATEFORMAT_ENGLISH = "dd/MM/yyyy";

        /// <summary>
        /// In .NET format strings "/" is the culture's date separator, so "dd/MM/yyyy" renders with
        /// dots or dashes under cultures that use them. Each mask has a digit slot for each
        /// character of its date format, with the separators kept.
        /// </summary>
        public static readonly string MASKINGDATEFORMAT_ENGLISH = "00/00/0000";

        /// <summary>
        /// The dateformat deutsch
        /// </summary>
        public static readonly string DATEFORMAT_DEUTSCH = "dd.MM.yyyy";

        /// <summary>
        /// The displaydateformat deutsch
        /// </summary>
        public static readonly string DISPLAYDATEFORMAT_DEUTSCH = "TT.MM.JJJJ";
        /// <summary>
        /// Matches "dd.MM.yyyy" slot by slot, with the dots as literals.
        /// </summary>
        public static readonly string MASKINGDATEFORMAT_DEUTSCH = "00.00.0000";

        /// <summary>
        /// The dateformat italy
        /// </summary>
        public static readonly string DATEFORMAT_ITALY = "dd/MM/yyyy";

        /// <summary>
        /// The displaydateformat italy
        /// </summary>
        public static readonly string DISPLAYDATEFORMAT_ITALY = "gg/mm/yyyy";
        /// <summary>
        /// Same digit layout as the English mask, matching "dd/MM/yyyy".
        /// </summary>
        public static readonly string MASKINGDATEFORMAT_ITALY = "00/00/0000";

        /// <summary>
        /// The dateformat spanish
        /// </summary>
        public static readonly string DATEFORMAT_SPANISH = "dd/MM/yyyy";

        /// <summary>
        /// The displaydateformat spanish
        /// </summary>
        public static readonly string DISPLAYDATEFORMAT_SPANISH = "dd/mm/aaaa";

        /// <summary>
        /// Same digit layout as the English and Italian masks.
        /// </summary>
        public static readonly string MASKINGDATEFORMAT_SPANISH = "00/00/0000";

        /// <summary>
        /// The pregnancy status
        /// </summary>
        public static readonly int PREGNANCY_STATUS = -1;

        /// <summary>
        /// The xmldateformat
        /// </summary>
        public static readonly string XMLDATEFORMAT = "yyyy-MM-dd";

        /// <summary>
        /// The dashes are literal, unlike "/", so the output keeps dashes under any culture.
        /// </summary>
        public static readonly string SHORTDATE = "dd-MM-yyyy";

        /// <summary>
        /// "hh" is the 12-hour clock and "tt" the AM/PM marker. For example, 21:36 renders as
        /// "09:36 PM" under an English culture, and "tt" is empty under cultures without such
        /// markers.
        /// </summary>
        public static readonly string LONGDATE = "dd-MM-yyyy hh:mm tt";
        /// <summary>
        /// The xmldatedisplayformat
        /// </summary>
        public static readonly string XMLDATEDISPLAYFORMAT = "yyyy-MM-ddTHH:mm:ss.fffzzz"; //2012-02-09T09:36:41.000+01:00

        /// <summary>
        /// The modality
        /// </summary>
        public static readonly string MODALITY = "ECG";

        /// <summary>
        /// The software version
        /// </summary>
        public static readonly string SOFTWARE_VERSION = "Version " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

        /// <summary>
        /// An uppercase marker, not a standard MIME type string.
        /// </summary>
        public static readonly string MIMETYPE = "APX";

        /// <summary>
        /// The picomedfiles
        /// </summary>
        public static readonly string[] PICOMEDFILES = { "ecg.dat", "rec.inf", "patient.0" };

        /// <summary>
        /// The picomedfiles
        /// </summary>
        public static readonly string[] PICOMEDFILESEXTENSIONS = { ".dat", ".inf", ".0" };

        /// <summary>
        /// The rec
        /// </summary>
        public const string REC = ".inf";

        /// <summary>
        /// The o
        /// </summary>
        public const string O = ".0";

        /// <summary>
        /// The dat
        /// </summary>
        public const string DAT = ".dat";

        /// <summary>
        /// Includes the trailing carriage return and line feed, so a response compared for equality
        /// must keep its line ending. A trimmed "SUCCESS" would not match.
        /// </summary>
        public const string SUCCESSRESPONSE = "SUCCESS\r\n";

        /// <summary>
        /// A fixed name string, used as-is.
        /// </summary>
        public const string PATIENT_NAME = "Anonymous";

        /// <summary>
        /// The manufacturer
        /// </summary>
        public static readonly string MANUFACTURER = "Picomed";

        /// <summary>
        /// The manufacturer model
        /// </summary>
        public static readonly string MANUFACTURER_MODEL = "Picomed";

        /// <summary>
        /// Written in the yyyy-MM-dd shape of XMLDATEFORMAT, so it parses with the same pattern as
        /// real dates.
        /// </summary>
        public const string XML_DOB = "1800-01-01";

        /// <summary>
        /// Issue:8942 ELMERA5.0 - Update Validation on the Transfer App
        /// </summary>
        public static readonly int[] IV_INCLUDE_SPORT = new int[] { 7, 8 };
        /// <summary>
        /// Each array is a set of integer ids. readonly stops the field from being pointed at
        /// another array, but the elements of an array can still be changed at runtime.
        /// </summary>
        public static readonly int[] IV_INCLUDE_HYPERTENSION = new int[] { 11 };
        public static readonly int[] IV_INCLUDE_INFARCTION = new int[] { 39 };
        public static readonly int[] IV_INCLUDE_SLEEP_APNEA = new int[] { 15, 16, 17 };
        public static readonly int[] IV_INCLUDE_DIABETES = new int[] { 20, 21, 22 };
        public static readonly int[] IV_INCLUDE_DEMENTIA = new int[] { 25, 26 };
        public static readonly int[] IV_INCLUDE_CORONARY_HD = new int[] { 33, 34, 35, 36 };
        public static readonly int[] IV_INCLUDE_CARDIAC_INSUFFICIENCY = new int[] { 42, 43, 44, 45 };
        public static readonly int[] IV_INCLUDE_THROMBO = new int[] { 48, 49 };
        public static readonly int[] IV_INCLUDE_COPD = new int[] { 65, 66 };
        /// <summary>
        /// A single flag value, 1, kept as const.
        /// </summary>
        public const int COPD_INCLUDE_INSURANCE = 1;
        #region Build Manager Service
        /// <summary>
        /// The base service address ends with "/", so an operation name can be appended directly.
        /// </summary>
        public const string BUILDSERVICEURL = @"http://203.0.113.10:8196/BuildManagerService.svc/";
        /// <summary>
        /// File names including the ".exe" extension. The replacement name is the same base name
        /// with "_1" added before the extension.
        /// </summary>
        public const string CURRENTPROCESSNAME = @"SRAtransfer.exe";
        public const string PATCHDOWNLOADPROCESSNAME = @"Patchdownloader.exe";
        public const string REPLACEMENT_PATCHDOWNLOADPROCESSNAME = @"Patchdownloader_1.exe";
        #endregion

    }
    #endregion
}
