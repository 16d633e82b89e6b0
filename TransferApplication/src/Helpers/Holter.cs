using ECGTools;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TransferApplication.Forms;
using TransferHelper;

namespace TransferApplication.Helpers
{
    /// <summary>
    /// Class for Holter related activities
    /// </summary>
    public class Holter
    {
        // <summary>
        // Holter files reading source
        // </summary>
        private string _readFrom;

        // <summary>
        // Holter processed acknowledgment object
        // </summary>
        private ProcessedHolter _processedHolter;

        // <summary>
        // Minimum minutes needed for Holter
        // </summary>
        public const int minimumMinutes = 10;

        /// <summary>
        /// Holter names list
        /// </summary>
        public List<string> _listHolter;

        // <summary>
        // Database query manager object
        // </summary>
        private QueryManager queryManager = new QueryManager();

        // <summary>
        /// Constructor
        /// </summary>
        public Holter()
        {
            // Instantiate
            _processedHolter = new ProcessedHolter()
            {
                IsProcessed = false,
                ErrorMessage = string.Empty,
                Signature = string.Empty,
                OutputFileName = string.Empty
            };
        }

        /// <summary>
        /// Process the holter files
        /// </summary>
        /// <param name="elmeraComposite">ECGTools ELMERA Composite</param>
        /// <param name="justOneHour">Flag to crop for 1 hour</param>
        /// <param name="maybeOneOrMoreHours">Flag to crop for maximum 1 Hour</param>
        /// <returns></returns>
        public ProcessedHolter processHolterFiles(ELMERA elmeraComposite, bool justOneHour, bool maybeOneOrMoreHours)
        {
            // Check if it is Card or Import Directory
            bool isCardDirectory = false;
            // The source counts as a card whenever the current Holter directory path does not
            // contain the import directory path; this is a substring test, so any folder nested
            // under the import directory also counts as an import.
            if (!Globals.HolterDirectory.Contains(ApplicationParameters.ImportDirectory)) isCardDirectory = true;

            // Get Holter files
            var files = Directory.GetFiles(Globals.HolterDirectory);

            // Get manufacture name
            var modelFormat = HwUtils.getManufacturerModel(files);
            // modelFormat holds the model name at index 0 and the manufacturer at index 1. The
            // name is lower-cased only for the switch below, while the ELMERA receives the original
            // casing.
            var modelName = modelFormat[0].ToLower();

            // Set the Manufacture name
            elmeraComposite.Equipment_M.Manufacturers_model_name = modelFormat[0];
            elmeraComposite.Equipment_M.Manufacturer = modelFormat[1];

            // A model name that matches no case leaves the shared result untouched, so the caller
            // gets IsProcessed false with an empty error message. Exceptions that a handler does
            // not catch itself pass straight through, because this try has no catch.
            try
            {
                // Process files, based on manufacturer
                switch (modelName)
                {
                    // MIT and Huntleigh share one handler; processMIT tells them apart again by
                    // modelFormat[0].
                    case "mit":
                    case "huntleigh":
                        {
                            // Process the file
                            processMIT(elmeraComposite, files, isCardDirectory, justOneHour, maybeOneOrMoreHours, modelFormat);
                        }
                        break;

                    case "picomed":
                        {
                            // Process the file
                            processPicomed(elmeraComposite, files, isCardDirectory, justOneHour, maybeOneOrMoreHours);
                        }
                        break;

                    case "reynolds":
                        {
                            // Process the file
                            processReynolds(elmeraComposite, files, justOneHour, maybeOneOrMoreHours, isCardDirectory);
                        }
                        break;

                    // Only the recorder reported as "amt" is routed to the Ixbedex handler.
                    case "amt"://Ixbedex
                        {
                            // Process the file
                            processIxbedex(elmeraComposite, files, isCardDirectory, justOneHour, maybeOneOrMoreHours);
                        }
                        break;

                    case "ishne":
                        {
                            // Process the file
                            processIshne(elmeraComposite, files);
                        }
                        break;

                    case "customedflash100":
                        {
                            // Process the file
                            processCustomed(elmeraComposite, files, justOneHour);
                        }
                        break;

                    case "jotatec":
                        {
                            // Process the file
                            processJotatec(elmeraComposite, files);
                        }
                        break;

                    case "drschmidt":
                        {
                            // Process the file
                            processDrschmidt(elmeraComposite, files, justOneHour, maybeOneOrMoreHours);
                        }
                        break;

                    // Both plain EDF and Bittium Faros go through processEDF, which reads
                    // Globals.Holter to decide where the files come from and whether to clean up.
                    case "edf":
                    case "bittium_faros":
                        {
                            // Process the file
                            processEDF(elmeraComposite, files);
                        }
                        break;

                    // TwinTrac and ELMERA plus V2 share one handler, which picks its file set by the
                    // model name written into the ELMERA above.
                    case "twintrac":
                    case "sraplus_v2":
                        {
                            // Process the file
                            processTwinTrac_Sraplus_V2(elmeraComposite, files, isCardDirectory);
                        }
                        break;
                }
            }
            finally
            {
            }

            // Every handler fills the same _processedHolter instance, so the returned object
            // reflects whichever handler ran.
            return _processedHolter;
        }

        /// <summary>
        /// Get Holter
        /// </summary>
        /// <returns>Holter name</returns>
        public string GetHolter()
        {
            try
            {
                // Get current Holter directory
                string currentHolterDirectory = Globals.HolterDirectory;

                // Set read from
                if (Globals.HolterDirectory.Contains(ApplicationParameters.ImportDirectory)) _readFrom = "52,53";
                else _readFrom = "51,53";

                // Set Holter list
                _listHolter = new List<string>();

                // Process each files in Directory
                List<string> dirFiles = Directory.GetFiles(currentHolterDirectory).Where(name => !name.ToLower().EndsWith(".dat")).ToList();
                // .dat files are skipped here and handled only by computeListforHolter when the
                // name and extension lookups do not settle on exactly one recorder.
                foreach (var file in dirFiles)
                {
                    // Check Filename
                    if (checkFileNames(Path.GetFileName(file).ToLower(), true))
                    {
                        // An extension is looked up only when the file name itself found no match.
                        continue;
                    }
                    // Check Fileextension
                    checkFileExtensions(Path.GetExtension(file).ToLower(), true);
                }

                // Set result
                if (_listHolter.Count == 1) return _listHolter[0];

                // Compute extension without signature, for HWA-168 issue, during our format check
                return computeListforHolter(currentHolterDirectory);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Compute Holter string to apply signature check
        /// </summary>
        /// <param name="holterDirectory">Location of the Holter files</param>
        /// <returns></returns>
        private string computeListforHolter(string holterDirectory)
        {
            try
            {
                // Get the files from the holter directory
                var files = Directory.GetFiles(holterDirectory).Where(name => name.ToLower().EndsWith(".dat")).ToList();

                string[] dataFile = null;

                // Process each files
                foreach (string file in files)
                {
                    dataFile = CheckRecorderType.checkDatFormat(file);
                }

                // The result is empty when there is no .dat file. With several .dat files, only
                // the last one checked decides the result.
                return (dataFile == null) ? string.Empty : dataFile[0];
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Check whether the given path is Holter directory or not
        /// </summary>
        /// <param name="directory">The directory to check</param>
        /// <returns></returns>
        private bool isHolterDirectory(string directory)
        {
            // Calling this sets Globals.HolterDirectory as a side effect, so when several
            // locations match, the last matching one wins.
            try
            {
                // Get directory information
                DirectoryInfo info = new DirectoryInfo(directory);

                // Check whether information is null or not
                if (info == null) return false;

                // Get the files from the given directory
                var files = info.GetFiles("*.*").Where(s => !s.Attributes.HasFlag(FileAttributes.Hidden)).ToArray();

                // Get the Directories from the given directory
                var dirs = info.GetDirectories("*.*").Where(s => !s.Attributes.HasFlag(FileAttributes.Hidden)).ToArray();

                // Check whether there are any files and atleast less than maximum 5 folders and not greater than 15
                if (!(files.Count() > 0 && dirs.Count() <= 5) || files.Count() > 15) return false;

                // Check whether it is bittium faros
                if (isBittiumFaros(info.FullName)) return true;

                // Check whether Holter files exists in the givencdirectory
                if (!checkHolterFiles(files)) return false;

                // Set Holter File directory
                Globals.HolterDirectory = info.FullName;

                // Return true
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Check whether the given directory is Bittium Faros or not
        /// </summary>
        /// <param name="directory">Directory location of the holter files</param>
        /// <returns>True/False</returns>
        private bool isBittiumFaros(string directory)
        {
            try
            {
                // This builds "<directory>\DATA\" whether or not the directory already ends with a
                // separator.
                string bittiumDir = (!directory.EndsWith("" + Path.DirectorySeparatorChar) ? directory + Path.DirectorySeparatorChar + "DATA" + Path.DirectorySeparatorChar : directory + "DATA");
                if (!Directory.Exists(bittiumDir)) return false;

                // Get the files from the Bittium Faros directory
                DirectoryInfo info = new DirectoryInfo(bittiumDir);

                // Process each directory
                foreach (var dirInfo in info.GetDirectories())
                {
                    // Check whether it is having atleast one file with extension edf
                    if (dirInfo.GetFiles("*.edf").Count() == 0) continue;

                    // Get the EDF files under the bittium directory
                    Globals.FarosFiles.AddRange(dirInfo.GetFiles("*.edf").ToList().Select(s => s.FullName).ToList());
                }

                // Check whether edf doesnot exists
                if (Globals.FarosFiles.Count.Equals(0)) return false;

                // Each pass takes the first EDF file left, with the card's config and log file
                {
                    //Get the data directory location (the part of the path before "data", in its own case)
                    string edfDirectory = Path.GetDirectoryName(Globals.FarosFiles[0]);
                    string dataDirLocation = edfDirectory.Substring(0, edfDirectory.ToLower().IndexOf("data"));

                    //Get the config file
                    if (File.Exists(dataDirLocation + Path.DirectorySeparatorChar + Constants.FAROS_CFG))
                        Globals.FarosFiles.Add(dataDirLocation + Path.DirectorySeparatorChar + Constants.FAROS_CFG);

                    //Get the log file
                    if (File.Exists(dataDirLocation + Path.DirectorySeparatorChar + Constants.FAROS_LOG))
                        Globals.FarosFiles.Add(dataDirLocation + Path.DirectorySeparatorChar + Constants.FAROS_LOG);

                    // Compute Holter directory
                    Globals.HolterDirectory = edfDirectory;

                    // Assign edf files: this EDF file and the files that are not EDF
                    Globals.EDFFiles = Globals.FarosFiles.Where((s, i) => i == 0 || !s.ToLower().EndsWith(".edf")).ToList();
                }

                // Set Holter
                Globals.Holter = RecorderConstants.BITTIUM_FAROS;

                // Return true
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Set Holter file directory
        /// </summary>
        public void setHolterFileDirectory()
        {
            // Get the disk drives
            Globals.Holter = string.Empty;
            Globals.HolterDirectory = string.Empty;
            // The Faros list is cleared here because isBittiumFaros only ever adds to it.
            Globals.FarosFiles = new List<string>();
            if (!string.IsNullOrEmpty(ApplicationParameters.DriveLetter))
            {
                // With a configured drive, card and import sources (51, 52, 53) are all allowed,
                // and no check is made for zero or several matches.
                _readFrom = "51,52,53";
                isHolterDirectory(ApplicationParameters.DriveLetter);
            }
            else
            {
                int directories = 0;
                DriveInfo[] drives = DriveInfo.GetDrives();
                if (drives.Count() == 0) directories = 0;

                // Set read from
                _readFrom = "51,53";

                // Process each drives
                foreach (DriveInfo d in drives.Where(d => d.IsReady == true))
                {
                    // Ready drives are scanned with the card sources first. The import directory
                    // is checked afterwards with the import sources, and exactly one location in
                    // total must match.
                    if (isHolterDirectory(d.RootDirectory.FullName)) directories++;
                }

                // Set read from
                _readFrom = "52,53";

                // Check import directory
                if (isHolterDirectory(ApplicationParameters.ImportDirectory)) directories++;

                // Check whether there are no directories
                if (directories == 0) throw new Exception(Globals.TranslationKeyValue["msgInsertCard"]);

                // Check whether there are multiple directories
                if (directories > 1) throw new Exception(Globals.TranslationKeyValue["msgMultipleCardLocn"]);
            }
        }

        /// <summary>
        /// Method to check Holter files and modifies global Var_Holter
        /// </summary>
        /// <param name="files">File to be checked</param>
        private bool checkHolterFiles(FileInfo[] files)
        {
            try
            {
                // Check with file name and file extensions
                foreach (FileInfo f in files)
                {
                    // Process each files
                    try
                    {
                        // Check file name
                        if (!f.Name.ToLower().Equals(string.Empty) && checkFileNames(f.Name.ToLower(), false)) return true;

                        // Check file extension
                        if (!f.Extension.ToLower().Equals(string.Empty) && checkFileExtensions(f.Extension.ToLower(), false)) return true;
                    }
                    catch (Exception ex)
                    {
                        // A failing file is logged and skipped, so one unreadable entry does not
                        // hide a recorder file later in the list.
                        ExceptionHandler.logError(ex);
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
                return false;
            }
        }

        /// <summary>
        /// Method to check Holter file extensions
        /// </summary>
        /// <param name="fileExtension">Holter file extension</param>
        /// <param name="computeList">Flag to indicate whether file extension to be added to the list</param>
        /// <returns>Success or Failure</returns>
        private bool checkFileExtensions(string fileExtension, bool computeList)
        {
            try
            {
                // Get search query
                string searchQuery = Constants.QUERY_IDENTIFY_HOLTER_FILE_EXTENSION_SELECT;

                // Replace with actual parameters
                searchQuery = searchQuery.Replace(Constants.PARAM_HOLTER_FILENAME, fileExtension.Replace("'", "''"));
                // _readFrom is a comma-separated list that the query inserts as-is. It must be set
                // by GetHolter or setHolterFileDirectory before this runs.
                searchQuery = searchQuery.Replace(Constants.PARAM_HOLTER_READFROM, _readFrom);

                // Get the resulted datatable
                DataTable resultDt = queryManager.GetDataTablebyQuery(searchQuery, Constants.TRANSFERAPP_DB_SYSTEM);

                // Check whether to add holter list
                if (computeList)
                {
                    // Process each rows
                    foreach (DataRow dr in resultDt.Rows)
                    {
                        // Check whether holter already added
                        if (!_listHolter.Contains(dr["HolterName"].ToString().ToLower()))
                        {
                            // The name is lower-cased before the duplicate test, so entries
                            // differing only in case count once.
                            _listHolter.Add(dr["HolterName"].ToString().ToLower());
                        }
                    }
                }

                // Check whether there is any record
                return (resultDt.Rows.Count > 0);
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
                return false;
            }
        }

        /// <summary>
        /// Method to check Holter file name
        /// </summary>
        /// <param name="fileName">Holter file name</param>
        /// <param name="computeList">Flag to indicate whether file extension to be added to the list</param>
        /// <returns>Success or Failure</returns>
        private bool checkFileNames(string fileName, bool computeList)
        {
            try
            {
                // Get search query
                string searchQuery = Constants.QUERY_IDENTIFY_HOLTER_FILE_NAME_SELECT;

                // Replace with actual parameters
                searchQuery = searchQuery.Replace(Constants.PARAM_HOLTER_FILENAME, fileName.Replace("'", "''"));
                // The same quoting and _readFrom rules apply as in checkFileExtensions.
                searchQuery = searchQuery.Replace(Constants.PARAM_HOLTER_READFROM, _readFrom);

                // Get the resulted datatable
                DataTable resultDt = queryManager.GetDataTablebyQuery(searchQuery, Constants.TRANSFERAPP_DB_SYSTEM);

                // Check whether to add holter list
                if (computeList)
                {
                    // Process each rows
                    foreach (DataRow dr in resultDt.Rows)
                    {
                        // Check whether holter already added
                        if (!_listHolter.Contains(dr["HolterName"].ToString().ToLower()))
                        {
                            _listHolter.Add(dr["HolterName"].ToString().ToLower());
                        }
                    }
                }

                // Check whether there is any record
                return (resultDt.Rows.Count > 0);
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
                return false;
            }
        }

        /// <summary>
        /// Method to get Destination File name
        /// </summary>
        /// <param name="elmeraComposite">ECGTools ELMERA</param>
        /// <returns>Destination Filename</returns>
        public string getDestinationFilename(ELMERA elmera)
        {
            // Initialize
            string destnFileName = string.Empty;

            try
            {
                // Get extension from sop instance UID
                string strExtension = elmera.Content_M.Sop_instance_uid;
                strExtension = strExtension.Substring(strExtension.LastIndexOf("."), strExtension.Length - strExtension.LastIndexOf("."));

                // Get clinicaltrial subject id
                string strClinicalTrialSubjectID = getUserSubjectId(elmera.ClinicalTrialSubject_M.Clinical_trial_subject_id);

                // Get subject
                if (string.IsNullOrEmpty(strClinicalTrialSubjectID))
                {
                    // When there is no subject ID, the name falls back to the last name, then the
                    // patient ID, then "unknown".
                    strClinicalTrialSubjectID = elmera.Patient_M.Patients_name.Name_M.Last_name;
                    if (string.IsNullOrEmpty(strClinicalTrialSubjectID))
                    {
                        strClinicalTrialSubjectID = elmera.Patient_M.Patient_id;
                        if (string.IsNullOrEmpty(strClinicalTrialSubjectID))
                        {
                            strClinicalTrialSubjectID = "unknown";
                        }
                    }
                }
                // The result has the form <subject><.uidTail>_<site>_<readingId>, for example
                // "S01.99_SiteA_7".
                destnFileName = strClinicalTrialSubjectID + strExtension + "_" + elmera.ClinicalTrialSubject_M.Clinical_trial_site_name + "_" + elmera.ClinicalTrialSubject_M.Clinical_trial_subject_reading_id;
            }
            catch (Exception ex)
            {
                // On failure an empty name is returned, and the Ishne and Jotatec handlers stop on
                // that empty value.
                ExceptionHandler.logError(ex);
            }
            return destnFileName;
        }

        /// <summary>
        /// Method to get the UserSubjectID
        /// </summary>
        /// <param name="ClinicalTrialSubjectID">Clinical Trial Subject ID</param>
        /// <returns>UserSubjectID</returns>
        public string getUserSubjectId(string clinicalTrialSubjectId)
        {
            try
            {
                int index = clinicalTrialSubjectId.IndexOf('$');
                // An ID without '$', or with '$' as its first character, is returned unchanged.
                if (index > 0)
                    return clinicalTrialSubjectId.Substring(0, index);
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
            }
            return clinicalTrialSubjectId;
        }

        /// <summary>
        /// Method to check whether there is enough data for Holter
        /// </summary>
        /// <param name="inputFileName">Input file name</param>
        /// <param name="minimumLength">Set the minimum size</param>
        /// <returns>True/False</returns>
        private bool isEnoughData(string fileName, int minimumLength)
        {
            try
            {
                using (FileStream _fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    // The file must be strictly larger than the limit; a file that cannot be
                    // opened counts as too small.
                    return (_fileStream.Length > minimumLength);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
                return false;
            }
        }

        /// <summary>
        /// Parse file values
        /// </summary>
        /// <param name="fileName">Source filename</param>
        /// <param name="identifier">Identifier value</param>
        /// <returns>Value</returns>
        private string getParsedValue(string fileName, string identifier)
        {
            try
            {
                using (StreamReader streamReader = new StreamReader(fileName))
                {
                    string line = string.Empty;
                    while ((line = streamReader.ReadLine()) != null)
                    {
                        // Only the first line that contains the identifier is used, even when its
                        // value turns out empty.
                        if (!string.IsNullOrEmpty(line) && line.Contains(identifier))
                            return getIdentifierValue(line, identifier);
                    }
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Get the actual identifier value
        /// </summary>
        /// <param name="inputString">Input string to parse</param>
        /// <param name="identifier">Identifier to search</param>
        /// <returns>Identifier value</returns>
        private string getIdentifierValue(string inputString, string identifier)
        {
            try
            {
                // Split the string using =
                string[] splitStr = inputString.Split('=');
                // Only a line with exactly one '=' yields a value. "Abtastrate=125" gives "125",
                // while "a=b=c" gives an empty string.
                if (splitStr.Length == 2) return splitStr[1];
                return string.Empty;
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Process XML file and write into the given Stream Writer
        /// </summary>
        /// <param name="destinationPath">Path where the xml to be written</param>
        /// <param name="elmeraComposite">ECGTools ELMERA</param>
        /// <param name="sigFile">Stream writer object to update signature</param>
        /// <param name="destinationFileName">Destnation File name</param>
        private void processXMLFile(string destinationPath, ELMERA elmeraComposite, StreamWriter sigFile, string destinationFileName)
        {
            try
            {
                // Write the XML
                string xmlFile = destinationPath + ".xml";

                // Save the XML
                ELMERAModules.Serialize(xmlFile, elmeraComposite);

                // Prepared signature file
                sigFile.WriteLine(destinationFileName + ".xml=" + MacUtils.createMD5(xmlFile, ""));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Method to set the protocol name based on the recording length
        /// </summary>
        /// <param name="inputFileName">Input file whose size is checked</param>
        /// <param name="length">Minutes or minimum file size</param>
        /// <param name="protocolName">Current protocol name</param>
        /// <param name="tocheckMinutes">Flag to check minutes instead of file size</param>
        /// <returns></returns>
        private string setProtocolName(string inputFileName, long length, string protocolName, bool tocheckMinutes)
        {
            // Check protocol name
            if (protocolName != Constants.ELMERA_DOC && protocolName != Constants.ELMERA_24) return protocolName;

            // check whether need to check minutes
            else if (tocheckMinutes)
            {
                // Check length
                if (length < 120) return Constants.ELMERA_DOC;
                else return protocolName;
            }
            else
            {
                // Get the input file length
                using (FileStream _fileStream = new FileStream(inputFileName, FileMode.Open))
                {
                    // Check whether current recording is less than 12 hours
                    if (_fileStream.Length < length)
                    {
                        // In size mode the threshold is a byte count, compared with a strict
                        // less-than.
                        return Constants.ELMERA_DOC;
                    }
                    return protocolName;
                }
            }
        }

        /// <summary>
        /// Process Ishne files, to get crop and compute scnya, mac and xml
        /// </summary>
        /// <param name="inputFileNames">List of Holter files</param>
        /// <param name="elmeraComposite">ELMERAComposite</param>
        /// <returns>Success/Failure</returns>
        public ProcessedHolter processIshne(ELMERA elmeraComposite, string[] files)
        {
            try
            {
                // Check whether there is enough data for Holter processing
                if (!isEnoughData(files[0], 1024000))
                {
                    _processedHolter.ErrorMessage = "NA_" + Globals.TranslationKeyValue["msgNotEnoughData"];
                    return _processedHolter;
                }

                // Get the holter destination filename
                string destnFileName = getDestinationFilename(elmeraComposite);
                _processedHolter.OutputFileName = destnFileName;

                // holter filename is invalid
                if (string.IsNullOrEmpty(destnFileName))
                {
                    _processedHolter.ErrorMessage = "NA_" + Globals.TranslationKeyValue["msgInvalidDestnFileName"];
                    return _processedHolter;
                }

                // Source holter file
                string sourcePath = files[0];

                // Destination holter file
                string destinationPath = Globals.TempDirectory + destnFileName;

                // Signature file
                string signatureFile = destinationPath + Constants.FILE_EXTENSION_SIGNATURE;

                // Get Holter extension
                string extension = RecorderConstants.ishneExtensions[0];

                // Check whether there is enough data for Holter processing
                using (StreamWriter sigFile = new StreamWriter(signatureFile, true))
                {
                    // Copy the holter file
                    string destPath = destinationPath + extension;

                    // Copy file
                    byte[] mac = CopyFile.copyFileMac(sourcePath, destPath);

                    // Get mac string
                    string macString = MacUtils.macToString(mac);

                    // Check for Uniqueness
                    if (checkUniqueness(macString))
                    {
                        // Returning here closes the signature writer, but the file already copied
                        // to the temp folder stays there.
                        _processedHolter.ErrorMessage = "NA_" + "File should not be processed...";
                        return _processedHolter;
                    }

                    // Prepare signature for holter
                    sigFile.WriteLine(destnFileName + extension + "=" + macString);

                    // Update ELMERAComposite xml
                    _processedHolter.Signature = elmeraComposite.Content_M.Signature = macString;

                    // Process XML to the output
                    processXMLFile(destinationPath, elmeraComposite, sigFile, destnFileName);
                }

                // Clean Directory
                cleanDirectory();

                _processedHolter.IsProcessed = true;

                // Return mac string
                return _processedHolter;
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
                return _processedHolter;
            }
        }

        /// <summary>
        /// Process Customed files, to get crop and compute scnya, mac and xml
        /// </summary>
        /// <param name="inputFileNames">List of Holter files</param>
        /// <param name="elmeraComposite">ELMERAComposite</param>
        /// <returns>Success/Failure</returns>
        public ProcessedHolter processCustomed(ELMERA elmeraComposite, string[] files, bool isOnlyOneHour)
        {
            try
            {
                // Get the holter destination filename
                string destnFileName = getDestinationFilename(elmeraComposite);
                _processedHolter.OutputFileName = destnFileName;

                // Source and Destination holter file
                string destinationPath = Globals.TempDirectory + destnFileName;

                // Signature file
                string signatureFile = destinationPath + Constants.FILE_EXTENSION_SIGNATURE;

                // Header file
                string headerFile = string.Empty;

                // Segregate Header file
                foreach (string file in files)
                {
                    // Look for header file
                    if (file.ToLower().Contains("csv-header.txt"))
                    {
                        headerFile = file;
                        break;
                    }
                }

                // Get sampling rate (100 or 125)
                int samplingRate = 0;

                // Check if the header file is present
                if (File.Exists(headerFile))
                {
                    // Get sampling rate
                    string holterSamplingRate = getParsedValue(headerFile, "Abtastrate");

                    // Check sampling rate
                    if (!string.IsNullOrEmpty(holterSamplingRate)) samplingRate = (1000 / Convert.ToInt32(holterSamplingRate));
                }

                // Check whether SamplingRate is not found then show a messagebox to select sampling rate
                if (samplingRate == 0)
                {
                    // Show a message box
                    DialogResult result = frmMessageBox.Show(Globals.TranslationKeyValue["headerSamplingRate"], Globals.TranslationKeyValue["msgSamplingRate"], frmMessageBox.enumMessageIcon.Question, frmMessageBox.enumMessageButton.YesNoCancel, "100Hz", "125Hz", Globals.TranslationKeyValue["btnMsgCancel"]);

                    // On 'Yes' set to 100Hz
                    if (result == DialogResult.Yes)
                    {
                        // The custom buttons map Yes to 100 Hz and No to 125 Hz. Cancel or closing
                        // the dialog aborts the transfer.
                        samplingRate = 100;
                    }

                    // On 'No' set to 125 Hz
                    else if (result == DialogResult.No)
                    {
                        samplingRate = 125;
                    }

                    // On 'Cancel'/'X' show error messages
                    else
                    {
                        _processedHolter.ErrorMessage = "NA_" + "File Sampling frequency not set.";
                        return _processedHolter;
                    }
                }

                // Set samplingrate and dicom header information
                if (samplingRate == 100)
                {
                    elmeraComposite.Waveform_M.samplingFrequency = "100";
                    elmeraComposite.Equipment_M.Manufacturers_model_name = RecorderConstants.CUSTOMED_100;
                }
                else if (samplingRate == 125)
                {
                    elmeraComposite.Waveform_M.samplingFrequency = "125";
                    elmeraComposite.Equipment_M.Manufacturers_model_name = RecorderConstants.CUSTOMED_125;
                }

                // Instantiate RecCSV
                RecCSV recCsv = new RecCSV();

                // Set the minute
                int minute = -1;
                // The choice of one hour crops to 60 minutes; otherwise the crop is 1440 minutes.
                if (isOnlyOneHour)
                {
                    // 1 hour
                    minute = 60;
                }
                else
                {
                    // 24 hour
                    minute = 1440;
                }

                // Source path
                string sourcePath = string.Empty;

                // Check whether there is enough data for  Holter processing
                using (StreamWriter sigFile = new StreamWriter(signatureFile, true))
                {
                    // Check for red 'cm' file
                    sourcePath = HwUtils.findActualFilename(files, RecorderConstants.customedFiles[0]);
                    string outputFile = destinationPath + ".A.cm";
                    // Both Customed channels are cropped with the same rate, separator and length
                    // so that they stay aligned.
                    byte[] mac = recCsv.copyECGwithMac(sourcePath, outputFile, samplingRate, ",\0", minute);
                    string macString = MacUtils.macToString(mac);
                    sigFile.WriteLine(destnFileName + ".A.cm" + "=" + macString);

                    // Check for green file
                    sourcePath = HwUtils.findActualFilename(files, RecorderConstants.customedFiles[1]);
                    outputFile = destinationPath + ".B.cm";
                    mac = recCsv.copyECGwithMac(sourcePath, outputFile, samplingRate, ",\0", minute);

                    // Check for Uniqueness
                    if (checkUniqueness(macString))
                    {
                        _processedHolter.ErrorMessage = "NA_" + "File should not be processed...";
                        return _processedHolter;
                    }

                    macString = MacUtils.macToString(mac);
                    sigFile.WriteLine(destnFileName + ".B.cm" + "=" + macString);

                    // Update ELMERAComposite xml
                    _processedHolter.Signature = elmeraComposite.Content_M.Signature = macString;

                    // Process XML to the output
                    processXMLFile(destinationPath, elmeraComposite, sigFile, destnFileName);
                }

                // Clean Directory
                cleanDirectory();

                _processedHolter.IsProcessed = true;
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
                _processedHolter.ErrorMessage = ex.ToString();
            }
            return _processedHolter;
        }

        /// <summary>
        /// Process Jotatec files, to get crop and compute scnya, mac and xml
        /// </summary>
        /// <param name="inputFileNames">List of Holter files</param>
        /// <param name="elmeraComposite">ELMERAComposite</param>
        /// <returns>Success/Failure</returns>
        public ProcessedHolter processJotatec(ELMERA elmeraComposite, string[] files)
        {
            try
            {
                // Check whether there is enough data for Holter processing
                if (!isEnoughData(files[0], 204800))
                {
                    _processedHolter.ErrorMessage = "NA_" + Globals.TranslationKeyValue["msgNotEnoughData"];
                    return _processedHolter;
                }

                // Get the holter destination filename
                string destnFileName = getDestinationFilename(elmeraComposite);
                _processedHolter.OutputFileName = destnFileName;

                // Holter filename is invalid
                if (string.IsNullOrEmpty(destnFileName))
                {
                    _processedHolter.ErrorMessage = "NA_" + Globals.TranslationKeyValue["msgInvalidDestnFileName"];
                    return _processedHolter;
                }

                // Source holter file
                string sourcePath = files[0];

                // Destination holter file
                string destinationPath = Globals.TempDirectory + destnFileName;

                // Signature file
                string signatureFile = destinationPath + Constants.FILE_EXTENSION_SIGNATURE;

                // Get Holter extension
                string extension = RecorderConstants.jotatecExtensions[0];

                // Check whether there is enough data for Holter processing
                using (StreamWriter sigFile = new StreamWriter(signatureFile, true))
                {
                    // Prepare destination holter file
                    string destPath = destinationPath + extension;

                    // Copy file
                    byte[] mac = CopyFile.copyFileMac(sourcePath, destPath);

                    // Get mac string
                    string macString = MacUtils.macToString(mac);

                    // Check for Uniqueness
                    if (checkUniqueness(macString))
                    {
                        _processedHolter.ErrorMessage = "NA_" + "File should not be processed...";
                        return _processedHolter;
                    }

                    // Prepare signature for holter
                    sigFile.WriteLine(destnFileName + extension + "=" + macString);

                    // Update ELMERAComposite xml
                    _processedHolter.Signature = elmeraComposite.Content_M.Signature = macString;

                    // Process XML to the output
                    processXMLFile(destinationPath, elmeraComposite, sigFile, destnFileName);
                }

                // Clean Directory
                cleanDirectory();

                _processedHolter.IsProcessed = true;

                return _processedHolter;
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
                _processedHolter.ErrorMessage = ex.ToString();
                return _processedHolter;
            }
        }

        /// <summary>
        /// Process EDF files
        /// </summary>
        /// <param name="inputFileName">Input file</param>
        /// <param name="outputFile">Output file</param>
        /// <returns>true/false</returns>
        public ProcessedHolter processEDF(ELMERA elmeraComposite, string[] files)
        {
            try
            {                
                // Get the actual files
                if(Globals.Holter.Equals(RecorderConstants.BITTIUM_FAROS)) files = Globals.EDFFiles.ToArray();
                else files = files.Where(s => s.ToLower().EndsWith(RecorderConstants.edfExtensions[0])).ToArray();

                // Check whether there is enough data for  Holter processing
                if (!isEnoughData(files[0], 204800))
                {
                    _processedHolter.ErrorMessage = "NA_" + Globals.TranslationKeyValue["msgNotEnoughData"];
                    return _processedHolter;
                }

                // Set Acquisition date time for Bittium Faros
                if (Globals.Holter.Equals(RecorderConstants.BITTIUM_FAROS))
                    elmeraComposite.Content_M.Acquisition_date_time = Utils.FormatDateTime(getAcquisitionDateTime(files[0]), Constants.XMLDATEDISPLAYFORMAT);

                // Get the holter destination filename
                string destnFileName = getDestinationFilename(elmeraComposite);
                _processedHolter.OutputFileName = destnFileName;

                // Get extension
                string extension = RecorderConstants.edfExtensions[0];

                // Create destination path
                string destinationPath = Globals.TempDirectory + destnFileName;

                // Get signature file
                string signatureFile = destinationPath + Constants.FILE_EXTENSION_SIGNATURE;

                // Check whether there is enough data for  Holter processing
                using (StreamWriter sigFile = new StreamWriter(signatureFile, true))
                {
                    // Prepare the first holter file                    
                    string destPath = destinationPath + extension;
                    string sourcePath = files[0];
                    byte[] mac = CopyFile.copyFileMac(sourcePath, destPath);
                    string macString = MacUtils.macToString(mac);
                    if (checkUniqueness(macString))
                    {
                        _processedHolter.ErrorMessage = "NA_" + "File should not be processed...";
                        return _processedHolter;
                    }
                    sigFile.WriteLine(destnFileName + extension + "=" + macString);

                    // Process other files also
                    for (int index = 1; index < files.Length; index++)
                    {
                        // Check whether file exists or not
                        if (!File.Exists(files[index])) continue;

                        // Copy the file into secured destinaiton
                        mac = CopyFile.copyFileMac(files[index], destinationPath + Path.GetExtension(files[index]));

                        // Write signature to signatures
                        sigFile.WriteLine(destnFileName + Path.GetExtension(files[index]) + "=" + MacUtils.macToString(mac));
                    }

                    // Update ELMERAComposite xml
                    _processedHolter.Signature = elmeraComposite.Content_M.Signature = macString;

                    // Process XML to the output
                    processXMLFile(destinationPath, elmeraComposite, sigFile, destnFileName);
                }


                // Clean Directory (Will remove only if it bittium faros or edf)
                if (Globals.Holter.ToLower().Equals(RecorderConstants.EDF.ToLower())) cleanDirectory();

                _processedHolter.IsProcessed = true;

                return _processedHolter;
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
                _processedHolter.ErrorMessage = ex.ToString();
                return _processedHolter;
            }
            finally
            {
                // Handle exception and remove the file                
                if (_processedHolter.IsProcessed)
                {
                    // Remove the uploaded/created file
                    File.Delete(files[0]);

                    // Decrement the count in globals too
                    Globals.FarosFiles.Remove(files[0]);
                    if (Globals.EDFFiles != null && Globals.EDFFiles.Count > 0)
                    {
                        Globals.EDFFiles.Remove(files[0]);
                    }

                    // The next pass takes the next EDF file from its own folder
                    string nextEdf = Globals.FarosFiles.FirstOrDefault(s => s.ToLower().EndsWith(".edf"));
                    if (nextEdf != null) { Globals.EDFFiles.Insert(0, nextEdf); Globals.HolterDirectory = Path.GetDirectoryName(nextEdf); }

                    // Get directory
                    string directory = Path.GetDirectoryName(files[0]);

                    // Check if directory contains 'EDF' file
                    if (!directory.Equals(ApplicationParameters.ImportDirectory))
                    {
                        DirectoryInfo dInfo = new DirectoryInfo(directory);
                        // The source folder is removed only when it is not a drive root and holds
                        // no further files matching the EDF pattern.
                        if (!dInfo.Root.ToString().Equals(directory) && dInfo.GetFiles(RecorderConstants.edfFiles[0]).Count().Equals(0)) dInfo.Delete(true);
                    }

                    // Check if all the edf files are cleared
                    if (Globals.FarosFiles.Where(s => s.ToLower().EndsWith(".edf")).Count().Equals(0) && Globals.HolterDirectory.Contains(ApplicationParameters.ImportDirectory))
                    {
                        // Clear all the files in the import directory
                        DirectoryInfo dInfo = new DirectoryInfo(ApplicationParameters.ImportDirectory);
                        foreach (FileInfo info in dInfo.GetFiles())
                        {
                            info.Delete();
                        }
                        foreach (DirectoryInfo info in dInfo.GetDirectories())
                        {
                            info.Delete(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the Acquisition Time
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private DateTime getAcquisitionDateTime(string fileName)
        {
            try
            {
                // The date comes from the first eight characters of the parent folder name (year,
                // month, day). The time comes from the first three '-' separated parts of the file
                // name (hours, minutes, seconds).
                string[] splitFile = Path.GetFileNameWithoutExtension(fileName).Split('-');
                string[] splitDir = Path.GetDirectoryName(fileName).Split(Path.DirectorySeparatorChar);
                string date = splitDir[splitDir.Length - 1];
                int year = Convert.ToInt32(date.Substring(0, 4));
                int month = Convert.ToInt32(date.Substring(4, 2));
                int day = Convert.ToInt32(date.Substring(6, 2));
                return new DateTime(year, month, day, Convert.ToInt32(splitFile[0]), Convert.ToInt32(splitFile[1]), Convert.ToInt32(splitFile[2]));
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(new Exception("Acquisition date failed for : " + fileName));
                ExceptionHandler.logError(ex);
                // If the name does not fit this pattern, the current time is used so that the
                // transfer still proceeds.
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Clear global's faros file
        /// </summary>
        private void clearbittiumFiles()
        {
            try
            {
                string file = Globals.FarosFiles.FirstOrDefault(s => s.ToLower().EndsWith("edf"));
            }
            catch (Exception ex)
            {
                // Log error
                ExceptionHandler.logError(ex);
            }
        }

        /// <summary>
        /// Process Drschmidt files, to get crop and compute scnya, mac and xml
        /// </summary>
        /// <param name="inputFileNames">List of Holter files</param>
        /// <param name="elmeraComposite">ELMERAComposite</param>
        /// <returns>Success/Failure</returns>
        public ProcessedHolter processDrschmidt(ELMERA elmeraComposite, string[] files, bool justOneHour, bool maybeOneOrMoreHours)
        {
            try
            {
                // Check whether there is enough data for Holter processing
                if (!isEnoughData(files[0], 204800))
                {
                    _processedHolter.ErrorMessage = "NA_" + Globals.TranslationKeyValue["msgNotEnoughData"];
                    return _processedHolter;
                }

                // Source holter file
                string modifiedHolterFile = files[0];

                // Set the minimum hour based on the user option
                int minute = -1;
                // For a Dr. Schmidt recording, a source file shorter than 6582857 bytes turns an
                // ELMERA_24 or ELMERA_DOC protocol into ELMERA_DOC. Any other protocol name is kept
                // unchanged.
                elmeraComposite.Series_M.Protocol_name = setProtocolName(modifiedHolterFile, 6582857, elmeraComposite.Series_M.Protocol_name, false);
                // The protocol picks the crop length: 60 minutes for elmera_doc and 1440 minutes
                // otherwise.
                if (elmeraComposite.Series_M.Protocol_name == "elmera_doc")
                {
                    // 1 hour
                    minute = 60;
                }
                else
                {
                    // 24 hour
                    minute = 1440;
                }

                // Get the holter destination filename
                string destnFileName = getDestinationFilename(elmeraComposite);
                _processedHolter.OutputFileName = destnFileName;

                // Destination holter file
                string destinationPath = Globals.TempDirectory + destnFileName;

                // Signature file
                string signatureFile = destinationPath + Constants.FILE_EXTENSION_SIGNATURE;

                // Recorder object
                RecDrSchmidt recDrSchmidt = new RecDrSchmidt();

                // Get Holter extension
                string extension = RecorderConstants.drSchmidtExtensions[0];

                // Check whether there is enough data for Holter processing
                using (StreamWriter sigFile = new StreamWriter(signatureFile, true))
                {
                    // Create destination path
                    string destPath = destinationPath + extension;

                    // Source file
                    string sourceFile = files[0];

                    // Copy the holter file
                    byte[] mac = recDrSchmidt.copyECGwithMac(modifiedHolterFile, destinationPath + RecorderConstants.drSchmidtExtensions[0], minute);
                    string macString = MacUtils.macToString(mac);
                    if (checkUniqueness(macString))
                    {
                        _processedHolter.ErrorMessage = "NA_" + "File should not be processed...";
                        return _processedHolter;
                    }

                    // Prepare signature for holter
                    sigFile.WriteLine(destnFileName + extension + "=" + macString);

                    // Update ELMERAComposite xml
                    _processedHolter.Signature = elmeraComposite.Content_M.Signature = macString;

                    // Process XML to the output
                    processXMLFile(destinationPath, elmeraComposite, sigFile, destnFileName);
                }

                // Clean Directory
                cleanDirectory();

                _processedHolter.IsProcessed = true;

                return _processedHolter;
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
                _processedHolter.ErrorMessage = ex.ToString();
                return _processedHolter;
            }
        }

        /// <summary>
        /// Process Reynolds files, to get crop and compute scnya, mac and xml
        /// </summary>
        /// <param name="inputFileNames">List of Holter files</param>
        /// <param name="elmeraComposite">ELMERAComposite</param>
        /// <returns>Success/Failure</returns>
        public ProcessedHolter processReynolds(ELMERA elmeraComposite, string[] files, bool justOneHour, bool maybeOneOrMoreHours, bool isCardDirectory)
        {
            // Get the holter destination filename
            string destnFileName = getDestinationFilename(elmeraComposite);
            _processedHolter.OutputFileName = destnFileName;

            // Destination holter file
            string destinationPath = Globals.TempDirectory + destnFileName;

            // Signature file
            string signatureFile = destinationPath + Constants.FILE_EXTENSION_SIGNATURE;

            bool isTwoHours = false;
            string inputFileName = string.Empty;
            try
            {
                // Get source file
                foreach (string file in files)
                {
                    // The first file whose name contains the main Reynolds file name is used.
                    if (file.ToLower().Contains(RecorderConstants.reynoldsFiles[0].ToLower()))
                    {
                        inputFileName = file;
                        break;
                    }
                }

                // Check whether it is Readonly, in that case message should be shown to user
                if (ApplicationParameters.CleanUp && isFileReadOnly(inputFileName))
                {
                    _processedHolter.ErrorMessage = "NA_" + Globals.TranslationKeyValue["msgRemoveReadOnly"];
                    return _processedHolter;
                }

                // Compute minutes upto 2 hours
                int minute = RecMMC.minutesUpToTwoHours(inputFileName, 150);
                if (minute < minimumMinutes)
                {
                    _processedHolter.ErrorMessage = "NA_" + Globals.TranslationKeyValue["msgNotEnoughData"];
                    return _processedHolter;
                }
                elmeraComposite.Series_M.Protocol_name = setProtocolName("", minute, elmeraComposite.Series_M.Protocol_name, true);
                // isTwoHours is true for elmera_doc, and copyECGwithMac receives its negation.
                if (elmeraComposite.Series_M.Protocol_name == "elmera_doc")
                {
                    // 1 hour
                    isTwoHours = true;
                }

                // Get extension
                string extension = RecorderConstants.reynoldsExtensions[0];

                // Check whether there is enough data for  Holter processing
                using (StreamWriter sigFile = new StreamWriter(signatureFile, true))
                {
                    // Copy the holter file
                    byte[] mac = RecMMC.copyECGwithMac(inputFileName, destinationPath + extension, -1, 150, !isTwoHours);
                    string macString = MacUtils.macToString(mac);
                    if (checkUniqueness(macString))
                    {
                        _processedHolter.ErrorMessage = "NA_" + "File should not be processed...";
                        return _processedHolter;
                    }

                    // Prepare signature for holter
                    sigFile.WriteLine(destnFileName + extension + "=" + macString);

                    // Copy other files
                    for (int i = 1; i < RecorderConstants.reynoldsFiles.Length; i++)
                    {
                        // Search for the file
                        string filePath = HwUtils.findActualFilename(files, RecorderConstants.reynoldsFiles[i]);
                        // Optional Reynolds files that are missing are skipped without a signature
                        // line.
                        if (filePath == null) continue;
                        mac = CopyFile.copyFileMac(filePath, destinationPath + RecorderConstants.reynoldsExtensions[i]);
                        sigFile.WriteLine(destnFileName + RecorderConstants.reynoldsExtensions[i] + "=" + MacUtils.macToString(mac));

                    }

                    // Update ELMERAComposite xml
                    _processedHolter.Signature = elmeraComposite.Content_M.Signature = macString;

                    // Process XML to the output
                    processXMLFile(destinationPath, elmeraComposite, sigFile, destnFileName);
                }

                // Overwrite the data file 'ecg.dat' only if clean-up is enabled for a card
                createNewDatFile(isCardDirectory);

                // Clean Directory
                cleanDirectory();

                _processedHolter.IsProcessed = true;

                return _processedHolter;
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
                _processedHolter.ErrorMessage = ex.ToString();
                return _processedHolter;
            }
        }

        /// <summary>
        /// Process Ixbedex files, to get crop and compute scnya, mac and xml
        /// </summary>
        /// <param name="inputFileNames">List of Holter files</param>
        /// <param name="elmeraComposite">ELMERAComposite</param>
        /// <returns>Success/Failure</returns>
        public ProcessedHolter processIxbedex(ELMERA elmeraComposite, string[] files, bool isCardDirectory, bool justOneHour, bool maybeOneOrMoreHours)
        {
            // Get card directory
            string cardDirectory = Globals.HolterDirectory;

            // Get the holter destination filename
            string destnFileName = getDestinationFilename(elmeraComposite);
            _processedHolter.OutputFileName = destnFileName;

            // Destination holter file
            string destinationPath = Globals.TempDirectory + destnFileName;
            string signatureFile = destinationPath + Constants.FILE_EXTENSION_SIGNATURE;

            try
            {
                // Source path
                string inputFileName = string.Empty, parameFile = string.Empty;
                foreach (string file in files)
                {
                    if (file.ToLower().Contains(RecorderConstants.ixbedexFiles[0].ToLower()))
                    {
                        inputFileName = file;
                    }
                    // When several files match, the last match wins for both the data file and the
                    // parameter file.
                    if (file.ToLower().Contains(RecorderConstants.ixbedexFiles[1].ToLower()))
                    {
                        parameFile = file;
                    }
                }

                // Check whether it is Readonly, in that case message should be shown to user
                if (isFileReadOnly(parameFile))
                {
                    _processedHolter.ErrorMessage = "NA_" + Globals.TranslationKeyValue["msgRemoveReadOnly"];
                    return _processedHolter;
                }

                // Get number of minutes up to 1 hour
                int minute = RecIxbedex.minutesUpToTwoHours(inputFileName);
                elmeraComposite.Series_M.Protocol_name = setProtocolName("", minute, elmeraComposite.Series_M.Protocol_name, true);

                // A non-doc protocol crops to 72 * 60 = 4320 minutes, while elmera_doc crops to 60
                // minutes.
                int elmeraMin = -1;
                if (elmeraComposite.Series_M.Protocol_name == "elmera_doc")
                {
                    // 1 hour
                    elmeraMin = 1 * 60;
                }
                else
                {
                    // 24 hour
                    elmeraMin = 72 * 60;
                }


                string extension = RecorderConstants.ixbedexExtensions.FirstOrDefault();

                // Check whether there is enough data for  Holter processing
                using (StreamWriter sigFile = new StreamWriter(signatureFile, true))
                {
                    // Copy the holter file
                    byte[] mac = RecIxbedex.copyECGwithMac(inputFileName, destinationPath + RecorderConstants.ixbedexExtensions.FirstOrDefault(), elmeraMin);
                    string macString = MacUtils.macToString(mac);
                    if (checkUniqueness(macString))
                    {
                        _processedHolter.ErrorMessage = "NA_" + "File should not be processed...";
                        return _processedHolter;
                    }

                    elmeraComposite.Content_M.Signature = macString;

                    // Prepare signature for holter
                    sigFile.WriteLine(destnFileName + extension + "=" + macString);

                    // Update ELMERAComposite xml
                    _processedHolter.Signature = elmeraComposite.Content_M.Signature = macString;

                    // Process XML to the output
                    processXMLFile(destinationPath, elmeraComposite, sigFile, destnFileName);
                }

                // Reset Recorder if import directory
                if (isCardDirectory)
                {
                    // The recorder is reset only for a card source and only after a successful
                    // copy.
                    HwUtils.resetRecorder(cardDirectory);
                }

                // Clean Directory
                cleanDirectory();

                _processedHolter.IsProcessed = true;

                return _processedHolter;
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
                _processedHolter.ErrorMessage = ex.ToString();
                return _processedHolter;
            }
        }

        /// <summary>
        /// Process Picomed files, to get crop and compute scnya, mac and xml
        /// </summary>
        /// <param name="inputFileNames">List of Holter files</param>
        /// <param name="elmeraComposite">ELMERAComposite</param>
        /// <returns>Success/Failure</returns>
        public ProcessedHolter processPicomed(ELMERA elmeraComposite, string[] files, bool isCardDirectory, bool justOneHour, bool maybeOneOrMoreHours)
        {
            try
            {
                // Get card directory
                string cardDirectory = Globals.HolterDirectory;

                // Get the holter destination filename
                string destnFileName = getDestinationFilename(elmeraComposite);
                _processedHolter.OutputFileName = destnFileName;

                // Destination holter file
                string destinationPath = Globals.TempDirectory + destnFileName;
                string signatureFile = destinationPath + Constants.FILE_EXTENSION_SIGNATURE;

                // Source path
                string inputFileName = string.Empty, parameFile = string.Empty;
                foreach (string file in files)
                {
                    if (file.ToLower().Contains(RecorderConstants.picomedFiles[0].ToLower()))
                    {
                        inputFileName = file;
                    }
                    if (file.ToLower().Contains(RecorderConstants.picomedFiles[1].ToLower()))
                    {
                        parameFile = file;
                    }
                }

                // Check whether it is Readonly, in that case message should be shown to user
                if (isFileReadOnly(parameFile))
                {
                    _processedHolter.ErrorMessage = "NA_" + Globals.TranslationKeyValue["msgRemoveReadOnly"];
                    return _processedHolter;
                }

                // Check whether there is any file
                if (string.IsNullOrEmpty(inputFileName))
                {
                    _processedHolter.ErrorMessage = "NA_" + Globals.TranslationKeyValue["msgNotEnoughData"];
                    return _processedHolter;
                }

                //Create the below files under importdir if it doesn't exists(Retaining old setting)
                if (Globals.HolterDirectory.Contains("apximport"))
                {
                    byte[] a = new byte[512];
                    string hea = Globals.HolterDirectory + Path.DirectorySeparatorChar + RecorderConstants.picomedFiles[1];
                    string pro = Globals.HolterDirectory + Path.DirectorySeparatorChar + RecorderConstants.picomedFiles[2];

                    if (!File.Exists(hea))
                    {
                        using (FileStream inputFileStream = new FileStream(hea, FileMode.OpenOrCreate))
                        {
                            inputFileStream.Write(a, 0, 512);
                        }
                    }
                    if (!File.Exists(pro))
                    {
                        using (FileStream inputFileStream = new FileStream(pro, FileMode.OpenOrCreate))
                        {
                            inputFileStream.Write(a, 0, 512);
                        }
                    }

                }

                // Update Card
                if (isCardDirectory) new RecMMC().updateCard(Globals.HolterDirectory.Substring(0, 1));

                // Get the sampling Rate
                int samplingRate = 150;
                // Without a parameter file the rate stays at 150 Hz.
                if (parameFile != null && !string.IsNullOrEmpty(parameFile)) samplingRate = RecMMC.readInf(parameFile);

                // Get number of minutes up to 1 hour
                int minute = RecMMC.minutesUpToTwoHours(inputFileName, samplingRate);
                if (minute < minimumMinutes)
                {
                    _processedHolter.ErrorMessage = "NA_" + Globals.TranslationKeyValue["msgNotEnoughData"];

                    // Reset Recorder if import directory
                    if (isCardDirectory)
                    {
                        // A card is reset even when the recording is too short.
                        HwUtils.resetRecorder(cardDirectory);
                    }

                    return _processedHolter;
                }
                elmeraComposite.Series_M.Protocol_name = setProtocolName("", minute, elmeraComposite.Series_M.Protocol_name, true);

                // The 60 here is only a starting value, because both branches below overwrite it:
                // 60 minutes for elmera_doc and 4320 minutes otherwise.
                int elmeraMin = 60;
                if (elmeraComposite.Series_M.Protocol_name == "elmera_doc")
                {
                    // 1 hour
                    elmeraMin = 1 * 60;
                }
                else
                {
                    // 24 hour
                    elmeraMin = 72 * 60;
                }

                string extension = RecorderConstants.picomedExtensions[0];

                // Check whether there is enough data for  Holter processing
                using (StreamWriter sigFile = new StreamWriter(signatureFile, true))
                {
                    // Copy the holter file
                    string outputFile = destinationPath + RecorderConstants.picomedExtensions[0];
                    byte[] mac = RecMMC.copyECGwithMac(inputFileName, outputFile, elmeraMin, samplingRate);
                    string macString = MacUtils.macToString(mac);
                    if (checkUniqueness(macString))
                    {
                        _processedHolter.ErrorMessage = "NA_" + "File should not be processed...";
                        return _processedHolter;
                    }

                    elmeraComposite.Content_M.Signature = macString;

                    // Prepare signature for holter
                    sigFile.WriteLine(destnFileName + extension + "=" + macString);

                    // Process other files also
                    for (int i = 1; i < RecorderConstants.picomedFiles.Length; i++)
                    {
                        // Search for the file
                        string filePath = HwUtils.findActualFilename(files, RecorderConstants.picomedFiles[i]);
                        // Optional Picomed files that are missing are skipped without a signature
                        // line.
                        if (filePath == null) continue;
                        mac = CopyFile.copyFileMac(filePath, destinationPath + RecorderConstants.picomedExtensions[i]);
                        sigFile.WriteLine(destnFileName + RecorderConstants.picomedExtensions[i] + "=" + MacUtils.macToString(mac));

                    }

                    // Update ELMERAComposite xml
                    _processedHolter.Signature = elmeraComposite.Content_M.Signature = macString;

                    // Process XML to the output
                    processXMLFile(destinationPath, elmeraComposite, sigFile, destnFileName);
                }

                // Reset Recorder if import directory
                if (isCardDirectory)
                {
                    HwUtils.resetRecorder(cardDirectory);
                }

                // Clean Directory
                cleanDirectory();

                _processedHolter.IsProcessed = true;

                return _processedHolter;
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
                _processedHolter.ErrorMessage = ex.ToString();
                return _processedHolter;
            }
        }

        /// <summary>
        /// Process MIT files, to get crop and to create ELMERA,XML
        /// </summary>
        /// <param name="inputFileNames">Input files</param>
        /// <param name="isCardDirectory">Card Directory</param>
        /// <param name="elmeraComposite">ELMERA</param>
        /// <returns></returns>
        public ProcessedHolter processMIT(ELMERA elmeraComposite, string[] files, bool isCardDirectory, bool justOneHour, bool maybeOneOrMoreHours, string[] modelFormat)
        {
            try
            {
                // Get card directory
                string cardDirectory = Globals.HolterDirectory;

                bool isTwoHours = true;

                // Get the holter destination filename
                string destnFileName = getDestinationFilename(elmeraComposite);
                _processedHolter.OutputFileName = destnFileName;

                // Destination holter file
                string destinationPath = Globals.TempDirectory + destnFileName;

                // Signature file
                string signatureFile = destinationPath + Constants.FILE_EXTENSION_SIGNATURE;

                // Source and destination path
                string inputFileName = null;
                string infPath = null;

                // Get extensions
                string extensionHea = RecorderConstants.geMITExtensions[0];
                string extensionInf = RecorderConstants.geMITExtensions[1];

                // Get actual file names
                if (modelFormat[0].Equals(RecorderConstants.HUNTLEIGH))
                {
                    inputFileName = HwUtils.findActualFilename(files, RecorderConstants.huntleighMITFiles[0]);
                    infPath = HwUtils.findActualFilename(files, RecorderConstants.huntleighMITFiles[1]);
                }
                else
                {
                    inputFileName = HwUtils.findActualFilename(files, RecorderConstants.geMITFiles[0]);
                    infPath = HwUtils.findActualFilename(files, RecorderConstants.geMITFiles[1]);
                }

                // Check whether file is not null
                if (inputFileName == null)
                {
                    _processedHolter.IsProcessed = false;
                    return _processedHolter;
                }

                // Prepare destination path
                ToolsRecMIT _recMit = new ToolsRecMIT();
                // readInf must run before updateELMERA, which fills the waveform fields used below.
                _recMit.readInf(infPath);

                // Update ELMERAComoposite from Input
                elmeraComposite = _recMit.updateELMERA(elmeraComposite);

                // Check whether it contains Schiller Format
                if (elmeraComposite.Waveform_M.waveformBitsAllocated.Equals("212"))
                {
                    modelFormat[0] = RecorderConstants.SCHILLER;
                    modelFormat[1] = RecorderConstants.MANUFACTURER_SCHILLER;
                }

                // Check whether it contains Medset
                if (elmeraComposite.Equipment_M.Manufacturer == RecorderConstants.MEDSET)
                {
                    modelFormat[0] = RecorderConstants.MEDSET;
                    modelFormat[1] = RecorderConstants.MANUFACTURER_MEDSET;
                }

                // Update the model value
                elmeraComposite.Equipment_M.Manufacturers_model_name = modelFormat[0];
                elmeraComposite.Equipment_M.Manufacturer = modelFormat[1];

                // Check for protocol
                if (elmeraComposite.Series_M.Protocol_name == Constants.ELMERA_24 || elmeraComposite.Series_M.Protocol_name == Constants.ELMERA_DOC)
                {
                    // Check whether current recording is less than 2 hours
                    if (Convert.ToInt32(elmeraComposite.Waveform_M.numberOfWaveformSamples) / Convert.ToInt32(elmeraComposite.Waveform_M.samplingFrequency) <= 7200)
                    {
                        elmeraComposite.Series_M.Protocol_name = Constants.ELMERA_DOC;
                        isTwoHours = true;
                    }
                    else if (elmeraComposite.Series_M.Protocol_name == Constants.ELMERA_24)
                    {
                        isTwoHours = false;
                    }
                }
                else isTwoHours = false;

                // Source header file
                string sourcePath = string.Empty;

                // Set the minute
                int minute = -1;
                if (isTwoHours)
                {
                    // 1 hour
                    minute = 60;
                }
                else
                {
                    // 24 hour
                    minute = 1440;
                }

                // Update MIT once again
                elmeraComposite = _recMit.updateMIT(elmeraComposite);

                // Copy MIT file
                byte[] mac = _recMit.copyECGwithMac(inputFileName, destinationPath + extensionHea, minute);

                // Check for Uniqueness
                if (checkUniqueness(MacUtils.macToString(mac)))
                {
                    _processedHolter.IsProcessed = false;
                    return _processedHolter;
                }

                // Update ELMERAComoposite from Input
                elmeraComposite = _recMit.updateELMERA(elmeraComposite);

                // Update ELMERAComposite xml
                _processedHolter.Signature = elmeraComposite.Content_M.Signature = MacUtils.macToString(mac);

                using (StreamWriter sigFile = new StreamWriter(signatureFile, true))
                {
                    // Prepare signature for holter
                    sigFile.WriteLine(destnFileName + extensionHea + "=" + MacUtils.macToString(mac));

                    // Copy inf file
                    mac = _recMit.writeInf(destinationPath + extensionInf);
                    sigFile.WriteLine(destnFileName + extensionInf + "=" + MacUtils.macToString(mac));
                    using (FileStream fileSize = new FileStream(destinationPath + extensionHea, FileMode.Open))
                    {
                        // The size check runs on the copied output (at least 204800 bytes) after
                        // its signature lines are written. A short result therefore leaves those
                        // lines in place but writes no XML.
                        if (fileSize.Length < 204800)
                        {
                            _processedHolter.ErrorMessage = "NA_" + Globals.TranslationKeyValue["msgNotEnoughData"];
                            _processedHolter.IsProcessed = false;
                            return _processedHolter;
                        }

                        // Process XML to the output
                        processXMLFile(destinationPath, elmeraComposite, sigFile, destnFileName);
                        _processedHolter.IsProcessed = true;
                    }
                }

                // Clean Directory
                cleanDirectory();

                return _processedHolter;
            }
            catch (IOException ex)
            {
                ExceptionHandler.logError(ex);
                _processedHolter.ErrorMessage = ex.Message;
                _processedHolter.IsProcessed = false;
                return _processedHolter;
            }
        }

        /// <summary>
        /// Process TwinTrac/Sraplus_V2 files, to get crop and compute scnya, mac and xml
        /// </summary>
        /// <param name="inputFileNames">List of Holter files</param>
        /// <param name="elmeraComposite">ELMERAComposite</param>
        /// <returns>Success/Failure</returns>
        public ProcessedHolter processTwinTrac_Sraplus_V2(ELMERA elmeraComposite, string[] files, bool isCardDirectory)
        {
            try
            {
                // Get source files
                string mitSourcePath = string.Empty;
                string xmlSourcePath = string.Empty;
                string recordFilePath = string.Empty;
                string patientDetails = string.Empty;

                if (elmeraComposite.Equipment_M.Manufacturers_model_name.Equals(RecorderConstants.SRAPLUS_V2))
                {
                    mitSourcePath = HwUtils.findActualFilename(files, RecorderConstants.sraplusV2Files[0]);
                    xmlSourcePath = RecorderConstants.sraplusV2Extensions[0];
                }
                else
                {
                    mitSourcePath = HwUtils.findActualFilename(files, RecorderConstants.twintracFiles[0]);
                    xmlSourcePath = RecorderConstants.twintracExtensions[0];
                }
                // record.dat must not be read-only, because the recorder is reset after the
                // transfer.
                recordFilePath = HwUtils.findActualFilename(files, "record.dat");
                patientDetails = HwUtils.findActualFilename(files, "patient.dat");

                // Check whether it is Readonly, in that case message should be shown to user
                if (isFileReadOnly(recordFilePath))
                {
                    _processedHolter.ErrorMessage = "NA_" + Globals.TranslationKeyValue["msgRemoveReadOnly"];
                    return _processedHolter;
                }

                bool isTwoHours = false;

                // Get the holter destination filename
                string destnFileName = getDestinationFilename(elmeraComposite);
                string destinationPath = Globals.TempDirectory + destnFileName;

                // Instantiate TwinTrac
                RecTwintrac recTwinTrac = new RecTwintrac();
                recTwinTrac.setSrcDatFilename(mitSourcePath);
                recTwinTrac.setDestDatFilename(destinationPath + xmlSourcePath);

                // Check whether it ELMERA compliant
                int minute = recTwinTrac.minutesUpToTwoHours();
                // A recording must be ELMERA compliant and at least 10 minutes long.
                if (!recTwinTrac.isSRAcompliant() || minute < minimumMinutes)
                {
                    _processedHolter.ErrorMessage = "NA_" + Globals.TranslationKeyValue["msgNotEnoughData"];
                    return _processedHolter;
                }

                elmeraComposite.Series_M.Protocol_name = setProtocolName("", minute, elmeraComposite.Series_M.Protocol_name, true);

                // Check for protocol
                if (elmeraComposite.Series_M.Protocol_name == Constants.ELMERA_DOC) isTwoHours = true;

                // Set the minute
                int elmeraMin = 60;
                // The same crop rule as Picomed and Ixbedex applies: 60 minutes for ELMERA_DOC and 72
                // hours for everything else.
                if (isTwoHours)
                {
                    // 1 hour
                    elmeraMin = 1 * 60;
                }
                else
                {
                    // 24 hour
                    elmeraMin = 72 * 60;
                }

                // Get signature file
                string signatureFile = destinationPath + Constants.FILE_EXTENSION_SIGNATURE;

                // Set output file name
                _processedHolter.OutputFileName = destnFileName;

                // Instantiate write
                using (StreamWriter sigFile = new StreamWriter(signatureFile, true))
                {
                    // Copy the Holter files
                    byte[] mac = recTwinTrac.copyECGwithMac(elmeraMin);
                    string macString = MacUtils.macToString(mac);
                    if (checkUniqueness(macString))
                    {
                        _processedHolter.ErrorMessage = "NA_" + "File should not be processed...";
                        return _processedHolter;
                    }

                    // Prepare signature for holter
                    sigFile.WriteLine(destnFileName + xmlSourcePath + "=" + macString);

                    // Update ELMERAComposite xml
                    _processedHolter.Signature = elmeraComposite.Content_M.Signature = macString;

                    // Process XML to the output
                    processXMLFile(destinationPath, elmeraComposite, sigFile, destnFileName);
                }

                // Clean Directory
                cleanDirectory();

                // Reset recorder
                if (isCardDirectory)
                {
                    // The reset runs after cleanDirectory and uses the Holter directory as it
                    // stands at that point.
                    HwUtils.resetRecorder(Globals.HolterDirectory);
                }

                _processedHolter.IsProcessed = true;

                return _processedHolter;
            }
            catch (UnauthorizedAccessException uex)
            {
                ExceptionHandler.logError(uex);
                return _processedHolter;
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
                return _processedHolter;
            }
        }

        /// <summary>
        /// Clean the Directory
        /// </summary>
        private void cleanDirectory()
        {
            try
            {
                // Clean Directory
                LocalFileSystem.cleanDirectory(Globals.HolterDirectory, 0, "apximport");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Check whether the given files is Read only or not
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static bool isFileReadOnly(string FileName)
        {
            // A missing file counts as not read-only.
            if (!File.Exists(FileName)) return false;
            FileInfo fInfo = new FileInfo(FileName);
            return fInfo.IsReadOnly;
        }

        /// <summary>
        /// Check whether the given file was already processed or not
        /// </summary>
        /// <param name="macString"></param>
        /// <returns></returns>
        private bool checkUniqueness(string macString)
        {
            // A true result means the caller must stop. The first sighting of a MAC records it and
            // returns false, and a later sighting asks the user. A database failure also returns
            // false, so the transfer goes on without the duplicate check.
            try
            {
                // Get Update query
                string searchQuery = Constants.QUERY_SIGNATURE_LIST_SELECT.Replace(Constants.PARAM_MACSTRING, macString);

                // Get the current TransferApp signature list
                DataTable signatureList = queryManager.GetDataTablebyQuery(searchQuery, Globals.TransferAppDbPath);

                // Check whether file is already processed 
                if (signatureList.Rows.Count == 0)
                {
                    // Insert signature list
                    signatureListInsert(macString);
                    return false;
                }

                // Get datetime
                DateTime currentDateTime = new DateTime(Convert.ToInt64(signatureList.Rows[0]["StoredDatetime"]));
                string convertDate = Utils.FormatDateTime(currentDateTime, Globals.ElmeraMemberInstance.DateFormat);

                // Ask user to proceed or not
                string message = Globals.TranslationKeyValue["msgFileProcessed"].Replace("@DateTime", convertDate);
                message = message + " " + Globals.TranslationKeyValue["msgSureProceed"];
                DialogResult result = frmMessageBox.Show(message, string.Empty, frmMessageBox.enumMessageIcon.Question, frmMessageBox.enumMessageButton.YesNo, Globals.TranslationKeyValue["btnMsgYes"], Globals.TranslationKeyValue["btnMsgNo"], string.Empty);

                // Check whether to proceed or not
                if (result == DialogResult.Yes)
                {
                    // The user chose to transfer again. No new row is inserted, so the stored time
                    // still shows the first transfer.
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
                return false;
            }
            finally
            {

            }
        }

        /// <summary>
        /// Insert into signature list in local sqlite
        /// </summary>
        /// <param name="macString"></param>
        private void signatureListInsert(string macString)
        {
            try
            {
                // Prepare query
                string insertQuery = Constants.QUERY_SIGNATURE_LIST_INSERT.Replace(Constants.PARAM_MACSTRING, macString);
                // Ticks are stored as a plain number so they can be read back with Convert.ToInt64
                // above.
                insertQuery = insertQuery.Replace(Constants.PARAM_STOREDDATETIME, DateTime.Now.Ticks.ToString());

                // Execute the query
                queryManager.ExecuteQuery(insertQuery, Globals.TransferAppDbPath);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Create new ecg.dat for Biomed (Most of these biomed recorders requires a new data file for every operation)
        /// </summary>
        /// <param name="isCardDirectory"></param>
        /// <returns></returns>
        public static int createNewDatFile(bool isCardDirectory)
        {
            try
            {
                // Check whether to create new ecg.dat or not
                if (ApplicationParameters.CleanUp & isCardDirectory && File.Exists(Globals.HolterDirectory + Path.DirectorySeparatorChar + "cnav.dat"))
                {
                    using (FileStream dataFileStream = new FileStream(Globals.HolterDirectory + Path.DirectorySeparatorChar + "ecg.dat", FileMode.Open))
                    {
                        long dataFileSize = dataFileStream.Length;
                        byte[] dataFile = new byte[524288];
                        long writeDataFileSize = 0;
                        // The file is overwritten with zero-filled 524288-byte blocks until at
                        // least its original length is covered. For example, 1,000,000 bytes
                        // become 2 blocks, or 1,048,576 bytes.
                        while (writeDataFileSize < dataFileSize)
                        {
                            dataFileStream.Write(dataFile, 0, dataFile.Length);
                            writeDataFileSize += dataFile.Length;
                        }
                    }
                    // The method returns 0 after writing or on error, and -1 when no overwrite was
                    // needed.
                    return 0;
                }
                return -1;
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
                return 0;
            }
        }
    }
}
