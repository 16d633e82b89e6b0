/*
 * Builds the application's SQLite database from nothing. Each static string holds one CREATE TABLE
 * statement. Create and Reset both delete the old database file, make an empty one with
 * SQLiteConnection.CreateFile and run the same eight statements, in the same order, through
 * QueryManager.ExecuteQuery. Create puts the file beside the running executable under the name
 * Constants.TRANSFERAPP_DB, while Reset works on Globals.TransferAppDbPath. Reset first has
 * QueryManager release SQLite so the file can be deleted. It then removes the sent, outbox and
 * temp folders and writes a marker file that the next start reads.
 */
using System;
using TransferApplication.Helpers;
using System.Data.SQLite;
using System.IO;
using TransferHelper;

namespace TransferApplication.Helpers
{
    public class ApplicationDatabase
    {
        /// <summary>
        /// Every column is TEXT and the table has no key, so the schema itself does not limit it to
        /// one settings row. Flags such as IsProxy and AutoUpdate, and numbers such as ProxyPort
        /// and CleanupInterval, are stored as text. Any conversion to bool or int happens in the
        /// code that reads them.
        /// </summary>
        static  string tblApplicationParameters = @"  CREATE TABLE IF NOT EXISTS 'ApplicationParameters' (
	                                                        'IsProxy'	TEXT,
	                                                        'DataCleanUp'	TEXT,
	                                                        'ProxyUserName'	TEXT,
	                                                        'ProxyPassword'	TEXT,
	                                                        'ProxyHost'	TEXT,
	                                                        'CleanupInterval'	TEXT,
	                                                        'ECGDirectory'	TEXT,
	                                                        'Version_Update'	TEXT,
	                                                        'ProxyPort'	TEXT,
	                                                        'DriveLetter'	TEXT,
	                                                        'ImportDirectory'	TEXT,
	                                                        'AutoUpdate'	TEXT);";
        /// <summary>
        /// Id is AUTOINCREMENT, so SQLite never hands out the Id of a deleted row again. FilePath
        /// and Password are the only text columns that must be filled; the rest may be NULL.
        /// </summary>
        static string tblLogin = @"CREATE TABLE IF NOT EXISTS 'Login' (
	                                                'Id'	INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,
	                                                'FilePath'	TEXT NOT NULL,
	                                                'Password'	TEXT NOT NULL,
                                                    'InstituteServerUrl'	TEXT,
	                                                'TransferServerUrl'	TEXT,
	                                                'AlternateTransferServerUrl'	TEXT,
	                                                'LastLogInDate'	TEXT,
	                                                'RememberMe'	TEXT,
                                                    'PatchServerUrl' TEXT
                                                );";
        /// <summary>
        /// LoginId is NOT NULL but is not declared as a foreign key, so SQLite does not check that
        /// it matches a Login Id. The remaining columns line up by name with the ELMERAMember
        /// properties, except LanguageId.
        /// </summary>
        static string tblLoginParameters = @"CREATE TABLE IF NOT EXISTS 'LoginParameters' (
	                                                                    'Id'	INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,
	                                                                    'LoginId'	INTEGER NOT NULL,
	                                                                    'SiteName'	TEXT,
	                                                                    'SiteID'	TEXT,
	                                                                    'Street'	TEXT,
	                                                                    'Postal'	TEXT,
	                                                                    'City'	TEXT,
	                                                                    'InstituteName'	TEXT,
	                                                                    'Department'	TEXT,
	                                                                    'ProductVersion'	TEXT,
	                                                                    'LanguageId'	TEXT,
	                                                                    'Country'	TEXT,
	                                                                    'ApxID'	TEXT,
	                                                                    'KKHID'	TEXT,
	                                                                    'LKKNBID'	TEXT,
	                                                                    'DemoVersion'	TEXT,
	                                                                    'RemainingNo'	TEXT,
	                                                                    'Expiration'	TEXT,
	                                                                    'ExternalID'	TEXT
                                                                    );";
        /// <summary>
        /// Both MacString and StoredDateTime are required. The date is kept as TEXT, so sorting by
        /// it gives time order only if every writer uses the same sortable format.
        /// </summary>
        static string tblSignatureList = @"CREATE TABLE IF NOT EXISTS 'SignatureList' (
	                                                                    'Id'	INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT UNIQUE,
	                                                                    'MacString'	TEXT NOT NULL,
	                                                                    'StoredDateTime'	TEXT NOT NULL
                                                                    );";
        /// <summary>
        /// tXmlId has no foreign-key clause, so SQLite does not check it against tXmlData.Id.
        /// SQLite also does not enforce VARCHAR lengths: a CodeMeaning longer than 300 characters
        /// is stored as given.
        /// </summary>
        static string tblDiagnosisCodes = @"CREATE TABLE IF NOT EXISTS 'tDiagnosisCodes' (
	                                                                    'Id'	INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,
	                                                                    'tXmlId'	INTEGER,
	                                                                    'DiagnosisCodeId'	INTEGER,
	                                                                    'CodeMeaning'	VARCHAR(300),
	                                                                    'CodingVersion'	VARCHAR(10),
	                                                                    'CodingScheme'	VARCHAR(20)
                                                                    );";

        /// <summary>
        /// Columns follow a Group_M_Field pattern, and a few names have other forms, such as
        /// Referenced_content_sequence_... and Status. Status is the only INTEGER column besides
        /// Id. VARCHAR(n) and TEXT(50) both get TEXT affinity in SQLite and their sizes are not
        /// enforced. Dates such as CreatedDatetime and SentDatetime are plain text.
        /// </summary>
        static string tXmlData = @"CREATE TABLE IF NOT EXISTS 'tXmlData' (
	                                        'Id'	INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT UNIQUE,
	                                        'Name_M_First_names'	TEXT,
	                                        'Name_M_Last_name'	TEXT,
	                                        'Patient_M_Patients_birth_date'	VARCHAR(50),
	                                        'Patient_M_Patient_id'	TEXT,
	                                        'Patient_M_Patients_sex'	VARCHAR(10),
	                                        'Patient_M_Other_id'	VARCHAR(100),
	                                        'Patient_M_Patient_comments'	TEXT,
	                                        'ClinicalTrialSubject_M_Clinical_trial_sponsor_name'	VARCHAR(200),
	                                        'ClinicalTrialSubject_M_Clinical_trial_protocol_id'	VARCHAR(200),
	                                        'ClinicalTrialSubject_M_Clinical_trial_protocol_name'	VARCHAR(100),
	                                        'ClinicalTrialSubject_M_Clinical_trial_site_id'	VARCHAR(200),
	                                        'ClinicalTrialSubject_M_Clinical_trial_site_name'	VARCHAR(200),
	                                        'ClinicalTrialSubject_M_Clinical_trial_subject_id'	VARCHAR(200),
	                                        'ClinicalTrialSubject_M_Clinical_trial_subject_reading_id'	VARCHAR(200),
	                                        'Medical_M_Medical_alerts'	VARCHAR(200),
	                                        'Medical_M_Contrast_allergies'	VARCHAR(200),
	                                        'Medical_M_Additional_patient_history'	VARCHAR(500),
	                                        'Medical_M_Pregnancy_status'	VARCHAR(10),
	                                        'Medical_M_Special_needs'	VARCHAR(300),
	                                        'Medical_M_Patient_state'	VARCHAR(200),
	                                        'Study_M_Study_instance_uid'	VARCHAR(200),
	                                        'Study_M_Study_date'	TEXT(50),
	                                        'Study_M_Study_description'	VARCHAR(300),
	                                        'PatientStudy_M_Patients_age'	VARCHAR(20),
	                                        'PatientStudy_M_Patients_size'	VARCHAR(20),
	                                        'PatientStudy_M_Patients_weight'	VARCHAR(20),
	                                        'PatientStudy_M_Patients_occupation'	VARCHAR(200),
	                                        'PatientStudy_M_Smoking_status'	VARCHAR(10),
	                                        'PatientStudy_M_Admitting_diagnosis_code_sequence'	VARCHAR(500),
	                                        'Series_M_Series_instance_uid'	VARCHAR(300),
	                                        'Series_M_Modality'	VARCHAR(50),
	                                        'Series_M_Series_date_time'	TEXT(50),
	                                        'Series_M_Protocol_name'	VARCHAR(100),
	                                        'Series_M_Series_comment'	VARCHAR(300),
	                                        'Equipment_M_Manufacturer'	VARCHAR(300),
	                                        'Equipment_M_Institution_name'	VARCHAR(200),
	                                        'Equipment_M_Institutional_department_name'	VARCHAR(300),
	                                        'Equipment_M_Manufacturers_model_name'	VARCHAR(300),
	                                        'Equipment_M_Device_serial_number'	VARCHAR(300),
	                                        'Equipment_M_Software_versions'	VARCHAR(50),
	                                        'InstitutionAddress_M_Street'	VARCHAR(300),
	                                        'InstitutionAddress_M_City'	VARCHAR(100),
	                                        'InstitutionAddress_M_Region'	VARCHAR(200),
	                                        'InstitutionAddress_M_Country'	VARCHAR(100),
	                                        'InstitutionAddress_M_Language'	VARCHAR(10),
	                                        'InstitutionAddress_M_Postal_code'	VARCHAR(50),
	                                        'InstitutionAddress_M_Phone'	VARCHAR(25),
	                                        'InstitutionAddress_M_Mobile_phone'	VARCHAR(25),
	                                        'InstitutionAddress_M_Fax'	VARCHAR(50),
	                                        'InstitutionAddress_M_Email'	VARCHAR(50),
	                                        'InstitutionAddress_M_CcEmail'	VARCHAR(100),
	                                        'InstitutionAddress_M_Reply'	VARCHAR(500),
	                                        'InstitutionAddress_M_Web_url'	VARCHAR(200),
	                                        'InstitutionAddress_M_Apx_id'	VARCHAR(300),
	                                        'InstitutionAddress_M_Kkh_id'	VARCHAR(300),
	                                        'InstitutionAddress_M_Lkknb_id'	VARCHAR(300),
	                                        'InstitutionAddress_M_External_id'	VARCHAR(300),
	                                        'InstitutionAddress_M_TimeZoneId'	VARCHAR(300),
	                                        'Content_M_Sop_instance_uid'	VARCHAR(100),
	                                        'Content_M_Sop_class_uid'	VARCHAR(100),
	                                        'Content_M_Instance_number'	VARCHAR(100),
	                                        'Content_M_Acquisition_date_time'	TEXT(50),
	                                        'Content_M_Content_date_time'	TEXT(50),
	                                        'Content_M_Extension'	VARCHAR(100),
	                                        'Content_M_Mime_type'	VARCHAR(20),
	                                        'Content_M_Content_url'	VARCHAR(100),
	                                        'Content_M_Signature'	VARCHAR(50),
	                                        'Referenced_content_sequence_Referenced_sop_instance_uid'	VARCHAR(100),
	                                        'Status'	INTEGER,
	                                        'FileName'	VARCHAR(300),
	                                        'ErrorMessage'	VARCHAR(1000),
	                                        'CreatedDatetime'	TEXT,
	                                        'SentDatetime'	TEXT
                                        );";

        /// <summary>
        /// Unlike the statements above, this one and tActivityLog have no IF NOT EXISTS, so running
        /// either against a file that already has the table raises an error. Both methods run them
        /// only on a file they have just created. An Id declared INTEGER PRIMARY KEY without
        /// AUTOINCREMENT is an alias for the rowid, so the Ids of deleted rows can be used again.
        /// ActivityLogId is required but, like LoginId, is not a declared foreign key.
        /// </summary>
        static string tArchiveActivityLog =@"CREATE TABLE 'tArchiveActivityLog' (
	                                                    'Id'	INTEGER NOT NULL,
	                                                    'ActivityLogId'	INTEGER NOT NULL,
	                                                    'Activity'	TEXT NOT NULL,
	                                                    'Description'	TEXT,
	                                                    'IsError'	TEXT,
	                                                    'CreatedDateTime'	TEXT,
	                                                    PRIMARY KEY(Id)
                                                    );";
        /// <summary>
        /// Has the same columns as tArchiveActivityLog except ActivityLogId. An insert that leaves
        /// Id out gets a rowid chosen by SQLite, normally the largest existing Id plus one.
        /// </summary>
        static string tActivityLog = @"CREATE TABLE 'tActivityLog'
                                                    (
	                                                    'Id'	INTEGER NOT NULL,
	                                                    'Activity'	TEXT NOT NULL,
	                                                    'Description'	TEXT,
	                                                    'IsError'	TEXT,
	                                                    'CreatedDateTime'	TEXT,
	                                                    PRIMARY KEY(Id)
                                                    );";

        /// <summary>
        /// Deletes any database file at this location first, so every row in it is lost.
        /// File.Delete throws if another handle still holds the file open, and in that case no new
        /// file is created.
        /// </summary>
        public static void Create()
        {
            // BaseDirectory is the folder of the executable, not the current working directory, so
            // the path does not depend on how the process was started.
            string location = AppDomain.CurrentDomain.BaseDirectory;

            var dbFilePath = location + Path.DirectorySeparatorChar + Constants.TRANSFERAPP_DB; 

            //Delete file if exists
            if (File.Exists(dbFilePath)) File.Delete(dbFilePath);
            // CreateFile only makes an empty file; the tables exist once the queries below have
            // run.
            SQLiteConnection.CreateFile(dbFilePath);

            // The statements run one after another with only the path given. If one throws, the
            // tables created before it stay in the file and the later ones are never made.
            QueryManager queryManager = new QueryManager();
            queryManager.ExecuteQuery(tblApplicationParameters, dbFilePath);
            queryManager.ExecuteQuery(tblLogin, dbFilePath);
            queryManager.ExecuteQuery(tblLoginParameters, dbFilePath);
            queryManager.ExecuteQuery(tblSignatureList, dbFilePath);
            queryManager.ExecuteQuery(tblDiagnosisCodes, dbFilePath);
            queryManager.ExecuteQuery(tXmlData, dbFilePath);
            queryManager.ExecuteQuery(tActivityLog, dbFilePath);
            queryManager.ExecuteQuery(tArchiveActivityLog, dbFilePath);
        }

        /// <summary>
        /// Both sleeps are fixed delays (5 s before and 2 s after QueryManager.DisposeSQLite) ahead
        /// of deleting the file, which fails while it is still open. If any step throws, SQLite is
        /// disposed again and the exception goes on to the caller. The database or the folders may
        /// then be only partly rebuilt.
        /// </summary>
        public static void Reset()
        {
            try
            {
                System.Threading.Thread.Sleep(5000);
                QueryManager.DisposeSQLite();
                System.Threading.Thread.Sleep(2000);
                string dbFilePath = Globals.TransferAppDbPath;
                // Unlike Create, this does not check File.Exists first. File.Delete does nothing
                // when the file is missing, but it throws while the file is still locked.
                File.Delete(Globals.TransferAppDbPath);

                SQLiteConnection.CreateFile(dbFilePath);

                // The tables are created in the same order as in Create.
                QueryManager queryManager = new QueryManager();
                queryManager.ExecuteQuery(tblApplicationParameters, dbFilePath);
                queryManager.ExecuteQuery(tblLogin, dbFilePath);
                queryManager.ExecuteQuery(tblLoginParameters, dbFilePath);
                queryManager.ExecuteQuery(tblSignatureList, dbFilePath);
                queryManager.ExecuteQuery(tblDiagnosisCodes, dbFilePath);
                queryManager.ExecuteQuery(tXmlData, dbFilePath);
                queryManager.ExecuteQuery(tActivityLog, dbFilePath);
                queryManager.ExecuteQuery(tArchiveActivityLog, dbFilePath);

                ///Delete Sent, OutBox and Temp Directory
                DirectoryInfo di = new DirectoryInfo(Globals.SentDirectory);
                // Delete(true) removes the folder with everything in it. It throws
                // DirectoryNotFoundException when the folder is missing, which jumps to the catch
                // and skips the remaining folders and the marker file.
                di.Delete(true);
                di = new DirectoryInfo(Globals.OutBoxDirectory);
                di.Delete(true);
                di = new DirectoryInfo(Globals.TempDirectory);
                di.Delete(true);

                // The marker makes the next start restore the default settings of the rebuilt
                // database (Globals.IsFirstTimeSetup).
                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar + Constants.FILE_DB_PATH, dbFilePath + "#$#");
            }
            catch (Exception e)
            {
                // SQLite is disposed before rethrowing, so a failure part way through does not
                // leave QueryManager holding the file.
                QueryManager.DisposeSQLite();
                throw e;
            }
        }
    }
}
