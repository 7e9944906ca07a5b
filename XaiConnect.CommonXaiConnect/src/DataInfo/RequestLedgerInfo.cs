using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
    /// <summary>
    /// Maps an XML root named RequestLedger: int codes for the request origin, type and filter
    /// type, plus string date, mail address, distinct code and approval key. The class has no
    /// logic.
    /// </summary>
    [XmlRoot("RequestLedger")]
    public class RequestLedgerInfo
    {
        [XmlElement("RequestFrom")]
        public int RequestFrom { get; set; }
        [XmlElement("RequestType")]
        public int RequestType { get; set; }
        [XmlElement("Date")]
        public string Date { get; set; }
        [XmlElement("MailAddress")]
        public string MailAddress { get; set; }
        [XmlElement("DistinctCode")]
        public string DistinctCode { get; set; }
        [XmlElement("FilterType")]
        public int FilterType { get; set; }
        [XmlElement("ApprovalKey")]
        public string ApprovalKey { get; set; }
    }
}
