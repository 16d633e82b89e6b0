/*
 * Defines the XML root of an ELMERA document for XmlSerializer, with one property per module
 * element and three attributes for namespace and schema location. None of the modules is created
 * by the class, so each stays null until assigned and is then omitted when serialized.
 * ToolsRecMIT.updateELMERA and updateMIT read and write Content_M, Series_M, Study_M and
 * Equipment_M without null checks. updateMIT also reads InstitutionAddress_M, but only inside its
 * try block, so callers must fill the modules the method will touch beforehand.
 */
using System.Xml.Serialization;


namespace ECGTools
{
    [XmlRoot(ElementName = "ELMERA", Namespace = "http://www.ixbedexmedical.com/amt:")]
    public class ELMERA
    {
        /// <summary>
        /// Filled or read by ToolsRecMIT.updateELMERA and updateMIT, which create only this member
        /// when missing.
        /// </summary>
        [XmlElement(ElementName = "Waveform_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public Waveform_M Waveform_M { get; set; }
        [XmlElement(ElementName = "Patient_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public Patient_M Patient_M { get; set; }
        [XmlElement(ElementName = "ClinicalTrialSubject_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public ClinicalTrialSubject_M ClinicalTrialSubject_M { get; set; }
        /// <summary>
        /// Content_M, Series_M, Study_M and Equipment_M are dereferenced directly by ToolsRecMIT.
        /// If any of them is null, those methods throw NullReferenceException.
        /// </summary>
        [XmlElement(ElementName = "Medical_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public Medical_M Medical_M { get; set; }
        [XmlElement(ElementName = "Study_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public Study_M Study_M { get; set; }
        [XmlElement(ElementName = "PatientStudy_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public PatientStudy_M PatientStudy_M { get; set; }
        [XmlElement(ElementName = "Series_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public Series_M Series_M { get; set; }
        [XmlElement(ElementName = "Equipment_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public Equipment_M Equipment_M { get; set; }
        [XmlElement(ElementName = "InstitutionAddress_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public InstitutionAddress_M InstitutionAddress_M { get; set; }
        [XmlElement(ElementName = "Content_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public Content_M Content_M { get; set; }
        /// <summary>
        /// Serialized as an attribute literally named xmlns with no namespace prefix.
        /// </summary>
        [XmlAttribute(AttributeName = "xmlns")]
        public string Xmlns { get; set; }
        /// <summary>
        /// Placing this attribute in the xmlns namespace makes it serialize as the xmlns:xsi prefix
        /// declaration.
        /// </summary>
        [XmlAttribute(AttributeName = "xsi", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Xsi { get; set; }
        /// <summary>
        /// Placed in the XML Schema instance namespace, so it is written as xsi:schemaLocation.
        /// </summary>
        [XmlAttribute(AttributeName = "schemaLocation", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
        public string SchemaLocation { get; set; }
    }
}
