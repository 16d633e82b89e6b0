/*
 * Shared static constants for recorder formats: format identifiers, recorder type names,
 * manufacturer names, bit depths, amplitude scale factors, and per-format lists of expected file
 * names and extensions. No instance member exists, so the public constructor builds an object with
 * no state. Many strings repeat across groups, such as "MIT", "Picomed", "AMT" and "TWINTRAC", so
 * a plain string comparison cannot tell which group a value came from.
 */
using System;
using System.IO;

namespace ECGTools
{
    public class RecorderConstants
    {

        public RecorderConstants()
        {
        }


        /// <summary>
        /// Unlike most fields here this one is not readonly. Any caller can reassign it, and every
        /// later reader sees the change.
        /// </summary>
        public static String DATEFORMAT_STUDY_DATE = "yyyy-MM-dd%K";

        /// <summary>
        /// In .NET custom formats, fff gives three fraction-of-second digits and zzz the UTC offset
        /// as hours and minutes, for example +01:00. T is not a specifier and is copied as is.
        /// </summary>
        public static readonly String XMLDATEDISPLAYFORMAT = "yyyy-MM-ddTHH:mm:ss.fffzzz";

        /// <summary>
        /// These three lack the FORMAT_ prefix. TWINTRAC holds the same string as FORMAT_TWINTRAC.
        /// </summary>
        public static readonly String BITTIUM_FAROS = "BITTIUM_FAROS";
        public static readonly String SRAPLUS_V2 = "SRAPLUS_V2";
        public static readonly String TWINTRAC = "TWINTRAC";
        public static readonly String FORMAT_PICOMED = "Picomed";
        public static readonly String FORMAT_PICOMED_12_LEAD = "Picomed12";
        public static readonly String FORMAT_REYNOLDS = "Reynolds";
        public static readonly String FORMAT_ELA = "ELA";
        public static readonly String FORMAT_CUSTOMED = "Customed";
        public static readonly String FORMAT_CUSTOMED_100 = "Customed_100";
        public static readonly String FORMAT_CUSTOMED_150 = "Customed_150";
        public static readonly String FORMAT_BRAEMAR = "Braemar";
        public static readonly String FORMAT_MTM = "MTM";
        public static readonly String FORMAT_VHMEDICAL = "vhmedical";
        public static readonly String FORMAT_SCHILLER = "Schiller";
        public static readonly String FORMAT_HUNTLEIGH = "Huntleigh";
        public static readonly String FORMAT_GE = "GE";
        public static readonly String FORMAT_MIT = "MIT";
        public static readonly String FORMAT_JOTATEC = "JOTATEC";
        public static readonly String FORMAT_DR_SCHMIDT = "DrSchmidt";
        public static readonly String FORMAT_TELMED = "TELMED";
        public static readonly String FORMAT_DATRIX = "DATRIX";
        public static readonly String FORMAT_MORTARA = "MORTARA";
        public static readonly String FORMAT_GALRODOR = "GALRODOR";
        public static readonly String FORMAT_IXTREND = "IXTREND";
        public static readonly String FORMAT_MEDSET = "MEDSET";
        /// <summary>
        /// All three values begin with "AMT". The same string sits in IXBEDEX and
        /// MANUFACTURER_IXBEDEX.
        /// </summary>
        public static readonly String FORMAT_IXBEDEX = "AMT";
        public static readonly String FORMAT_IXBEDEX_MIT = "AMT_MIT";
        public static readonly String FORMAT_IXBEDEX_MIT_2 = "AMT_MIT_2";
        public static readonly String FORMAT_EDF = "EDF";
        public static readonly String FORMAT_PHILIPS_RFV = "RFV";
        public static readonly String FORMAT_PHILIPS_RFE = "RFE";
        /// <summary>
        /// The value "EPATCH" is shared with DELTA, while MANUFACTURER_DELTA is "DELTA".
        /// </summary>
        public static readonly String FORMAT_DELTA = "EPATCH";
        public static readonly String FORMAT_ISHNE = "ISHNE";
        public static readonly String FORMAT_DATRIX_VX3_PLUS = "DATRIX_VX3_PLUS";
        public static readonly String FORMAT_DICOM_ADC = "DICOM_ADC";
        public static readonly String FORMAT_IKKF = "IKKF";
        public static readonly String FORMAT_TWINTRAC = "TWINTRAC";


        /// <summary>
        /// Bit depths used by the scale factor names below.
        /// </summary>
        public static readonly int BIT_8 = 8;
        public static readonly int BIT_10 = 10;
        public static readonly int BIT_12 = 12;
        public static readonly int BIT_16 = 16;

        /// <summary>
        /// Several factors equal the name's first number divided by 2 to the bit count. This one is
        /// 20/1024 = 0.01953125; the next is 10/1024 = 0.009765625, and the one after is 10.24/4096
        /// = 0.0025.
        /// </summary>
        public static readonly float SENSITIVITY_20_MILLIS_10_BITS = 1.95312500e-02f;
        public static readonly float SENSITIVITY_10_MILLIS_10_BITS = 0.009765625f;
        public static readonly float SENSITIVITY_10_24_MILLIS_12_BITS = 0.0025f;
        /// <summary>
        /// 5/256 = 0.01953125, the same float as the 20, 10-bit factor, so the two cannot be told
        /// apart by value.
        /// </summary>
        public static readonly float SENSITIVITY_5_MILLIS_8_BITS = 1.95312500e-02f;
        public static readonly float SENSITIVITY_3_3_MILLIS_10_BITS = 1.57e-3f;
        /// <summary>
        /// 10/4096 = 0.00244140625, the 12-bit counterpart of the 10, 10-bit factor.
        /// </summary>
        public static readonly float SENSITIVITY_10_MILLIS_12_BITS = 2.44140625000000e-3f;
        public static readonly float SENSITIVITY_KARLSRUHE = 0.0026647f;
        /// <summary>
        /// 15/65536 = 0.000228881835937; the 16-bit factors at 20 and 40 likewise equal 20/65536
        /// and 40/65536.
        /// </summary>
        public static readonly float SENSITIVITY_15_MILLIS_16_BITS = 2.28881835937500e-04f;
        /// <summary>
        /// 20/4096 = 0.0048828125.
        /// </summary>
        public static readonly float SENSITIVITY_20_MILLIS_12_BITS = 0.0048828125f;
        public static readonly float SENSITIVITY_20_MILLIS_16_BITS = 0.000305175781250000f;
        public static readonly float SENSITIVITY_40_MILLIS_16_BITS = 6.103515625e-4f;
        /// <summary>
        /// From here down the values are given as plain decimals and do not follow the division
        /// pattern above.
        /// </summary>
        public static readonly float SENSITIVITY_400_MILLIS_16_BITS = 0.00633333f;
        public static readonly float SENSITIVITY_236_MILLIS_16_BITS = 0.003633f;
        public static readonly float SENSITIVITY_23_MILLIS_16_BITS = 0.00167f;
        public static readonly float SENSITIVITY_GALRODOR = 0.005f;
        public static readonly float SENSITIVITY_PHILIPS = 0.015625f;

        /// <summary>
        /// Recorder type names. Where a value differs from its field name, lookups by value go by
        /// the value: the string "DICOM" is held by ELA, and DICOM holds "SPIDERVIEW".
        /// </summary>
        public static readonly String ELMERA_III = "ELMERA III";
        public static readonly String ELMERA_BETA = "ELMERA Beta";
        public static readonly String MIT = "MIT";
        public static readonly String LIFESCREEN = "LifeScreen";
        public static readonly String PICOMED = "Picomed";
        public static readonly String PICOMED500 = "Picomed500";
        public static readonly String REYNOLDS = "Reynolds";
        public static readonly String PHYSIO = "Physio";
        public static readonly String DICOM = "SPIDERVIEW";
        public static readonly String ELA = "DICOM";
        public static readonly String EDF = "EDF";
        public static readonly String ISHNE = "ISHNE";
        /// <summary>
        /// Three Customed variants with different strings; none equals FORMAT_CUSTOMED_100 or
        /// FORMAT_CUSTOMED_150.
        /// </summary>
        public static readonly String CUSTOMED = "CustomedFlash100";
        public static readonly String CUSTOMED_100 = "Customed100Hz";
        public static readonly String CUSTOMED_125 = "Customed125Hz";
        public static readonly String BRAEMAR = "BRAEMAR";
        public static readonly String MTM = "MTM";
        public static readonly String HUNTLEIGH = "HUNTLEIGH";
        public static readonly String GE = "GE";
        public static readonly String VHMEDICAL = "VHMEDICAL";
        public static readonly String DATRIX = "DATRIX";
        public static readonly String DATRIX_VX3_PLUS = "DATRIX_VX3_PLUS";
        public static readonly String JOTATEC = "JOTATEC";
        public static readonly String DR_SCHMIDT = "DrSchmidt";
        public static readonly String TELMED = "TELMED";
        public static readonly String APX_IMPORT = "APX_IMPORT";
        public static readonly String SCHILLER = "SCHILLER";
        public static readonly String MORTARA = "MORTARA";
        public static readonly String GALRODOR = "GALRODOR";
        public static readonly String PHILIPS_RFV = "PHILIPS_RFV";
        public static readonly String PHILIPS_RFE = "PHILIPS_RFE";
        public static readonly String MINDRAY_SWT = "MINDRAY_SWT";
        public static readonly String DELTA = "EPATCH";
        public static readonly String MEDSET = "MEDSET";
        /// <summary>
        /// Same strings as FORMAT_IXBEDEX and FORMAT_IXBEDEX_MIT.
        /// </summary>
        public static readonly String IXBEDEX = "AMT";
        public static readonly String IXBEDEX_MIT = "AMT_MIT";
        public static readonly String IXTREND = "IXTREND";
        public static readonly String NK_MONITOR = "NK_MONITOR";
        /// <summary>
        /// Manufacturer names. Most repeat the matching FORMAT_ string exactly, including case.
        /// </summary>
        public static readonly String MANUFACTURER_PICOMED = "Picomed";
        public static readonly String MANUFACTURER_REYNOLDS = "Reynolds";
        public static readonly String MANUFACTURER_ELA = "ELA";
        public static readonly String MANUFACTURER_EDF = "EDF";
        public static readonly String MANUFACTURER_CUSTOMED = "Customed";
        public static readonly String MANUFACTURER_BRAEMAR = "Braemar";
        public static readonly String MANUFACTURER_MTM = "MTM";
        public static readonly String MANUFACTURER_VHMEDICAL = "vhmedical";
        public static readonly String MANUFACTURER_SCHILLER = "Schiller";
        public static readonly String MANUFACTURER_HUNTLEIGH = "Huntleigh";
        public static readonly String MANUFACTURER_GE = "GE";
        public static readonly String MANUFACTURER_MIT = "MIT";
        public static readonly String MANUFACTURER_JOTATEC = "JOTATEC";
        public static readonly String MANUFACTURER_DR_SCHMIDT = "DrSchmidt";
        public static readonly String MANUFACTURER_TELMED = "TELMED";
        public static readonly String MANUFACTURER_DATRIX = "DATRIX";
        public static readonly String MANUFACTURER_MORTARA = "MORTARA";
        public static readonly String MANUFACTURER_GALRODOR = "GALRODOR";
        /// <summary>
        /// MANUFACTURER_PHILIPS covers both RFV and RFE formats, which have separate FORMAT_
        /// values.
        /// </summary>
        public static readonly String MANUFACTURER_PHILIPS = "PHILIPS";
        public static readonly String MANUFACTURER_MINDRAY = "MINDRAY";
        public static readonly String MANUFACTURER_MEDSET = "MEDSET";
        public static readonly String MANUFACTURER_IXBEDEX = "AMT";
        public static readonly String MANUFACTURER_IXBEDEX_MIT = "AMT_MIT";
        public static readonly String MANUFACTURER_DELTA = "DELTA";
        public static readonly String MANUFACTURER_UNKNOWN = "unknown";
        /// <summary>
        /// This value is "IXCELLENCE", while FORMAT_IXTREND and IXTREND are "IXTREND".
        /// </summary>
        public static readonly String MANUFACTURER_IXTREND = "IXCELLENCE";
        public static readonly String MANUFACTURER_NIHON_KOHDEN = "NIHON_KOHDEN";

        /// <summary>
        /// Not readonly, so it can be reassigned at run time like DATEFORMAT_STUDY_DATE.
        /// </summary>
        public static String ELMERA_IMPORT_XML = "elmera_import.xml";

        /// <summary>
        /// readonly protects only the array reference. Assigning an element changes the shared
        /// array for every user.
        /// </summary>
        public static readonly string[] sraplusV2Files = { "ecgamt.dat", "elmera_v2.INI" };
        public static readonly string[] sraplusV2Extensions = { ".ttr" };

        /// <summary>
        /// Shares "ecgamt.dat" and the ".ttr" extension with the SRAPLUS_V2 lists.
        /// </summary>
        public static readonly string[] twintracFiles = { "ecgamt.dat", "twintrac.INI" };
        public static readonly string[] twintracExtensions = { ".ttr" };

        /// <summary>
        /// Both Reynolds arrays have four entries that line up by index: ecg.dat to .dat, cnav.dat
        /// to .cnav.dat, and so on.
        /// </summary>
        public static readonly string[] reynoldsFiles = { "ecg.dat", "cnav.dat",
	"config.dat", "patient.wav"};
        public static readonly string[] reynoldsExtensions = { ".dat",
            ".cnav.dat", ".config.dat", ".patient.wav"};

        /// <summary>
        /// Three file names but one extension, so these two arrays do not pair by index.
        /// </summary>
        public static readonly string[] ixbedexFiles = { "data.ecg", "record.cfg", "config.cfg" };
        public static readonly string[] ixbedexExtensions = { ".gth" };

        /// <summary>
        /// Three names and three extensions that pair by index, for example rec.inf to .recinf.
        /// </summary>
        public static readonly string[] picomedFiles = { "ecg.dat", "rec.inf", "patient.0" };
        public static readonly string[] picomedExtensions = { ".dat", ".recinf", ".0" };

        public static readonly string[] elaFiles = { "HFREQ", "ERROR", "MEDIA" };
        public static readonly string[] elaExtensions = { ".hfreq", ".error", ".media" };

        public static readonly string[] ishneFiles = { "ECG.ish" };
        public static readonly string[] ishneExtensions = { ".ish" };

        public static readonly string[] customedFiles = { "EkgDatenA.csv", "EkgDatenB.csv" };
        public static readonly string[] customedExtensions = { ".csv" };

        public static readonly string[] braemarFiles = { "BRAEMAR.RES" };
        public static readonly string[] braemarExtensions = { ".res" };

        /// <summary>
        /// Entries containing * are name patterns, not fixed names. Here the pattern ends in
        /// .header while the extension list has .hea.
        /// </summary>
        public static readonly string[] huntleighMITFiles = { "*.dat", "*.header" };
        public static readonly string[] huntleighMITExtensions = { ".dat", ".hea" };

        public static readonly string[] vhMedicalFiles = { "BRAEMAR.dcm" };
        public static readonly string[] vhMedicalExtensions = { ".dcm" };

        /// <summary>
        /// Two single-name alternatives that share one extension list.
        /// </summary>
        public static readonly string[] datrixFiles1 = { "datrix.dat" };
        public static readonly string[] datrixFiles2 = { "datrixnc.dat" };
        public static readonly string[] datrixExtensions = { ".datrix" };

        /// <summary>
        /// Two file sets that share CONFIG.DAT, plus pattern-based import names that map to the two
        /// extensions.
        /// </summary>
        public static readonly string[] datrixVx3PlusFiles = { "ekg_100.dat", "CONFIG.DAT" };
        public static readonly string[] datrixVx3PlusFiles2 = { "ECG.DAT", "CONFIG.DAT" };
        public static readonly string[] datrixVx3PlusImportFiles = { "*.dpl", "*.cfg" };
        public static readonly string[] datrixVx3PlusExtensions = { ".vxp", ".cfg" };


        public static readonly string[] edfFiles = { "*.edf" };
        public static readonly string[] edfExtensions = { ".edf" };

        public static readonly string[] jotatecFiles = { "elmera.jte" };
        public static readonly string[] jotatecExtensions = { ".jte" };

        public static readonly string[] drSchmidtFiles = { "lzekg001.dat" };
        public static readonly string[] drSchmidtFiles2 = { "lzekg002.dat" };
        public static readonly string[] drSchmidtExtensions = { ".drs" };

        /// <summary>
        /// The separator is read once at type initialization, so the value follows the platform it
        /// runs on. Unlike the other lists, the entry starts with a separator and includes the
        /// measure folder.
        /// </summary>
        public static readonly string[] telmedFiles = { Path.DirectorySeparatorChar + "measure" + Path.DirectorySeparatorChar + "ixbedex.elmera" };
        public static readonly string[] telmedExtensions = { ".elmera" };

        public static readonly string[] geMITFiles = { "*.dat", "*.hea" };
        public static readonly string[] geMITExtensions = { ".dat", ".hea" };

        /// <summary>
        /// One pattern list shared by two formats that differ only in extension.
        /// </summary>
        public static readonly string[] xmlFiles = { "*.xml" };
        public static readonly string[] xmlMTMExtensions = { ".mtm" };
        public static readonly string[] xmlMortaraExtensions = { ".mor" };

        /// <summary>
        /// These extensions are upper case, unlike the others here.
        /// </summary>
        public static readonly string[] philipsRFVExtensions = { ".RFV" };
        public static readonly string[] philipsRFEExtensions = { ".RFE" };

        public static readonly string[] ePatchFiles = { "*.efs" };
        public static readonly string[] ePatchExtensions = { ".efs" };

        public static readonly string[] apxExchangeFiles = { "ixbedeximport.cfg" };
        public static readonly string[] apxExchangeExtensions = { ".cfg" };
        /// <summary>
        /// Patterns with no matching extension list.
        /// </summary>
        public static readonly string[] generalDatFiles = { "*.dat", "*.ecg" };
    }
}
