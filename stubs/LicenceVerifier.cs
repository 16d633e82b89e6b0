// STAND-IN for the maker's security component that reads and verifies a site's licence file.
// That component is not available here. This stand-in verifies nothing: it refuses every file,
// so no login passes the licence check. It holds only the members the program calls.
using System;
using System.Collections.Generic;

namespace SecurityManager
{
    /// <summary>
    /// What a verified licence yields: the servers and the site's parameters, keyed by the
    /// LoginParameters column names.
    /// </summary>
    public class LicenceInfo
    {
        public string InstituteServerUrl { get; set; }
        public string TransferServerUrl { get; set; }
        public string AlternateTransferServerUrl { get; set; }
        public string PatchServerUrl { get; set; }
        public Dictionary<string, string> Parameters { get; set; }
    }

    public static class LicenceVerifier
    {
        /// <summary>
        /// Always refuses; the message is the translation key of the refusal text.
        /// </summary>
        public static LicenceInfo Verify(string licenceFile, string password)
        {
            throw new UnauthorizedAccessException("msgLicenceNotVerified");
        }
    }
}
