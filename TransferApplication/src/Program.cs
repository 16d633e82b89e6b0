using System;
using System.Windows.Forms;
using TransferApplication.Helpers;
using TransferApplication.Forms;
using System.Threading;
using System.IO;

namespace TransferApplication
{
    /// <summary>
    /// Entry point; allows a single instance, loads settings, then opens the login or patient
    /// screen.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Boolean createdNew;
            // The named mutex blocks a second instance; it is kept alive, and so owned, for as long
            // as Main is running.
            var appMutex = new Mutex(true, "UniqueAppId", out createdNew);
            // Mono keeps a named mutex inside one process, so a lock on one shared file held by
            // another process counts too.
            var appLock = new FileStream(Path.Combine(Path.GetTempPath(), "UniqueAppId.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try { appLock.Lock(0, 1); } catch (IOException) { createdNew = false; }
            if (!createdNew)
            {
                MessageBox.Show("Another instance is already running.");
                return; //exit
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Globals.ShouldNotifyPatch = true;
            if (Globals.IsFirstTimeSetup()) FirstTimeSetup();
            // Parameters load before the globals are initialised; a failure here throws and stops
            // startup.
            ApplicationParameters.Initiate();
            // Archive housekeeping, once per start once the application database exists.
            if (!Globals.IsFirstTimeSetup())
            {
                new QueryManager().ExecuteQuery(Constants.QUERY_ACTIVITYLOG_ARCHIVE, Globals.TransferAppDbPath);
                ActivityLog.DeleteArchive();
            }
            var init = new Globals();
            init.InitializeGlobals();
            var frmControl = new FormControls();
            frmControl.FillTranslationDictionary();
            frmControl.FillBuildParametersDictionary();
            var login = new Login();
            // The login form is shown only when a login is required; otherwise the app opens
            // straight to patient details.
            if (login.ShowLoginScreen())
            {
                Application.Run(new frmLogin());
            }
            else
            {
                Application.Run(new frmPatientDetails());
            }
            appLock.Dispose();
            GC.KeepAlive(appMutex);
        }

        /// <summary>
        /// Creates the application database beside the program and opens the settings with their
        /// defaults; their Accept moves the database into the ECG directory and writes SYSDB.dll.
        /// </summary>
        private static void FirstTimeSetup()
        {
            new FormControls().FillTranslationDictionary();
            // The main thread's forms context is made before the wait window's thread starts.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Splasher.Show();
            ApplicationDatabase.Create();
            Globals.TransferAppDbPath = AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar + Constants.TRANSFERAPP_DB;
            Splasher.Close();
            using (var settings = new frmApplicationParameters(true))
                settings.ShowDialog();
        }
    }
}
