/*
 * Shared setup for the form tests. Site builds a new temp site with its own database and
 * remembered login; Ui drives WinForms handlers and message boxes through reflection and a timer;
 * FormTest disposes what a test opened; and Servers runs the Python script stubs/servers.py on a
 * free local port. Site.Fresh must run before a form is opened, because forms read the static
 * Globals and database path it sets. Parallel runs are turned off, since every test shares those
 * statics and the database files in the bin folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TransferApplication.Forms;
using TransferApplication.Helpers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A fresh application database, settings and site for one test, set up the way the program
    /// leaves them after first-time setup and a verified login.
    /// </summary>
    public static class Site
    {
        /// <summary>
        /// Both are replaced on each Fresh call, with Import a folder under Root.
        /// </summary>
        public static string Root, Import;
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        public static void Fresh(string productVersion = "PHYSICIAN", string demo = null, string server = "http://127.0.0.1:9/", string patchServer = "", string kkh = "")
        {
            Root = Path.Combine(Path.GetTempPath(), "sra" + Guid.NewGuid().ToString("N"));
            Import = Path.Combine(Root, "import");
            Directory.CreateDirectory(Import);
            Globals.ElmeraMemberInstance = null;
            ApplicationDatabase.Create();
            Directory.CreateDirectory(Path.Combine(Root, "db"));
            Globals.TransferAppDbPath = Path.Combine(Root, "db", "TransferAppDB.sqlite");
            // Create leaves the new database in the bin folder; it is moved under Root/db and its
            // path written into SYSDB.dll, which the settings test reads back.
            File.Move(Path.Combine(Bin, "TransferAppDB.sqlite"), Globals.TransferAppDbPath);
            File.WriteAllText(Path.Combine(Bin, "SYSDB.dll"), Globals.TransferAppDbPath);
            // Saves a cleanup interval of 14, Root as ECG directory and Import as import folder;
            // later tests check the 14 and Root.
            ApplicationParameters.Transact("False", "True", "", "", "", "", "14", Root, "", "", Import, "True");
            new Globals().InitializeGlobals();
            new FormControls().FillTranslationDictionary();
            new FormControls().FillBuildParametersDictionary();
            Remember(productVersion, demo, server, patchServer, kkh);
            // With the remembered rows in place no login screen is needed, and a true here fails
            // the test.
            Assert.False(new Login().ShowLoginScreen());
        }

        /// <summary>
        /// Writes the Login and LoginParameters rows that a verified login leaves.
        /// </summary>
        public static void Remember(string productVersion, string demo, string server, string patchServer, string kkh)
        {
            var qm = new QueryManager();
            // Login goes in first because the LoginParameters insert links to the highest Login
            // Id.
            Assert.True(qm.ExecuteQuery(Constants.QUERY_INSERT_LOGIN.Replace("@FilePath", "/lic/site.lic").Replace("@Password", "pw")
                .Replace("@LastLogInDate", "2000-01-01 00:00:00").Replace("@RememberMe", "True").Replace("@InstituteServerURL", server)
                .Replace("@TransferServerURL", server).Replace("@AlternateTransferServerURL", "").Replace("@PatchServerUrl", patchServer), Globals.TransferAppDbPath));
            // Placeholders are replaced together with their quotes, so a null demo becomes SQL
            // NULL and every other value a quoted string.
            string sql = Constants.QUERY_LOGINPARAMETERS_INSERT.Replace("'@LoginId'", "(Select max(Id) from Login)").Replace("'@DemoVersion'", demo == null ? "NULL" : "'" + demo + "'");
            var values = new Dictionary<string, string> { { "SiteName", "SiteA" }, { "SiteID", "S1" }, { "Street", "Main 1" }, { "Postal", "10115" }, { "City", "Berlin" },
                { "InstituteName", "Clinic" }, { "Department", "Cardio" }, { "ProductVersion", productVersion }, { "LanguageId", "1" }, { "Country", "DE" },
                { "ApxID", "APX1" }, { "KKHID", kkh }, { "LKKNBID", "" }, { "RemainingNo", "-1" }, { "Expiration", "" }, { "ExternalID", "" } };
            foreach (var v in values) sql = sql.Replace("'@" + v.Key + "'", "'" + v.Value + "'");
            Assert.True(qm.ExecuteQuery(sql, Globals.TransferAppDbPath));
        }

        /// <summary>
        /// A small MIT recording (header and 300,000 signal bytes) in the import folder.
        /// </summary>
        public static byte[] MitRecording(int seed = 1)
        {
            // The header names two 16-bit signals of 75000 samples each: 2 × 75000 × 2 = 300,000
            // bytes, the length written below.
            File.WriteAllText(Path.Combine(Import, "rec.hea"), "rec 2 250 75000 10:00:00 01/12/2026\nrec.dat 16 200/mV 16 0\nrec.dat 16 200/mV 16 0\n#GE\n");
            // Values run from 1 to 250 and shift with the seed: seed 1 starts 2, 9, 16 and seed 7
            // starts 8, 15, 22.
            byte[] data = Enumerable.Range(0, 300000).Select(i => (byte)(1 + (i * 7 + seed) % 250)).ToArray();
            File.WriteAllBytes(Path.Combine(Import, "rec.dat"), data);
            return data;
        }

        public static System.Data.DataTable Rows(string sql = "Select * from tXmlData")
        {
            return new QueryManager().GetDataTablebyQuery(sql, Globals.TransferAppDbPath);
        }
    }

    /// <summary>
    /// Drives forms as a user would: handlers by name, the message loop pumped until a job ends,
    /// and message boxes answered by their button text.
    /// </summary>
    public static class Ui
    {
        public static void Click(object form, string handler)
        {
            // Only a handler with the (object, EventArgs) signature matches, and it is called with
            // a null sender and empty arguments.
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { typeof(object), typeof(EventArgs) }, null)
                .Invoke(form, new object[] { null, EventArgs.Empty });
        }

        public static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        public static void Pump(Func<bool> done, int timeoutMs = 30000)
        {
            var watch = Stopwatch.StartNew();
            // Pumps messages every 10 ms until done is true, throwing TimeoutException after
            // timeoutMs, 30 seconds by default.
            while (!done())
            {
                if (watch.ElapsedMilliseconds > timeoutMs) throw new TimeoutException();
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Answers each message box on this thread with the button of that text (the first when
        /// null); returns the messages seen. Dispose the timer at the end.
        /// </summary>
        public static List<string> Answer(out System.Windows.Forms.Timer timer, string button = null)
        {
            var seen = new List<string>();
            // A WinForms timer ticks on this thread only while messages are pumped, as inside a
            // modal box or Ui.Pump.
            timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The visible boxes are copied to a list first, since a click closes a box and
                // changes OpenForms.
                foreach (var box in Application.OpenForms.OfType<frmMessageBox>().Where(f => f.Visible).ToList())
                {
                    seen.Add(box.Controls["lblMessage"].Text);
                    box.Controls.OfType<Button>().First(b => button == null || b.Text == button).PerformClick();
                }
            };
            timer.Start();
            return seen;
        }

        public static T Open<T>(T form) where T : Form
        {
            // Installs the WinForms synchronization context if missing, so continuations posted to
            // it run on this thread.
            if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            form.Show();
            Application.DoEvents();
            return form;
        }
    }

    /// <summary>
    /// A test that opens a form and may answer message boxes; both are disposed after it.
    /// </summary>
    public abstract class FormTest : IDisposable
    {
        protected System.Windows.Forms.Timer timer;
        protected frmPatientDetails form;

        /// <summary>
        /// xUnit calls Dispose after each test; subclasses override it and call this first.
        /// </summary>
        public virtual void Dispose()
        {
            if (timer != null) timer.Dispose();
            if (form != null) form.Dispose();
        }
    }

    /// <summary>
    /// The local stand-in servers (stubs/servers.py) on a free port.
    /// </summary>
    public sealed class Servers : IDisposable
    {
        public readonly string Url, Store;
        readonly Process process;

        public Servers(int buildVersion = 1)
        {
            // Binding to port 0 lets the system pick a free port, which is read and then released
            // for the script.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "servers.py"))) dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            Store = Path.Combine(Path.GetTempPath(), "store" + Guid.NewGuid().ToString("N"));
            string build = Path.Combine(Path.GetTempPath(), "build" + port + ".json");
            File.WriteAllText(build, "{\"Id\": 1, \"Name\": \"SRAtransfer\", \"Version\": " + buildVersion + "}");
            process = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(dir, "stubs", "servers.py") + "\" " + port + " \"" + Store + "\" \"" + build + "\"") { UseShellExecute = false });
            Url = "http://127.0.0.1:" + port + "/";
            // Tries to connect up to 100 times, 50 ms apart (about 5 seconds), returning on the
            // first success.
            for (int i = 0; i < 100; i++)
            {
                try { using (var c = new TcpClient("127.0.0.1", port)) return; }
                catch (SocketException) { Thread.Sleep(50); }
            }
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
        }
    }
}
