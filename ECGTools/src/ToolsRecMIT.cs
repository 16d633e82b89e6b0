/*
 * Keeps the parameters of one signal recording in fields: channels, sampling rate, sample count,
 * format code, resolution, sensitivity, acquisition time and manufacturer. readInf fills these
 * fields from a text header whose first line holds name, channel count, rate, samples and time,
 * followed by per-channel lines. writeInf writes the same layout back and returns a
 * MacOutputStream hash of the written file. updateELMERA copies the fields into an ELMERA document
 * and updateMIT loads them back from one. copyECGwithMac copies the signal file, optionally cut to
 * a number of minutes, and resets the sample count from the bytes copied, so calling it before
 * writeInf makes the header match the copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using TransferHelper;

namespace ECGTools
{
    public class ToolsRecMIT
    {
        private int _noOfSamples;
        private int _noOfChannels;
        /// <summary>
        /// Holds the format field of the channel line. copyECGwithMac treats it as a storage-format
        /// code (212, 16, 61 or 80) rather than as a bit count.
        /// </summary>
        private int _bitsAllocated = 0;
        private int _bitsStored = 0;
        /// <summary>
        /// Stored as the inverse of the header gain: a gain of 200/mV is kept as 0.005. writeInf
        /// inverts it back.
        /// </summary>
        private float _sensitivity;
        private DateTime _acquisitionDate = DateTime.Now;
        private string _manufacturersModelName = "";
        private string _manufacturer = "";
        private int _sps;
        /// <summary>
        /// Zero means the value is left out of the written channel lines.
        /// </summary>
        private int _middleOfRange = 0;
        /// <summary>
        /// Only stored. setTimeZoneID falls back to this same default when given null, while
        /// updateMIT assigns whatever the document holds.
        /// </summary>
        private String _timeZoneID = "Europe/Berlin";

        public string getTimeZoneID()
        {
            return _timeZoneID;
        }

        public void setTimeZoneID(string timeZoneID)
        {
            if (timeZoneID != null)
                _timeZoneID = timeZoneID;
            else
                _timeZoneID = "Europe/Berlin";
        }
        public byte[] writeInf(string coreFilename)
        {
            return writeInf(coreFilename, null, null);
        }
        public byte[] writeInf(string coreFilename, string info)
        {
            return writeInf(coreFilename, info, null);
        }

        /// <summary>
        /// Fields are not zero-padded: hour 9, minute 5, second 3, day 7, month 3 gives " 9:5:3
        /// 7/3/" followed by the year. The leading space lets the result append straight after the
        /// sample count, and readInf splits it back on ':' and '/'.
        /// </summary>
        private String getDateString(DateTime datetimeValue)
        {
            return " " + datetimeValue.Hour + ":" + datetimeValue.Minute + ":" + datetimeValue.Second + " " + datetimeValue.Day + "/" + datetimeValue.Month + "/" + datetimeValue.Year;
        }

        /// <summary>
        /// Overwrites coreFilename. It writes one record line, one line per channel and an optional
        /// comment, then reopens the finished file read-only and returns the hash produced by
        /// MacOutputStream over it.
        /// </summary>
        public byte[] writeInf(string coreFilename, string info, string[] seperateFilenames)
		{
			MacOutputStream headerMac = null;
			string name = string.Empty;
			byte[] hash = null;

			using (StreamWriter writer = new StreamWriter(new FileStream(coreFilename, FileMode.Create)))
			{
				// Every ".hea" occurrence is removed before the directory part is dropped, so
				// "dir/rec1.hea" becomes "rec1".
				name = coreFilename.Replace(".hea", "");
				name = name.Substring(name.LastIndexOf(Path.DirectorySeparatorChar) + 1);
				String date = "";
				if (_acquisitionDate != null)
				{
					date = getDateString(_acquisitionDate);
				}
				writer.WriteLine(name + " " + _noOfChannels + " " + _sps + " " + _noOfSamples + date);
				String middle = "";
				// With zero, middle stays empty and each channel line ends with a trailing space.
				if (_middleOfRange != 0) {
					middle = "" + _middleOfRange;
				}
                for (int i = 0; i < _noOfChannels; i++)
                {
                    // A sensitivity of 0.005 gives gain 200 and the text "200.0". Invariant
                    // culture keeps the decimal point whatever the locale. A sensitivity of 0
                    // yields float infinity here, not an exception.
                    float gain = 1 / _sensitivity;
                    string sGain = gain.ToString("0.0", CultureInfo.InvariantCulture);
                    string extension = ".dat";
                    // Entries are matched to channels by index. With {"d0"} and two channels,
                    // channel 0 uses name.d0 and channel 1 falls back to name.dat.
                    if (seperateFilenames != null && seperateFilenames.Length > i)
                    {
                        extension = "." + seperateFilenames[i];
                    }
                    string line = name + extension + " " + _bitsAllocated + " " + sGain + "/mV " + _bitsStored + " " + middle;
                    writer.WriteLine(line);
                }
				// readInf takes the first '#' line as the manufacturer, so info written here
				// round-trips into both manufacturer fields.
				if (info != null) {
					writer.WriteLine("#" + info);
				}
			}

			// Opened only after the writer's using block has flushed and closed the file, so the
			// hash covers the complete header.
			headerMac = new MacOutputStream(new FileStream(coreFilename, FileMode.OpenOrCreate, FileAccess.Read));
			hash = headerMac.hash();
			return hash;
		}

		/// <summary>
		/// Replaces only the last match; ("1,5", ",", ".") gives "1.5", and a Source without Find
		/// is returned unchanged.
		/// </summary>
		public static string ReplaceLastOccurrence(string Source, string Find, string Replace)
		{
			int place = Source.LastIndexOf(Find);

			if (place == -1)
				return Source;

			string result = Source.Remove(place, Find.Length).Insert(place, Replace);
			return result;
		}

        /// <summary>
        /// Parses the record line and only the first channel line, applying that channel's settings
        /// to all channels. Missing lines or too few fields end in exceptions from ReadLine results
        /// or Parse, and fields are only replaced as far as parsing got.
        /// </summary>
        public void readInf(string infFilename)
        {
            string line;
            using (StreamReader reader = new StreamReader(infFilename))
            {
                line = reader.ReadLine();
                // Collapses runs of two to four spaces to one. A run of five ends as two spaces,
                // which then splits into an empty field and breaks the fixed field positions.
                line = line.Replace("   ", " ");
                line = line.Replace("  ", " ");
                string[] parameters = line.Split(' ');
                int paramsLen = parameters.Length;
                string name = parameters[0];
                string sChannels = parameters[1];
                string sSps = parameters[2];
                string sSamples = parameters[3];
                // Time and date are read only when at least six fields exist. They may appear in
                // either order, and if neither contains ':' the fallback is midnight on the
                // 1/1/1970 default.
                if (paramsLen >= 6)
                {
                    // Parse datetime ...
                    string dateString = null;
                    string timeString = null;
                    if (parameters[4].Contains(":"))
                    {
                        timeString = parameters[4];
                        dateString = parameters[5];
                    }
                    else if (parameters[5].Contains(":"))
                    {
                        timeString = parameters[5];
                        dateString = parameters[4];
                    }
                    else
                    {
                        timeString = "0:0:0";
                        dateString = "1/1/1970";
                    }
                    string[] times = timeString.Split(':');
                    short hours = Int16.Parse(times[0]);
                    short minutes = Int16.Parse(times[1]);
                    short seconds = Int16.Parse(times[2]);
                    string[] dates;
                    // Day comes first. A date with neither '/' nor '.' leaves day and month at 0,
                    // so the DateTime constructor below throws ArgumentOutOfRangeException.
                    if (dateString.Contains("/"))
                    {
                        dates = dateString.Split('/');
                    } else if (dateString.Contains(".")) {
                        dates = dateString.Split(new string[] { "\\", "." }, StringSplitOptions.None);
					}
					else
					{
                        dates = null;
                    }
                    short day = 0;
                    short month = 0;
                    short year = 1800;

                    if (dates != null)
                    {
                        day = Int16.Parse(dates[0]);
                        month = Int16.Parse(dates[1]);
                        year = Int16.Parse(dates[2]);
                    }

                    _acquisitionDate = new DateTime(year, month, day, hours, minutes, seconds);
                }
                _noOfChannels = Int32.Parse(sChannels);
                _sps = Int32.Parse(sSps);
                _noOfSamples = Int32.Parse(sSamples);

                line = reader.ReadLine();
                line = line.Replace("   ", " ");
                line = line.Replace("  ", " ");
                string[] datfile = line.Split(' ');
                _bitsAllocated = Int32.Parse(datfile[1]);
                // A missing resolution field defaults to 14, and an explicit 0 means the same
                // value as the format field.
                if (datfile.Length > 3 && datfile[3] != String.Empty && datfile[3] != null)
                    _bitsStored = Int32.Parse(datfile[3]);
                else
                    _bitsStored = 14;
                if (_bitsStored == 0)
                    _bitsStored = _bitsAllocated;
                // A gain of "0" is treated as 50/mV, so sensitivity becomes 0.02.
                if (datfile[2].Equals("0"))
                {
                    datfile[2] = "50/mV";
                }
                if (datfile.Length >= 5 && datfile[4] != String.Empty)
                    _middleOfRange = Int32.Parse(datfile[4]);

                string[] gainSplit = datfile[2].Split('/');
                string sensStr = gainSplit[0];
                int idx = -1;
                // Drops a parenthesised suffix: "200(0)" becomes "200". Because idx must be above
                // 0, a leading '(' is left alone.
                if ((idx = sensStr.IndexOf("(")) > 0)
                {
                    sensStr = sensStr.Substring(0, idx);
                }
                // IndexOf equals LastIndexOf when there is no comma or exactly one, so only a
                // single comma becomes a decimal point: "2,5" gives 2.5 and sensitivity 0.4.
                if (sensStr.IndexOf(",") == sensStr.LastIndexOf(","))
                    sensStr = ReplaceLastOccurrence(sensStr, ",", ".");
                _sensitivity = 1f / float.Parse(sensStr, CultureInfo.InvariantCulture);
                string unit = "mV";
                if (gainSplit.Length == 2 && gainSplit[1] != String.Empty && gainSplit[1] != null)
                    unit = gainSplit[1];
                // Only the exact unit "uV" is rescaled: 200/uV gives 0.005 / 1000 = 0.000005. Any
                // other unit is kept as if it were mV.
                if (unit.Equals("uV"))
                {
                    _sensitivity /= 1000;
                }
				string inf = null;
				// Stops at the first comment line. Both manufacturer fields get that line with
				// every '#' removed, and without one they keep their previous values.
				while ((inf = reader.ReadLine()) != null)
				{
					if (inf.StartsWith("#"))
					{
						_manufacturersModelName = inf.Replace("#", "");
						_manufacturer = inf.Replace("#", "");
						break;
					}
				}
			}
        }
        /// <summary>
        /// Creates only Waveform_M if it is missing. The numbers are written with the current
        /// culture's formatting, which updateMIT's culture-dependent parsing reads back on the same
        /// machine.
        /// </summary>
        public ELMERA updateELMERA(ELMERA elmera)
        {
            if (elmera.Waveform_M == null)
                elmera.Waveform_M = new Waveform_M();

            elmera.Waveform_M.waveformBitsAllocated = "" + _bitsAllocated;
            elmera.Waveform_M.waveformBitsStored = "" + _bitsStored;
            elmera.Waveform_M.numberOfWaveformSamples = "" + _noOfSamples;
            elmera.Waveform_M.numberOfWaveformChannels = "" + _noOfChannels;
            elmera.Waveform_M.channelSensitivity = "" + _sensitivity;
            elmera.Waveform_M.samplingFrequency = "" + _sps;

            elmera.Content_M.Acquisition_date_time = Utils.FormatDateTime(_acquisitionDate, RecorderConstants.XMLDATEDISPLAYFORMAT);
            elmera.Series_M.Series_date_time = Utils.FormatDateTime(_acquisitionDate, RecorderConstants.XMLDATEDISPLAYFORMAT);
            elmera.Study_M.Study_date = Utils.FormatDateTime(_acquisitionDate, RecorderConstants.DATEFORMAT_STUDY_DATE);
            elmera.Waveform_M.samplingFrequency = "" + _sps;


            elmera.Equipment_M.Manufacturers_model_name = _manufacturersModelName;
            elmera.Equipment_M.Manufacturer = _manufacturer;

            return elmera;
        }
        /// <summary>
        /// Reads the waveform values, the acquisition time and the time zone inside a try block
        /// whose exceptions are swallowed. A failure stops the remaining assignments, but the ones
        /// already made stay, and the date fields below are then written from whatever
        /// _acquisitionDate holds.
        /// </summary>
        public ELMERA updateMIT(ELMERA elmera)
        {
            try
            {
                _bitsAllocated = Int32.Parse(elmera.Waveform_M.waveformBitsAllocated);
                _bitsStored = Int32.Parse(elmera.Waveform_M.waveformBitsStored);
                _noOfSamples = Int32.Parse(elmera.Waveform_M.numberOfWaveformSamples);
                _noOfChannels = Int32.Parse(elmera.Waveform_M.numberOfWaveformChannels);
                _sensitivity = float.Parse(elmera.Waveform_M.channelSensitivity);
                _sps = Int32.Parse(elmera.Waveform_M.samplingFrequency);
                _acquisitionDate = Utils.ValidateDateTime(elmera.Series_M.Series_date_time, RecorderConstants.XMLDATEDISPLAYFORMAT);
                // Overwrites the ValidateDateTime result. If Series_date_time does not match the
                // format exactly, TryParseExact sets _acquisitionDate to DateTime.MinValue.
                DateTime.TryParseExact(elmera.Series_M.Series_date_time, RecorderConstants.XMLDATEDISPLAYFORMAT, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out _acquisitionDate);
                _timeZoneID = elmera.InstitutionAddress_M.TimezoneId;
            }
            catch (Exception)
            {
                // Do nothing
            }
            // Runs outside the try block, so missing Content_M, Series_M, Study_M or Equipment_M
            // modules throw to the caller here.
            elmera.Content_M.Acquisition_date_time = _acquisitionDate.ToString(RecorderConstants.XMLDATEDISPLAYFORMAT);
            elmera.Series_M.Series_date_time = _acquisitionDate.ToString(RecorderConstants.XMLDATEDISPLAYFORMAT);
            elmera.Study_M.Study_date = _acquisitionDate.ToString(RecorderConstants.DATEFORMAT_STUDY_DATE);

            _manufacturersModelName = elmera.Equipment_M.Manufacturers_model_name;
            _manufacturer = elmera.Equipment_M.Manufacturer;
            return elmera;
        }

        /// <summary>
        /// minutes of 0 or less, or an unknown format code, sets the byte limit to int.MaxValue,
        /// which in practice copies the whole file.
        /// </summary>
        public byte[] copyECGwithMac(string src, string dest, int minutes)
        {
            MacOutputStream destMac = null;
            byte[] hash = null;
            long countBytes;
            if (minutes <= 0)
                countBytes = int.MaxValue; // Read everything.
            else
            {
                if (_bitsAllocated == 212)
                {
                    // Format 212 packs two 12-bit samples in three bytes: 1 minute at 500 sps
                    // with 2 channels gives 90000 bytes.
                    countBytes = 3L * _noOfChannels * minutes * 60L * _sps / 2;
                }
                else if (_bitsAllocated == 16 || _bitsAllocated == 61)
                {
                    // Two bytes per sample: 1 minute at 500 sps with 2 channels gives 2 * 2 * 60 *
                    // 500 = 120000 bytes.
                    countBytes = (long) _noOfChannels * 2 * minutes * 60 * _sps;
                }
                else if (_bitsAllocated == 80)
                {
                    // One byte per sample per channel.
                    countBytes = (long) _noOfChannels * minutes * 60 * _sps;
                }
                else
                {
                    countBytes = int.MaxValue; // Read everything.
                }
            }
            using (FileStream fis = new FileStream(src, FileMode.Open, FileAccess.Read))
			{
				using (FileStream fos = new FileStream(dest, FileMode.Create))
				{
					destMac = new MacOutputStream(fos);
					long bytes = 0;
					int countRead;
					// The limit is checked only before each read and whole buffers are written.
					// With a 90000-byte limit and a 20480-byte buffer, five reads copy 102400
					// bytes.
					byte[] buffer = new byte[_noOfChannels * 10 * 1024];

					// With zero channels the buffer is empty, Read returns 0 and nothing is
					// copied. The sample-count division below then divides by zero.
					while (bytes < countBytes && ((countRead = fis.Read(buffer,0, buffer.Length)) > 0))
					{
						bytes += countRead;
						destMac.Write(buffer, 0, countRead);
					}
					// The sample count comes from the bytes actually copied. For format 212,
					// 102400 bytes with 2 channels gives 102400 * 2 / 6 = 34133 samples, and every
					// format except 80 is counted at two bytes per sample.
					if (_bitsAllocated == 212)
					{
						_noOfSamples = (int)(bytes * 2 / (3 * _noOfChannels));
					}
					else
					{
						_noOfSamples = (int)(bytes / (_noOfChannels * (_bitsAllocated == 80 ? 1 : 2)));
					}

					hash = destMac.hash();
				}
			}
			
            return hash;
        }

        public DateTime getAcquisitionDate()
        {
            return _acquisitionDate;
        }
        public void setAcquisitionDate(DateTime acquisitionDate)
        {
            _acquisitionDate = acquisitionDate;
        }
        public int getBitsAllocated()
        {
            return _bitsAllocated;
        }
        public void setBitsAllocated(int bitsAllocated)
        {
            _bitsAllocated = bitsAllocated;
        }
        public int getBitsStored()
        {
            return _bitsStored;
        }
        public void setBitsStored(int bitsStored)
        {
            _bitsStored = bitsStored;
        }
        public string getManufacturer()
        {
            return _manufacturer;
        }
        public void setManufacturer(string manufacturer)
        {
            _manufacturer = manufacturer;
        }
        public string getManufacturersModelName()
        {
            return _manufacturersModelName;
        }
        public void setManufacturersModelName(string manufacturersModelName)
        {
            _manufacturersModelName = manufacturersModelName;
        }
        public int getNoOfChannels()
        {
            return _noOfChannels;
        }
        public void setNoOfChannels(int noOfChannels)
        {
            _noOfChannels = noOfChannels;
        }
        public int getNoOfSamples()
        {
            return _noOfSamples;
        }
        public void setNoOfSamples(int noOfSamples)
        {
            _noOfSamples = noOfSamples;
        }
        public float getSensitivity()
        {
            return _sensitivity;
        }
        /// <summary>
        /// Takes the inverted form kept in _sensitivity (mV per unit, e.g. 0.005 for a gain of
        /// 200/mV), not the header gain.
        /// </summary>
        public void setSensitivity(float sensitivity)
        {
            _sensitivity = sensitivity;
        }
        public int getSps()
        {
            return _sps;
        }
        public void setSps(int sps)
        {
            _sps = sps;
        }
        public int getMiddleOfRange() {
            return _middleOfRange;
        }
        public void setMiddleOfRange(int middleOfRange) {
            _middleOfRange = middleOfRange;
        }
    }
}
