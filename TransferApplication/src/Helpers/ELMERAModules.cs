/*
 * Serializes a record to XML, posts a named outbox file to the transfer server, and records the
 * result in the local database. SendFiles builds the outbox, sent and post paths, posts through
 * the proxy when one is set, and on a success reply marks the row sent and then moves the file to
 * the sent directory. Other replies and exceptions are written through UpdateErrorStatus.
 */
using ECGTools;
using System;
using System.Threading;
using System.Threading.Tasks;

using System.Xml.Serialization;

using System.IO;
using TransferHelper;

namespace TransferApplication.Helpers
{
    /// <summary>
	/// Module that serializes ELMERA files, sends them to the transfer server and tracks their status.
    /// </summary>
    public class ELMERAModules
    {
        /// <summary>
        /// To move the xml to sent directory
        /// </summary>
        public static void MovetoSent(string filePath, string sentFilePath)
        {
            try
            {
                // If a file of that name is already in the sent directory, the move is skipped and
                // the outbox copy is only deleted.
                if (!File.Exists(sentFilePath))
                    File.Move(filePath, sentFilePath);
                // After a move the source is gone, and File.Delete on a missing path does nothing.
                File.Delete(filePath);
            }
            catch (Exception exception)
            {
                ExceptionHandler.logError(exception);
                // The original exception is only logged, so callers get a generic exception naming
                // just the source path.
                throw new Exception("Unable to copy file : " + filePath);
            }
        }

        /// <summary>
        /// Serialization of the XML
        /// </summary>
        public static void Serialize(string filePath, ELMERA objELMERA)
        {
            // Clearing Waveform_M keeps it out of the XML and also changes the caller's object.
            objELMERA.Waveform_M = null;

            XmlSerializer serializer = new XmlSerializer(objELMERA.GetType());
            // FileMode.Create overwrites any existing file at this path.
            using (FileStream fs = new FileStream(filePath, FileMode.Create))
            {
                serializer.Serialize(fs, objELMERA);
            }
        }

        /// <summary>
        /// To send file
        /// </summary>
        public static async Task<bool> SendFiles(string id, string fileName, CancellationToken cancelToken)
        {
            bool success = false;
            try
            {
                if (!String.IsNullOrEmpty(fileName))
                {
                    PostToIxbedex client = new PostToIxbedex();
                    string filePath = Globals.OutBoxDirectory + Path.DirectorySeparatorChar + fileName;
                    string sentFilePath = Globals.SentDirectory + Path.DirectorySeparatorChar + fileName;
                    string postUrl = Globals.FormatURL(Login.TransferServerURL) + "TELVIRIX_TRANSFER/TransferELMERA.do";

                    string response = string.Empty;
                    if (Globals.Proxy != null)
                        response = client.Post(Globals.Proxy, postUrl, fileName, filePath, cancelToken, Globals.ElmeraMemberInstance.ProductVersion);
                    else
                        response = client.Post(postUrl, fileName, filePath, cancelToken, Globals.ElmeraMemberInstance.ProductVersion);
                    // The check is exact after upper-casing, so "success\r\n" passes but "SUCCESS"
                    // without the trailing CRLF fails.
                    if (!String.IsNullOrEmpty(response) && response.ToUpper() == "SUCCESS\r\n"){
                        ActivityLog.Insert("Send files ", "File: " + fileName + " sent succesfully.", false);
                        string query = Constants.UPDATE_STATUS_QUERY_SENT.Replace("@Id", id);
                        query = query.Replace("@CreatedDatetime", Utils.FormatDateTime(DateTime.Now, Constants.DATEFORMAT_SQLITE_STORAGE));

                        QueryManager sqlManager = new QueryManager();
                        // The file is moved only after the status update succeeds. Otherwise it
                        // stays in the outbox, the method returns false, and no error status is
                        // written.
                        if (sqlManager.ExecuteQuery(query, Globals.TransferAppDbPath)){
                            MovetoSent(filePath, sentFilePath);
                            success = true;
                        }
                    }
                    else{
                        UpdateErrorStatus(id, fileName,response);
                    }
                }
            }
            catch (Exception ex) {
                // A cancelled send writes no error status, so the row keeps its previous status.
                if(!cancelToken.IsCancellationRequested){
                    UpdateErrorStatus(id, fileName,ex.InnerException != null ? ex.InnerException.Message : ex.Message);
                }
                ExceptionHandler.logError(ex);
            }
            return success;
        }
        /// <summary>
        /// To update error Status in database
        /// </summary>
        public static void UpdateErrorStatus(string id,string fileName, string error)
        {
            try
            {
                if (!String.IsNullOrEmpty(fileName))
                {
                    // Single quotes are doubled because the message is spliced into the SQL text.
                    // A null error throws here and is only logged by the catch.
                    error = error.Replace("'", "''");
                    string query = Constants.UPDATE_ERROR_STATUS_QUERY.Replace("@Id", id).Replace("@ErrorMessage", error);

                    QueryManager sqlManager = new QueryManager();
                    sqlManager.ExecuteQuery(query, Globals.TransferAppDbPath);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
            }
        }
    }
}
