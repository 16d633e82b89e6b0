/*
 * Identifies a recording's recorder type, manufacturer and format and returns them as a four-slot
 * string array. checkRecorderFiles first tests for sidecar files that share a base name, in a
 * fixed priority order. Only when none of them exists does it fall back to checkDatFormat on an
 * .ecg or .dat file. checkDatFormat reads the start of the file and matches it against fixed byte
 * signatures, text markers and a line-feed pattern. As a last resort it sends a .dat file that has
 * a header beside it to checkMITFormat, which decides from the model name read out of that header.
 * All methods are static and share no state.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace ECGTools
{
    public class CheckRecorderType
    {
        // returns 0:Recordertype, 1: Manufacturer, 2: Format, 3: input file
        // (especially for elmera+ and custo-med)
        public static String[] checkRecorderFiles(String fullCoreFilenameWithoutExtension)
        {
            // The checks run strictly in the order written, and the first existing file wins. A
            // base name with both rec.cnav.dat and rec.res is therefore reported as Reynolds only,
            // so reordering the branches changes the result for such folders.
            String[] res = new String[4];

            // reynolds files
            if (File.Exists(fullCoreFilenameWithoutExtension + ".cnav.dat"))
            {
                // Each sidecar branch fills slots 0 to 2 from RecorderConstants and leaves slot 3
                // null, because the match comes from a file's existence and not from a chosen data
                // file.
                res[0] = RecorderConstants.REYNOLDS;
                res[1] = RecorderConstants.MANUFACTURER_REYNOLDS;
                res[2] = RecorderConstants.FORMAT_REYNOLDS;
                res[3] = null;

                return res;
            }
            else if(File.Exists(fullCoreFilenameWithoutExtension + ".recinf")) {
                res[0] = RecorderConstants.PICOMED;
                res[1] = RecorderConstants.MANUFACTURER_PICOMED;
                res[2] = RecorderConstants.FORMAT_PICOMED;
                res[3] = null;

                return res;
            }
            else if(File.Exists(fullCoreFilenameWithoutExtension + ".gth")) {
                res[0] = RecorderConstants.IXBEDEX;
                res[1] = RecorderConstants.MANUFACTURER_IXBEDEX;
                res[2] = RecorderConstants.FORMAT_IXBEDEX;
                res[3] = null;

                return res;
            }
            else if(File.Exists(fullCoreFilenameWithoutExtension + ".res")) {
                res[0] = RecorderConstants.BRAEMAR;
                res[1] = RecorderConstants.MANUFACTURER_BRAEMAR;
                res[2] = RecorderConstants.FORMAT_BRAEMAR;
                res[3] = null;

                return res;
            }
            else if (File.Exists(fullCoreFilenameWithoutExtension + ".hfreq"))
            {
                res[0] = RecorderConstants.ELA;
                res[1] = RecorderConstants.MANUFACTURER_ELA;
                res[2] = RecorderConstants.FORMAT_ELA;
                res[3] = null;

                return res;
            }

            else if (File.Exists(fullCoreFilenameWithoutExtension + ".ish"))
            {
                res[0] = RecorderConstants.ISHNE;
                // ISHNE has no manufacturer constant of its own here; MANUFACTURER_UNKNOWN is
                // used, as it is in the ISHNE signature match of checkDatFormat.
                res[1] = RecorderConstants.MANUFACTURER_UNKNOWN;
                res[2] = RecorderConstants.FORMAT_ISHNE;
                res[3] = null;

                return res;
            }

            else if (File.Exists(fullCoreFilenameWithoutExtension + ".A.cm"))
            {
                res[0] = RecorderConstants.CUSTOMED;
                res[1] = RecorderConstants.MANUFACTURER_CUSTOMED;
                res[2] = RecorderConstants.FORMAT_CUSTOMED;
                res[3] = null;

                return res;
            }
            else if (File.Exists(fullCoreFilenameWithoutExtension + ".datrix"))
            {
                res[0] = RecorderConstants.DATRIX;
                res[1] = RecorderConstants.MANUFACTURER_DATRIX;
                res[2] = RecorderConstants.FORMAT_DATRIX;
                res[3] = null;

                return res;
            }
            else if (File.Exists(fullCoreFilenameWithoutExtension + ".vxp")) {
                // The .vxp branch reports the DATRIX_VX3_PLUS type and format but shares
                // MANUFACTURER_DATRIX with the .datrix branch above it.
                res[0] = RecorderConstants.DATRIX_VX3_PLUS;
                res[1] = RecorderConstants.MANUFACTURER_DATRIX;
                res[2] = RecorderConstants.FORMAT_DATRIX_VX3_PLUS;
                res[3] = null;

                return res;
            }
            else if (File.Exists(fullCoreFilenameWithoutExtension + ".jte"))
            {
                res[0] = RecorderConstants.JOTATEC;
                res[1] = RecorderConstants.MANUFACTURER_JOTATEC;
                res[2] = RecorderConstants.FORMAT_JOTATEC;
                res[3] = null;

                return res;
            }
            else if (File.Exists(fullCoreFilenameWithoutExtension + ".drs"))
            {
                res[0] = RecorderConstants.DR_SCHMIDT;
                res[1] = RecorderConstants.MANUFACTURER_DR_SCHMIDT;
                res[2] = RecorderConstants.FORMAT_DR_SCHMIDT;
                res[3] = null;

                return res;
            }
            else if (File.Exists(fullCoreFilenameWithoutExtension + ".elmera"))
            {
                res[0] = RecorderConstants.TELMED;
                res[1] = RecorderConstants.MANUFACTURER_TELMED;
                res[2] = RecorderConstants.FORMAT_TELMED;
                res[3] = null;

                return res;
            }
            else if (File.Exists(fullCoreFilenameWithoutExtension + ".edf"))
            {
                res[0] = RecorderConstants.EDF;
                // The .edf sidecar gives MANUFACTURER_EDF, whereas an EDF file recognised by
                // content in checkDatFormat gives MANUFACTURER_UNKNOWN.
                res[1] = RecorderConstants.MANUFACTURER_EDF;
                res[2] = RecorderConstants.FORMAT_EDF;
                res[3] = null;

                return res;
            }
            else if (File.Exists(fullCoreFilenameWithoutExtension + ".rfv"))
            {
                // The .rfv and .rfe branches both map to MANUFACTURER_PHILIPS but to different
                // types and formats; when both files are present, .rfv wins.
                res[0] = RecorderConstants.PHILIPS_RFV;
                res[1] = RecorderConstants.MANUFACTURER_PHILIPS;
                res[2] = RecorderConstants.FORMAT_PHILIPS_RFV;
                res[3] = null;

                return res;
            }
            else if (File.Exists(fullCoreFilenameWithoutExtension + ".rfe"))
            {
                res[0] = RecorderConstants.PHILIPS_RFE;
                res[1] = RecorderConstants.MANUFACTURER_PHILIPS;
                res[2] = RecorderConstants.FORMAT_PHILIPS_RFE;
                res[3] = null;

                return res;
            }
            else if (File.Exists(fullCoreFilenameWithoutExtension + ".efs"))
            {
                res[0] = RecorderConstants.DELTA;
                res[1] = RecorderConstants.MANUFACTURER_DELTA;
                res[2] = RecorderConstants.FORMAT_DELTA;
                res[3] = null;

                return res;
            }
            else if ((File.Exists(fullCoreFilenameWithoutExtension + ".1")
                || File.Exists(fullCoreFilenameWithoutExtension + ".dat"))
                && (File.Exists(fullCoreFilenameWithoutExtension + ".header")
                || File.Exists(fullCoreFilenameWithoutExtension + ".hea")))
            {
                // Needs a signal file (.1 or .dat) and a header file together.
                return checkMITFormat(fullCoreFilenameWithoutExtension);
            }
            else if (File.Exists(fullCoreFilenameWithoutExtension + ".dcm"))
            {
                // The .dcm check comes after the MIT branch, so a base name that also has a signal
                // file plus a header is reported through checkMITFormat instead.
                res[0] = RecorderConstants.VHMEDICAL;
                res[1] = RecorderConstants.MANUFACTURER_VHMEDICAL;
                res[2] = RecorderConstants.FORMAT_VHMEDICAL;
                res[3] = null;

                return res;
            }
            else // check ecg and dat files
            {
                // check .ecg
                if (File.Exists(fullCoreFilenameWithoutExtension + ".ecg"))
                {
                    // The content check receives the full path including the extension. An .ecg
                    // file that matches no signature, or cannot be opened, yields null, and the
                    // search moves on to the .dat file.
                    String[] resTmp = checkDatFormat(fullCoreFilenameWithoutExtension + ".ecg");
                    if (resTmp != null)
                    {
                        res[3] = FileString.extractCoreFilenameWithExtension(fullCoreFilenameWithoutExtension + ".ecg");
                        return resTmp;
                    }
                }
           
                // check .dat
                if (File.Exists(fullCoreFilenameWithoutExtension + ".dat"))
                {
                    // A .dat file reaching this point has no .header or .hea beside it under those
                    // exact names, because otherwise the MIT branch above would have taken it.
                    // checkDatFormat can still find an upper-case .HEA or .HEADER through isMIT
                    // where the file system distinguishes case.
                    String[] resTmp = checkDatFormat(fullCoreFilenameWithoutExtension + ".dat");
                    if (resTmp != null)
                    {
                        res[3] = FileString.extractCoreFilenameWithExtension(fullCoreFilenameWithoutExtension + ".dat");
                        return resTmp;
                    }
                }


                // The result is null when no sidecar exists and neither .ecg nor .dat is
                // recognised, so callers must expect a null array rather than empty slots.
                return null;
            }
        } // end checkrecorderFiles ------------------------------------------------------

        // returns 0:Recordertype, 1: Manufacturer, 2: Format, 3: input file
        // (especially for elmera+ and custo-med)
        public static String[] checkDatFormat(String filename)
        {
            // Every byte or text signature match below sets slot 3 to the file name with its
            // extension but without the directory. The MIT route at the end of the method leaves
            // slot 3 null.
            String[] res = new String[4];

            // At most the first 1024 bytes are read, once, and every predicate below inspects this
            // same buffer. Bytes past the number actually read stay zero from allocation. A file
            // shorter than a probed offset such as 305 is therefore compared against zeros there
            // instead of causing an error.
            byte[] buffer = new byte[1024];
            int read = 0;

            try
            {
                using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
                {
                    // A single Read call may return fewer bytes than requested. The count is used
                    // only to tell an empty file (0) from a non-empty one.
                    read = fs.Read(buffer, 0, buffer.Length);
                }

            }
            catch (FileNotFoundException ignore)
            {
                // FileNotFoundException derives from IOException, so it has to be caught first.
                // Both cases give the same null result instead of propagating to the caller.
                return null;
            }
            catch (IOException ignore)
            {
                return null;
            }

            if (read > 0)
            {
                // Signatures are tested in the order written, and the first match returns, so a
                // buffer that fits two of them is classified by the earlier one. This one compares
                // four bytes at offsets 305 to 308 and reports SRAPLUS_V2 as both type and format.
                if (buffer[305] == 101 && buffer[306] == 99 && buffer[307] == 103 && buffer[308] == 97)
                {
                    res[0] = RecorderConstants.SRAPLUS_V2;
                    res[1] = RecorderConstants.MANUFACTURER_PICOMED;
                    res[2] = RecorderConstants.SRAPLUS_V2;
                    res[3] = FileString.extractCoreFilenameWithExtension(filename);

                    return res;
                }

                // Four bytes at offsets 2 to 5 must all match.
                if (buffer[2] == 85 && buffer[3] == 170 && buffer[4] == 170 && buffer[5] == 85)
                {
                    res[0] = RecorderConstants.DR_SCHMIDT;
                    res[1] = RecorderConstants.MANUFACTURER_DR_SCHMIDT;
                    res[2] = RecorderConstants.FORMAT_DR_SCHMIDT;
                    res[3] = FileString.extractCoreFilenameWithExtension(filename);

                    return res;
                }

                // Five bytes at offsets 4 to 8 must all match.
                if (buffer[4] == 255 && buffer[5] == 5 && buffer[6] == 0 && buffer[7] == 0 && buffer[8] == 12)
                {
                    res[0] = RecorderConstants.PICOMED;
                    res[1] = RecorderConstants.MANUFACTURER_PICOMED;
                    res[2] = RecorderConstants.FORMAT_PICOMED;
                    res[3] = FileString.extractCoreFilenameWithExtension(filename);

                    return res;
                }

                // The first four bytes must match.
                if (buffer[0] == 71 && buffer[1] == 82 && buffer[2] == 48 && buffer[3] == 49)
                {
                    res[0] = RecorderConstants.IXBEDEX;
                    res[1] = RecorderConstants.MANUFACTURER_IXBEDEX;
                    res[2] = RecorderConstants.FORMAT_IXBEDEX;
                    res[3] = FileString.extractCoreFilenameWithExtension(filename);

                    return res;
                }

                // The first seven bytes must match exactly.
                if (buffer[0] == 65 && buffer[1] == 78 && buffer[2] == 83 &&
                    buffer[3] == 82 && buffer[4] == 69 && buffer[5] == 67 && buffer[6] == 79)
                {
                    res[0] = RecorderConstants.TELMED;
                    res[1] = RecorderConstants.MANUFACTURER_TELMED;
                    res[2] = RecorderConstants.FORMAT_TELMED;
                    res[3] = FileString.extractCoreFilenameWithExtension(filename);

                    return res;
                }

                // The first five bytes must match. As in the ISHNE sidecar branch, the
                // manufacturer stays MANUFACTURER_UNKNOWN.
                if (buffer[0] == 73 && buffer[1] == 83 && buffer[2] == 72 &&
                    buffer[3] == 78 && buffer[4] == 69)
                {
                    res[0] = RecorderConstants.ISHNE;
                    res[1] = RecorderConstants.MANUFACTURER_UNKNOWN;
                    res[2] = RecorderConstants.FORMAT_ISHNE;
                    res[3] = FileString.extractCoreFilenameWithExtension(filename);

                    return res;
                }

                // The predicates from here on decode fixed byte ranges of the buffer as UTF-8 and
                // compare them with literal strings, except isDatrix, which tests single bytes.
                if (isBraemar(buffer))
                {
                    res[0] = RecorderConstants.BRAEMAR;
                    res[1] = RecorderConstants.MANUFACTURER_BRAEMAR;
                    res[2] = RecorderConstants.FORMAT_BRAEMAR;
                    res[3] = FileString.extractCoreFilenameWithExtension(filename);

                    return res;
                }

                // An EDF file found by content gets MANUFACTURER_UNKNOWN, unlike the .edf sidecar
                // branch.
                if (isEDF(buffer))
                {
                    res[0] = RecorderConstants.EDF;
                    res[1] = RecorderConstants.MANUFACTURER_UNKNOWN;
                    res[2] = RecorderConstants.FORMAT_EDF;
                    res[3] = FileString.extractCoreFilenameWithExtension(filename);

                    return res;
                }

                if (isDICOMADC(buffer))
                {
                    res[0] = RecorderConstants.DICOM;
                    res[1] = RecorderConstants.MANUFACTURER_UNKNOWN;
                    res[2] = RecorderConstants.FORMAT_DICOM_ADC;
                    res[3] = FileString.extractCoreFilenameWithExtension(filename);

                    return res;
                }

                // isDatrix looks only for line feeds at a fixed stride, so it runs after the exact
                // signatures. A file that matches one of those never reaches it.
                if (isDatrix(buffer))
                {
                    res[0] = RecorderConstants.DATRIX;
                    res[1] = RecorderConstants.MANUFACTURER_DATRIX;
                    res[2] = RecorderConstants.FORMAT_DATRIX;
                    res[3] = FileString.extractCoreFilenameWithExtension(filename);

                    return res;
                }

                // "<?"
                if (isXML(buffer))
                {
                    // An XML file is recognised only through one of two marker strings. An XML
                    // file with neither returns null at once, so it never reaches the MIT check
                    // below, even if it ends in .dat and has a header beside it.
                    if (isMortara(buffer))
                    {
                        res[0] = RecorderConstants.MORTARA;
                        res[1] = RecorderConstants.MANUFACTURER_MORTARA;
                        res[2] = RecorderConstants.FORMAT_MORTARA;
                        res[3] = FileString.extractCoreFilenameWithExtension(filename);

                        return res;
                    } else if (isMTM(buffer))
                    {
                        res[0] = RecorderConstants.MTM;
                        res[1] = RecorderConstants.MANUFACTURER_MTM;
                        res[2] = RecorderConstants.FORMAT_MTM;
                        res[3] = FileString.extractCoreFilenameWithExtension(filename);

                        return res;
                    }
                    return null;
                }
            } // end read buffer
            else
            {
                // An empty file, with zero bytes read, is reported as unrecognised.
                return null;
            }


            // Only non-empty files that match no signature and do not start as XML reach this
            // point.
            if (isMIT(filename))
            {
                // isMIT has already confirmed a .dat ending, so LastIndexOf finds that dot, and
                // "/d/rec.dat" is passed on as "/d/rec". The returned array has slot 3 null.
                return checkMITFormat(filename.Substring(0, filename.LastIndexOf(".")));
            }
            

            return null;
        } // end checkDatFormat ------------------------------------------------------

        /// <summary>
        /// Probes offsets 0, 66, 132 and so on up to 990 of the 1024-byte buffer, 16 positions in
        /// all. It returns true only if each of them holds a line feed, and the first other byte
        /// ends the loop with false.
        /// </summary>
        private static bool isDatrix(byte[] buffer)
        {
            bool res = false;

            for (int cnt = 0; cnt < buffer.Length; cnt += 66)
            {
                // check line feeds
                if (buffer[cnt] == 10)
                {
                    res = true;
                }
                else
                {
                    res = false;
                    break;
                }
            }

            return res;
        }

        private static bool isEDF(byte[] buffer)
        {
            // Both fields must match exactly. The first 8 bytes must decode to "0" padded with
            // spaces to eight characters, and bytes 244 to 251 must decode to "1" padded the same
            // way.
            String cmpStr = Encoding.UTF8.GetString(buffer, 0, 8);

            // check g0
            if (!cmpStr.Equals("0       "))
            {
                return false;
            }
            else // check g1
            {
                cmpStr = Encoding.UTF8.GetString(buffer, 244, 8);
                if (!cmpStr.Equals("1       "))
                {
                    return false;
                }

                return true;
            }

        }

        private static bool isDICOMADC(byte[] buffer)
        {
            // Bytes 128 to 131 must read "DICM", the marker that follows the 128-byte preamble of
            // a DICOM file. The preamble itself is not checked.
            String cmpStr = Encoding.UTF8.GetString(buffer, 128, 4);

            if (!cmpStr.Equals("DICM"))
            {
                return false;
            }

            return true;
        }

        private static bool isBraemar(byte[] buffer)
        {
            String cmpStr = "ECGLIB RECORD";

            // Only the first 13 bytes are decoded, as many as the marker string has characters,
            // and they are compared case-sensitively.
            String comparee = Encoding.UTF8.GetString(buffer, 0, cmpStr.Length);

            if (!comparee.Equals(cmpStr))
            {
                return false;
            }

            return true;
        }

        // check <?xml beginning
        private static bool isXML(byte[] buffer)
        {
            String cmpStr = "<?xml";

            // string length fixed to 5
            String comparee = Encoding.UTF8.GetString(buffer, 0, cmpStr.Length);

            // Both sides are lower-cased, so "<?XML" also matches.
            if (!comparee.ToLower().Equals(cmpStr.ToLower()))
            {
                return false;
            }

            return true;

        }

        // check mortara unique string "HolterECG_V5.dtd"
        private static bool isMortara(byte[] buffer)
        {
            // different versions available: HolterECG_V3.0.dtd, HolterECG_V3.1.dtd, HolterECG_V5.dtd (ECGSelect)
            String cmpStr = "HolterECG_V5.dtd";

            // The whole 1024-byte buffer is decoded, so the marker is found only if it lies within
            // those bytes. Zero bytes left after a short read decode to NUL characters and do not
            // affect Contains.
            String comparee = Encoding.UTF8.GetString(buffer, 0, buffer.Length);

            if (!comparee.Contains(cmpStr))
            {
                return false;
            }

            return true;

        }

        // check MTM unique string "CardioScan(Premier)"
        private static bool isMTM(byte[] buffer)
        {
            String cmpStr = "CardioScan(Premier)";

            // As in isMortara, the search covers only the first 1024 bytes and is case-sensitive.
            String comparee = Encoding.UTF8.GetString(buffer, 0, buffer.Length);

            if (!comparee.Contains(cmpStr))
            {
                return false;
            }

            return true;

        }



        /// <summary>
        /// Returns true when the name ends in .dat in any letter case and a header with one of four
        /// suffixes exists beside it. For example, rec.DAT with rec.HEA present qualifies.
        /// </summary>
        private static bool isMIT(String filename)
        {
            // check file ending
            if (!filename.ToLower().EndsWith(".dat"))
                return false;
            
            // check header file
            String[] headerNames = {".hea",
              ".header",
              ".HEA",
              ".HEADER"};

            // The dot found here is the one before "dat", which the ending check above guarantees.
            String coreName = filename.Substring(0, filename.LastIndexOf("."));
            for (int cnt = 0; cnt < headerNames.Length; cnt++)
            {
                if (File.Exists(coreName + headerNames[cnt]))
                {
                    return true;
                }
            }

            return false;
        }

        // returns 0:Recordertype, 1: Manufacturer, 2: Format, 3: input file (null)
        private static String[] checkMITFormat(String coreName)
        {
            // Header suffixes are tried in the listed order, and only the first existing header is
            // read. Its model name alone decides the result, and the loop ends there.
            String[] res = new String[4];

            String[] headerTypes = { ".hea",
                                       ".header",
                                       ".HEA",
                                       ".HEADER"};

            for (int cnt = 0; cnt < headerTypes.Length; cnt++)
            {
                if (File.Exists(coreName + headerTypes[cnt]))
                {
                    // A new ToolsRecMIT is created for each found header. readInf gets the full
                    // header path before getManufacturersModelName is asked for the name.
                    ToolsRecMIT tMIT = new ToolsRecMIT();
                    tMIT.readInf(coreName + headerTypes[cnt]);

                    // Model names are compared case-insensitively with the format constants.
                    // FORMAT_IXBEDEX_MIT_2 still yields type IXBEDEX_MIT, but with
                    // MANUFACTURER_PICOMED. Any other name falls back to generic MIT with an
                    // unknown manufacturer.
                    if (tMIT.getManufacturersModelName().ToLower().Equals(RecorderConstants.FORMAT_GALRODOR.ToLower()))
                    {
                        res[0] = RecorderConstants.GALRODOR;
                        res[1] = RecorderConstants.MANUFACTURER_GALRODOR;
                        res[2] = RecorderConstants.FORMAT_GALRODOR;

                        return res;
                    }
                    else if (tMIT.getManufacturersModelName().ToLower().Equals(RecorderConstants.FORMAT_IXBEDEX_MIT.ToLower()))
                    {
                        res[0] = RecorderConstants.IXBEDEX_MIT;
                        res[1] = RecorderConstants.MANUFACTURER_IXBEDEX_MIT;
                        res[2] = RecorderConstants.FORMAT_IXBEDEX_MIT;

                        return res;
                    }
                    else if (tMIT.getManufacturersModelName().ToLower().Equals(RecorderConstants.FORMAT_IXBEDEX_MIT_2.ToLower()))
                    {
                        res[0] = RecorderConstants.IXBEDEX_MIT;
                        res[1] = RecorderConstants.MANUFACTURER_PICOMED;
                        res[2] = RecorderConstants.FORMAT_IXBEDEX_MIT_2;

                        return res;
                    }
                    else
                    {
                        res[0] = RecorderConstants.MIT;
                        res[1] = RecorderConstants.MANUFACTURER_UNKNOWN;
                        res[2] = RecorderConstants.FORMAT_MIT;

                        return res;
                    }
                }
            } // end for cnt

            // Null means that no header with any of the four suffixes exists for this base name.
            return null;

        }

        private static bool isJotatec(String filename)
        {
            // check file ending
            if (!filename.ToLower().EndsWith(".jte"))
                return false;

            return true;
        }



        // for testing purposes
        public static void main(String[] args)
        {
            String[] files = Directory.GetFiles("/home/user01/windows/STUDY/analysis_local/toConvert/test/");
            foreach (String filename in files)
            {
                String[] result = checkDatFormat(filename);
            } // end for each

        }
    }
}
