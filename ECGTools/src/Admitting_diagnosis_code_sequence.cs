/*
 * XML-serializable container for a list of coded entries. The constructor starts with an empty
 * list, so items can be added at once, and an empty list writes no Code_Sequence_Macro_M child
 * elements.
 */
using System.Collections.Generic;

namespace ECGTools
{
    [System.Xml.Serialization.XmlRootAttribute("admitting_diagnosis_code_sequence", Namespace = "http://www.ixbedexmedical.com/amt:")]
    public class Admitting_diagnosis_code_sequence
    {
        public Admitting_diagnosis_code_sequence() { this.Code_Sequence_Macro_M = new System.Collections.Generic.List<Code_Sequence_Macro_M>(); }
        [System.Xml.Serialization.XmlElementAttribute("Code_Sequence_Macro_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public System.Collections.Generic.List<Code_Sequence_Macro_M> Code_Sequence_Macro_M
        {
            get;
            set;
        }
    }


}
