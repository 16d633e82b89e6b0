/*
 * XML mapping for patient identity: a nested name plus birth date, patient id, sex, another id and
 * comments as strings.
 */
namespace ECGTools
{
    [System.Xml.Serialization.XmlRootAttribute("Patient_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
    public class Patient_M
    {
        /// <summary>
        /// Only the name is created here; the five string properties stay null, and XmlSerializer
        /// omits null strings, so until they are set a serialized patient carries just the
        /// patients_name element. The other model classes here start their strings as "" instead.
        /// </summary>
        public Patient_M()
        {
            Patients_name = new Patients_name();
        }

        [System.Xml.Serialization.XmlElementAttribute("patients_name", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public Patients_name Patients_name
        {
            get;
            set;
        }

        /// <summary>
        /// The birth date is a string, so its format is whatever the caller assigns.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("patients_birth_date", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Patients_birth_date
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("patient_id", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Patient_id
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("patients_sex", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Patients_sex
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("other_id", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Other_id
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("patient_comments", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Patient_comments
        {
            get;
            set;
        }
    }
}
