/*
 * Holds first and last names for XML. With no constructor both start null and are omitted when
 * serialized; Patients_name fills them with empty strings.
 */
namespace ECGTools
{
    [System.Xml.Serialization.XmlRootAttribute("Name_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
    public class Name_M
    {

        [System.Xml.Serialization.XmlElementAttribute("first_names", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string First_names
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("last_name", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Last_name
        {
            get;
            set;
        }
    }
}
