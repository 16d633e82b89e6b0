/*
 * Checks the ECG recorder tools on small synthetic files in a temporary folder that is made for
 * each test and deleted afterwards. Each copy routine gets a made-up recording. The tests check
 * how many bytes reach the output and where copying stops: at an erased block, a change of block
 * ID or a minute limit. They also check that the returned MAC equals the MD5 of the output file.
 * Recorder detection and resetting are checked through marker files.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ECGTools;
using Xunit;

namespace Tests
{
    public class ECGToolsTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so the constructor and Dispose bracket every
        /// test with its own uniquely named folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "ecgt" + Guid.NewGuid().ToString("N"));

        public ECGToolsTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { Directory.Delete(dir, true); }

        string P(string name) { return Path.Combine(dir, name); }

        /// <summary>
        /// Deterministic filler bytes in 1..200, never 0 and never 0xFF, so no part of it looks
        /// like an erased block. The seed shifts the pattern; Data(3, 1) is 2, 9, 16.
        /// </summary>
        static byte[] Data(int length, int seed = 1)
        {
            return Enumerable.Range(0, length).Select(i => (byte)(1 + (i * 7 + seed) % 200)).ToArray();
        }

        static string Md5(string file)
        {
            // Gives the expected MAC in the same text form the code under test produces, via
            // macToString.
            using (var md5 = MD5.Create()) return MacUtils.macToString(md5.ComputeHash(File.ReadAllBytes(file)));
        }

        void AssertMac(byte[] mac, string output) { Assert.Equal(Md5(output), MacUtils.macToString(mac)); }

        [Fact]
        public void CopyFileCopiesAndReturnsLowerHexMd5()
        {
            File.WriteAllBytes(P("in"), Data(70000));
            // The output already holds a longer file, so the equality check also proves the copy
            // truncates it.
            File.WriteAllBytes(P("out"), Data(90000, 3));
            byte[] mac = CopyFile.copyFileMac(P("in"), P("out"));
            Assert.Equal(File.ReadAllBytes(P("in")), File.ReadAllBytes(P("out")));
            AssertMac(mac, P("out"));
            // macToString yields 32 lowercase hex digits. createMD5 with "" as its second argument
            // gives the same text for the input file.
            Assert.Matches("^[0-9a-f]{32}$", MacUtils.macToString(mac));
            Assert.Equal(Md5(P("in")), MacUtils.createMD5(P("in"), ""));
        }

        [Fact]
        public void DetectsRecorderFromMarkerFiles()
        {
            // Upper-case names still count as the markers for this recorder.
            File.WriteAllBytes(P("REC.INF"), new byte[512]);
            File.WriteAllBytes(P("ECG.DAT"), new byte[10]);
            string[] model = HwUtils.getManufacturerModel(Directory.GetFiles(dir));
            Assert.Equal(RecorderConstants.PICOMED, model[0]);
            Assert.Equal(RecorderConstants.MANUFACTURER_PICOMED, model[1]);
            // A null file list yields null.
            Assert.Null(HwUtils.getManufacturerModel(null));
            Directory.CreateDirectory(P("card/measure"));
            // The card's top-level entries include only the measure folder, not the file inside
            // it, yet that is enough for detection.
            File.WriteAllBytes(P("card/measure/ixbedex.elmera"), new byte[10]);
            Assert.Equal(RecorderConstants.TELMED, HwUtils.getManufacturerModel(Directory.GetFileSystemEntries(P("card")))[0]);
            // The header file names the record, 2 channels, 250 samples a second and 1000 samples.
            // Its signal line gives format 16 and a gain of 200/mV.
            File.WriteAllText(P("rec.hea"), "rec 2 250 1000\nrec.dat 16 200/mV 16 0\n");
            File.WriteAllBytes(P("rec.dat"), Data(4000));
            Assert.Equal(new[] { RecorderConstants.MIT, RecorderConstants.MANUFACTURER_UNKNOWN, RecorderConstants.FORMAT_MIT, null }, CheckRecorderType.checkDatFormat(P("rec.dat")));
        }

        [Fact]
        public void ResetRecorderMarksPicomedCardAndRefusesUnknownCard()
        {
            File.WriteAllBytes(P("rec.inf"), new byte[512]);
            // A reset card returns 0 and gets byte 126 of rec.inf set to 1. A folder without a
            // known marker returns -1.
            Assert.Equal(0, HwUtils.resetRecorder(dir));
            Assert.Equal(1, File.ReadAllBytes(P("rec.inf"))[126]);
            File.Delete(P("rec.inf"));
            File.WriteAllBytes(P("other.bin"), new byte[10]);
            Assert.Equal(-1, HwUtils.resetRecorder(dir));
        }

        [Fact]
        public void RecMMCStopsAtErasedBlock()
        {
            // One 32 KiB data block, one block of zeros, then another data block. Only the first
            // block arrives, although data follows the zeros.
            byte[] data = Data(32768).Concat(new byte[32768]).Concat(Data(32768)).ToArray();
            File.WriteAllBytes(P("ecg.dat"), data);
            byte[] mac = RecMMC.copyECGwithMac(P("ecg.dat"), P("out"), 0, 150);
            Assert.Equal(data.Take(32768), File.ReadAllBytes(P("out")));
            AssertMac(mac, P("out"));
        }

        [Fact]
        public void RecIxbedexCopiesHeaderAndBlocksInSequence()
        {
            // Header fields are ASCII digits: the block ID "00007" at offset 19 and the sample
            // rate "0250" at offset 32.
            byte[] header = new byte[512];
            Encoding.ASCII.GetBytes("00007").CopyTo(header, 19);
            Encoding.ASCII.GetBytes("0250").CopyTo(header, 32);
            byte[] blocks = new byte[512 * 140];
            // Of 140 blocks, the first 130 get a running number at byte 503 and an ID at byte 505:
            // 7 for blocks 0 to 99 and 8 after them. The last 10 blocks stay zero.
            for (int i = 0; i < 130; i++)
            {
                blocks[i * 512 + 503] = (byte)(i + 1);
                blocks[i * 512 + 505] = (byte)(i < 100 ? 7 : 8);
            }
            File.WriteAllBytes(P("data.ecg"), header.Concat(blocks).ToArray());
            byte[] mac = RecIxbedex.copyECGwithMac(P("data.ecg"), P("out"), 60);
            // Copying stops at the first block whose ID differs from the header's. So 100 blocks
            // follow the 512-byte header, even though the limit is 60 minutes.
            Assert.Equal(512 + 100 * 512, new FileInfo(P("out")).Length);
            AssertMac(mac, P("out"));
            // 100 blocks carry the header's ID: less than the 120 blocks of a minute at 250 sps.
            Assert.Equal(0, RecIxbedex.minutesUpToTwoHours(P("data.ecg")));
            // At 2000 samples a second a minute spans 960 blocks, so the ID change, not the
            // one-minute limit, ends the copy at the same length.
            Encoding.ASCII.GetBytes("2000").CopyTo(header, 32);
            File.WriteAllBytes(P("data.ecg"), header.Concat(blocks).ToArray());
            RecIxbedex.copyECGwithMac(P("data.ecg"), P("out"), 1);
            Assert.Equal(512 + 100 * 512, new FileInfo(P("out")).Length);
        }

        [Fact]
        public void RecTwintracCopiesUntilErasedBlock()
        {
            // Two data blocks, then a block of 0xFF bytes, which ends the copy here. The output is
            // pre-filled with a longer file, so it must also be truncated.
            byte[] data = Data(32768 * 2).Concat(Enumerable.Repeat((byte)0xFF, 32768)).ToArray();
            File.WriteAllBytes(P("record.dat"), data);
            File.WriteAllBytes(P("out"), Data(100000));
            byte[] mac = RecTwintrac.copyECGwithMac(P("record.dat"), P("out"), 0, 125);
            Assert.Equal(data.Take(65536), File.ReadAllBytes(P("out")));
            AssertMac(mac, P("out"));
        }

        [Fact]
        public void ToolsRecMITWritesHeaderAndCopiesSignal()
        {
            var mit = new ToolsRecMIT();
            mit.setNoOfChannels(2);
            mit.setSps(250);
            mit.setBitsAllocated(16);
            mit.setSensitivity(0.02f);
            // A sensitivity of 0.02 is written as its reciprocal, the gain 50.0/mV.
            byte[] mac = mit.writeInf(P("rec.hea"));
            Assert.StartsWith("rec 2 250", File.ReadAllLines(P("rec.hea"))[0]);
            Assert.Contains("rec.dat 16 50.0/mV", File.ReadAllText(P("rec.hea")));
            AssertMac(mac, P("rec.hea"));
            var read = new ToolsRecMIT();
            read.readInf(P("rec.hea"));
            Assert.Equal(250, read.getSps());
            // The input holds two minutes: 250 samples × 2 channels × 2 bytes × 60 s = 60,000
            // bytes a minute, 120,000 in all.
            File.WriteAllBytes(P("in.dat"), Data(250 * 2 * 2 * 60 * 2));
            mac = mit.copyECGwithMac(P("in.dat"), P("out"), 1);
            // For one minute of 60,000 bytes, the whole 20,480-byte buffers it fills are copied,
            // plus one more. 60000 / 20480 = 2, and 2 × 20480 + 20480 = 61,440.
            Assert.Equal(250 * 2 * 2 * 60 / 20480 * 20480 + 20480, new FileInfo(P("out")).Length);
            AssertMac(mac, P("out"));
            // Format 212 with four channels: 1.5 bytes a sample, 90,000 bytes a minute.
            mit.setBitsAllocated(212);
            mit.setNoOfChannels(4);
            mit.copyECGwithMac(P("in.dat"), P("out"), 1);
            // The expected length equals the entire 120,000-byte input.
            Assert.Equal(120000, new FileInfo(P("out")).Length);
            // Format 80: one byte a sample, 30,000 bytes a minute.
            mit.setBitsAllocated(80);
            mit.setNoOfChannels(2);
            mit.copyECGwithMac(P("in.dat"), P("out"), 1);
            // Format 80 gives 30,000 bytes a minute: one whole buffer plus one more makes 40,960
            // bytes. Over 2 channels at one byte a sample, that is the 20,480 samples
            // getNoOfSamples reports.
            Assert.Equal(2 * 20480, new FileInfo(P("out")).Length);
            Assert.Equal(20480, mit.getNoOfSamples());
        }

        [Fact]
        public void RecDrSchmidtSkipsHeaderBuffers()
        {
            // HEADER_LENGTH bytes followed by three 5,120-byte buffers of data.
            byte[] data = Data(RecDrSchmidt.HEADER_LENGTH + 5120 * 3);
            File.WriteAllBytes(P("lzekg001.dat"), data);
            byte[] mac = new RecDrSchmidt().copyECGwithMac(P("lzekg001.dat"), P("out"), 0);
            // Opening the output exclusively throws if copyECGwithMac still holds it open, so this
            // checks that the file was closed.
            using (new FileStream(P("out"), FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
            // The header is 40.5 buffers long: the buffer holding its last half is written in full.
            Assert.Equal(data.Skip(40 * 5120), File.ReadAllBytes(P("out")));
            AssertMac(mac, P("out"));
        }

        [Fact]
        public void RecCSVKeepsTheGivenSampleRate()
        {
            // 10,000 values separated by ';'. At 125 samples a second one minute is 7,500 values,
            // so the copy ends at 7499 and is written comma-separated.
            File.WriteAllText(P("ekg.csv"), string.Join(";", Enumerable.Range(0, 10000)));
            byte[] mac = new RecCSV().copyECGwithMac(P("ekg.csv"), P("out"), 125, ";", 1);
            string[] values = File.ReadAllText(P("out")).Split(',');
            Assert.Equal(7500, values.Length);
            Assert.Equal("7499", values.Last().Trim());
            AssertMac(mac, P("out"));
        }

        [Fact]
        public void RecDatrixOutputStartsAfterHeader()
        {
            // A 177,408-byte header followed by two 25,344-byte blocks. The pre-filled output is
            // longer than the expected result, so it must be truncated to exactly what follows the
            // header.
            byte[] data = Data(177408 + 25344 * 2);
            File.WriteAllBytes(P("ekg.dat"), data);
            File.WriteAllBytes(P("out"), Data(200000));
            byte[] mac = new RecDatrix().copyECGwithMac(P("ekg.dat"), P("out"), 0);
            Assert.Equal(data.Skip(177408), File.ReadAllBytes(P("out")));
            AssertMac(mac, P("out"));
        }

        [Fact]
        public void RecDatrixVX3PlusCopiesUpToMinutes()
        {
            File.WriteAllBytes(P("ekg_100.dat"), Data(200000));
            File.WriteAllBytes(P("out"), Data(60000));
            byte[] mac = RecDatrixVX3Plus.copyECGwithMac(P("ekg_100.dat"), P("out"), 200, 1);
            // The result, 51,200 bytes, is shorter than the 60,000-byte file it replaces.
            Assert.Equal(51200, new FileInfo(P("out")).Length);
            AssertMac(mac, P("out"));
        }

        [Fact]
        public void RecGalrodorCopiesSamples()
        {
            File.WriteAllBytes(P("ecg.bin"), Data(30000));
            File.WriteAllBytes(P("out"), Data(40000));
            var galrodor = new RecGalrodor();
            byte[] mac = galrodor.copyECGwithMac(P("ecg.bin"), P("out"), 128, 0);
            Assert.Equal(File.ReadAllBytes(P("ecg.bin")), File.ReadAllBytes(P("out")));
            // 15,000 samples from 30,000 bytes means two bytes a sample.
            Assert.Equal(15000, galrodor.noOfSamples);
            AssertMac(mac, P("out"));
        }

        [Fact]
        public void RecPhilipsReadsProperties()
        {
            // Each line is name,value. A repeated name keeps the later value, a third field is
            // dropped, and a line without a comma gives an empty value.
            File.WriteAllLines(P("pdi.txt"), new[] { "Name,Schulz", "", "Name,Meier,x", "Empty", "" });
            var props = RecPhilips.getPDIProperties(P("pdi.txt"));
            Assert.Equal("Meier", props["Name"]);
            Assert.Equal("", props["Empty"]);
        }
    }
}
