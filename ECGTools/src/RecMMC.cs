/*
 * Static helpers for recorder card files. They copy ECG data through a MacOutputStream and return
 * its hash(), estimate a recording length in minutes, read or patch single bytes of an INF file,
 * and copy a driver file onto a drive. Both copyECGwithMac and minutesUpToTwoHours treat a
 * 32768-byte read whose first 100 bytes are all 0x00 or 0xFF as the end of data. Each method opens
 * and closes its own files and shares no state.
 */
using System;
using System.IO;

namespace ECGTools
{
    public class RecMMC
    {
        public RecMMC()
        {
        }

        public static void resetRecInf(string filename) {
            byte[] buffer = new byte[512];
            // ReadAllBytes replaces the 512-byte array, so the file's own length counts. A file
            // shorter than 127 bytes throws before anything is written back.
            buffer = File.ReadAllBytes (filename);
            buffer [126] = 1;
            File.WriteAllBytes(filename, buffer);
        }

        public static byte[] copyECGwithMac(string src, string dest, int minutes, int samplesPerSecond) {
            // Passes false, so copying stops at the first all-0x00/0xFF chunk.
            return copyECGwithMac (src, dest, minutes, samplesPerSecond, false);
        }

        public static byte[] copyECGwithMac(string src, string dest, int minutes, int samplesPerSecond, bool untilEndOfFile) {
            byte[] b;
            using (FileStream fis = new FileStream(src, FileMode.Open, FileAccess.Read)) {
                // calculate max. length
                long bytesWritten = 0;
                long maxLength = Int64.MaxValue;

                using (FileStream fos = new FileStream(dest, FileMode.Create)) {
                    MacOutputStream mos = new MacOutputStream (fos);

                    if (minutes > 0) {
                        // At 60 minutes and 150 samples per second this is 60*60*150*6 = 3,240,000
                        // bytes.
                        maxLength = minutes * 60L * samplesPerSecond * 6L;
                    }

                    int c;
                    byte[] buffer = new byte[32768];
                    while ((c = fis.Read(buffer, 0, buffer.Length)) > 0) {
                        // check if finished
                        int count = 0;
                        if (!untilEndOfFile) {
                            // Only buffer[0..99] is tested, whatever c is.
                            for (int i = 0; i < 100; i++) {
                                if (buffer [i] == 0 
                                    || (buffer [i] & 0xFF) == 0xFF) {
                                    count++;
                                }
                            }

                            if (count == 100) {
                                break;
                            }
                        }
                        mos.Write(buffer, 0, c);

                        bytesWritten += c;

                        // The test runs after the write and uses >, so the output can exceed
                        // maxLength by up to one chunk.
                        if (bytesWritten > maxLength) {
                            break;
                        }
                    }
                    // The hash is read while fos is still open; mos itself is never disposed.
                    b = mos.hash();
                }
            }
            return b;
        }

        public static int minutesUpToTwoHours(string fileName, int samplesPerSecond) {
            bool moreThanTwoHours = false;
            long totalBytes = 0;
            // A rate of 0 is treated as 150.
            if (samplesPerSecond == 0) samplesPerSecond = 150;
            using (FileStream fis = new FileStream(fileName, FileMode.Open, FileAccess.Read)) {
                int c;
                byte[] buffer = new byte[32768];
                while ((c = fis.Read(buffer, 0, buffer.Length)) > 0) {
                    // check if finished
                    int count = 0;
                    // Bytes of the chunk that ends the data are counted before the loop breaks.
                    totalBytes += c;
                    for (int i = 0; i < 100; i++) {
                        if (buffer [i] == 0 
                            || (buffer [i] & 0xFF) == 0xFF) {
                            count++;
                        }
                    }

                    if (count == 100) {
                        break;
                    }
                }
                // This is the same byte count that copyECGwithMac caps at for 60 minutes: 150
                // samples per second gives 3,240,000 bytes.
                if (totalBytes > samplesPerSecond * 6L * 3600L) {
                    moreThanTwoHours = true;
                }
            }
            if (moreThanTwoHours) {
                return 2 * 60;
            } else {
                // 204800 is 200 * 1024 bytes. For example, 1,000,000 bytes at 150 samples per
                // second returns 60, and 100,000 bytes returns 0.
                if (totalBytes < 204800L) {
                    return 0;
                } else {
                    return 60;
                }
            }
        }

        /// <summary>
        /// Copies the card driver file to the card root unless the drive letter path is not a
        /// directory or a driver or REC.INF is already there.
        /// </summary>
        public void updateCard(string driveLetter) {
            // Without drive letters (no volume separator ":") there is no Windows driver to update.
            if (Path.VolumeSeparatorChar != ':' || !StringUtils.isDirectory(driveLetter + ":" + Path.DirectorySeparatorChar)) {
                return;
            }
            if (File.Exists(driveLetter + ":" + Path.DirectorySeparatorChar + "10302AP2.SYS")) {
                // have 32 bit XP driver: keep it!
                return;
            }
            if (File.Exists(driveLetter + ":" + Path.DirectorySeparatorChar + "REC.INF")) {
                // keep 64 bit driver
                return;
            }
            // The source path is relative, so it resolves against the process's current directory.
            // FileMode.Create below overwrites any file of that name.
            using (FileStream fis = new FileStream ("com/ixbedexmedical/res/pico/10302AP2.SYS", FileMode.Open, FileAccess.Read)) {
                byte[] buffer = new byte[1024];
                using (FileStream fos = new FileStream(driveLetter + ":" + Path.DirectorySeparatorChar + "10302AP2.SYS", FileMode.Create)) {
                    int c;
                    while ((c = fis.Read(buffer, 0, buffer.Length)) > 0) {
                        fos.Write(buffer, 0, c);
                    }
                }
            }
        }

        /// <summary>
        /// Byte 108 selects the result: 1 gives 150, 2 gives 300, 3 gives 600. A missing file or
        /// any other value gives 150, and a file shorter than 109 bytes throws.
        /// </summary>
        public static int readInf(string infFilename) {
            int maxCapture = 150;
            byte[] recInf = new byte[512];
            if (File.Exists(infFilename)) {
                recInf = File.ReadAllBytes(infFilename);
                int ma = recInf [108] & 0xFF;
                if (ma < 1 || ma > 3) ma = 1;
                if (ma == 1) {
                    maxCapture = 150;
                } else if (ma == 2) {
                    maxCapture = 300;
                } else if (ma == 3) {
                    maxCapture = 600;
                }
            }
            return maxCapture;
        }

        /// <summary>
        /// The lowercase name is not a C# entry point; the method runs resetRecInf on one fixed
        /// path.
        /// </summary>
        public static void main(string[] args) {
            resetRecInf("/home/user/windows/exchange/REC.INF");
        }
    }
}
