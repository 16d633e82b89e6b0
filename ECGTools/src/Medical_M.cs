/*
 * XML mapping for a patient's medical notes: alerts, contrast allergies, extra history, pregnancy
 * status, special needs and patient state, all free text under the Medical_M element.
 */
namespace ECGTools
{
    [System.Xml.Serialization.XmlRootAttribute("Medical_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
    public class Medical_M
    {
        /// <summary>
        /// Each of the six properties starts as "" so every element is written when unset, since
        /// XmlSerializer omits null strings; deserialized objects also keep "" for missing
        /// elements.
        /// </summary>
        public Medical_M()
        {
            this.Medical_alerts = "";
            this.Contrast_allergies = "";
            this.Additional_patient_history = "";
            this.Pregnancy_status = "";
            this.Special_needs = "";
            this.Patient_state = "";
        }

        [System.Xml.Serialization.XmlElementAttribute("medical_alerts", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Medical_alerts
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("contrast_allergies", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Contrast_allergies
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("additional_patient_history", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Additional_patient_history
        {
            get;
            set;
        }

        /// <summary>
        /// Pregnancy_status is a string, not a flag or enum, so whatever text the caller assigns is
        /// written as is.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("pregnancy_status", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Pregnancy_status
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("special_needs", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Special_needs
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("patient_state", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Patient_state
        {
            get;
            set;
        }
    }
}
