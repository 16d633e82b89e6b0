using System.IO;
using System.Text;

namespace ECGTools
{
    public class MacUtils
    {
        /// <summary>
        /// Lower-case hex, as it stands in the '.sig' lines name=value.
        /// </summary>
        public static string macToString(byte[] mac)
        {
            StringBuilder sb = new StringBuilder(mac.Length * 2);
            foreach (byte b in mac)
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

        /// <summary>
        /// The MD5 of the file's bytes in the form of macToString. The key is not used.
        /// </summary>
        public static string createMD5(string filePath, string key)
        {
            using (MacOutputStream mac = new MacOutputStream(new FileStream(filePath, FileMode.Open, FileAccess.Read)))
            {
                return macToString(mac.hash());
            }
        }
    }

    public class CopyFile
    {
        /// <summary>
        /// Copies the whole file, overwriting dest, and returns the MD5 of what was written.
        /// </summary>
        public static byte[] copyFileMac(string src, string dest)
        {
            using (FileStream sourceFile = new FileStream(src, FileMode.Open, FileAccess.Read))
            using (MacOutputStream destMac = new MacOutputStream(new FileStream(dest, FileMode.Create)))
            {
                sourceFile.CopyTo(destMac);
                return destMac.hash();
            }
        }
    }

    public class StringUtils
    {
        public static bool isDirectory(string path)
        {
            return Directory.Exists(path);
        }

        public static string getAbsolutePath(string path)
        {
            return Path.GetFullPath(path);
        }
    }
}
