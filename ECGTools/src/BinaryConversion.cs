/*
 * Builds unsigned integers from single bytes in a chosen byte order. The 32-bit form returns long,
 * so values up to 4294967295 stay positive.
 */
namespace ECGTools
{
    public class BinaryConversion
    {
        public static int extractUnsigned16(bool bigEndian, byte buffer0, byte buffer1)
        {
            int x1 = buffer0 & 0xFF;
            int x2 = buffer1 & 0xFF;
            // Big-endian puts the first byte high: bytes 0x12, 0x34 give 0x1234 (4660), while
            // little-endian gives 0x3412.
            return bigEndian ? ((x1 << 8) | (x2)) : ((x2 << 8) | (x1));
        } // end extractUnsigned16

        public static long extractUnsigned32(bool bigEndian, byte buffer0,
                    byte buffer1, byte buffer2, byte buffer3)
        {
            long x1 = buffer0 & 0xFF;
            long x2 = buffer1 & 0xFF;
            long x3 = buffer2 & 0xFF;
            long x4 = buffer3 & 0xFF;
            return bigEndian ? (((((x1 << 8) | (x2)) << 8) | (x3)) <<
        8) | (x4) : (((((x4 << 8) | x3) << 8) | x2) << 8) | (x1);
        } // end extractUnsigned32

        public static int extractUnsigned8(byte buffer)
        {
            return buffer & 0xFF;
        } // end extractUnsigned8
    }
}
