/*
 * XML mapping for one study: instance UID, date and description as strings under Study_M. The
 * constructor sets all three to "" so each element is written even when unset, because
 * XmlSerializer omits null strings.
 */
namespace ECGTools
{
    [System.Xml.Serialization.XmlRootAttribute("Study_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
    public class Study_M
    {
        public Study_M()
        {
            this.Study_instance_uid = "";
            this.Study_date = "";
            this.Study_description = "";
        }

        [System.Xml.Serialization.XmlElementAttribute("study_instance_uid", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Study_instance_uid
        {
            get;
            set;
        }

        /// <summary>
        /// Study_date is text; no date type or format is enforced here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("study_date", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Study_date
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("study_description", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Study_description
        {
            get;
            set;
        }

    }
}
