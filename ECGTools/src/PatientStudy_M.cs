/*
 * XML mapping for per-study patient data: age, size, weight, occupation and smoking status as
 * strings, plus a nested admitting-diagnosis list. Values are written as given, with no units or
 * number formatting applied.
 */
namespace ECGTools
{
    [System.Xml.Serialization.XmlRootAttribute("PatientStudy_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
    public class PatientStudy_M
    {
        public PatientStudy_M()
        {
            // Creating the nested object here means a new study writes an
            // admitting_diagnosis_code_sequence element with no entries, and callers can add codes
            // to its list without a null check.
            this.Admitting_diagnosis_code_sequence = new Admitting_diagnosis_code_sequence();
            this.Patients_age = "";
            this.Patients_size = "";
            this.Patients_weight = "";
            this.Patients_occupation = "";
            this.Smoking_status = ""; 
        }

        [System.Xml.Serialization.XmlElementAttribute("patients_age", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Patients_age
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("patients_size", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Patients_size
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("patients_weight", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Patients_weight
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("patients_occupation", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Patients_occupation
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("smoking_status", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string Smoking_status
        {
            get;
            set;
        }

        /// <summary>
        /// The element name comes from this attribute; the nested class's XmlRoot applies only when
        /// that class is serialized on its own.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("admitting_diagnosis_code_sequence", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public Admitting_diagnosis_code_sequence Admitting_diagnosis_code_sequence
        {
            get;
            set;
        }

    }


}
