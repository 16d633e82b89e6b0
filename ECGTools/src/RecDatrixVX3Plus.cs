/*
 * Copies a VX3 Plus data file through a MacOutputStream, cut to a given duration, and returns the
 * stream's hash. It also reads the sample rate from an ini header and tests whether a data file
 * exceeds two hours.
 */
using System;
using System.IO;

namespace ECGTools
{
    public class RecDatrixVX3Plus
    {
		public RecDatrixVX3Plus() {
		}

		/**
		 * Copy a Datrix ECG data by at most minutes of length, -1 results in all data available
		 */
		public static byte[] copyECGwithMac(string src, string dest, int sps, int minutes)
		{
			MacOutputStream destMac = null;
            long amount;
            
			// The limit counts 4 bytes per sample. Example: 1 minute at 200 sps gives 48,000
			// bytes; whole 10,240-byte reads continue until that is reached, so five reads copy
			// 51,200 bytes.
			if (minutes <= 0) amount = Int32.MaxValue;
			else amount = ((long)minutes * 60 * 4 * sps);

			using(FileStream sourceFile = new FileStream(src, FileMode.Open, FileAccess.Read))
			using(FileStream destFile = new FileStream(dest, FileMode.Create))
			{
				destMac = new MacOutputStream(destFile);
				long bytesCopied = 0;
				int count;
				byte[] buffer = new byte[10240];
				while( bytesCopied < amount && (count = sourceFile.Read(buffer, 0, buffer.Length)) > 0)
				{
					bytesCopied += count;
					destMac.Write(buffer, 0, count);
				}
			}
			return destMac.hash();
		}

        public static int readSamplerate(String iniFilename)
        {
            
            // The rate is the 16-bit value built from bytes 16 and 17 of the 92-byte header.
            byte[] buffer = new byte[0x5c];
            int length = 0;
            using (FileStream fileStream = new FileStream(iniFilename, FileMode.Open, FileAccess.Read))
            {
                fileStream.Read(buffer, 0, 0x5c); // Hole die ersten 92 Bytes
            }
            return BinaryConversion.extractUnsigned16(false, buffer[16], buffer[17]);
        }

        // If more than two hours return true
        public static Boolean isMoreThanTwoHours(string str, int sps)
        {
            long fileLength = new FileInfo(str).Length;
            // 28800 * sps equals the byte count copyECGwithMac allows for 120 minutes, that is 120
            // * 60 * 4 * sps.
            if (fileLength > 28800 * sps)
            {
                return true;

            }
            else
                return false;
        }
    }
}
