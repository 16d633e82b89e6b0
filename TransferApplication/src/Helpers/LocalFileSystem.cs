/*
 * Deletes files in one directory that were last accessed at least a given number of days ago; the
 * shorter overloads chain into the five-argument one with null and false defaults.
 */
using System;
using System.IO;

namespace TransferApplication.Helpers
{
    public class LocalFileSystem
    {
        public static void cleanDirectory(string path, long cleanupInterval)
        {
           cleanDirectory(path, cleanupInterval, null, false);
        }

        public static void cleanDirectory(string path, long cleanupInterval, string mustIncludeName)
        {
            cleanDirectory(path, cleanupInterval, mustIncludeName, false);
        }

        public static void cleanDirectory(string path, long cleanupInterval, string mustIncludeName, bool cleanOnExit)
        {
            cleanDirectory(path, cleanupInterval, mustIncludeName, cleanOnExit, false);
        }

        public static void cleanDirectory(string path, long cleanupInterval, string mustIncludeName, bool cleanOnExit, bool removeDirectories)
        {
            // Case-insensitive substring test on the whole path; a null filter skips it.
            if (mustIncludeName != null &&
                     !path.ToLower().Contains(mustIncludeName.ToLower())) return;

            var directory = new DirectoryInfo(path);
            GC.Collect();          //garabage collection for file delete
            GC.WaitForPendingFinalizers();
            // Only top-level files last accessed cleanupInterval or more days ago are removed;
            // subfolders stay untouched.
            foreach(var file in directory.GetFiles())
            {
                // With cleanupInterval 7, a file last accessed 10 days ago is deleted, while one
                // accessed 3 days ago is kept.
                if (file.LastAccessTime > DateTime.Now.AddDays(-cleanupInterval)) continue;
                // Clears read-only and similar attributes, which would otherwise make Delete
                // throw.
                file.Attributes = FileAttributes.Normal;
                file.Delete();
            }
        }
    }
}
