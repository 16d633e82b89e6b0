/*
 * XML mapping for the equipment that produced a recording: manufacturer, institution and
 * department, model name, serial number and software versions, each a plain string written as a
 * child element of Equipment_M.
 */
namespace ECGTools
{
    [System.Xml.Serialization.XmlRootAttribute("Equipment_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
    public class Equipment_M
    {
        /// <summary>
        /// All six properties start as empty strings so XmlSerializer writes each element even when
        /// unset, since it skips null strings. Reading XML also runs this constructor, so absent
        /// elements come back as "".
        /// </summary>
        public Equipment_M()
        {
            this.Manufacturer = "";
            this.Institution_name = "";
            this.Institutional_department_name = "";
            this.Manufacturers_model_name = "";
            this.Device_serial_number = "";
            this.Software_versions = "";
        }

        [System.Xml.Serialization.XmlElementAttribute("manufacturer", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Manufacturer
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("institution_name", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Institution_name
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("institutional_department_name", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Institutional_department_name
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("manufacturers_model_name", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Manufacturers_model_name
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("device_serial_number", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Device_serial_number
        {
            get;
            set;
        }

        /// <summary>
        /// Software_versions is a single string; the class keeps no list, so several versions are
        /// held only as whatever joined text the caller assigns.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("software_versions", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Software_versions
        {
            get;
            set;
        }

    }
}
