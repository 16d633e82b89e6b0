using System;
using System.Linq;

namespace ECGTools
{
    [Serializable()]
    /// <summary> Identifies a single entity from ECG, patient, or other diagnostic data. Identification is made by a
    /// value (e.g. "13126005 SCT 20090731 / Body surface potential mapping (procedure)") from a scheme (e.g. a
    /// terminology system like "SCT") of given version (e.g. "20090731"). A stable identifier is the combination of
    /// scheme designator and value, while the meaning is the explanation of the value (e.g. "Body surface potential
    /// mapping (procedure)").
    /// 
    /// If multiple codes should be linked, use grouping. Grouping is made with a negative integer value and is unique in an
    /// xml document. For example: 
    /// 
    /// <entry>
    ///        <string>Referenced_content_sequence.Code_sequence_macro1.Code_M.scheme_designator</string>
    ///        <string>apx</string>
    ///    </entry>
    ///    <entry>
    ///        <string>Referenced_content_sequence.Code_sequence_macro1.Code_M.scheme_version</string>
    ///        <string>20090731</string>
    ///    </entry>
    ///    <entry>
    ///        <string>Referenced_content_sequence.Code_sequence_macro1.Code_M.code_meaning_en</string>
    ///        <string>10-second ecg</string>
    ///    </entry>
    ///    <entry>
    ///        <string>Referenced_content_sequence.Code_sequence_macro1.Code_M.code_grouping</string>
    ///        <string>-1</string>
    ///    </entry>
    ///    <entry>
    ///        <string>Referenced_content_sequence.Code_sequence_macro2.Code_M.code_value</string>
    ///        <string>2</string>
    ///    </entry>
    ///    <entry>
    ///        <string>Referenced_content_sequence.Code_sequence_macro2.Code_M.scheme_designator</string>
    ///        <string>apx</string>
    ///    </entry>
    ///    <entry>
    ///        <string>Referenced_content_sequence.Code_sequence_macro2.Code_M.scheme_version</string>
    ///        <string>1</string>
    ///    </entry>
    ///    <entry>
    ///        <string>Referenced_content_sequence.Code_sequence_macro2.Code_M.code_grouping</string>
    ///        <string>-1</string>
    ///    </entry>
    ///    
    /// The example above illustrates two codes with explanations "10-second ecg" and "Sitzend" that are linked
    /// together.
    /// 
    /// If a code was derived by a certain evaluation/mapping device, use evaluator parameters for that. For example:
    ///    <entry>
    ///        <string>Referenced_content_sequence.Code_sequence_macro.Code_M.scheme_designator</string>
    ///        <string>apx</string>
    ///    </entry>
    ///    <entry>
    ///        <string>Referenced_content_sequence.Code_sequence_macro.Code_M.scheme_version</string>
    ///        <string>1</string>
    ///    </entry>
    ///    <entry>
    ///        <string>Referenced_content_sequence.Code_sequence_macro.Code_M.code_meaning_en</string>
    ///        <string>Sinusrhythmus</string>
    ///    </entry>
    ///    <entry>
    ///        <string>Referenced_content_sequence.Code_sequence_macro.Code_M.code_meaning_local_type</string>
    ///        <string>apx</string>
    ///    </entry>
    ///    <entry>
    ///        <string>Referenced_content_sequence.Code_sequence_macro.Code_M.code_meaning_local_result</string>
    ///        <string>APX-X FW1.1</string>
    ///    </entry>
    ///    
    /// Note, that for the language-agnostic identification of a code the combination of scheme designator and value shall
    /// be used. This way the meaning can be changed freely in the future.
    /// 
    /// Restrictions
    /// A code is uniquely identified by the values of scheme_designator, value, and scheme_version. In IxbedexMedical
    /// documents, the version is '1' and the designator is 'apx'. It usually does not make sense to use the meaning
    /// itself as an identifier, since one valid explanation may vary by context. </summary>
    public class Code
    {
        /// <summary>
        /// Not read anywhere in this class.
        /// </summary>
        private static readonly long serialVersionUID = 1875845123081649938L;

        private string codeValue;
        private string schemeDesignator;
        private string schemeVersion;
        private string codeMeaningEn;
        private string codeMeaningLocal;
        /// <summary>
        /// Designator and version expected in documents described above.
        /// </summary>
        public static readonly string APX = "apx";
        public static readonly string V1 = "1";

        public Code()
        {
        }
        
        /// <summary>
        /// Meanings stay null; the local meaning getters below need codeMeaningLocal set first.
        /// </summary>
        public Code(string codeValue, string schemeDesignator, string schemeVersion)
        {
            this.codeValue = codeValue;
            this.schemeDesignator = schemeDesignator;
            this.schemeVersion = schemeVersion;
        }

        public Code(string codeValue, string schemeDesignator, string schemeVersion, string codeMeaningEn, string codeMeaningLocal)
        {
            this.codeValue = codeValue;
            this.schemeDesignator = schemeDesignator;
            this.schemeVersion = schemeVersion;
            this.codeMeaningEn = codeMeaningEn;
            this.codeMeaningLocal = codeMeaningLocal;
        }
        
        public string getCodeValue() {
            return codeValue;
        }

        public void setCodeValue(string codeValue) {
            this.codeValue = codeValue;
        }

        /// <returns> Name of the resource being extended: for example the DCM dictionary. </returns>
        public string getSchemeDesignator() {
            return schemeDesignator;
        }

        public void setSchemeDesignator(string schemeDesignator) {
            this.schemeDesignator = schemeDesignator;
        }

        /// <summary> Version of the resource being extended: for example DICOM release 9, supplement 30. </summary>
        public string getSchemeVersion() {
            return schemeVersion;
        }

        public void setSchemeVersion(string schemeVersion) {
            this.schemeVersion = schemeVersion;
        }

        /// <summary> Meaning of the code in English language. </summary>
        /// <returns> Meaning of the code in English language. </returns>
        public string getCodeMeaningEn() {
            return codeMeaningEn;
        }

        public void setCodeMeaningEn(string codeMeaningEn) {
            this.codeMeaningEn = codeMeaningEn;
        }

        /// <summary> Meaning of the code in Local language. </summary>
        /// <returns> Meaning of the code in Local language. </returns>
        public string getCodeMeaningLocal() {
            return codeMeaningLocal;
        }

        public void setCodeMeaningLocal(string codeMeaningLocal) {
            this.codeMeaningLocal = codeMeaningLocal;
        }

        /// <returns> The type of meaning-local. </returns>
        public string getCodeMeaningLocalType() {
            // Expects "type:result" in codeMeaningLocal; without a colon IndexOf returns -1 and
            // Substring throws, and a null value throws too.
            return codeMeaningLocal.Substring(0, codeMeaningLocal.IndexOf(":")).Trim();
        }

        /// <returns> The result achieved by measurement. </returns>
        public string getCodeMeaningLocalResult() {
            // With no colon IndexOf gives -1, so the whole trimmed string is returned.
            return codeMeaningLocal.Substring(codeMeaningLocal.IndexOf(":") + 1).Trim();
        }

        /// <returns> Group values. </returns>
        public String getGroup() {
            //1668.16745.16747
            return codeValue.Substring(0, codeValue.IndexOf(".")).Trim();
        }

        /// <returns> TRUE if the code identified by the DCM dictionary id and scheme version equals. </returns>
        public bool equals(Object sender) {
            // Meaning fields are ignored, so codes differing only in wording compare equal; a null
            // argument throws.
            return (sender.GetType() == typeof(Code)) &&
                codeValue == (sender as Code).codeValue &&
                schemeVersion == (sender as Code).schemeVersion &&
                schemeDesignator == (sender as Code).schemeDesignator;
        }

        /// <returns> hash code of DCM dictionary id and scheme version. </returns>
        public int hashCode() {
            // Uses the same three fields as equals so equal codes hash alike; any null field
            // throws.
            int result = 17;
            result = 37 * result + codeValue.GetHashCode();
            result = 37 * result + schemeVersion.GetHashCode();
            result = 37 * result + schemeDesignator.GetHashCode();
            return result;
        }

    }
}
