/*
 * Splits, builds and tests file-name strings around the platform's Path.DirectorySeparatorChar.
 * CheckRecorderType uses extractCoreFilenameWithExtension from here to fill its input-file slot.
 * Most methods return null on null input, find the directory part by the last separator and find
 * the extension by the last dot.
 */
using System;
using System.Linq;
using System.IO;

namespace ECGTools
{
    public class FileString
    {
        // adds "/" in the path if necessary
        public static String getPathWithFileSeperator(String path) {
            if (path == null)
            {
                return null;
            }

            // A single character is taken as a drive letter: "C" becomes "C:" and then gets the
            // separator appended, giving "C:\" where the separator is a backslash.
            if (path.Length == 1)
            {
                path += ":";
            }


            if (path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                return path;
            } else {
                return path + Path.DirectorySeparatorChar;
            }
        
        } // end getPathWithFileSeperator ------------------------------------------------------

        // extracts the path of a full filename
        public static String extractPathWithFileSeperator(String fullFilename)
        {
            // Adding 1 turns the not-found value -1 into 0, which the check below reports as null.
            // Otherwise the result keeps the trailing separator: with "/" as separator,
            // "a/b/c.dat" gives "a/b/".
            int lastIndCoreName = fullFilename.LastIndexOf(Path.DirectorySeparatorChar.ToString()) + 1;

            if (lastIndCoreName <= 0)
            {
                return null;
            }

            String strPath = fullFilename.Substring(0, lastIndCoreName);
            return strPath;

        } // end extractPathWithFileSeperator ------------------------------------------------------

        // extracts core filename from string
        public static String extractCoreFilenameWithoutExtension(String fullFilename)
        {
            if (fullFilename == null)
                return null;

            int begSub = fullFilename.LastIndexOf(Path.DirectorySeparatorChar.ToString()) + 1;
            if (begSub <= 0)
                begSub = 0;

            // A dot before the last separator belongs to a directory, so the name then runs to the
            // end. "x.d/file" gives "file", and "rec.tar.gz" gives "rec.tar".
            int endSub = fullFilename.LastIndexOf(".");
            if (endSub < begSub)
                endSub = fullFilename.Length;

            return fullFilename.Substring(begSub, endSub - begSub);

        } // end extractCoreFilenameWithoutExtension ------------------------------------------------------

        public static String extractCoreFilenameWithExtension(String fullFilename)
        {
            if (fullFilename == null)
                return null;

            // Returns everything after the last separator, or the whole string when there is no
            // separator, because begSub is then 0.
            int begSub = fullFilename.LastIndexOf(Path.DirectorySeparatorChar.ToString()) + 1;
            if (begSub < 0)
                return null;

            int endSub = fullFilename.Length;
            if (endSub < begSub)
                return null;

            return fullFilename.Substring(begSub, endSub - begSub);

        } // end extractCoreFilenameWithExtension ------------------------------------------------------

        public static String convertFilenameInPath2Lowercase(String fullFilename)
        {
            if (fullFilename == null)
                return null;

            // Only the file-name part is lower-cased, and the directory part is kept as given. A
            // name with no separator gives null through extractPathWithFileSeperator.
            String pathfile = extractPathWithFileSeperator(fullFilename);
            String filename = extractCoreFilenameWithExtension(fullFilename).ToLower();
            if (pathfile == null || filename == null)
                return null;

            return pathfile + filename;
        }

        public static String extractExtension(String fullFilename)
        {
            if (fullFilename == null)
                return null;

            // A dot only in a directory name is no file extension.
            int begSub = fullFilename.LastIndexOf(".") + 1;
            if (begSub <= 0 || begSub <= fullFilename.LastIndexOf(Path.DirectorySeparatorChar))
                return null; // no dot -> no file extension


            // A trailing dot, as in "rec.", yields an empty string, not null.
            int endSub = fullFilename.Length;
            if (endSub < begSub)
                return null;

            return fullFilename.Substring(begSub, endSub - begSub);
        }

        public static Boolean isAbsoluteFilename(String fullFilename)
        {
            // Relies on Path.IsPathRooted, so on Windows "\data" counts as absolute even though it
            // names no drive.
            if (Path.IsPathRooted(fullFilename))
            {
                return true;
            }

            return false;
        }

        public static String getDOSFilename(String fullFilename)
        {
            // Returns the name wrapped in double quotes: C:\a b.dat becomes "C:\a b.dat".
            return "\"" + fullFilename + "\"";
        }
    }
}
