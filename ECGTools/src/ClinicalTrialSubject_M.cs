/*
 * Maps a clinical-trial subject record to XML as seven string properties, each written as a child
 * element of ClinicalTrialSubject_M in the shared namespace. The class holds text only and does no
 * checking or formatting of the identifiers it carries.
 */
namespace ECGTools
{
    [System.Xml.Serialization.XmlRootAttribute("ClinicalTrialSubject_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
    public class ClinicalTrialSubject_M
    {
        /// <summary>
        /// Every property starts as an empty string rather than null because XmlSerializer skips
        /// null strings; with "" a new object writes all seven elements, the unset ones as empty
        /// tags. The serializer also calls this constructor when reading, so elements missing from
        /// the input stay "" instead of null.
        /// </summary>
        public ClinicalTrialSubject_M()
        {
            this.Clinical_trial_sponsor_name = "";
            this.Clinical_trial_protocol_id = "";
            this.Clinical_trial_protocol_name = "";
            this.Clinical_trial_site_id = "";
            this.Clinical_trial_site_name = "";
            this.Clinical_trial_subject_id = "";
            this.Clinical_trial_subject_reading_id = "";
        }

        [System.Xml.Serialization.XmlElementAttribute("clinical_trial_sponsor_name", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Clinical_trial_sponsor_name
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("clinical_trial_protocol_id", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Clinical_trial_protocol_id
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("clinical_trial_protocol_name", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Clinical_trial_protocol_name
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("clinical_trial_site_id", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Clinical_trial_site_id
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("clinical_trial_site_name", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Clinical_trial_site_name
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("clinical_trial_subject_id", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Clinical_trial_subject_id
        {
            get;
            set;
        }

        /// <summary>
        /// The C# name can change freely; the element name in the attribute is what readers and
        /// writers of the XML match on.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("clinical_trial_subject_reading_id", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Clinical_trial_subject_reading_id
        {
            get;
            set;
        }
    }
}
