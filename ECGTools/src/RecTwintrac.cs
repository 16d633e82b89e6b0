using System;
using System.IO;
using System.Text;
using TransferHelper;

namespace ECGTools
{

	/// <summary>
	/// Pieces of twintrac .dat file conversion routines.
	/// </summary>
	public class RecTwintrac
	{
		/// <summary>
		/// Number of sample bytes in data file
		/// </summary>
		private int totalBytesWithData = 0;

		/// <summary>
		/// Default (ELMERA) sampling rate
		/// </summary>
		private int samplesPerSecond = 125;

		/// <summary>
		/// Default (ELMERA) number of channels
		/// </summary>
		private int numberOfChannels = 0;

		/// <summary>
		/// Default (ELMERA) temperature storage
		/// </summary>
		private byte temperatureStorage = 0;

		/// <summary>
		/// Default (ELMERA) accelerometer storage
		/// </summary>
		private byte accelerometerStorage = 0;

		/// <summary>
		/// Twintrac .dat file name
		/// </summary>
		private string srcDatFilename;

		/// <summary>
		/// Twintrac staging directory .dat file
		/// </summary>
		private string destDatFilename;

		/// <summary>
		/// HEADER_LENGTH is header length for .dat file
		/// </summary>
		public static int HEADER_LENGTH = 256;

		/// <summary>
		/// Machine types
		/// </summary>
		public static int TWIN_TRAC = 1;
		public static int ELMERA_PLUS_V2 = 2;
		
		/// <summary>
		/// TWIN_TRAC_INI is the Twintrac .ini file name
		/// </summary>
		public static string TWIN_TRAC_INI = "TWINTRAC.INI";
		public static string SRAPLUS_V2_INI = "ELMERA_V2.INI";

		/// <summary>
		/// Length of a data packet in the .dat file
		/// </summary>
		public static int PACKET_LENGTH = 8192;

		public RecTwintrac() {
		}
		
		/// <summary>
		/// Return total data bytes on the .dat file
		/// </summary>
		public int getTotalBytesWithData() {
			return totalBytesWithData;
		}
		
		/// <summary>
		/// Set source .dat file full path
		/// </summary>
		public void setSrcDatFilename(string srcDatFilename) {
			this.srcDatFilename = srcDatFilename;
		}
		
		/// <summary>
		/// Set output .dat file full path
		/// </summary>
		public void setDestDatFilename(string destDatFilename) {
			this.destDatFilename = destDatFilename;
		}
		
		/// <summary>
		/// Delete .dat file
		/// </summary>
		public static void reset(string directory) {
			if (File.Exists(directory + Path.DirectorySeparatorChar + "record.dat")) {
				File.SetAttributes(directory + Path.DirectorySeparatorChar + "record.dat", FileAttributes.Normal);
				File.Delete(directory + Path.DirectorySeparatorChar + "record.dat");
			}
		}

		/// <summary>
		/// Copy .dat file to output directory
		/// </summary>
		public static byte[] copyECGwithMac(string src, string dest, int minutes, int samplesPerSecond) {
			return copyECGwithMac(src, dest, minutes, samplesPerSecond, false);
		}
		
		/// <summary>
		/// Copy .dat file to output directory
		/// </summary>
		public static byte[] copyECGwithMac(string src, string dest, int minutes, int samplesPerSecond, bool untilEndOfFile) {

			try {
			
				// Reading and writing happen in 32 KB blocks; the hash is taken over exactly the
				// bytes written to the destination.
				using (var srcFile = new FileStream(src, FileMode.Open, FileAccess.Read))
				using (var destFile = new MacOutputStream(new FileStream(dest, FileMode.Create, FileAccess.ReadWrite))) {

					int bytesRead;
					long totalTransfer = 0;

					/* 4 channels x sampling rate x 61 seconds per minute */
					long maximum = long.MaxValue;
					// A value of zero or less for minutes leaves the cap at long.MaxValue, so the
					// copy runs until an erased block or end of file.
					if (minutes > 0) {
						// Four bytes per sample tick over 61 seconds a minute, e.g. 60 minutes at
						// 125 samples/s gives 60*61*125*4 = 1,830,000 bytes.
						maximum = (long) minutes * 61 * samplesPerSecond * 4;
					}

					byte[] buffer = new byte[32768]; 
					while ((bytesRead = srcFile.Read(buffer, 0, buffer.Length)) > 0) {

						int cntr = 0;
						if (!untilEndOfFile) {
							/* detect an erased block */
							for (int i=0; i<250; i++) {
								if (buffer[i] == 0x00 ||
								   (buffer[i] & 0xFF) == 0xFF) {
									cntr++;
								}
							}
							if (cntr == 250) {
								break;
							}
						}

						destFile.Write(buffer, 0, bytesRead);
						totalTransfer += bytesRead;

						// The cap is tested after the write, so the output can exceed the maximum
						// by up to one 32 KB block.
						if (totalTransfer > maximum) {
							break;
						}
					}

					// Taken only after the last write, so the hash covers the whole copied output.
					return destFile.hash();
				}

			}

			catch (Exception e) {
				TExceptionHandler.logError(e);
				throw e;
			}
		}

		/// <summary>
		/// Build signed 16-bit value
		/// </summary>
		public static short extractSigned16(byte buffer0, byte buffer1) {
			bool bigEndian = true;

			short value0 = (short) (buffer0 & 0xff);
			short value1 = (short) (buffer1 & 0xff);

			// buffer0 is the high byte, e.g. 0x01, 0x02 gives 0x0102 = 258; results of 0x8000 and
			// above come out negative.
			return (short) (bigEndian ? value0 << 8 | value1 : value1 << 8 | value0);

		}

		/// <summary>
		/// Copy .dat file to output directory
		/// </summary>
		public byte[] copyECGwithMac(int minutes) {

			using (var srcFile = new FileStream(srcDatFilename, FileMode.Open, FileAccess.Read))
			using (var destFile = new MacOutputStream(new FileStream(destDatFilename, FileMode.Create, FileAccess.ReadWrite))) {

				int bytesRead;
				long totalTransfer = 0;

				/* 2 bytes per sample x channels x sampling rate x seconds in (minutes + 2) */
				long maximum = long.MaxValue;
				// Uses the channel count and rate set by readInf, computed in int, e.g. 2 channels
				// at 125 samples/s for 60 minutes gives 2*2*125*62*60 = 1,860,000 bytes.
				maximum = 2 * numberOfChannels * samplesPerSecond * (minutes + 2) * 60;
				// Never copies much past the counted packet data; the extra 512 bytes cover the
				// two 256-byte header blocks.
				if (totalBytesWithData < maximum) {
					maximum = totalBytesWithData + 512;
				}

				byte[] buffer = new byte[32768]; 
				while ((bytesRead = srcFile.Read(buffer, 0, buffer.Length)) > 0) {

					destFile.Write(buffer, 0, bytesRead);
					totalTransfer += bytesRead;

					if (totalTransfer > maximum) {
						break;
					}
				}

				return destFile.hash();
			}
		}

		/// <summary>
		/// Calculate total bytes on .dat file. Each packet is 8Kbytes
		/// </summary>
		public static int checkSize(FileStream fis) {

			// Counts from the stream's current position; each packet must begin with a 4-byte
			// little-endian tag equal to its index, starting at 0.
			int size=512;
			int i = 0;
			try {
			    byte[] b = new byte[22];
			    while (true) {
			    	int read = fis.Read(b, 0, 22);
			    	if (read < 22) {
			    		break;
			    	}

			    	int tag = extractSigned32(b[3], b[2], b[1], b[0], true);
			    	// The first short read or out-of-sequence tag ends the count, so trailing or
			    	// erased packets are not included.
			    	if (tag != i) {
			    		break;
			    	}

			    	i++;
			    	// Skips the rest of the 8192-byte packet so the next read lands on the next
			    	// tag.
			    	fis.Position += PACKET_LENGTH - 22;
			    }

			} catch (FileNotFoundException) {
			} catch (IOException) {
			}

			// For example, three packets with tags 0, 1 and 2 give 3 * 8192 = 24,576 bytes.
			size = i * PACKET_LENGTH;

			return size;
		}
		
		/// <summary>
		/// Return signed 32-bit integer
		/// </summary>
		private static int extractSigned32(byte buffer0, byte buffer1, byte buffer2, byte buffer3, bool bigEndian) {

			int value0 = buffer0 & 0xff;
			int value1 = buffer1 & 0xff;
			int value2 = buffer2 & 0xff;
			int value3 = buffer3 & 0xff;

			return (bigEndian ? 
				((((((value0 << 8) | value1 ) << 8) | value2) << 8) | value3) :  
				((((((value3 << 8) | value2 ) << 8) | value1) << 8) | value0)); 
		}

		/// <summary>
		/// Valid only after readInf: requires 2 channels, 125 or 250 samples/s, and no temperature
		/// or accelerometer storage.
		/// </summary>
		public bool isSRAcompliant() { /* ELMERA */
			if (numberOfChannels != 2) {
				return false;
			} else if (samplesPerSecond != 125 && samplesPerSecond != 250) {
				return false;
			} else if (temperatureStorage != 0) {
				return false;
			} else if (accelerometerStorage != 0) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns 120 for recordings longer than about two hours, 0 for under 204,800 bytes (25
		/// packets), and 60 otherwise.
		/// </summary>
		public int minutesUpToTwoHours() {
			
			bool clippable = false;

			totalBytesWithData = 0;

			int samplesPerSecond = 125;
			using (FileStream fis = new FileStream(srcDatFilename, FileMode.Open, FileAccess.Read)) {
				// readInf must run first; it leaves the stream at offset 512, where checkSize
				// starts counting packets.
				samplesPerSecond = readInf(fis);
				totalBytesWithData = checkSize(fis);

				/* 2 bytes per sample x 4 channels x sampling rate x 3700 seconds */
				if (totalBytesWithData > samplesPerSecond * 4L * 3700L * 2L) {
					clippable = true;
				}
			}

			if (clippable) {
				return 120;
			} else if (totalBytesWithData < 204800) {
				return 0;
			} 
			return 60;
		}

		/// <summary>
		/// Read .dat file HEADER_LENGTH and extract contents
		/// </summary>
		public int readInf(FileStream fis) {
		
			/* 
			 * Default Twintrac machine values
			 * 
			 * sampleing frequency = 125, 250, 500, 1000, 2000, 4000, 8000, 16000
			 * number_of_channels = 1, 2, 3
			 * temperate_storage = 0, 1
			 * accelerometer_storage = 0, 1
			 * 
			 */			

			/* .inf file code */
			byte[] header = new byte[HEADER_LENGTH];

			// The first 256-byte block holds fixed-width identifier and date fields, decoded as
			// UTF-8.
			int read = fis.Read(header, 0, header.Length);

			string sessionId = Encoding.UTF8.GetString(header, 0, 3);
			string versionId = Encoding.UTF8.GetString(header, 3, 2);
			string physicianId = Encoding.UTF8.GetString(header, 5, 14);
			string patientId = Encoding.UTF8.GetString(header, 19, 20);
			string studyId = Encoding.UTF8.GetString(header, 39, 20);
			string startDate = Encoding.UTF8.GetString(header, 138, 10);
			string startTime = Encoding.UTF8.GetString(header, 148, 10);

			/* .ini file code */
			header = new byte[HEADER_LENGTH];

			try { 
				// The second 256-byte block, at offset 0x100, holds the configuration flags.
				fis.Seek(0x0100, SeekOrigin.Begin);
			    read = fis.Read(header, 0, header.Length);
			} catch(Exception) {
			}
			byte ch;

			ch = header[0];
			
			ch = header[1];
			bool headerPatientFlag = (ch & 0x01) == 0x01;
			bool resize = (ch >> 1 & 0x01) == 0x01;
			bool modifyStudyDescription = (ch >> 2 & 0x01) == 0x01;

			ch = header[2];
			bool filter50HzEnabled = (ch & 0x01) == 0x01;
			bool filter60HzEnabled = (ch >> 1 & 0x01) == 0x01;
			bool a500SPSPremagEnabled = (ch >> 2 & 0x01) == 0x01;
			bool a1000or2000SPSPremagEnabled = (ch >> 3 & 0x01) == 0x01;
			bool a4000or8000or16000SPSPremagEnabled = (ch >> 4 & 0x01) == 0x01;
			bool modalityEnabled = (ch >> 5 & 0x01) == 0x01;
			bool axisConfiguationEnabled = (ch >> 7 & 0x01) == 0x01;

			ch = header[3];
			bool qtIntervalConversionParamEnabled = (ch >> 3 & 0x01) == 0x01;

			ch = header[4];
			int prematurityThreshold = ch;

			ch = header[11];
			bool labelLengthEnabled = (ch & 0x01) == 0x01;
			bool templateIdEnabled = (ch >> 1 & 0x01) == 0x01;
			bool filenameConventionEnabled = (ch >> 2 & 0x01) == 0x01;
			bool gapCheckingEnabled = (ch >> 3 & 0x01) == 0x01;
			bool fileOverwritingEnabled = (ch >> 4 & 0x01) == 0x01;

			ch = header[12];
			int templateIdLength = ch;

			ch = header[13];
			bool templateUpdateEnabled = (ch & 0x01) == 0x01;
			bool templateIdXORForProcessCardEnabled = (ch >> 1 & 0x01) == 0x01;
			bool termOfTemplateIdEnabled = (ch >> 2 & 0x01) == 0x01;

			ch = header[14];
			int codeRevisionNumber = ch;

			short ch16;

			/* Short 16-bit */
			ch16 = extractSigned16(header[20], header[19]);
			bool factoryEnabled = (ch16 & 0x0001) == 0x0001;
			bool prematuritySorterEnabled = (ch16 >> 1 & 0x0001) == 0x0001;
			bool storeAllDataEnabled = (ch16 >> 2 & 0x0001) == 0x0001;

			/* Short 16-bit */
			ch16 = extractSigned16(header[22], header[21]);
			bool dataWOTemplateEnabled = (ch16 & 0x0001) == 0x0001;
			// Later bits override earlier ones, so the highest set bit wins; if none are set,
			// numberOfChannels keeps its previous value.
			if (dataWOTemplateEnabled) 
				numberOfChannels = 1;
			bool dataWTemplateEnabled = (ch16 >> 1 & 0x0001) == 0x0001;
			if (dataWTemplateEnabled) 
				numberOfChannels = 2;
			bool dataWOTemplTaggedEnabled = (ch16 >> 2 & 0x0001) == 0x0001;
			if (dataWOTemplTaggedEnabled) 
				numberOfChannels = 3;

			/* 8-bit */
			byte analogFilter = header[27];
			temperatureStorage = header[28];
			byte humidityEnabled = header[29];
			accelerometerStorage = header[30];

			/* 1 - "16 mm/sec 0.5 Hz - 40 Hz" */
			switch (header[31]) {
			case 1: break;
			case 2: break;
			case 3: break;
			case 4: break;
			case 5: break;
			case 6: break;
			case 7: break;
			case 8: break;
			}

			// Codes 1 to 8 double the rate from 125 to 16000 samples/s; any other code falls back
			// to 125.
			switch (header[32]) {
			case 1: 
				samplesPerSecond = 125;
				break;
			case 2:
				samplesPerSecond = 250;
				break;
			case 3: 
				samplesPerSecond = 500;
				break;
			case 4:
				samplesPerSecond = 1000;
				break;
			case 5: 
				samplesPerSecond = 2000;
				break;
			case 6:
				samplesPerSecond = 4000;
				break;
			case 7: 
				samplesPerSecond = 8000;
				break;
			case 8:
				samplesPerSecond = 16000;
				break;
			default:
				samplesPerSecond = 125;
				break;
			}

			byte hamonicFilter = header[43];
			byte peakingFilter = header[44];
			byte vacFilter = header[45];
			byte dcFilter = header[46];

			byte taggingProcessCardInstalled = header[48];

			return samplesPerSecond;
		}

	}
}
