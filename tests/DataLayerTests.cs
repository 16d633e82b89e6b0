/*
 * Checks the data layer against fresh sites. QueryManager reads and writes both the shipped system
 * database, named by file, and the site database, named by full path. ApplicationParameters
 * round-trips settings through the database. Translation and build-parameter dictionaries load
 * from the system database. Housekeeping archives old log rows and deletes old files. Three of the
 * five tests start with Site.Fresh. The text test instead sets Globals.ElmeraMemberInstance
 * itself, because FillTranslationDictionary picks its texts by that member's Language.
 */
using System;
using System.IO;
using System.Linq;
using TransferApplication.Helpers;
using Xunit;

namespace Tests
{
    public class DataLayerTests
    {
        [Fact]
        public void QueryManagerReadsBothKindsOfPathAndRefusesAMissingFile()
        {
            Site.Fresh();
            var qm = new QueryManager();
            // A bare file name reaches the shipped system database. The German culture row is
            // expected to have Id 2, the same value the text test later puts into Language.
            Assert.Equal("2", qm.GetDataTablebyQuery("Select Id from zLanguage where Culture = 'de'", "TransferAppSysDB.sqlite").Rows[0][0].ToString());
            // Both statements in the one string run, as the count of 2 on the next line shows.
            Assert.True(qm.ExecuteQuery("Insert into SignatureList (MacString,StoredDatetime) values ('a','1'); Insert into SignatureList (MacString,StoredDatetime) values ('b','2');", Globals.TransferAppDbPath));
            Assert.Equal(2, qm.GetDataTablebyQuery("Select * from SignatureList", Globals.TransferAppDbPath).Rows.Count);
            string missing = Path.Combine(Site.Root, "none.sqlite");
            // A missing database file makes ExecuteQuery return false and GetDataTablebyQuery
            // throw. The File.Exists check after them shows neither call leaves a new file behind.
            Assert.False(qm.ExecuteQuery("Select 1", missing));
            Assert.ThrowsAny<Exception>(() => qm.GetDataTablebyQuery("Select 1", missing));
            Assert.False(File.Exists(missing));
            // A failing statement on an existing database also yields false rather than an
            // exception.
            Assert.False(qm.ExecuteQuery("Select * from NoSuchTable", Globals.TransferAppDbPath));
        }

        [Fact]
        public void SettingsAreStoredAndLoadedWithTheirFolders()
        {
            Site.Fresh();
            ApplicationParameters.Transact("False", "False", "", "", "", "", "7", Site.Root, "", "", Site.Import, "False");
            // Clearing the property first proves that the "7" read back comes from the database
            // through Initiate, not from Transact having set it in memory.
            ApplicationParameters.CleanupInterval = null;
            ApplicationParameters.Initiate();
            Assert.Equal("7", ApplicationParameters.CleanupInterval);
            Assert.False(ApplicationParameters.CleanUp);
            Assert.Equal(Site.Import, ApplicationParameters.ImportDirectory);
            Assert.True(Directory.Exists(Path.Combine(Site.Root, "outbox")) && Directory.Exists(Globals.TempDirectory));
            // With the proxy flag "False" no proxy object is built.
            Assert.Null(Globals.Proxy);
            Assert.Single(Site.Rows(Constants.QUERY_APPLICATION_PARAMETERS_SELECT).Rows.Cast<System.Data.DataRow>());
            // Empty columns load as their defaults.
            Assert.True(new QueryManager().ExecuteQuery("Update ApplicationParameters set IsProxy = NULL, CleanupInterval = NULL, ImportDirectory = ''", Globals.TransferAppDbPath));
            ApplicationParameters.Initiate();
            // A NULL IsProxy reads as false, and an empty ImportDirectory stays empty rather than
            // being replaced by a folder.
            Assert.False(ApplicationParameters.IsProxy);
            Assert.Equal("", ApplicationParameters.ImportDirectory);
        }

        [Fact]
        public void DecodeTurnsEscapesIntoCharactersAndLeavesOtherBackslashesAlone()
        {
            Assert.Equal("Müller in C:\\users\\x", Globals.DecodeEncodedNonAsciiCharacters("M\\u00fcller in C:\\users\\x"));
        }

        [Fact]
        public void TextsAndBuildParametersComeFromTheShippedSystemDatabase()
        {
            // Language holds a zLanguage Id as text: "2" is the German row found in the first
            // test, and "1" gives the English texts.
            Globals.ElmeraMemberInstance = new ELMERAMember { Language = "2" };
            new FormControls().FillTranslationDictionary();
            Assert.Equal("Abbrechen", Globals.TranslationKeyValue["btnMsgCancel"]);
            // Texts are stored with placeholders such as @Server still in them.
            Assert.Contains("@Server", Globals.TranslationKeyValue["msgServerNotAvailable"]);
            Globals.ElmeraMemberInstance.Language = "1";
            new FormControls().FillTranslationDictionary();
            Assert.Equal("Cancel", Globals.TranslationKeyValue["btnMsgCancel"]);
            new FormControls().FillBuildParametersDictionary();
            Assert.Equal("1", Globals.BuildParameters["Version"]);
        }

        [Fact]
        public void HousekeepingArchivesOldActivityLogRows()
        {
            Site.Fresh();
            var qm = new QueryManager();
            // The row is dated far in the past so the archive query counts it as old. The row from
            // ActivityLog.Insert carries the current time and must survive.
            qm.ExecuteQuery("Insert into tActivityLog (Activity,Description,IsError,CreatedDateTime) values ('old','d','False','2000-01-01 00:00:00')", Globals.TransferAppDbPath);
            ActivityLog.Insert("new", "d", false);
            Assert.True(qm.ExecuteQuery(Constants.QUERY_ACTIVITYLOG_ARCHIVE, Globals.TransferAppDbPath));
            // After the archive query and DeleteArchive, the old row is in neither tActivityLog
            // nor tArchiveActivityLog.
            ActivityLog.DeleteArchive();
            var kept = Site.Rows("Select Activity from tActivityLog").Rows.Cast<System.Data.DataRow>().Select(r => r[0].ToString()).ToList();
            Assert.Contains("new", kept);
            Assert.DoesNotContain("old", kept);
            Assert.Equal(0, Site.Rows("Select * from tArchiveActivityLog").Rows.Count);
            // Folder cleanup keeps files younger than the interval.
            File.WriteAllText(Path.Combine(Site.Root, "old"), "");
            File.WriteAllText(Path.Combine(Site.Root, "new"), "");
            // Only the last access time is backdated, to 20 days against an interval of 14.
            // cleanDirectory therefore judges age by access time.
            File.SetLastAccessTime(Path.Combine(Site.Root, "old"), DateTime.Now.AddDays(-20));
            LocalFileSystem.cleanDirectory(Site.Root, 14);
            Assert.False(File.Exists(Path.Combine(Site.Root, "old")));
            Assert.True(File.Exists(Path.Combine(Site.Root, "new")));
        }
    }
}
