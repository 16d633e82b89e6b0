/*
 * Copies one, two or three GALRODOR channel files into one destination through a MacOutputStream,
 * and each overload returns its hash. Samples are 2 bytes each. The multi-channel overloads
 * interleave one sample from each source in turn. Each call sets noOfChannels and, after copying,
 * noOfSamples, so these fields describe the most recent copy and should be read only after it.
 */
using System;
using System.IO;

namespace ECGTools
{
	public class RecGalrodor
	{
        /// <summary>
        /// Samples per channel written by the last copy: output bytes divided by 2 bytes per sample
        /// times the channel count.
        /// </summary>
        public int noOfSamples;
        public int noOfChannels = 0;

		public RecGalrodor() {
		}
		/// <summary>
		/// Zero, so every Seek below positions the sources at their start and no header is skipped.
		/// </summary>
		private static int HEADER_SIZE = 0;

		/**
		 * Copy a GALRODOR ECG data by at most minutes of length, -1 results in all data available
		 */
		public byte[] copyECGwithMac(string src, string dest, int sps, int minutes)
		{
			MacOutputStream destMac = null;
			noOfChannels = 1;
            long amount;

			// Example: 1 minute at 128 sps on one channel gives 60*128*2 = 15,360 bytes. Reads of
			// 12,800 bytes go on until that is reached, so 25,600 bytes are copied and noOfSamples
			// becomes 12,800.
			if (minutes <= 0) amount = Int32.MaxValue;
			else amount = ((long)minutes * 60 * sps * 2 * noOfChannels);

			using(FileStream sourceFile = new FileStream(src, FileMode.Open, FileAccess.Read))
			using(FileStream destFile = new FileStream(dest, FileMode.Create))
			{
				destMac = new MacOutputStream(destFile);
				sourceFile.Seek(HEADER_SIZE , SeekOrigin.Begin);
            

				long totalDataRead = 0;
				int count;
                byte[] buffer = new byte[noOfChannels * 100 * 128];
				while( totalDataRead < amount && (count = sourceFile.Read(buffer, 0, buffer.Length)) > 0)
				{
					totalDataRead += count;
					destMac.Write(buffer, 0, count);
				}
                noOfSamples = (int)(totalDataRead / (2 * noOfChannels));
			}
			return destMac.hash();
		}

		/**
		 * Copy a GALRODOR ECG data by at most minutes of length, -1 results in all data available
		 */
		public byte[] copyECGwithMac(string src1, string src2, string dest, int sps, int minutes)
		{
			MacOutputStream destMac = null;
            noOfChannels = 2;
            int amount;
			
			if (minutes <= 0) amount = Int32.MaxValue;
			else amount = ((minutes * 60 * sps * 2) * noOfChannels);

			using(FileStream sourceFile1 = new FileStream(src1, FileMode.Open, FileAccess.Read))
			using(FileStream sourceFile2 = new FileStream(src2, FileMode.Open, FileAccess.Read))
			using(FileStream destFile = new FileStream(dest, FileMode.Create))
			{
				destMac = new MacOutputStream(destFile);
				sourceFile1.Seek(HEADER_SIZE, SeekOrigin.Begin);
				sourceFile2.Seek(HEADER_SIZE, SeekOrigin.Begin);

				int totalDataRead = 0;
				int count1, count2;
				byte[] buffer1 = new byte[128 * 100];
				byte[] buffer2 = new byte[128 * 100];
                byte[] buffer = new byte[noOfChannels * 100 * 128];
				// The loop ends as soon as any source reads zero bytes. Because && stops at the
				// first false, a chunk already read from an earlier source is then not written.
				while( totalDataRead < amount && (count1 = sourceFile1.Read(buffer1, 0, buffer1.Length)) > 0 && (count2 = sourceFile2.Read(buffer2, 0, buffer2.Length)) > 0)
				{
					// When the reads differ in length, only the shorter length is merged and the
					// extra bytes of the longer read are dropped.
					if (count1 != count2) {
						count1 = Math.Min(count1, count2);
					}
					// Merge the blocks.
					for (int i = 0, j = 0; i < count1; i += 2) {
							buffer[j++] = buffer1[i];
							buffer[j++] = buffer1[i+1];
							buffer[j++] = buffer2[i];
							buffer[j++] = buffer2[i+1];
					}

					totalDataRead += 2 * count1;
					destMac.Write(buffer, 0, 2 * count1);
                }
				// Per-channel count, e.g. 25,600 output bytes / (2 * 2) = 6,400 samples.
				noOfSamples = totalDataRead / (2 * noOfChannels);
			}
			return destMac.hash();
		}


		/**
		 * Copy a GALRODOR ECG data by at most minutes of length, -1 results in all data available
		 */
		public byte[] copyECGwithMac(string src1, string src2, string src3, string dest, int sps, int minutes)
		{
			MacOutputStream destMac = null;
			noOfChannels = 3;
            int amount;
			
			if (minutes <= 0) amount = Int32.MaxValue;
			else amount = ((minutes * 60 * sps * 2) * noOfChannels);

			using(FileStream sourceFile1 = new FileStream(src1, FileMode.Open, FileAccess.Read))
			using(FileStream sourceFile2 = new FileStream(src2, FileMode.Open, FileAccess.Read))
			using(FileStream sourceFile3 = new FileStream(src3, FileMode.Open, FileAccess.Read))
			using(FileStream destFile = new FileStream(dest, FileMode.Create))
			{
				destMac = new MacOutputStream(destFile);
				sourceFile1.Seek(HEADER_SIZE, SeekOrigin.Begin);
				sourceFile2.Seek(HEADER_SIZE, SeekOrigin.Begin);
				sourceFile3.Seek(HEADER_SIZE, SeekOrigin.Begin);

				int totalDataRead = 0;
				int count1, count2, count3;
				byte[] buffer1 = new byte[128 * 100];
				byte[] buffer2 = new byte[128 * 100];
				byte[] buffer3 = new byte[128 * 100];
				byte[] buffer = new byte[noOfChannels * 100 * 128];
				while( totalDataRead < amount && (count1 = sourceFile1.Read(buffer1, 0, buffer1.Length)) > 0 && (count2 = sourceFile2.Read(buffer2, 0, buffer2.Length)) > 0 && (count3 = sourceFile3.Read(buffer3, 0, buffer3.Length)) > 0)
				{
					if (count1 != count2) {
						count1 = Math.Min(count1, count2);
					}
					// After both comparisons, count1 is the smallest of the three read lengths.
					if (count1 != count3) {
						count1 = Math.Min(count1, count3);
					}
					// Merge the blocks.
					for (int i = 0, j = 0; i < count1; i += 2) {
							buffer[j++] = buffer1[i];
							buffer[j++] = buffer1[i+1];
							buffer[j++] = buffer2[i];
							buffer[j++] = buffer2[i+1];
							buffer[j++] = buffer3[i];
							buffer[j++] = buffer3[i+1];
					}

					totalDataRead += 3 * count1;
					destMac.Write(buffer, 0, 3 * count1);
                }
				noOfSamples = totalDataRead / (2 * noOfChannels);
                return destMac.hash();
            }			
		}
    }
}
