/*
 * Identifies which kind of ECG recorder produced a memory card by matching known marker file names
 * against the card's entries, and runs card-level checks and resets. findActualFilename is the
 * shared matcher. getManufacturerModel, checkIfCardIsAvailable and resetRecorder each pass it a
 * file listing and a pattern from RecorderConstants, then act on whether it returns an absolute
 * path or null. getManufacturerModel tries the patterns in a fixed order and reports the first hit
 * as a recorder type plus a manufacturer. For the xmlFiles and generalDatFiles patterns it hands
 * the decision to checkXMLFormat or CheckRecorderType.checkDatFormat, which look inside the file.
 * checkIfCardIsAvailable and resetRecorder match only against the files directly inside the card
 * directory.
 */
using System;
using System.IO;
using System.Linq;

namespace ECGTools
{
    /**
     * Hello World Utilities: Code you don't know
     * where to put.
     */
    public class HwUtils
    {
        /// <summary>
        /// Tries the marker patterns one at a time in the order below and stops at the first hit,
        /// so on a card holding markers of several kinds the earlier block decides the result. The
        /// returned array has a recorder type constant in [0] and a manufacturer constant in [1].
        /// It returns null when allFiles is null or nothing matches. Some probes use element [1] of
        /// a RecorderConstants list and others use element [0]; changing that index changes which
        /// file identifies the card.
        /// </summary>
        public static string[] getManufacturerModel(String[] allFiles)
        {
            // Four slots are allocated, but the blocks below fill only [0] and [1]. The XML and
            // generalDatFiles branches replace the whole array with the one their helper returns.
            string[] ret = new string[4];
            if (allFiles == null)
            {
                return null;
            }
            // Set by the first block that matches. Every later block is guarded by it, so at most
            // one block writes the result.
            Boolean hardwareFound = false;

            var curFilename = findActualFilename(allFiles, RecorderConstants.picomedFiles[1]);
            if (curFilename != null)
            {
                ret[0] = RecorderConstants.PICOMED;
                ret[1] = RecorderConstants.MANUFACTURER_PICOMED;
                hardwareFound = true;
            }


            if (!hardwareFound)
            {
                curFilename = findActualFilename(allFiles, RecorderConstants.sraplusV2Files[1]);
                if (curFilename != null)
                {
                    ret[0] = RecorderConstants.SRAPLUS_V2;
                    ret[1] = RecorderConstants.MANUFACTURER_PICOMED;
                    hardwareFound = true;
                }
            }

            if (!hardwareFound)
            {
                // A Twintrac marker is reported as ELMERA plus V2, the same result as the branch
                // above.
                curFilename = findActualFilename(allFiles, RecorderConstants.twintracFiles[1]);
                if (curFilename != null)
                {
                    ret[0] = RecorderConstants.SRAPLUS_V2;
                    ret[1] = RecorderConstants.MANUFACTURER_PICOMED;
                    hardwareFound = true;
                }
            }

            if (!hardwareFound)
            {
                curFilename = findActualFilename(allFiles, RecorderConstants.reynoldsFiles[1]);
                if (curFilename != null)
                {
                    ret[0] = RecorderConstants.REYNOLDS;
                    ret[1] = RecorderConstants.MANUFACTURER_REYNOLDS;
                    hardwareFound = true;
                }
            }

            if (!hardwareFound)
            {
                curFilename = findActualFilename(allFiles, RecorderConstants.ixbedexFiles[1]);
                if (curFilename != null)
                {
                    ret[0] = RecorderConstants.IXBEDEX;
                    ret[1] = RecorderConstants.MANUFACTURER_IXBEDEX;
                    hardwareFound = true;
                }
            }

            if (!hardwareFound)
            {
                curFilename = findActualFilename(allFiles, RecorderConstants.telmedFiles[0]);
                if (curFilename != null)
                {
                    ret[0] = RecorderConstants.TELMED;
                    ret[1] = RecorderConstants.MANUFACTURER_TELMED;
                    hardwareFound = true;
                }
            }

            if (!hardwareFound)
            {
                curFilename = findActualFilename(allFiles, RecorderConstants.ishneFiles[0]);
                if (curFilename != null)
                {
                    ret[0] = RecorderConstants.ISHNE;
                    ret[1] = RecorderConstants.MANUFACTURER_UNKNOWN;
                    hardwareFound = true;
                }
            }

            if (!hardwareFound)
            {
                curFilename = findActualFilename(allFiles, RecorderConstants.customedFiles[0]);
                if (curFilename != null)
                {
                    ret[0] = RecorderConstants.CUSTOMED;
                    ret[1] = RecorderConstants.MANUFACTURER_CUSTOMED;
                    hardwareFound = true;
                }
            }

            if (!hardwareFound)
            {
                curFilename = findActualFilename(allFiles, RecorderConstants.braemarFiles[0]);
                if (curFilename != null)
                {
                    ret[0] = RecorderConstants.BRAEMAR;
                    ret[1] = RecorderConstants.MANUFACTURER_BRAEMAR;
                    hardwareFound = true;
                }
            }

            if (!hardwareFound)
            {
                curFilename = findActualFilename(allFiles, RecorderConstants.datrixFiles1[0]);
                if (curFilename != null)
                {
                    ret[0] = RecorderConstants.DATRIX;
                    ret[1] = RecorderConstants.MANUFACTURER_DATRIX;
                    hardwareFound = true;
                }
            }

            // A second Datrix pattern list gives the same DATRIX result as the block above, so
            // either pattern identifies the card.
            if (!hardwareFound)
            {
                curFilename = findActualFilename(allFiles, RecorderConstants.datrixFiles2[0]);
                if (curFilename != null)
                {
                    ret[0] = RecorderConstants.DATRIX;
                    ret[1] = RecorderConstants.MANUFACTURER_DATRIX;
                    hardwareFound = true;
                }
            }

            if (!hardwareFound)
            {
                curFilename = findActualFilename(allFiles, RecorderConstants.datrixVx3PlusFiles[0]);
                if (curFilename != null)
                {
                    ret[0] = RecorderConstants.DATRIX_VX3_PLUS;
                    ret[1] = RecorderConstants.MANUFACTURER_DATRIX;
                    hardwareFound = true;
                }
            }

            // As with the plain Datrix lists, two VX3 Plus patterns lead to the same
            // DATRIX_VX3_PLUS result.
            if (!hardwareFound)
            {
                curFilename = findActualFilename(allFiles, RecorderConstants.datrixVx3PlusFiles2[0]);
                if (curFilename != null)
                {
                    ret[0] = RecorderConstants.DATRIX_VX3_PLUS;
                    ret[1] = RecorderConstants.MANUFACTURER_DATRIX;
                    hardwareFound = true;
                }
            }

            // Unlike the other probes, this one needs both import files to be found. A single one
            // of them does not identify the card, and the search moves on.
            if (!hardwareFound)
            {
                curFilename = findActualFilename(allFiles, RecorderConstants.datrixVx3PlusImportFiles[0]);
                String curFilename2 = findActualFilename(allFiles, RecorderConstants.datrixVx3PlusImportFiles[1]);
                if (curFilename != null && !curFilename.Equals(string.Empty) && curFilename2 != null && !curFilename2.Equals(string.Empty))
                {
                    ret[0] = RecorderConstants.DATRIX_VX3_PLUS;
                    ret[1] = RecorderConstants.MANUFACTURER_DATRIX;
                    hardwareFound = true;
                }
            }

            if (!hardwareFound)
            {
                curFilename = findActualFilename(allFiles, RecorderConstants.jotatecFiles[0]);
                if (curFilename != null)
                {
                    ret[0] = RecorderConstants.JOTATEC;
                    ret[1] = RecorderConstants.MANUFACTURER_JOTATEC;
                    hardwareFound = true;
                }
            }

            if (!hardwareFound)
            {
                curFilename = findActualFilename(allFiles, RecorderConstants.drSchmidtFiles[0]);
                if (curFilename != null)
                {
                    ret[0] = RecorderConstants.DR_SCHMIDT;
                    ret[1] = RecorderConstants.MANUFACTURER_DR_SCHMIDT;
                    hardwareFound = true;
                }
            }


            if (!hardwareFound)
            {
                curFilename = findActualFilename(allFiles, RecorderConstants.drSchmidtFiles2[0]);
                if (curFilename != null)
                {
                    ret[0] = RecorderConstants.DR_SCHMIDT;
                    ret[1] = RecorderConstants.MANUFACTURER_DR_SCHMIDT;
                    hardwareFound = true;
                }
            }

            if (!hardwareFound)
            {
                curFilename = findActualFilename(allFiles, RecorderConstants.huntleighMITFiles[1]);
                if (curFilename != null)
                {
                    ret[0] = RecorderConstants.HUNTLEIGH;
                    ret[1] = RecorderConstants.MANUFACTURER_HUNTLEIGH;
                    hardwareFound = true;
                }
            }

            if (!hardwareFound)
            {
                curFilename = findActualFilename(allFiles, RecorderConstants.vhMedicalFiles[0]);
                if (curFilename != null)
                {
                    ret[0] = RecorderConstants.VHMEDICAL;
                    ret[1] = RecorderConstants.MANUFACTURER_VHMEDICAL;
                    hardwareFound = true;
                }
            }

            if (!hardwareFound)
            {
                curFilename = findActualFilename(allFiles, RecorderConstants.ePatchFiles[0]);
                if (curFilename != null)
                {
                    ret[0] = RecorderConstants.DELTA;
                    ret[1] = RecorderConstants.MANUFACTURER_DELTA;
                    hardwareFound = true;
                }
            }

            if (!hardwareFound)
            {
                curFilename = findActualFilename(allFiles, RecorderConstants.apxExchangeFiles[0]);
                if (curFilename != null)
                {
                    ret[0] = RecorderConstants.APX_IMPORT;
                    ret[1] = RecorderConstants.MANUFACTURER_UNKNOWN;
                    hardwareFound = true;
                }
            }

            if (!hardwareFound)
            {
                curFilename = findActualFilename(allFiles, RecorderConstants.geMITFiles[1]);
                if (curFilename != null)
                {
                    ret[0] = RecorderConstants.MIT;
                    ret[1] = RecorderConstants.MANUFACTURER_MIT;
                    hardwareFound = true;
                }
            }

            if (!hardwareFound)
            {
                curFilename = findActualFilename(allFiles, RecorderConstants.xmlFiles[0]);
                if (curFilename != null)
                {
                    // The XML probe counts only when checkXMLFormat recognises a root element near
                    // the top of the file. An XML file with neither known element leaves
                    // hardwareFound false, and the search continues with EDF.
                    string[] xmlRet = checkXMLFormat(curFilename);
                    if (xmlRet != null)
                    {
                        ret = xmlRet;
                        hardwareFound = true;
                    }
                }
            }

            if (!hardwareFound)
            {
                // EDF is tried after XML, so a recognised XML file on the same card takes
                // precedence.
                curFilename = findActualFilename(allFiles, RecorderConstants.edfFiles[0]);
                if (curFilename != null)
                {
                    ret[0] = RecorderConstants.EDF;
                    ret[1] = RecorderConstants.MANUFACTURER_EDF;
                    hardwareFound = true;
                }
            }

            if (!hardwareFound)
            {
                curFilename = findActualFilename(allFiles, RecorderConstants.generalDatFiles[0]);
                if (curFilename != null)
                {
                    // checkDatFormat decides the type from the file itself, and its result
                    // replaces ret outright. A null here sets ret to null and leaves hardwareFound
                    // false, so the second generalDatFiles pattern is tried next.
                    ret = CheckRecorderType.checkDatFormat(curFilename);
                    if (ret != null)
                    {
                        hardwareFound = true;
                    }
                }
            }

            if (!hardwareFound)
            {
                curFilename = findActualFilename(allFiles, RecorderConstants.generalDatFiles[1]);
                if (curFilename != null)
                {
                    ret = CheckRecorderType.checkDatFormat(curFilename);
                    if (ret != null)
                    {
                        hardwareFound = true;
                    }
                }
            }


            // Every probe missed, or the last helper returned null, so the caller gets null rather
            // than an array of empty slots.
            if (!hardwareFound)
            {
                return null;
            }

            return ret;
        }

        /// <summary>
        /// Resolves a pattern to the absolute path of the first matching entry in allFilesOnCard,
        /// or to null. The form of the pattern picks the mode. A '*' anywhere selects suffix
        /// matching. A directory separator selects a search inside a matching subdirectory.
        /// Anything else is an exact, case-insensitive comparison of file names. nameToFind must
        /// not be null, because Contains is called on it at once.
        /// </summary>
        public static String findActualFilename(String[] allFilesOnCard, String nameToFind)
        {
            // Only the presence of '*' is tested. Substring(1) below drops the first character, so
            // the star has to be the first character and the rest is used as a literal suffix.
            bool leadingWildcard = nameToFind.Contains("*");
            bool directorySeparatorFound = nameToFind.Contains(Path.DirectorySeparatorChar);

            if (leadingWildcard)
            {
                for (int i = 0; i < allFilesOnCard.Length; i++)
                {
                    // The entry's name is lowercased but the suffix is not, so the suffix in the
                    // pattern must be lowercase to match. Example: "*.dat" gives ".dat", which
                    // matches REC01.DAT because "rec01.dat" ends with it.
                    if (Path.GetFileName(allFilesOnCard[i]).ToLower().EndsWith(nameToFind.Substring(1)))
                    {
                        // The ELMERA import XML file is skipped so that a wildcard pattern does not
                        // claim it.
                        if (!Path.GetFileName(allFilesOnCard[i]).ToLower().EndsWith(RecorderConstants.ELMERA_IMPORT_XML))
                            return StringUtils.getAbsolutePath(allFilesOnCard[i]);
                    }
                }
            }
            else if (directorySeparatorFound)
            {
                // The text between the first and the last separator.
                int start = nameToFind.IndexOf(Path.DirectorySeparatorChar) + 1;
                // Example with '/' as the separator: for "/ecg/data.bin", start is 1 and the last
                // separator is at 4, so directory is "ecg". The pattern needs at least two
                // separators; with only one, the length passed to Substring is negative and it
                // throws.
                string directory = nameToFind.Substring(start, nameToFind.LastIndexOf(Path.DirectorySeparatorChar) - start);

                for (int i = 0; i < allFilesOnCard.Length; i++)
                {
                    // Only entries that are directories and whose absolute path contains the
                    // directory text, ignoring case, are searched. Directory.GetFiles lists just
                    // the files directly inside each one.
                    if (StringUtils.isDirectory(allFilesOnCard[i]) && StringUtils.getAbsolutePath(allFilesOnCard[i]).ToLower().Contains(directory.ToLower()))
                    {
                        string[] eachFile = Directory.GetFiles(allFilesOnCard[i]);

                        for (int j = 0; j < eachFile.Length; j++)
                        {
                            // The whole lowercased pattern, separators included, must appear
                            // somewhere in the file's absolute path. This is a substring test, not
                            // an exact name comparison.
                            if (StringUtils.getAbsolutePath(eachFile[j]).ToLower().Contains(nameToFind.ToLower()))
                            {
                                return StringUtils.getAbsolutePath(eachFile[j]);
                            }
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < allFilesOnCard.Length; i++)
                {
                    // Exact match on the file name alone, ignoring case and any directory part of
                    // the entry.
                    if (Path.GetFileName(allFilesOnCard[i]).ToLower().Equals(nameToFind.ToLower()))
                    {
                        return StringUtils.getAbsolutePath(allFilesOnCard[i]);
                    }
                }
            }
            return null;
        }


        /**
         * Check if card is available.
         * @return -2 if everything is okay but card is write protected, otherwise. 0 if card is okay, -1 if card is bogus.
         */
        public static int checkIfCardIsAvailable(String cardDirectory)
        {
            // Returns -1 for no directory or for a card with no known marker file, -2 when a
            // Picomed or Ixbedex card is write-protected, and 0 otherwise.
            if (cardDirectory == null)
            {
                return -1;
            }
            // Directory.GetFiles lists only the files directly in the card directory and throws if
            // that directory does not exist.
            String[] allFilesOnCard = Directory.GetFiles(cardDirectory);
            if (allFilesOnCard == null)
            {
                return -1;
            }
            // Each marker is looked up on its own, and only whether any of them is non-null
            // matters, so order is irrelevant here. Picomed and Ixbedex are tested with element
            // [0] of their lists, while getManufacturerModel and resetRecorder use element [1].
            String SDcheck = findActualFilename(allFilesOnCard, RecorderConstants.picomedFiles[0]);
            var ELMERA = findActualFilename(allFilesOnCard, RecorderConstants.reynoldsFiles[0]);
            
            String MMM = null;
            String ISHNE = findActualFilename(allFilesOnCard, RecorderConstants.ishneFiles[0]);
                        
			                        
            var CUS = findActualFilename(allFilesOnCard, RecorderConstants.customedFiles[0]);
            var BRA = findActualFilename(allFilesOnCard, RecorderConstants.braemarFiles[0]);
            var HUN = findActualFilename(allFilesOnCard, RecorderConstants.huntleighMITFiles[1]);

            var VH = findActualFilename(allFilesOnCard, RecorderConstants.vhMedicalFiles[0]);
           

            var DATRIX = findActualFilename(allFilesOnCard, RecorderConstants.datrixFiles1[0]);
            
                        
            var GEM = findActualFilename(allFilesOnCard, RecorderConstants.geMITFiles[1]);
            
                        
			var JOT = findActualFilename(allFilesOnCard, RecorderConstants.jotatecFiles[0]);
            var DR_SCHMIDT = findActualFilename(allFilesOnCard, RecorderConstants.drSchmidtFiles[0]);
           

            var APX = findActualFilename(allFilesOnCard, RecorderConstants.apxExchangeFiles[0]);
           
            
            var DATRIX_2 = findActualFilename(allFilesOnCard, RecorderConstants.datrixFiles2[0]);
            var TELMED = findActualFilename(allFilesOnCard, RecorderConstants.telmedFiles[0]);
            var XML = findActualFilename(allFilesOnCard, RecorderConstants.xmlFiles[0]);
            var GEN_DAT = findActualFilename(allFilesOnCard, RecorderConstants.generalDatFiles[0]);

            var IXBEDEX = findActualFilename(allFilesOnCard, RecorderConstants.ixbedexFiles[0]);
            var VX3Plus = findActualFilename(allFilesOnCard, RecorderConstants.datrixVx3PlusImportFiles[0]);

            var DR_SCHMIDT_2 = findActualFilename(allFilesOnCard, RecorderConstants.drSchmidtFiles2[0]);
            var EDF = findActualFilename(allFilesOnCard, RecorderConstants.edfFiles[0]);
            var EPATCH = findActualFilename(allFilesOnCard, RecorderConstants.ePatchFiles[0]);
            
            if (SDcheck == null && ELMERA == null && MMM == null &&
                ISHNE == null && CUS == null && BRA == null && HUN == null && VH == null &&
                DATRIX == null && GEM == null && JOT == null && DR_SCHMIDT == null && APX == null && DATRIX_2 == null && TELMED == null && XML == null && GEN_DAT == null &&
                IXBEDEX == null && VX3Plus == null && DR_SCHMIDT_2 == null && EDF == null && EPATCH == null)
            {
                return -1; // Invalid card!
            }

            // cardDirectory is concatenated with "foo.cfg" without a separator, so it must already
            // end with one for the path to point inside the card.
            if (SDcheck != null || IXBEDEX != null)
            { // Picomed has no physical write protection; thus a SD card will be always writeable. But, we need write access to
              // the recorder card to prevent manipulation. Therefore we use the foo.cfg trick.
                if (checkIfCardIsWriteProtected(cardDirectory + "foo.cfg"))
                {
                    return -2; // Return now, because otherwise -1 or 0 will overwrite this situation
                }
            }

            return 0;
        }

        /// <summary>
        /// Reports the file's read-only attribute through FileInfo.IsReadOnly; no write is
        /// attempted.
        /// </summary>
        private static Boolean checkIfCardIsWriteProtected(String fileName) 
        {
            FileInfo curFile = new FileInfo(fileName);
		    return curFile.IsReadOnly;
	    }

        /// <summary>
        /// Maps the root element of an XML file to a recorder type and manufacturer, and returns a
        /// two-element array or null. Lines are trimmed before the test, so indentation is allowed.
        /// An element preceded by other text on its line, or one that appears after the first ten
        /// lines, is not seen.
        /// </summary>
        public static String[] checkXMLFormat(String filename)
        {
            string[] ret = new string[2];
            Boolean foundXMLHint = false;
            using (StreamReader sr = new StreamReader(filename))
            {
                String line;
                int counter = 0;
                while ((line = sr.ReadLine()) != null && counter < 10)
                {
                    if (line.Trim().StartsWith("<AnnotatedECG"))
                    {
                        ret[0] = RecorderConstants.MTM;
                        ret[1] = RecorderConstants.MANUFACTURER_MTM;
                        foundXMLHint = true;
                        break;
                    }
                    else if (line.Trim().StartsWith("<HOLTER_ECG"))
                    {
                        ret[0] = RecorderConstants.MORTARA;
                        ret[1] = RecorderConstants.MANUFACTURER_MORTARA;
                        foundXMLHint = true;
                        break;
                    }
                    counter++;
                }
            }
            if (foundXMLHint)
                return ret;
            return null;
        }



		/// <summary>
		/// Samples one byte every 66 bytes (offsets 0, 66, 132, …). It returns true only if every
		/// sampled byte has both bits of the mask 10 (binary 1010) set. The first byte without them
		/// ends the loop with false, and an empty buffer also gives false.
		/// </summary>
		private static bool isDatrix(byte[] buffer) {
			bool foundDatrix = false;
			for(int i = 0; i < buffer.Length; i+=66) {
				if((buffer[i] & 10) == 10) {
					foundDatrix = true;
				} else {
					foundDatrix = false; 
					break;
				}
			}
			return foundDatrix;
		}

        /// <summary>
        /// Resets recorder state for the first kind whose marker is found among the files directly
        /// in cardDirectory. The patterns are tried in order: picomedFiles, ixbedexFiles,
        /// sraplusV2Files, twintracFiles. Returns 0 after one reset, and -1 when cardDirectory is
        /// null or no marker matches.
        /// </summary>
        public static int resetRecorder(String cardDirectory)
        {
            if (cardDirectory == null)
            {
                return -1;
            }
            String[] allFilesOnCard = Directory.GetFiles(cardDirectory);
            if (allFilesOnCard == null)
            {
                return -1;
            }
            string curFilename = findActualFilename(allFilesOnCard, RecorderConstants.picomedFiles[1]);
            if (curFilename != null)
            {
                // The Picomed reset works on the matched marker file, while the Twintrac branches
                // below pass the whole card directory.
                RecMMC.resetRecInf(curFilename);
                return 0;
            }

            curFilename = findActualFilename(allFilesOnCard, RecorderConstants.ixbedexFiles[1]);
            if (curFilename != null)
            {
                // resetRecordFile overwrites the matched file with the text "1".
                RecIxbedex.resetRecordFile(curFilename);
                return 0;
            }

            curFilename = findActualFilename(allFilesOnCard, RecorderConstants.sraplusV2Files[1]);
            if(curFilename != null) {
                // The sraplusV2Files and twintracFiles markers both lead to the same
                // RecTwintrac.reset. This mirrors getManufacturerModel, which reports both as
                // SRAPLUS_V2.
                RecTwintrac.reset(cardDirectory);
                return 0;
            }

            curFilename = findActualFilename(allFilesOnCard, RecorderConstants.twintracFiles[1]);
            if(curFilename != null) {
                RecTwintrac.reset(cardDirectory);
                return 0;
            }

            return -1; // for drSchmidt and other there is nothing to reset.
        }

        
    }
}
