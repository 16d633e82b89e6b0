/*
 * Maps the content module of an ELMERA document to XML through XmlSerializer, with every element
 * in the same document namespace. It holds SOP identifiers, acquisition and content timestamps,
 * file extension, MIME type, content URL and a signature as strings, plus a nested
 * referenced-content sequence. ToolsRecMIT writes the acquisition timestamp into this object, so
 * an ELMERA passed there must already carry a Content_M instance.
 */
using System.Xml.Serialization;


namespace ECGTools
{
    [XmlRoot(ElementName = "Content_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
    public class Content_M
    {
        /// <summary>
        /// Starts every string as empty rather than null and creates the nested sequence.
        /// XmlSerializer leaves out null reference members but writes empty strings as empty
        /// elements, so a fresh instance serializes with every element present.
        /// </summary>
        public Content_M()
        {
            Referenced_content_sequence = new Referenced_content_sequence();
            Sop_instance_uid = "";
            Sop_class_uid = "";
            Instance_number = "";
            // Overwritten by ToolsRecMIT.updateELMERA and updateMIT with the recording time in
            // RecorderConstants.XMLDATEDISPLAYFORMAT.
            Acquisition_date_time = "";
            Content_date_time = "";
            Extension = "";
            Mime_type = "";
            Content_url = "";
            Signature = "";
        }
        [XmlElement(ElementName = "sop_instance_uid", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Sop_instance_uid { get; set; }
        [XmlElement(ElementName = "sop_class_uid", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Sop_class_uid { get; set; }
        [XmlElement(ElementName = "instance_number", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Instance_number { get; set; }
        [XmlElement(ElementName = "acquisition_date_time", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Acquisition_date_time { get; set; }
        [XmlElement(ElementName = "content_date_time", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Content_date_time { get; set; }
        [XmlElement(ElementName = "extension", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Extension { get; set; }
        [XmlElement(ElementName = "mime_type", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Mime_type { get; set; }
        [XmlElement(ElementName = "content_url", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Content_url { get; set; }
        [XmlElement(ElementName = "signature", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Signature { get; set; }
        /// <summary>
        /// Unlike the other modules of ELMERA, this nested object always exists after construction,
        /// so callers can set its members without a null check.
        /// </summary>
        [XmlElement(ElementName = "referenced_content_sequence", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public Referenced_content_sequence Referenced_content_sequence { get; set; }
    }
}
