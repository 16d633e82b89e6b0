/*
 * Records an exception as one line in a per-day text file under the common application-data
 * folder. logError also passes the same text to ActivityLog.Insert; logErrorinFile writes only the
 * file. Both resolve the message the same way: a message starting with "msg" is looked up in
 * Globals.TranslationKeyValue, and falls back to the raw text when the lookup throws. Any other
 * message prefers the inner exception's text. Each line names the method that called the logger.
 * Every failure inside either method is swallowed, so calling a logger never throws.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace TransferApplication.Helpers
{
    public class ExceptionHandler
    {     
        public static void logError(Exception ex)
        {
            try
            {
                if (ex == null) return;
                string msg = string.Empty;
                // The "msg" prefix marks a translation key rather than readable text.
                if (ex.Message.StartsWith("msg"))
                {
                    try
                    {
                        msg = Globals.TranslationKeyValue[ex.Message];
                    }
                    catch 
                    {
                        msg = ex.Message;
                    }
                }
                else
                {
                   // The inner exception's text is preferred because it usually carries the
                   // underlying cause.
                   msg = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                }
                // Frame 0 of this trace is logError itself, so frame 1 used below is the method
                // that called it.
                StackTrace st = new StackTrace();
                // The folder path is the common application-data folder, then the executing
                // assembly's name, then ErrorLog.
                string errorLogPath=Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                                  Path.DirectorySeparatorChar +
                                  Assembly.GetExecutingAssembly().GetName().Name +
                                  Path.DirectorySeparatorChar +
                                  "ErrorLog" +
                                  Path.DirectorySeparatorChar;

                if (!Directory.Exists(errorLogPath))
                {
                    Directory.CreateDirectory(errorLogPath);
                }
                // The file name is the local date as day-month-year, so every error logged on the
                // same day appends to one file.
                errorLogPath = errorLogPath + DateTime.Now.Date.ToString("dd-MM-yyyy")+".txt";
                // With append set to true, an existing file is extended and a missing one is
                // created.
                using (StreamWriter w = new StreamWriter(errorLogPath, true))
                {                    
                    w.WriteLine("Error occured in function " + st.GetFrame(1).GetMethod().Name + " -->" + msg);
                }
                // The same function name and message go to ActivityLog as well, after the file
                // write has succeeded.
                ActivityLog.Insert("Error occured in function " + st.GetFrame(1).GetMethod().Name, msg, true);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// The method takes the same steps as logError but skips ActivityLog, so only the text file
        /// is written.
        /// </summary>
        public static void logErrorinFile(Exception ex)
        {
            try
            {
                if (ex == null) return;
                string msg = string.Empty;
                if (ex.Message.StartsWith("msg"))
                {
                    try
                    {
                        msg = Globals.TranslationKeyValue[ex.Message];
                    }
                    catch
                    {
                        msg = ex.Message;
                    }
                }
                else
                {
                    msg = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                }
                StackTrace st = new StackTrace();
                string errorLogPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                                  Path.DirectorySeparatorChar +
                                  Assembly.GetExecutingAssembly().GetName().Name +
                                  Path.DirectorySeparatorChar +
                                  "ErrorLog" + 
                                  Path.DirectorySeparatorChar;
                if (!Directory.Exists(errorLogPath))
                {
                    Directory.CreateDirectory(errorLogPath);
                }
                errorLogPath = errorLogPath + DateTime.Now.Date.ToString("dd-MM-yyyy") + ".txt";
                using (StreamWriter w = new StreamWriter(errorLogPath, true))
                {
                    w.WriteLine("Error occured in function " + st.GetFrame(1).GetMethod().Name + " -->" + msg);
                }
            }
            catch (Exception) { }
        }
    }
}
