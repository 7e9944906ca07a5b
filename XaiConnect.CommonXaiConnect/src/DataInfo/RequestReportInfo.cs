/*
 * Root RequestReport document describing one request about a gas detector: who is asking, the
 * serial number, the kind of request, the data date, a mail address, the filter flag and an
 * approval key.
 */
using System.Xml.Serialization;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
    /// <summary>
    /// RequestType and FilterType are plain ints, so this class stores values outside the
    /// documented ones without any check. Date is kept as a string.
    /// </summary>
    [XmlRoot("RequestReport")]
    public class RequestReportInfo
    {
        /// <summary>
        ///  要求元
        /// </summary>
        [XmlElement("RequestFrom")]
        public int RequestFrom { get; set; }

        /// <summary>
        ///  検定対象機器シリアルNo
        /// </summary>
        [XmlElement("GasDetectorSerialNo")]
        public string GasDetectorSerialNo { get; set; }

        /// <summary>
        ///  要求種類(1:見積, 2:取得)
        /// </summary>
        [XmlElement("RequestType")]
        public int RequestType { get; set; }

        /// <summary>
        /// 取得データ日付
        /// </summary>
        [XmlElement("Date")]
        public string Date { get; set; }

        /// <summary>
        /// メールアドレス
        /// </summary>
        [XmlElement("MailAddress")]
        public string MailAddress { get; set; }

        /// <summary>
        /// フィルター申請の有無(0:申請無し, 1:申請有り)
        /// </summary>
        [XmlElement("FilterType")]
        public int FilterType { get; set; }

        /// <summary>
        ///  認証キー
        /// </summary>
        [XmlElement("ApprovalKey")]
        public string ApprovalKey { get; set; }

    }
}
