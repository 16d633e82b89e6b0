/*
 * XML mapping of an institution's address, contact details and several identifiers as eighteen
 * string properties under the InstitutionAddress_M element. Each property carries its own element
 * name, and the constructor sets every one to an empty string, so a fresh object serializes a
 * complete but empty record. Nothing here parses or checks the values; phone numbers, e-mail
 * addresses, the URL and the time-zone id are stored exactly as assigned.
 */
namespace ECGTools
{
    [System.Xml.Serialization.XmlRootAttribute("InstitutionAddress_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
    public class InstitutionAddress_M
    {
        /// <summary>
        /// All eighteen properties are set here because XmlSerializer leaves out null strings and
        /// also calls this constructor when reading, so elements absent from the input stay "". The
        /// order of these assignments has no effect on the element order in the output.
        /// </summary>
        public InstitutionAddress_M()
        {
            this.Street = "";
            this.City = "";
            this.Region = "";
            this.Country = "";
            this.Language = "";
            this.Postal_code = "";
            this.Phone = "";
            this.Mobile_phone = "";
            this.Fax = "";
            this.Email = "";
            this.CcEmail = "";
            this.Reply = "";
            this.Web_url = "";
            this.Apx_id = "";
            this.Kkh_id = "";
            this.Lkknb_id = "";
            this.External_id = "";
            this.TimezoneId = "";
        }

        /// <summary>
        /// Declared first but assigned last in the constructor. The XML element is time_zone_id,
        /// unlike the C# name, so renaming the property leaves the output unchanged while editing
        /// the attribute string changes it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("time_zone_id", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string TimezoneId
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("street", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Street
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("city", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string City
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("region", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Region
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("country", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Country
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("language", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Language
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("postal_code", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Postal_code
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("phone", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Phone
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("mobile_phone", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Mobile_phone
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("fax", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Fax
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("email", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Email
        {
            get;
            set;
        }

        /// <summary>
        /// The element name ccEmail is camel-case unlike its snake_case neighbours; XML names are
        /// case-sensitive, so it must be matched exactly.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ccEmail", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string CcEmail
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("reply", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Reply
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("web_url", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Web_url
        {
            get;
            set;
        }

        /// <summary>
        /// Apx_id, Kkh_id and Lkknb_id map to elements with the same names in lower case and are
        /// plain strings like the rest.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("apx_id", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Apx_id
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("kkh_id", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Kkh_id
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("lkknb_id", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Lkknb_id
        {
            get;
            set;
        }

        /// <summary>
        /// External_id is one string, so the class holds at most one external identifier.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("external_id", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string External_id
        {
            get;
            set;
        }

    }
}
