/*
 * XML mapping for one series: instance UID, modality, date-time, protocol name and comment, all
 * strings under the Series_M element.
 */
namespace ECGTools
{
    [System.Xml.Serialization.XmlRootAttribute("Series_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
    public class Series_M
    {
        /// <summary>
        /// All five properties start as "" so each element appears when serialized, since null
        /// strings are skipped; missing elements read back as "" too.
        /// </summary>
        public Series_M()
        {
            this.Series_instance_uid = "";
            this.Modality = "";
            this.Series_date_time = "";
            this.Protocol_name = "";
            this.Series_comment = "";
        }

        [System.Xml.Serialization.XmlElementAttribute("series_instance_uid", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Series_instance_uid
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("modality", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Modality
        {
            get;
            set;
        }

        /// <summary>
        /// Series_date_time is plain text with no format imposed. Waveform_M has its own
        /// seriesDateTime, and nothing here keeps the two equal.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("series_date_time", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Series_date_time
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("protocol_name", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Protocol_name
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("series_comment", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Series_comment
        {
            get;
            set;
        }
    }
}
