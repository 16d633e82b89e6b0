/*
 * Holds one coded entry (value, scheme designator, scheme version, meaning) as XML, built either
 * empty for the serializer or filled from a Code object; Admitting_diagnosis_code_sequence keeps a
 * list of these.
 */
namespace ECGTools
{
    [System.Xml.Serialization.XmlRootAttribute("Code_Sequence_Macro_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
    public class Code_Sequence_Macro_M
    {
        /// <summary>
        /// Empty strings make every element appear on serialization, even before any value is set.
        /// </summary>
        public Code_Sequence_Macro_M()
        {
            this.Code_value = "";
            this.Coding_scheme_designator = "";
            this.Coding_scheme_version = "";
            this.Code_meaning = "";
        }
        /// <summary>
        /// Copies the four fields from the Code getters. When code is null nothing is assigned and
        /// all four properties stay null, so, unlike with the parameterless constructor, the object
        /// then writes none of the four elements.
        /// </summary>
        public Code_Sequence_Macro_M(Code code)
        {
            if (code != null)
            {
                this.Code_value = code.getCodeValue();
                this.Coding_scheme_designator = code.getSchemeDesignator();
                this.Coding_scheme_version = code.getSchemeVersion();
                this.Code_meaning = code.getCodeMeaningEn();
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("code_value", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Code_value
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("coding_scheme_designator", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Coding_scheme_designator
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("coding_scheme_version", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Coding_scheme_version
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("code_meaning", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Code_meaning
        {
            get;
            set;
        }
    }
}
