/*
 * Builds the ELMERA module objects for a recording from the logged-in member, the case history and
 * form controls. It flattens a composite into a key/value dictionary by reflection and stores it
 * as one SQLite row by filling an insert template. saveXmlToSQLite drives the main path:
 * saveXmlToDictionary, then findAndReplace, then the insert. It then reads the row back into a
 * fresh ELMERA, copies the recording files and, when _saveandsend is set, sends the output file
 * while m_oWorker runs. Form fields such as _xmlData, _saveandsend, _holterProcessed,
 * _destfileName, _recId and totalsize are shared with the rest of the form. bindGrid joins stored
 * records with status texts to fill the file list.
 */
namespace TransferApplication.Forms
{
    #region "Namespaces"
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using System.IO;
    using System.Data;
    using TransferApplication.Helpers;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Reflection;
    using TransferHelper;
    using MPSHelper;
    using ECGTools;
    using NodaTime;
    #endregion "Namespaces"

    public partial class frmPatientDetails : Form
    {
        /// <summary>
        /// Copies the member's address and ids from Globals.ElmeraMemberInstance into a new module,
        /// and sets fields with no source to empty strings. On any exception, such as a null member
        /// instance on the first read, the error is logged and the partly filled object is still
        /// returned, so callers always get a non-null instance.
        /// </summary>
        public InstitutionAddress_M setInstituteAddressData()
        {
            InstitutionAddress_M instituteAddressData = new InstitutionAddress_M();
            #region "InstituteAddress_M"
            try
            {
                instituteAddressData.Apx_id = Globals.ElmeraMemberInstance.ApxID;
                instituteAddressData.CcEmail = string.Empty;
                instituteAddressData.City = Globals.ElmeraMemberInstance.City;
                instituteAddressData.Country = Globals.ElmeraMemberInstance.Country;
                instituteAddressData.Email = string.Empty;
                instituteAddressData.External_id = Globals.ElmeraMemberInstance.ExternalID;
                instituteAddressData.Fax = string.Empty;
                instituteAddressData.Kkh_id = Globals.ElmeraMemberInstance.KKHID;
                // Only three language constants are mapped explicitly; any other value, including
                // null, becomes "de". For example, LANG_SPANISH gives "es".
                if (Globals.ElmeraMemberInstance.Language == Constants.LANG_ENGLISH)
                    instituteAddressData.Language = "en";
                else if (Globals.ElmeraMemberInstance.Language == Constants.LANG_ITALY)
                    instituteAddressData.Language = "it";
                else if (Globals.ElmeraMemberInstance.Language == Constants.LANG_SPANISH)
                    instituteAddressData.Language = "es";
                else
                    instituteAddressData.Language = "de";

                instituteAddressData.Lkknb_id = Globals.ElmeraMemberInstance.LKKNBID;
                instituteAddressData.Mobile_phone = string.Empty;
                instituteAddressData.Phone = string.Empty;
                instituteAddressData.Postal_code = Globals.ElmeraMemberInstance.Postal;
                instituteAddressData.Region = string.Empty;
                instituteAddressData.Reply = string.Empty;
                instituteAddressData.Street = Globals.ElmeraMemberInstance.Street;
                instituteAddressData.Web_url = string.Empty;
                // The zone id comes from the machine's default zone in NodaTime's tz database, not
                // from the member record, so the same member can produce different ids on
                // different machines.
                instituteAddressData.TimezoneId = DateTimeZoneProviders.Tzdb.GetSystemDefault().ToString();
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
            }
            #endregion "InstituteAddress_M"
            return instituteAddressData;
        }

        /// <summary>
        /// Combines the date part of dtRecordingFrom with the hour and minute combo selections,
        /// with seconds fixed at zero. An unselected combo counts as 0: a chosen day with no hour
        /// and minute "30" gives 00:30:00 on that day. A non-numeric item or an out-of-range value
        /// makes the DateTime constructor or Convert throw. The catch then returns the current time
        /// instead, so this method never throws.
        /// </summary>
        private string computeRecordingDateTime()
        {
            try
            {
                DateTime dtRecord = new DateTime(dtRecordingFrom.Value.Year, dtRecordingFrom.Value.Month, dtRecordingFrom.Value.Day, cmbHour.SelectedItem == null ? 0 : Convert.ToInt32(cmbHour.SelectedItem.ToString()), cmbMinutes.SelectedItem == null ? 0 : Convert.ToInt32(cmbMinutes.SelectedItem.ToString()), 0);
                return Utils.FormatDateTime(dtRecord, Constants.XMLDATEDISPLAYFORMAT);

            }
            catch
            {
                return Utils.FormatDateTime(DateTime.Now, Constants.XMLDATEDISPLAYFORMAT);
            }
        }

        /// <summary>
        /// Fills a content module whose acquisition time comes from the form controls and whose
        /// content time is the moment of the call, so the two usually differ. Errors are logged and
        /// the object built so far is returned.
        /// </summary>
        public Content_M setContentModuleData()
        {
            Content_M contentData = new Content_M();
            #region "Content_M"
            try
            {
                contentData.Acquisition_date_time = computeRecordingDateTime();
                contentData.Content_date_time = Utils.FormatDateTime(DateTime.Now, Constants.XMLDATEDISPLAYFORMAT);
                contentData.Content_url = string.Empty;
                contentData.Extension = string.Empty;
                contentData.Instance_number = string.Empty;
                contentData.Mime_type = Constants.MIMETYPE;
                Referenced_content_sequence refContentSeq = new Referenced_content_sequence();
                refContentSeq.Referenced_sop_instance_uid = string.Empty;
                contentData.Referenced_content_sequence = refContentSeq;
                contentData.Signature = string.Empty;
                contentData.Sop_class_uid = "1.2.826.0.1.3680043.2.1101.1.03.4";
                // A fresh SOP instance uid is requested from UIDGenerator on every call rather
                // than kept in form state.
                contentData.Sop_instance_uid = UIDGenerator.getNewSOPInstanceUID("0");
            }
            catch (Exception exp)
            {
                ExceptionHandler.logError(exp);
            }
            #endregion "Content_M"
            return contentData;
        }

        /// <summary>
        /// Without a case history, smoking, weight and size become empty strings and
        /// Admitting_diagnosis_code_sequence is never assigned, keeping whatever the PatientStudy_M
        /// constructor gives it. Occupation is always empty. Errors are logged and the partly
        /// filled object is returned.
        /// </summary>
        public PatientStudy_M setPatientStudyData()
        {
            PatientStudy_M patientStudyData = new PatientStudy_M();
            #region "PatientStudy_M"
            try
            {
                patientStudyData.Smoking_status = Globals.CaseHistory != null ? Globals.CaseHistory.SmokingText : string.Empty;
                patientStudyData.Patients_weight = Globals.CaseHistory != null ? Globals.CaseHistory.Weight.ToString() : string.Empty;
                patientStudyData.Patients_size = Globals.CaseHistory != null ? Globals.CaseHistory.Height.ToString() : string.Empty;
                patientStudyData.Patients_occupation = string.Empty;


                if (Globals.CaseHistory != null)
                {
                    Admitting_diagnosis_code_sequence diagnosisCodeSeq = new Admitting_diagnosis_code_sequence();
                    // A null code list is replaced by an empty list, so later readers of the
                    // sequence can iterate it without a null check.
                    diagnosisCodeSeq.Code_Sequence_Macro_M = Globals.CaseHistory.DiagnosisCodes != null ? Globals.CaseHistory.DiagnosisCodes : new List<Code_Sequence_Macro_M>();
                    patientStudyData.Admitting_diagnosis_code_sequence = diagnosisCodeSeq;
                }

            }
            catch (Exception exp)
            {
                ExceptionHandler.logError(exp);
            }
            #endregion "PatientStudy_M"
            return patientStudyData;
        }

        /// <summary>
        /// For each code whose Code_value parses as an integer, this reads Id and Remarks from
        /// mGeneral in the system database. It builds one SELECT row of (recId, Id, Remarks,
        /// Code.APX, Code.V1) per match and joins the rows with UNION after
        /// QUERY_DIAGNOSISCODES_INSERT. For example, codes 12 and 40 both found give "Select
        /// r,12,... UNION Select r,40,...". Because UNION drops duplicate rows, a code listed twice
        /// is inserted once. Codes that do not parse or are not found are skipped. A null list or a
        /// failed insert throws to the caller.
        /// </summary>
        private void computeDiagnosisCodes(string recId, List<Code_Sequence_Macro_M> listDiagnosisCodes)
        {
            string lstDiagnosisCodes = string.Empty;
            try
            {
                foreach (Code_Sequence_Macro_M cd in listDiagnosisCodes)
                {
                    int codeId;
                    if (!int.TryParse(Convert.ToString(cd.Code_value), out codeId))
                        continue;

                    DataTable dt = _sqlManager.GetDataTablebyQuery("Select Id,Remarks from mGeneral where Id = " + codeId, Constants.TRANSFERAPP_DB_SYSTEM);
                    if (dt == null || dt.Rows.Count == 0)
                        continue;

                    // Single quotes are doubled so the remark fits inside a SQL string literal:
                    // it's becomes it''s.
                    string remarks = dt.Rows[0][1].ToString().Replace("'", "''");

                    if (lstDiagnosisCodes == string.Empty)
                        lstDiagnosisCodes = lstDiagnosisCodes + "Select " + recId + "," + dt.Rows[0][0] + ",'" + remarks + "'" + ",'" + Code.APX + "','" + Code.V1 + "'";
                    else
                        lstDiagnosisCodes = lstDiagnosisCodes + "UNION Select " + recId + "," + dt.Rows[0][0] + ",'" + remarks + "'" + ",'" + Code.APX + "','" + Code.V1 + "'";
                }

                // A history whose codes are all text has nothing to insert.
                if (lstDiagnosisCodes == string.Empty)
                    return;

                // The lookup above reads the system database, while this insert goes to the
                // transfer application database at Globals.TransferAppDbPath.
                if (!_sqlManager.ExecuteQuery(Constants.QUERY_DIAGNOSISCODES_INSERT + lstDiagnosisCodes, Globals.TransferAppDbPath))
                    throw new Exception("Diagnosis codes not inserted properly");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Flattens the composite into _xmlData, fills the insert template and stores one row. It
        /// then takes the first row of QUERY_SELECT_XMLDATA as the saved record and rebuilds an
        /// ELMERA from it. Next it copies the recording files and, when _saveandsend is set, sends
        /// the output file. If anything outside the inner send block throws after Id is known, the
        /// row is deleted and the exception is logged and rethrown. Send failures are caught and
        /// handled inside.
        /// </summary>
        public void saveXmlToSQLite(ELMERA elmeraComposite)
        {
            int Id = 0;
            QueryManager _queryManager = new QueryManager();
            try
            {
                Globals.LoadingText = Globals.TranslationKeyValue["msgProcessingFiles"];
                // _xmlData is passed in and assigned back, so it accumulates across calls.
                // saveXmlToDictionary uses Dictionary.Add for several keys, so _xmlData must not
                // already hold keys from an earlier save, or Add throws ArgumentException.
                _xmlData = saveXmlToDictionary(_xmlData, elmeraComposite);
                string xmlQuery = findAndReplace(_xmlData);
                // These two placeholders are replaced as raw text after findAndReplace. The sent
                // time is left empty at insert, and the created time uses the SQLite storage
                // format that bindGrid later parses back.
                xmlQuery = xmlQuery.Replace("@SentDatetime", string.Empty);
                xmlQuery = xmlQuery.Replace("@CreatedDatetime", Utils.FormatDateTime(DateTime.Now, Constants.DATEFORMAT_SQLITE_STORAGE));

                if (_queryManager.ExecuteQuery(xmlQuery, Globals.TransferAppDbPath))
                {
                    DataTable dtRecID = _queryManager.GetDataTablebyQuery(Constants.QUERY_SELECT_XMLDATA, Globals.TransferAppDbPath);
                    if (dtRecID != null && dtRecID.Rows.Count > 0)
                    {
                        // If the Id column is not numeric, TryParse leaves Id at 0, and the
                        // cleanup in the outer catch then skips the delete.
                        int.TryParse(dtRecID.Rows[0]["Id"].ToString(), out Id);

                        #region "Convert XML Data back to UI and Set all necessary constants prior to process"
                        // Every date field is re-parsed and re-formatted, so stored text is
                        // normalised. The series date is read in LONGDATE format but written in
                        // XMLDATEDISPLAYFORMAT. Patient sex and id are decrypted with _security,
                        // while the name and birth date are fixed literals rather than row values.
                        // Waveform_M is left empty. FirstOrDefault cannot return null here,
                        // because the row count was checked above.
                        var elmeraDataCollection = (from row in dtRecID.AsEnumerable()
                                                 select new ELMERA()
                                                 {
                                                     Patient_M = new Patient_M()
                                                     {
                                                         Other_id = row.Field<string>("Patient_M_Other_id"),
                                                         Patients_birth_date = "1800-01-01",
                                                         Patients_name = new Patients_name
                                                         {
                                                             Name_M = new Name_M
                                                             {
                                                                 Last_name = "Anonymous",
                                                                 First_names = "Anonymous"
                                                             }
                                                         },
                                                         Patients_sex = _security.Decrypt(row.Field<string>("Patient_M_Patients_sex")),
                                                         Patient_comments = row.Field<string>("Patient_M_Patient_comments"),
                                                         Patient_id = _security.Decrypt(row.Field<string>("Patient_M_Patient_id"))
                                                     },
                                                     ClinicalTrialSubject_M = new ClinicalTrialSubject_M()
                                                     {
                                                         Clinical_trial_sponsor_name = row.Field<string>("ClinicalTrialSubject_M_Clinical_trial_sponsor_name"),
                                                         Clinical_trial_protocol_id = row.Field<string>("ClinicalTrialSubject_M_Clinical_trial_protocol_id"),
                                                         Clinical_trial_protocol_name = row.Field<string>("ClinicalTrialSubject_M_Clinical_trial_protocol_name"),
                                                         Clinical_trial_site_id = row.Field<string>("ClinicalTrialSubject_M_Clinical_trial_site_id"),
                                                         Clinical_trial_site_name = row.Field<string>("ClinicalTrialSubject_M_Clinical_trial_site_name"),
                                                         Clinical_trial_subject_id = row.Field<string>("ClinicalTrialSubject_M_Clinical_trial_subject_id"),
                                                         Clinical_trial_subject_reading_id = row.Field<string>("ClinicalTrialSubject_M_Clinical_trial_subject_reading_id")
                                                     },
                                                     Content_M = new Content_M()
                                                     {
                                                         Acquisition_date_time = Utils.FormatDateTime(Utils.ValidateDateTime(row.Field<string>("Content_M_Acquisition_date_time"), Constants.XMLDATEDISPLAYFORMAT), Constants.XMLDATEDISPLAYFORMAT),
                                                         Content_date_time = Utils.FormatDateTime(Utils.ValidateDateTime(row.Field<string>("Content_M_Content_date_time"), Constants.XMLDATEDISPLAYFORMAT), Constants.XMLDATEDISPLAYFORMAT),
                                                         Content_url = row.Field<string>("Content_M_Content_url"),
                                                         Extension = row.Field<string>("Content_M_Extension"),
                                                         Instance_number = row.Field<string>("Content_M_Instance_number"),
                                                         Mime_type = row.Field<string>("Content_M_Mime_type"),
                                                         Referenced_content_sequence = new Referenced_content_sequence
                                                         {
                                                             Referenced_sop_instance_uid = row.Field<string>("Referenced_content_sequence_Referenced_sop_instance_uid"),
                                                         },
                                                         Signature = row.Field<string>("Content_M_Signature"),
                                                         Sop_class_uid = row.Field<string>("Content_M_Sop_class_uid"),
                                                         Sop_instance_uid = row.Field<string>("Content_M_Sop_instance_uid"),
                                                     },
                                                     Equipment_M = new Equipment_M()
                                                     {
                                                         Manufacturer = row.Field<string>("Equipment_M_Manufacturer"),
                                                         Institution_name = row.Field<string>("Equipment_M_Institution_name"),
                                                         Institutional_department_name = row.Field<string>("Equipment_M_Institutional_department_name"),
                                                         Manufacturers_model_name = row.Field<string>("Equipment_M_Manufacturers_model_name"),
                                                         Device_serial_number = row.Field<string>("Equipment_M_Device_serial_number"),
                                                         Software_versions = row.Field<string>("Equipment_M_Software_versions")
                                                     },
                                                     InstitutionAddress_M = new InstitutionAddress_M()
                                                     {
                                                         Street = row.Field<string>("InstitutionAddress_M_Street"),
                                                         City = row.Field<string>("InstitutionAddress_M_City"),
                                                         Region = row.Field<string>("InstitutionAddress_M_Region"),
                                                         Country = row.Field<string>("InstitutionAddress_M_Country"),
                                                         Language = row.Field<string>("InstitutionAddress_M_Language"),
                                                         Postal_code = row.Field<string>("InstitutionAddress_M_Postal_code"),
                                                         Phone = row.Field<string>("InstitutionAddress_M_Phone"),
                                                         Mobile_phone = row.Field<string>("InstitutionAddress_M_Mobile_phone"),
                                                         Fax = row.Field<string>("InstitutionAddress_M_Fax"),
                                                         Email = row.Field<string>("InstitutionAddress_M_Email"),
                                                         CcEmail = row.Field<string>("InstitutionAddress_M_CcEmail"),
                                                         Reply = row.Field<string>("InstitutionAddress_M_Reply"),
                                                         Web_url = row.Field<string>("InstitutionAddress_M_Web_url"),
                                                         Apx_id = row.Field<string>("InstitutionAddress_M_Apx_id"),
                                                         Kkh_id = row.Field<string>("InstitutionAddress_M_Kkh_id"),
                                                         Lkknb_id = row.Field<string>("InstitutionAddress_M_Lkknb_id"),
                                                         External_id = row.Field<string>("InstitutionAddress_M_External_id"),
                                                         TimezoneId = row.Field<string>("InstitutionAddress_M_TimezoneId")
                                                     },
                                                     Medical_M = new Medical_M()
                                                     {
                                                         Medical_alerts = row.Field<string>("Medical_M_Medical_alerts"),
                                                         Contrast_allergies = row.Field<string>("Medical_M_Contrast_allergies"),
                                                         Additional_patient_history = row.Field<string>("Medical_M_Additional_patient_history"),
                                                         Pregnancy_status = row.Field<string>("Medical_M_Pregnancy_status"),
                                                         Special_needs = row.Field<string>("Medical_M_Special_needs"),
                                                         Patient_state = row.Field<string>("Medical_M_Patient_state")
                                                     },
                                                     PatientStudy_M = new PatientStudy_M()
                                                     {
                                                         Patients_age = row.Field<string>("PatientStudy_M_Patients_age"),
                                                         Patients_size = row.Field<string>("PatientStudy_M_Patients_size"),
                                                         Patients_weight = row.Field<string>("PatientStudy_M_Patients_weight"),
                                                         Patients_occupation = row.Field<string>("PatientStudy_M_Patients_occupation"),
                                                         Smoking_status = row.Field<string>("PatientStudy_M_Smoking_status"),
                                                         Admitting_diagnosis_code_sequence = new Admitting_diagnosis_code_sequence()
                                                         {

                                                         }
                                                     },
                                                     Series_M = new Series_M()
                                                     {
                                                         Series_instance_uid = row.Field<string>("Series_M_Series_instance_uid"),
                                                         Modality = row.Field<string>("Series_M_Modality"),
                                                         Series_date_time = Utils.FormatDateTime(Utils.ValidateDateTime(row.Field<string>("Series_M_Series_date_time"), Constants.LONGDATE), Constants.XMLDATEDISPLAYFORMAT),
                                                         Protocol_name = row.Field<string>("Series_M_Protocol_name"),
                                                         Series_comment = row.Field<string>("Series_M_Series_comment")
                                                     },
                                                     Study_M = new Study_M()
                                                     {
                                                         Study_instance_uid = row.Field<string>("Study_M_Study_instance_uid"),
                                                         Study_date = Utils.FormatDateTime(Utils.ValidateDateTime(row.Field<string>("Study_M_Study_date"), RecorderConstants.DATEFORMAT_STUDY_DATE), RecorderConstants.DATEFORMAT_STUDY_DATE),
                                                         Study_description = row.Field<string>("Study_M_Study_description")
                                                     },
                                                     Waveform_M = new Waveform_M()
                                                     {

                                                     }
                                                 }).FirstOrDefault();
                        #endregion "Convert XML Data back to UI and Set all necessary constants prior to process"

                        // The flattening step stored the diagnosis sequence as a single empty
                        // string, so the rebuilt object takes it back from the caller's composite.
                        elmeraDataCollection.PatientStudy_M.Admitting_diagnosis_code_sequence = elmeraComposite.PatientStudy_M.Admitting_diagnosis_code_sequence;

                        bool isSuccess = false;
                        // Blocks this thread until the copy finishes. If the task faults, Wait
                        // throws an AggregateException, which reaches the outer catch and deletes
                        // the saved row.
                        Task<bool> task = copyRecordingFiles(elmeraDataCollection, Id);
                        task.Wait();
                        isSuccess = task.Result;

                        // The row is removed and sending is cancelled only when the copy failed
                        // and no Holter processing is flagged. With _holterProcessed true, a
                        // failed copy keeps the row and sending can still proceed.
                        if (!_holterProcessed && !isSuccess)
                        {
                            string sqlQuery = Constants.QUERY_GRIDVIEW_DELETE_ID.Replace(Constants.PARAM_ID, Id.ToString());
                            _queryManager.ExecuteQuery(sqlQuery, Globals.TransferAppDbPath);

                            _saveandsend = false;
                        }

                        if (_saveandsend)
                        {
                            try
                            {
                                // Exceptions raised from here to the end of the send go to the
                                // catch below. They are logged and do not remove the saved row.
                                Globals.CheckForInternetConnection(Login.TransferServerURL);
                                Globals.TokenSource = new CancellationTokenSource();
                                CancellationToken ct = Globals.TokenSource.Token;
                                Globals.LoadingText = Globals.TranslationKeyValue["msgSendLoading"];

                                PatchManager.CheckPatch();
                                // The outbox file is opened only to record its byte length in
                                // totalsize before the worker starts. FileMode.Open throws if the
                                // file is absent, which lands in the catch below.
                                using (FileStream fs = new FileStream(Globals.OutBoxDirectory + Path.DirectorySeparatorChar + _destfileName + Constants.FILE_EXTENSION_APX, FileMode.Open))
                                {
                                    this.totalsize = fs.Length;
                                }

                                _isAwait = false;
                                // The background worker runs while the send task is awaited
                                // synchronously on this thread. _isAwait is false for the whole
                                // send.
                                m_oWorker.RunWorkerAsync(); 

                                var sendTask = ELMERAModules.SendFiles(_recId.ToString(), _destfileName + Constants.FILE_EXTENSION_APX, ct);
                                sendTask.Wait();

                                _isAwait = true;
                                if(_isAwait)
                                {
                                    // CancelAsync only requests cancellation; the worker stops
                                    // only if its own loop checks CancellationPending.
                                    m_oWorker.CancelAsync();
                                }

                                Thread.Sleep(1000);
                            }
                            catch (Exception ex)
                            {
                                ExceptionHandler.logError(ex);
                                // A message starting with "msg" is treated as a translation key,
                                // and its server placeholder is filled with the transfer server
                                // URL before it is shown. Any other exception is only logged, with
                                // no message to the user.
                                if (ex.Message.StartsWith("msg"))
                                {
                                    string message = Globals.TranslationKeyValue[ex.Message].Replace(Constants.PARAM_SERVER, Login.TransferServerURL);
                                    Globals.ShowError(Globals.TranslationKeyValue["msgSendingFailed"] + " " + message);
                                }
                            }
                            finally
                            {
                                // Both flags are reset only when FarosFiles holds no ".edf" entry,
                                // matched case-insensitively through ToLower. Otherwise they keep
                                // their values for the next call.
                                if (Globals.FarosFiles.Where(s => s.ToLower().EndsWith(".edf")).Count().Equals(0))
                                {
                                    _holterProcessed = false;
                                    _saveandsend = false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Id > 0)
                {
                    // The delete query is filled here with the literal "@Id", while the
                    // copy-failure path above uses Constants.PARAM_ID.
                    _queryManager.ExecuteQuery(Constants.QUERY_GRIDVIEW_DELETE_ID.Replace("@Id", Id.ToString()), Globals.TransferAppDbPath);
                }
                ExceptionHandler.logError(ex);
                throw ex;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Walks the public instance properties of elmera, skipping Xmlns, Xsi and SchemaLocation,
        /// and writes scalar values under "TypeName_PropertyName". Nested class-typed properties
        /// are recursed into, and list-valued ones are ignored. Keys use the owning object's type
        /// name, not the parent property name. For example,
        /// Patient_M.Patients_name.Name_M.Last_name = "A" ends up as key "Name_M_Last_name" with
        /// value "A". Errors are logged and rethrown.
        /// </summary>
        public Dictionary<string, string> saveXmlToDictionary(Dictionary<string, string> xmlData, object elmera)
        {
            try
            {
                if (elmera != null)
                {
                    Dictionary<string, object> dctElmera = elmera.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                               .ToDictionary(prop => prop.Name, prop => prop.GetValue(elmera, null));

                    string[] param = new string[] { "Xmlns", "Xsi", "SchemaLocation" };

                    if (dctElmera.Count > 0)
                    {
                        int i = -1;
                        foreach (var key in dctElmera.Keys)
                        {
                            ++i;
                            // Starting from a bare object means skipped and empty-string entries
                            // fall through harmlessly, because a plain object has no properties to
                            // walk.
                            object objElmeraItem = new object();
                            if (!param.Contains(key))
                            {
                                // A missing module counts as an empty one of its own type.
                                if (dctElmera[key] == null && key != "Xmlns" && key != "Xsi" && key != "SchemaLocation" && elmera.GetType().GetProperty(key).PropertyType != typeof(string))
                                    objElmeraItem = Activator.CreateInstance(elmera.GetType().GetProperty(key).PropertyType);
                                else if (string.IsNullOrEmpty(Convert.ToString(dctElmera[key])))
                                {
                                    // A null or empty string property at this level is stored
                                    // directly as an empty value under its own key, not walked.
                                    xmlData.Add(elmera.GetType().Name + "_" + key, string.Empty);
                                }
                                else
                                    dctElmera.TryGetValue(key, out objElmeraItem);
                            }

                            // A List<T> value gives List<> as its generic definition, which this
                            // check matches. Such values are nulled and contribute no keys.
                            if (objElmeraItem.GetType().IsGenericType && objElmeraItem.GetType().GetGenericTypeDefinition().IsAssignableFrom(typeof(List<>)))
                            {
                                objElmeraItem = null;
                            }

                            if (objElmeraItem != null)
                            {
                                foreach (var prop in objElmeraItem.GetType().GetProperties())
                                {
                                    // String is a class, so it is tested first. Value-type
                                    // properties go to the else branch and are stored through
                                    // ToString, for example an int as "0".
                                    if (prop.PropertyType.IsClass)
                                    {
                                        if (prop.PropertyType == typeof(string))
                                        {
                                            // Null values are stored as empty strings, so every
                                            // property of a walked module gets a key even when
                                            // unset.
                                            if (!xmlData.ContainsKey(prop.Name))
                                                xmlData.Add(objElmeraItem.GetType().Name + "_" + prop.Name, prop.GetValue(objElmeraItem, null) != null ? prop.GetValue(objElmeraItem, null).ToString() : "");
                                        }
                                        else
                                        {
                                            // A null nested object is replaced by a default
                                            // instance, so its fields still produce empty keys.
                                            // Activator needs a public parameterless constructor;
                                            // without one it throws, and the catch logs and
                                            // rethrows.
                                            object objItem = Activator.CreateInstance(prop.PropertyType);
                                            objItem = prop.GetValue(objElmeraItem, null) ?? objItem;

                                            // The diagnosis sequence is stored as one empty value
                                            // instead of being walked; saveXmlToSQLite restores it
                                            // from the caller's composite.
                                            if (objItem.GetType().Name == "Admitting_diagnosis_code_sequence")
                                            {
                                                xmlData.Add(objElmeraItem.GetType().Name + "_" + prop.Name, "");
                                            }
                                            else
                                                xmlData = saveXmlToDictionary(xmlData, objItem);
                                        }
                                    }
                                    else
                                    {
                                        if (!xmlData.ContainsKey(prop.Name))
                                            xmlData.Add(objElmeraItem.GetType().Name + "_" + prop.Name, prop.GetValue(objElmeraItem, null) != null ? prop.GetValue(objElmeraItem, null).ToString() : string.Empty);
                                    }
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
                throw;
            }

            return xmlData;
        }

        public string findAndReplace(Dictionary<string, string> xmlData)
        {
            string xmlQuery = Constants.QUERY_INSERT_XMLDATA;

            if(xmlData.Count > 0)
            {
                foreach(string key in xmlData.Keys)
                {
                    // Whole quoted placeholders only: one name may be the prefix of another.
                    xmlQuery = xmlQuery.Replace("'@" + key + "'", "'" + xmlData[key].Replace("'","''") + "'");
                }
            }

            return xmlQuery;
        }

        #region "Public/Private Methods"

        /// <summary>
        /// Loads stored records from the transfer application database and status texts for the
        /// member's language from the system database, then inner-joins them on StatusId. It keeps
        /// rows whose FileName contains the member's SiteName and decrypts the patient fields for
        /// display. Records with no matching status row drop out of the join. On any error the grid
        /// and buttons keep their previous state and the error is logged.
        /// </summary>
        private void bindGrid()
        {
            try
            {
                string filterQuery = Constants.QUERY_GRIDVIEW_STATUS_SELECT.Replace(Constants.PARAM_LANGUAGEID, Globals.ElmeraMemberInstance.Language);
                string query = getquerywithFilterCriteria();
                DataTable dtNotes = _sqlManager.GetDataTablebyQuery(query, Globals.TransferAppDbPath);
                DataTable dtFilters = _sqlManager.GetDataTablebyQuery(filterQuery, Constants.TRANSFERAPP_DB_SYSTEM);
                // CreatedDatetime is parsed in the SQLite storage format and shown as the member's
                // DateFormat plus " HH:mm:ss". DOB is decrypted first, then parsed in the short
                // storage format and shown in the member's DateFormat.
                dtNotes = dtNotes.AsEnumerable().Join(dtFilters.AsEnumerable(), d1 => Convert.ToInt32(d1["StatusId"]),
                                                     d2 => Convert.ToInt32(d2["StatusId"]), (d1, d2) => new { d1, d2 })
                                                .Where(d => d.d1["FileName"].ToString().Contains(Globals.ElmeraMemberInstance.SiteName))
                                                .Select(d => new { Id = d.d1["Id"].ToString(), Status = d.d2["Status"].ToString(), PatientId = _security.Decrypt(d.d1["PatientId"].ToString()), FileName = d.d1["FileName"].ToString(), CreationDate = Utils.FormatDateTime(Utils.ValidateDateTime(d.d1["CreatedDatetime"].ToString(), Constants.DATEFORMAT_SQLITE_STORAGE), Globals.ElmeraMemberInstance.DateFormat + " HH:mm:ss"), DateOfBirth = Utils.FormatDateTime(Utils.ValidateDateTime(_security.Decrypt(d.d1["DOB"].ToString()), Constants.DATEFORMAT_SQLITE_SHORTDATE_STORAGE), Globals.ElmeraMemberInstance.DateFormat), PatientName = _security.Decrypt(d.d1["FirstName"].ToString()) + " " + _security.Decrypt(d.d1["LastName"].ToString()), StatusId = Convert.ToInt32(d.d2["StatusId"]) }).ToList().ToDataTable();
                dgvFileList.DataSource = dtNotes;
                dgvFileList.Columns["CreationDate"].MinimumWidth = 50;
                dgvFileList.Columns["PatientId"].MinimumWidth = 50;
                dgvFileList.Columns["Status"].MinimumWidth = 87;
                dgvFileList.Columns["PatientName"].MinimumWidth = 50;
                dgvFileList.Columns["DateOfBirth"].MinimumWidth = 50;
                dgvFileList.Columns["FileName"].Visible = false;
                dgvFileList.Columns["StatusId"].Visible = false;
                dgvFileList.Columns["Id"].Visible = false;
                dgvFileList.Columns["Status"].HeaderText = Globals.TranslationKeyValue["headerStatus"];
                dgvFileList.Columns["PatientId"].HeaderText = Globals.TranslationKeyValue["headerFileName"];
                dgvFileList.Columns["PatientName"].HeaderText = Globals.TranslationKeyValue["headerPatientName"];
                dgvFileList.Columns["DateOfBirth"].HeaderText = Globals.TranslationKeyValue["headerDOB"];
                dgvFileList.Columns["CreationDate"].HeaderText = Globals.TranslationKeyValue["headerCreationDate"];

                // With no rows, both buttons are disabled. When every row has the sent status, for
                // example 3 rows all sent, only Remove stays enabled. Any unsent row enables Send
                // as well.
                if (dtNotes.Rows.Count == 0)
                {
                    btnRemove.Enabled = false;
                    btnSendFiles.Enabled = false;
                }
                else if (dtNotes.Rows.Count == dtNotes.Select("StatusId = " + Constants.FILESTATUS_SENT.ToString()).Length)
                {
                    btnRemove.Enabled = true;
                    btnSendFiles.Enabled = false;
                }
                else
                {
                    btnRemove.Enabled = true;
                    btnSendFiles.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
            }
        }

        /// <summary>
        /// _filterCriteria is appended as raw SQL, so it must be text that validly continues the
        /// base select. Null or empty gives the unfiltered query, because concatenating null yields
        /// the base string.
        /// </summary>
        private string getquerywithFilterCriteria()
        {
            string selectQuery = Constants.QUERY_GRIDVIEW_SELECT;
            try
            {
                selectQuery = selectQuery + _filterCriteria;
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
            }
            return selectQuery;
        }
        #endregion "Public/Private Methods"
        #region "Local Methods"

        /// <summary>
        /// Replaces ELMERAConfig with a new ELMERA whose listed modules are each freshly created
        /// and empty. Later code can then set module fields without null checks, and any earlier
        /// configuration is discarded.
        /// </summary>
        private void setConfiguration()
        {
            ELMERAConfig = new ELMERA();
            ELMERAConfig.ClinicalTrialSubject_M = new ClinicalTrialSubject_M();
            ELMERAConfig.Content_M = new Content_M();
            ELMERAConfig.Equipment_M = new Equipment_M();
            ELMERAConfig.InstitutionAddress_M = new InstitutionAddress_M();
            ELMERAConfig.Medical_M = new Medical_M();
            ELMERAConfig.PatientStudy_M = new PatientStudy_M();
            ELMERAConfig.Patient_M = new Patient_M();
            ELMERAConfig.Series_M = new Series_M();
            ELMERAConfig.Study_M = new Study_M();
            ELMERAConfig.Waveform_M = new Waveform_M();
        }

        #endregion "Local Methods"
    }
}
