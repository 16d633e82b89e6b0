/*
 * Checks once for a newer build, and does nothing when the login has no patch server URL. It
 * downloads GetLatestBuild through the current proxy, unwraps the service's response, and reads
 * the Build JSON held in its Data field. That build's version is compared with
 * Globals.LatestVersion, which is seeded from the stored "Version" build parameter. A newer build
 * is recorded and logged, and the user is told only while ShouldNotifyPatch is set. Every failure
 * is only logged.
 */
using System;
using System.Net;
using BuildManagerDAL;
using Newtonsoft.Json;

namespace TransferApplication.Helpers
{
    /// <summary>
    /// Asks the build manager service for the latest build and tells the user, once per run, when
    /// it is newer than the installed version.
    /// </summary>
    public class PatchManager
    {
        public static void CheckPatch()
        {
            try
            {
                if (string.IsNullOrEmpty(Login.PatchServerUrl)) return;
                string answer;
                using (var client = new Globals.CustomWebClient())
                {
                    client.Proxy = Globals.Proxy;
                    answer = client.DownloadString(Globals.FormatURL(Login.PatchServerUrl) + "GetLatestBuild");
                }
                var response = JsonConvert.DeserializeObject<Entities.ApiResponse>(answer);
                // A body that does not deserialize, or a false Result, is raised with the raw
                // answer or the service message.
                if (response == null || !response.Result) throw new Exception("Build manager: " + (response == null ? answer : response.Message));
                var build = JsonConvert.DeserializeObject<Entities.Build>(response.Data);
                int installed;
                string stored;
                Globals.BuildParameters.TryGetValue("Version", out stored);
                // Seeded only while still 0; for example, stored "12" sets 12, so build 12 returns
                // below and build 13 goes on.
                if (Globals.LatestVersion == 0 && int.TryParse(stored, out installed)) Globals.LatestVersion = installed;
                if (build.Version <= Globals.LatestVersion) return;
                FormControls.UpdateBuildVersion(build.Version.ToString());
                ActivityLog.Insert("Patch", "Version " + build.Version + " is available: " + build.Name, false);
                if (Globals.ShouldNotifyPatch)
                {
                    // Cleared before the message is shown, so later checks still record and log
                    // newer builds but never notify again.
                    Globals.ShouldNotifyPatch = false;
                    Forms.frmMessageBox.Show(Globals.TranslationKeyValue["msgPatchAvailable"] + " " + build.Version, Globals.TranslationKeyValue["ttlNote"]);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and never shown, so a failed check leaves the program running.
                ExceptionHandler.logError(ex);
            }
        }
    }
}
