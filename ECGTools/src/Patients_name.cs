/*
 * Wraps one Name_M under a patients_name element. The constructor gives it empty first and last
 * names, so a new object writes both name elements.
 */
namespace ECGTools
{
    [System.Xml.Serialization.XmlRootAttribute("patients_name", Namespace = "http://www.ixbedexmedical.com/amt:")]
    public class Patients_name
    {
        [System.Xml.Serialization.XmlElementAttribute("Name_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public Name_M Name_M
        {
            get;
            set;
        }

        public Patients_name()
        {
            Name_M = new Name_M
            {
                First_names = string.Empty,
                Last_name = string.Empty
            };
        }
    }
}
