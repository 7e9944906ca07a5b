/*
 * Holds the extra header items of a monthly report as text slots that can be read from XML under a
 * ReportMonthly root. Company, division, employee name and mail address each have a label slot and
 * a value slot, while EmployeeCode has a value slot only. The constructor only creates default
 * PdfTypeText objects and sets no positions, unlike Pdf333. Any Left and Bottom values are
 * therefore those of a new PdfTypeText unless the XML or the calling code sets them.
 */
using System.Xml;
using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Format
{
    /// <summary>
    /// 月間報告書用拡張データ項目
    /// </summary>
    [XmlRootAttribute("ReportMonthly")]
    public class PdfReportMonthly
    {
        /// <summary>
        /// 会社名
        /// </summary>
        [XmlElement("CompanyNameLabel")]
        public PdfTypeText CompanyNameLabel { get; set; }
        /// <summary>
        /// 会社名
        /// </summary>
        [XmlElement("CompanyName")]
        public PdfTypeText CompanyName { get; set; }

        /// <summary>
        /// 部署名
        /// </summary>
        [XmlElement("DivisionNameLabel")]
        public PdfTypeText DivisionNameLabel { get; set; }
        /// <summary>
        /// 部署名
        /// </summary>
        [XmlElement("DivisionName")]
        public PdfTypeText DivisionName { get; set; }

        /// <summary>
        /// 報告者名
        /// </summary>
        [XmlElement("EmployeeNameLabel")]
        public PdfTypeText EmployeeNameLabel { get; set; }
        /// <summary>
        /// 報告者名
        /// </summary>
        [XmlElement("EmployeeName")]
        public PdfTypeText EmployeeName { get; set; }

        /// <summary>
        /// 報告者社員番号
        /// </summary>
        [XmlElement("EmployeeCode")]
        public PdfTypeText EmployeeCode { get; set; }

        /// <summary>
        /// メールアドレス
        /// </summary>
        [XmlElement("MailAddressLabel")]
        public PdfTypeText MailAddressLabel { get; set; }
        /// <summary>
        /// メールアドレス
        /// </summary>
        [XmlElement("MailAddress")]
        public PdfTypeText MailAddress { get; set; }

        /// <summary>
        /// XmlSerializer runs this constructor before it reads any elements. Slots missing from the
        /// XML keep these default objects, so no property is left null.
        /// </summary>
        public PdfReportMonthly()
        {
            CompanyNameLabel = new PdfTypeText();
            CompanyName = new PdfTypeText();
            DivisionNameLabel = new PdfTypeText();
            DivisionName = new PdfTypeText();
            EmployeeNameLabel = new PdfTypeText();
            EmployeeName = new PdfTypeText();
            EmployeeCode = new PdfTypeText();
            MailAddressLabel = new PdfTypeText();
            MailAddress = new PdfTypeText();
        }
    }
}
