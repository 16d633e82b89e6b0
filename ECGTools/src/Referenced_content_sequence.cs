/*
 * Holds one referenced SOP instance UID for XML. It starts as an empty string so the element is
 * written even when unset, since XmlSerializer omits null strings.
 */
namespace ECGTools
{
    [System.Xml.Serialization.XmlRootAttribute("referenced_content_sequence", Namespace = "http://www.ixbedexmedical.com/amt:")]
    public class Referenced_content_sequence
    {
        public Referenced_content_sequence()
        {
            Referenced_sop_instance_uid = string.Empty;
        }

        [System.Xml.Serialization.XmlElementAttribute("referenced_sop_instance_uid", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Referenced_sop_instance_uid
        {
            get;
            set;
        }
    }
}
