using System;
using System.IO;

namespace ECGTools
{
    public class RecDatrix
    {
		public RecDatrix() {
		}

		/**
		 * Copy a Datrix ECG data by at most minutes of length, -1 results in all data available
		 */
		public byte[] copyECGwithMac(string src, string dest, int minutes)
		{	
			MacOutputStream destMac = null;
            long amount;
            int BLOCK_SIZE = 3;
            int HEADER_SIZE = 177408;

            // Datrix output: 0 or less means no limit. Otherwise the amount is 3*min*60*128*22/21
            // plus the header. For example, 1 minute gives 24,137 + 177,408 = 201,545 bytes.
            if (minutes <= 0) amount = Int32.MaxValue;
			else amount = ((long)BLOCK_SIZE * minutes * 60 * 128 * 22 / 21) + HEADER_SIZE;

			using(FileStream sourceFile = new FileStream(src, FileMode.Open, FileAccess.Read))
			using(FileStream destFile = new FileStream(dest, FileMode.Create))
			{
				destMac = new MacOutputStream(destFile);
				long totalDataRead = 0;
				int count;
				byte[] buffer = new byte[BLOCK_SIZE * 66 * 128];
				while( totalDataRead < amount && (count = sourceFile.Read(buffer, 0, buffer.Length)) > 0)
				{
					totalDataRead += count;
					// Reads that end inside the header or on its last byte are skipped; the header
					// is exactly seven buffers long, so the output starts right after it.
					if (totalDataRead <= HEADER_SIZE) {
                        continue;
                    }
                    destMac.Write(buffer, 0, count);
				}
			}
			return destMac.hash();
		}
    }
}
