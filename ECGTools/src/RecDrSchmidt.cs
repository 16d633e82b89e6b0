/*
 * Copies an ECG file into a MacOutputStream and returns its hash(). Whole reads are skipped until
 * the running byte count reaches HEADER_LENGTH, and a positive minutes value caps how much is
 * read.
 */
using System;
using System.IO;

namespace ECGTools
{
    public class RecDrSchmidt
    {

        public static readonly int PACKET_LENGTH = 512;
        public static readonly int SAMPLES_PER_PACKET = 112;

        public static readonly int HEADER_LENGTH = 207360;
        public static readonly int I_SAMPLE_200 = 200;

        public byte[] copyECGwithMac(string src, string dest, int minutes) {
            try {
                long maxLength;
                if (minutes > 0) {
                    // The cap is computed in long arithmetic. For minutes = 1: 207360 +
                    // 60*200*512/112 = 207360 + 54857 = 262217 bytes.
                    maxLength = HEADER_LENGTH + minutes * 60L * I_SAMPLE_200 * PACKET_LENGTH / SAMPLES_PER_PACKET;
                } else {
                    maxLength = Int32.MaxValue;
                }
                using (MacOutputStream mos = new MacOutputStream (new FileStream (dest, FileMode.Create)))
                using (FileStream fis = new FileStream(src, FileMode.Open, FileAccess.Read)) {
                    long length = 0;

                    int c;
                    byte[] buffer = new byte[PACKET_LENGTH * 10];
                    // The cap is tested before each 5120-byte read, so the output can run past it
                    // by part of one chunk.
                    while (length < maxLength && (c = fis.Read(buffer, 0, buffer.Length)) > 0) {
                        length += c;
                        // Each chunk is written whole once the total reaches HEADER_LENGTH, so
                        // skipping happens in whole chunks.
                        if (length >= HEADER_LENGTH) {
                            mos.Write(buffer, 0, c);
                        }
                    }
                    return mos.hash();
                }
            } catch (Exception e) {
                throw e;
            }
        }

    }
}
