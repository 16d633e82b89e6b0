/*
 * Formats and parses dates with the invariant culture, converts between birth dates and ages
 * counted from today, and appends one line per exception to a per-day error file, naming the
 * calling method and the inner exception's message when there is one.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace TransferHelper
{
    public static class Utils
    {
        public static string FormatDateTime(DateTime value, string format)
        {
            // Invariant culture keeps month names and separators independent of the machine
            // locale.
            return value.ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Exact parse; DateTime.MinValue when the value does not match the format.
        /// </summary>
        public static DateTime ValidateDateTime(string value, string format)
        {
            DateTime result;
            // Null or mismatched input makes TryParseExact fail; callers must test for
            // DateTime.MinValue.
            if (DateTime.TryParseExact(value, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                return result;
            return DateTime.MinValue;
        }

        public static int CalculateAge(DateTime dob)
        {
            DateTime today = DateTime.Today;
            int age = today.Year - dob.Year;
            // Drops a year while this year's birthday is still ahead: born in June and asked in
            // March, the plain year difference is one too high.
            if (dob.Date > today.AddYears(-age)) age--;
            return age;
        }

        public static DateTime CalculateDob(int age)
        {
            return DateTime.Today.AddYears(-age);
        }
    }

    public static class TExceptionHandler
    {
        /// <summary>
        /// Writes the error to the daily file of the ErrorLog folder, as the program's own
        /// ExceptionHandler.logErrorinFile does. Never throws.
        /// </summary>
        public static void logError(Exception ex)
        {
            try
            {
                if (ex == null) return;
                string msg = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                // Created inside logError so that frame 1 is its caller.
                StackTrace st = new StackTrace();
                string errorLogPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                                  Path.DirectorySeparatorChar +
                                  (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name +
                                  Path.DirectorySeparatorChar +
                                  "ErrorLog" +
                                  Path.DirectorySeparatorChar;
                Directory.CreateDirectory(errorLogPath);
                // Naming by day-month-year gives one file per day; the true argument appends to
                // it.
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
