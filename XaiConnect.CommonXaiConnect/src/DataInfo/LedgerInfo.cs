/*
 * Maps an XML root named LedgerInfo: an int edit type code plus string fields for a detector
 * serial number, detector type, mail address and distinct code. The class holds data only.
 */
using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
    [XmlRoot("LedgerInfo")]
    public class LedgerInfo
    {
        [XmlElement("EditType")]
        public int EditType { get; set; }
        [XmlElement("GasDetectorSerialNo")]
        public string GasDetectorSerialNo { get; set; }
        [XmlElement("GasDetectorType")]
        public string GasDetectorType { get; set; }
        [XmlElement("MailAddress")]
        public string MailAddress { get; set; }
        [XmlElement("DistinctCode")]
        public string DistinctCode { get; set; }
    }
}
