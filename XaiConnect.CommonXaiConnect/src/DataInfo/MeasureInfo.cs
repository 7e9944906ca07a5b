/*
 * Root Measure document for one measurement: its key, the detector profile, a report key, three
 * image names, a comment, a DataKind number, and one slot for each data type (MData333, MData702,
 * MData707, MData304). Each slot is a separate element that XmlSerializer leaves out when it is
 * null. This class does not link DataKind to the slot that is filled.
 */
using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
    [XmlRoot("Measure")]
    public class MeasureInfo
    {
        [XmlElement("MeasureKey")]
        public string MeasureKey { get; set; }

        [XmlElement("Profile")]
        public ProfileInfo Profile { get; set; }

        [XmlElement("ReportKey")]
        public string ReportKey { get; set; }

        [XmlElement("ImageName1")]
        public string ImageName1 { get; set; }

        [XmlElement("ImageName2")]
        public string ImageName2 { get; set; }

        [XmlElement("ImageName3")]
        public string ImageName3 { get; set; }

        [XmlElement("Comment")]
        public string Comment { get; set; }

        [XmlElement("DataKind")]
        public int DataKind { get; set; }

        [XmlElement("MData333")]
        public Data333 MData333 { get; set; }

        [XmlElement("MData702")]
        public Data702 MData702 { get; set; }

        [XmlElement("MData707")]
        public Data707 MData707 { get; set; }

        [XmlElement("MData304")]
        public Data304 MData304 { get; set; }
    }
}
