/*
 * XML mapping for waveform attributes: bits allocated and stored, sample and channel counts, one
 * channel maximum and minimum, originality, sensitivity, sampling frequency and two date-times.
 * Its property and element names are lower camel-case, where most other classes here use
 * snake_case elements. Every value, numeric ones included, is a string, so callers format numbers
 * and dates before assigning and parse them after reading; the class neither converts nor relates
 * the values.
 */
namespace ECGTools
{
    [System.Xml.Serialization.XmlRootAttribute("Waveform_M", Namespace = "http://www.ixbedexmedical.com/amt:")]
    public class Waveform_M
    {
        /// <summary>
        /// All eleven properties start as "" so each element is written when unset, since
        /// XmlSerializer skips null strings, and missing elements deserialize as "".
        /// </summary>
        public Waveform_M()
        {
            this.waveformBitsAllocated = "";
            this.waveformBitsStored = "";
            this.numberOfWaveformSamples = "";
            this.numberOfWaveformChannels = "";
            this.channelMaximumValue1 = "";
            this.channelMinimumValue1 = "";
            this.waveformOriginality = "";
            this.channelSensitivity = "";
            this.samplingFrequency = "";
            this.acquisitionDateTime = "";
            this.seriesDateTime = "";
        }

        [System.Xml.Serialization.XmlElementAttribute("waveformBitsAllocated", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string waveformBitsAllocated
        {
            get;
            set;
        }

        /// <summary>
        /// No rule here ties waveformBitsStored to waveformBitsAllocated; any text is accepted for
        /// both.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("waveformBitsStored", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string waveformBitsStored
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("numberOfWaveformSamples", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string numberOfWaveformSamples
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("numberOfWaveformChannels", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string numberOfWaveformChannels
        {
            get;
            set;
        }

        /// <summary>
        /// Only this one maximum and minimum pair exists, whatever numberOfWaveformChannels holds.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("channelMaximumValue1", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string channelMaximumValue1
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("channelMinimumValue1", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string channelMinimumValue1
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("waveformOriginality", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string waveformOriginality
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("channelSensitivity", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string channelSensitivity
        {
            get;
            set;
        }

        /// <summary>
        /// samplingFrequency is text, so a rate such as 250 is stored as the string "250".
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("samplingFrequency", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string samplingFrequency
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("acquisitionDateTime", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string acquisitionDateTime
        {
            get;
            set;
        }

        /// <summary>
        /// seriesDateTime is kept apart from Series_M.Series_date_time; nothing in this class fills
        /// one from the other.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("seriesDateTime", Namespace = "http://www.ixbedexmedical.com/amt:")]
        public string seriesDateTime
        {
            get;
            set;
        }
    }
}
