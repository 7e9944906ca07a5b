/*
 * Root ReportMonthly document with report header settings. Each printed item has a label element
 * and a value element, plus the chosen stamp. All values, including SelectedStamp, are plain
 * strings, so any check on their content happens outside this class.
 */
using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
    /// <summary>
    /// XmlSerializer reads and writes each property as a child element named in its attribute. An
    /// element missing from a file leaves that property null.
    /// </summary>
    [XmlRoot("ReportMonthly")]
    public class ReportMonthlyInfo
    {
        /// <summary>
        ///  会社名称ラベル
        /// </summary>
        [XmlElement("CompanyNameLabel")]
        public string CompanyNameLabel { get; set; }

        /// <summary>
        ///  会社名称
        /// </summary>
        [XmlElement("CompanyName")]
        public string CompanyName { get; set; }

        /// <summary>
        ///  係名称ラベル
        /// </summary>
        [XmlElement("DivisionNameLabel")]
        public string DivisionNameLabel { get; set; }

        /// <summary>
        ///  係名称
        /// </summary>
        [XmlElement("DivisionName")]
        public string DivisionName { get; set; }

        /// <summary>
        ///  社員名称ラベル
        /// </summary>
        [XmlElement("EmployeeNameLabel")]
        public string EmployeeNameLabel { get; set; }

        /// <summary>
        ///  社員名称
        /// </summary>
        [XmlElement("EmployeeName")]
        public string EmployeeName { get; set; }

        /// <summary>
        ///  社員番号・記号ラベル
        /// </summary>
        [XmlElement("EmployeeCode")]
        public string EmployeeCode { get; set; }

        /// <summary>
        /// メールアドレスラベル
        /// </summary>
        [XmlElement("MailAddressLabel")]
        public string MailAddressLabel { get; set; }

        /// <summary>
        /// メールアドレス
        /// </summary>
        [XmlElement("MailAddress")]
        public string MailAddress { get; set; }

        /// <summary>
        ///  選択した押印:0=会社印,1=ゴム印,2=社員印,3=係印
        /// </summary>
        [XmlElement("SelectedStamp")]
        public string SelectedStamp { get; set; }
    }
}
