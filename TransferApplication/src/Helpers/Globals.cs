/*
 * Holds the application's shared state as static properties, such as working directories, the
 * database path, translations, the proxy and the cancellation source, and groups helpers that read
 * or update that state. InitializeGlobals resets a few of these values at startup and swaps in a
 * pending Patchdownloader executable. Network helpers force TLS 1.2 and short timeouts, and they
 * route requests through the static Proxy when it is set. CheckForInternetConnection turns
 * connection failures into an activity-log entry and a generic exception. IsFirstTimeSetup reads
 * the stored database path and decides from it whether setup has already run.
 */
using ECGTools;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using MPSHelper;
using SecurityManager;

namespace TransferApplication.Helpers
{
    public class Globals
    {
        public static string LoadingText = string.Empty;

        /// <summary>
        /// Translation lookup by key; ShowError reads "btnMsgOK" from it, so that key must be
        /// loaded before any error is shown, or the indexer throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<string, string> TranslationKeyValue = new Dictionary<string, string>();

        #region FormLoader
        /// <summary>
        /// Replaced by each SetToken call, so it always refers to the most recently issued token's
        /// source.
        /// </summary>
        public static CancellationTokenSource TokenSource;

        public static string PopupFormTitle { get; set; }

        public static int ValidatePopup { get; set; }

        #endregion



        public static CaseHistory CaseHistory { get; set; }

        public static string TempDirectory { get; set; }

        public static string SentDirectory { get; set; }

        public static string LicenseDirectory { get; set; }

        public static string OutBoxDirectory { get; set; }

        public static string TransferAppDbPath { get; set; }

        public static int LatestVersion { get; set; }

        public static bool ShouldNotifyPatch { get; set; }

        public static ELMERAMember ElmeraMemberInstance { get; set; }

        public static bool IsUseIV { get; set; }

        public static bool IsCOPDIncluded { get; set; }

        public static int Age { get; set; }

        public static List<string> FarosFiles { get; set; }

        public static List<string> EDFFiles { get; set; }

        public static Dictionary<string, string> BuildParameters = new Dictionary<string, string>();

        public static string Holter { get; set; }

        public static string HolterDirectory { get; set; }

        /// <summary>
        /// Instance method that only sets static state. It clears FarosFiles, tries the downloader
        /// swap, resets popup validation to Constants.VALIDATENOTHING and turns both the IV and
        /// COPD flags off.
        /// </summary>
        public void InitializeGlobals()
        {
            FarosFiles = new List<string>();
            ReplacePatchDownloader();
            ValidatePopup = Constants.VALIDATENOTHING;
            IsCOPDIncluded = IsUseIV = false;
        }

        /// <summary>
        /// Replaces Patchdownloader.exe with Patchdownloader_1.exe when the latter exists, so a
        /// downloaded update takes effect on the next start.
        /// </summary>
        private void ReplacePatchDownloader()
        {
            try
            {
                string downloaderPath = AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar + "Patchdownloader.exe";
                string newFilePath = AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar + "Patchdownloader_1.exe";

                // Opening and immediately closing the current executable throws if it is missing
                // or locked, and then the swap is skipped and only logged.
                using (var fs = new FileStream(downloaderPath, FileMode.Open)) { }
                if (File.Exists(newFilePath))
                {
                    // The old file must be deleted first because File.Move does not overwrite an
                    // existing destination.
                    File.Delete(downloaderPath);
                    File.Move(newFilePath, downloaderPath);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
            }
        }

        /// <summary>
        /// These ServicePointManager settings are process-wide and affect every later HTTP
        /// connection, not just the caller's.
        /// </summary>
        public static void InvokeSSL()
        {
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }

        public static string GetProtocolNamebyProductVersion(string protocolName)
        {
            // Matching is case-insensitive through ToUpper. A null name throws, and PHYS_AND_24 or
            // any unknown name yields an empty string.
            switch (protocolName.ToUpper())
            {
                case "PHYSICIAN":
                    return Constants.PROTOCOL_SRADOC;
                case "BASIC":
                    return "SRAscreen";
                case "CLINIC":
                    return "SRAclinic";
                case "CLINIC_A":
                    return "Automated SRAclinic";
                case "ELMERA24":
                    return "ELMERA24";
                case "PHYS_AND_24":
                    return "";
                default:
                    return "";
            }
        }

        /// <summary>
        /// WebClient whose requests force TLS 1.2, give up on connecting after 3000 ms and on
        /// reading or writing after 5000 ms.
        /// </summary>
        public class CustomWebClient : WebClient
        {
            protected override WebRequest GetWebRequest(Uri uri)
            {
                Globals.InvokeSSL();
                WebRequest w = base.GetWebRequest(uri);
                // The cast below assumes an HTTP or HTTPS URI, because only HttpWebRequest has
                // ReadWriteTimeout.
                w.Timeout = 3000;
                ((HttpWebRequest)w).ReadWriteTimeout = 5000;
                return w;
            }
        }

        public static void ShowError(string message)
        {
            Forms.frmMessageBox.Show(message, string.Empty, Forms.frmMessageBox.enumMessageIcon.Error, Forms.frmMessageBox.enumMessageButton.OK, Globals.TranslationKeyValue["btnMsgOK"]);
        }

        public static void ShowError(string message, int height)
        {
            Forms.frmMessageBox.Show(message, string.Empty, Forms.frmMessageBox.enumMessageIcon.Error, Forms.frmMessageBox.enumMessageButton.OK, Globals.TranslationKeyValue["btnMsgOK"], string.Empty, string.Empty, height);
        }

        /// <summary>
        /// Succeeds silently when the URL can be opened. Any WebException is logged with a
        /// status-specific message and rethrown as an Exception carrying only the text
        /// msgServerNotAvailable.
        /// </summary>
        public static void CheckForInternetConnection(string url)
        {
            try
            {
                Globals.InvokeSSL();

                // Proxy code block
                if (Proxy != null)
                {
                    // Assigning the global default proxy here also changes the proxy used by every
                    // other WebRequest in the process. A null Proxy clears it so that connections
                    // go direct.
                    WebRequest.DefaultWebProxy = Proxy;
                }
                else
                {
                    WebRequest.DefaultWebProxy = null;
                }
                using (CustomWebClient c = new CustomWebClient())
                using (Stream s = c.OpenRead(url))
                {
                    // Opening the stream is the whole check; nothing is read from the response.
                    return;
                }
            }
            catch (WebException ex)
            {
                string responseMessage = "";              
                // Only 407, 502 and 503 get a message here, so other HTTP error codes are logged
                // with an empty message.
                if (ex.Status == WebExceptionStatus.ProtocolError)
                {
                    var resp = ex.Response as HttpWebResponse;
                    if (resp != null)
                    {
                        var statusCode = (int)resp.StatusCode;
                        if (statusCode == 407)
                        {
                            responseMessage = "Failed to connect to server." + ex.Message + " Kindly check your proxy settings.";
                        }
                        else if (statusCode == 502 || statusCode == 503)
                            responseMessage = "Failed to connect to server.Kindly check your internet settings."+ Environment.NewLine+ex.Message; 
                    }
                }
                  
                else if (ex.Status == WebExceptionStatus.ConnectFailure)
                {
                    // A connect failure with an inner exception is reported as a proxy problem,
                    // but a 407 response below overrides that text.
                    if (ex.InnerException != null)
                    {
                        responseMessage = "Proxy server is not running." + Environment.NewLine + ex.Message;
                    }
                    var resp = ex.Response as HttpWebResponse;
                    if (resp != null)
                    {
                        var statusCode = (int)resp.StatusCode;
                        if (statusCode == 407)
                        {
                            responseMessage = "Failed to connect to server." + ex.Message + " Kindly check your proxy settings.";
                        }
                    }
                }
                else if (ex.Status == WebExceptionStatus.NameResolutionFailure)
                {
                    responseMessage = "Failed to connect to server.Kindly check your internet settings."+Environment.NewLine+ex.Message;
                }
                else if (ex.Status == WebExceptionStatus.Timeout)
                {
                    responseMessage = ex.Message;
                }
                else
                {
                    // Any status not handled above, for example a trust failure, is logged with
                    // the raw status name.
                    responseMessage = "No internet connection " + ex.Status.ToString();
                }
                ActivityLog.Insert("Internet Connection failure", responseMessage, true);
                throw new Exception("msgServerNotAvailable");
            }
        }

        /// <summary>
        /// Call this before starting a cancellable operation. Cancel the old source first if its
        /// work must stop, because TokenSource is overwritten here.
        /// </summary>
        public static CancellationToken SetToken()
        {          
            TokenSource = new CancellationTokenSource();
            return TokenSource.Token;
        }

        /// <summary>
        /// Deletes top-level files whose last access is at least CleanupInterval days old. With an
        /// interval of 7, a file last accessed 8 days ago is deleted.
        /// </summary>
        public static void CleanDirectory(string directoryName)
        {
            try
            {
                DirectoryInfo dInfo = new DirectoryInfo(directoryName);
                DateTime dtCleanupDate = System.DateTime.Now.AddDays(-Convert.ToInt32(ApplicationParameters.CleanupInterval));

                var files = from file in dInfo.GetFiles()
                            where file.LastAccessTime <= dtCleanupDate
                            select file;

                foreach (FileInfo file in files)
                {
                    // Resetting attributes lets read-only files be deleted too. The first failed
                    // delete ends the loop, and the error is only logged.
                    file.Attributes = FileAttributes.Normal;
                    file.Delete();
                }
            }
            catch (Exception error)
            {
                ExceptionHandler.logError(error);
            }
        }

        /// <summary>
        /// Returns true when the stored database path is empty. A missing or unreadable path file
        /// is logged and counts as not first-time.
        /// </summary>
        public static bool IsFirstTimeSetup()
        {
            try
            {
                string delimit = "#$#";
                string _path = AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar + Constants.FILE_DB_PATH;
                string content = File.ReadAllText(_path);
                // A path written with the "#$#" marker is pending. It is cleaned, saved back and
                // then stored in the application parameters.
                if (content.Contains(delimit))
                {
                    string strDbPath = content.Replace(delimit, string.Empty).Replace("\r\n", string.Empty);
                    File.WriteAllText(_path, (strDbPath));
                    TransferAppDbPath = File.ReadAllText(_path);
                    // Taking the directory twice keeps the grandparent, so "a\b\c.db" gives "a",
                    // which is passed to Transact along with the current proxy settings.
                    string dbDirectoryPath = Path.GetDirectoryName(Path.GetDirectoryName(strDbPath));
                    ApplicationParameters.Transact(ApplicationParameters.IsProxy.ToString(), true.ToString().ToUpper(), ApplicationParameters.ProxyUserName, ApplicationParameters.ProxyPort,
                        ApplicationParameters.ProxyPassword, ApplicationParameters.ProxyHost, Constants.CLEANUP_INTERVAL, dbDirectoryPath, ApplicationParameters.Version_Update, String.Empty, Constants.APP_FOLDER_IMPORT, "TRUE");

                }
                // Read again so that TransferAppDbPath matches the file as it is now on disk,
                // whether or not it was rewritten above.
                TransferAppDbPath = File.ReadAllText(_path);
                return string.IsNullOrEmpty(TransferAppDbPath);
            }
            catch (Exception error)
            {
                ExceptionHandler.logError(error);
                return false;
            }
        }

        /// <summary>
        /// Appends a trailing slash only when one is missing. A null input fails inside the try, is
        /// logged and is returned as null.
        /// </summary>
        public static string FormatURL(string inputUrl)
        {
            try
            {
                if (inputUrl.EndsWith("/")) return inputUrl;
                return inputUrl + "/";
            }
            catch (Exception error)
            {
                ExceptionHandler.logError(error);
                return inputUrl;
            }

        }

        public static string DecodeEncodedNonAsciiCharacters(string value)
        {
            value = Regex.Replace(
                value,
                @"\\u(?<Value>[a-fA-F0-9]{4})",
                m =>
                {
                    return ((char)int.Parse(m.Groups["Value"].Value, System.Globalization.NumberStyles.HexNumber)).ToString();
                });
            return value;
        }

        /// <summary>
        /// Builds a proxy from the stored host and port. Credentials are attached only when both
        /// the user name and the password are non-empty.
        /// </summary>
        public static WebProxy GetProxy()
        {
            WebProxy proxy = new WebProxy(ApplicationParameters.ProxyHost, Convert.ToInt32(ApplicationParameters.ProxyPort));
            if (ApplicationParameters.ProxyUserName != string.Empty && ApplicationParameters.ProxyPassword != string.Empty)
                proxy.Credentials = new NetworkCredential(ApplicationParameters.ProxyUserName, ApplicationParameters.ProxyPassword);
            return proxy;          
        }
        /// <summary>
        /// Set by callers and read by CheckForInternetConnection, where a null value means no
        /// proxy.
        /// </summary>
        public static WebProxy Proxy { get; set; }
    }
    /// <summary>
    /// Result record for one Holter file: the output file name, whether processing succeeded, an
    /// error message and a signature value.
    /// </summary>
    public class ProcessedHolter
    {
        public string OutputFileName { get; set; }

        public bool IsProcessed { get; set; }

        public string ErrorMessage { get; set; }

        public string Signature { get; set; }
    }
}
