/*
 * Reads Ixbedex recording files made of a 512-byte header followed by 512-byte blocks. Bytes
 * 502-503 of each block hold a big-endian sequence number, and bytes 504-505 a block id.
 * minutesUpToTwoHours and copyECGwithMac both parse the sample rate and block id from the header
 * as decimal text, then walk the blocks. Both stop at the first block whose sequence number does
 * not follow the previous one or whose id differs. The first turns the valid length into minutes,
 * capped at 120; the second copies the header and blocks through a MacOutputStream.
 */
using System;
using System.IO;
using System.Text;

namespace ECGTools
{
    public class RecIxbedex
    {

        private int serialNumber = 0;
        private int startBlockValue = -1;

        /// <summary>
        /// Replaces the file's entire content with the single character "1", creating the file if
        /// it is absent.
        /// </summary>
        public static void resetRecordFile(String filename)
        {
            File.WriteAllText(filename, "1");
        }

        public void writeInf(String infFilename)
        {
        }

        

        /// <summary>
        /// Combines the two bytes big-endian into a ushort, so 0xFF, 0xFE gives 65,534 and never a
        /// negative value.
        /// </summary>
        public static ushort extractSigned16(byte buffer0, byte buffer1)
        {
            bool isBigEndian = true;
            ushort one = (ushort)(buffer0 & 0xff);
            ushort two = (ushort)(buffer1 & 0xff);
            return (ushort)(isBigEndian ? (one << 0x08) | two : (two << 0x08) | one);
        }
        
        /// <summary>
        /// The same big-endian combination returned as an int in 0..65535. The callers mask it with
        /// 0xffff again.
        /// </summary>
        private static int extractUnsigned16(byte buffer0, byte buffer1)
        {
            bool isBigEndian = true;
            var one = buffer0 & 0xff;
            var two = buffer1 & 0xff;
            return isBigEndian ? (one << 0x08) | two : (two << 0x08) | one;
        }


        /// <summary>
        /// Little-endian: buffer0 is the least significant byte, so 01 00 00 00 gives 1. A buffer3
        /// of 0x80 or more makes the result negative through the final shift.
        /// </summary>
        public static int extractSigned32(byte buffer0, byte buffer1, byte buffer2, byte buffer3)
        {
            bool isBigEndian = false;
            int one = buffer0 & 0xff;
            int two = buffer1 & 0xff;
            int three = buffer2 & 0xff;
            int four = buffer3 & 0xff;
            return isBigEndian ? (((((one << 0x08) | two) << 0x08) | three) << 0x08) | four
                : (((((four << 0x08) | three) << 0x08) | two) << 0x08) | one;
        }

        /// <summary>
        /// Measures how much of the file is an unbroken run of blocks and converts it to minutes.
        /// It returns 120 once the run exceeds the two-hour byte count.
        /// </summary>
        public static int minutesUpToTwoHours(String fileName)
        {
            string patientId = String.Empty;
            int length;
            long totalBytes = 0;
            int samplerate = 0;
            int currentBlockId = 0;
            int blockId = 0;

            // 32,768 bytes, that is 64 blocks of 512, matching the 64 iterations of the inner
            // loop.
            byte[] buffer = new byte[0x8000];
            using (FileStream src = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                length = src.Read(buffer, 0, 512);
                // The sample rate comes from the 4 characters at offset 32, and the block id from
                // the 5 characters at offset 19. A leading '0' on the rate is removed, and
                // Int32.Parse throws FormatException if either text is not numeric.
                string strSR = Encoding.UTF8.GetString(buffer, 32, 4);
                if (strSR.StartsWith("0"))
                {
                    strSR = strSR.Substring(1);
                }
                samplerate = Int32.Parse(strSR);
                patientId = Encoding.UTF8.GetString(buffer, 19, 5);
                blockId += 65536 - 1;
                blockId = Int32.Parse(patientId);
                length = 0;
                int sequenceNumber = 0;
                int newSequenceNumber = 0;
                bool found = true;
                while (found && (length = src.Read(buffer, 0, buffer.Length)) > 0)
                {
                    // Before the first data read, sequenceNumber is set to one less than the first
                    // block's number, with 0 wrapping to 0xffff, so the first block always passes
                    // the continuity test.
                    if (totalBytes == 0)
                    {
                        sequenceNumber = extractUnsigned16(buffer[502], buffer[503]) & 0xffff;
                        if (sequenceNumber == 0)
                        {
                            sequenceNumber = 0xffff;
                        }
                        else
                        {
                            sequenceNumber--;
                        }

                        currentBlockId = extractUnsigned16(buffer[504], buffer[505]) & 0xffff;
                    }
                    for (int i = 0; i < 64; i++)
                    {
                        newSequenceNumber = extractUnsigned16(buffer[i * 512 + 502], buffer[i * 512 + 503]) & 0xffff;
                        int test = (sequenceNumber + 1);
                        test &= 0xffff;
                        // A block breaks the run unless its number is the previous one plus one
                        // modulo 65536; after 0xffff the next must be 0. On a break, length is cut
                        // to the blocks before it.
                        if (newSequenceNumber != (test))
                        {
                            length = i * 512;
                            found = false;
                        }
                        sequenceNumber = newSequenceNumber;

                        currentBlockId = extractUnsigned16(buffer[i * 512 + 504], buffer[i * 512 + 505]) & 0xffff;
                        if (currentBlockId != blockId)
                        {
                            length = i * 512;
                            found = false;
                        }
                        // Two-hour limit in bytes, e.g. at a rate of 250: 2*3600*250*4*512/500 =
                        // 7,372,800. It is compared with totalBytes from earlier reads, not
                        // counting the current one.
                        if (!found || totalBytes > (2L * 3600 * samplerate * 4 * 512 / 500)) // Two hours
                        {
                            break;
                        }
                    }
                    totalBytes += length;
                }

            }
            if (totalBytes > (2L * 3600 * samplerate * 4 * 512 / 500)) // Two hours
            {
                return 120;
            }

            // Converts bytes back to minutes with the same 4*512/500 factor. Example: 3,686,400
            // bytes at a rate of 250 gives 3,686,400*500/(60*250*4*512) = 60.
            return (int)(totalBytes * 500 / (60L * samplerate * 4 * 512));
        }


        /// <summary>
        /// Copies the 512-byte header, then the unbroken run of blocks, into dest through a
        /// MacOutputStream and returns its hash. With minutes of zero or less the block loop is
        /// skipped, so only the header is written.
        /// </summary>
        public static byte[] copyECGwithMac(String src, String dest, int minutes)
        {
            long bytesRequired = Int64.MaxValue;
            int length;
            long totalBytes = 0;
            int blockId = 0;
            int currentBlockId = 0;
            byte[] mac;


            // 6,144 bytes, twelve 512-byte blocks per read, matching the 12 iterations of the
            // inner loop.
            byte[] buffer = new byte[0x800 * 3];
            using (FileStream destFile = new FileStream(dest, FileMode.Create))
            using (FileStream srcFile = new FileStream(src, FileMode.Open, FileAccess.Read))
            {
                MacOutputStream destMac = new MacOutputStream(destFile);

                // Read the first 512 bytes.
                length = srcFile.Read(buffer, 0, 0x200);
                destMac.Write(buffer, 0, length);
                // Sample rate and block id are parsed as in minutesUpToTwoHours. The id is masked
                // to 16 bits so it can be compared with the block fields.
                string strSR = Encoding.UTF8.GetString(buffer, 32, 4);
                if (strSR.StartsWith("0"))
                {
                    strSR = strSR.Substring(1);
                }
                int samplerate = Int32.Parse(strSR);
                strSR = Encoding.UTF8.GetString(buffer, 19, 5);
                blockId = Int32.Parse(strSR);
                blockId &= 0xffff;

                if (minutes > 0)
                {
                    // For example, 10 minutes at a rate of 250 gives 10*60*512*8*250/1000 =
                    // 614,400 bytes.
                    bytesRequired = (minutes * 60L * 512 * 8 * samplerate) / 1000;
                    length = 0;
                    int sequenceNumber = 0;
                    int newSequenceNumber = 0;
                    bool found = true;
                    while (found && (length = srcFile.Read(buffer, 0, buffer.Length)) > 0)
                    {

                        // Seeded as in minutesUpToTwoHours, so the first block passes the test.
                        if (totalBytes == 0)
                        {
                            sequenceNumber = extractUnsigned16(buffer[502], buffer[503]) & 0xffff;
                            if (sequenceNumber == 0)
                            {
                                sequenceNumber = 0xffff;
                            }
                            else
                            {
                                sequenceNumber--;
                            }
                        }
                        for (int i = 0; i < 12; i++)
                        {

                            newSequenceNumber = extractUnsigned16(buffer[i * 512 + 502], buffer[i * 512 + 503]) & 0xffff;
                            // Here sequenceNumber advances only when a block passes. On a mismatch
                            // the read is cut to the blocks before it, and the outer loop ends
                            // after that part is written.
                            if (newSequenceNumber != (sequenceNumber + 1 & 0xffff))
                            {
                                length = i * 512;
                                found = false;
                            }
                            else
                            {
                                sequenceNumber = newSequenceNumber;
                            }
                            
                            currentBlockId = extractUnsigned16(buffer[i * 512 + 504], buffer[i * 512 + 505]) & 0xffff;
                            if (blockId != currentBlockId)
                            {
                                length = i * 512;
                                found = false;
                            }
                            if (!found)
                            {
                                break;
                            }
                        }

                        totalBytes += length;
                        destMac.Write(buffer, 0, length);
                        // The limit is checked after whole reads, so up to one 6,144-byte read
                        // beyond bytesRequired can be written. The 512*8/1000 = 4.096 bytes per
                        // sample equals the 4*512/500 factor in minutesUpToTwoHours.
                        if (totalBytes > bytesRequired)
                        {
                            break;
                        }
                    }
                    
                }
                mac = destMac.hash();
            }

            return mac;
        }

        public int getSerialNumber()
        {
            return serialNumber;
        }

        public int getStartBlockValue()
        {
            return startBlockValue;
        }
    }
}
