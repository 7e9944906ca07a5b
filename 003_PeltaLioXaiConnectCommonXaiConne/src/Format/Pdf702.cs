using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Format
{
    /// <summary>
    /// Layout for the 702 report, read with XmlSerializer; the element names must match the layout
    /// file, and renaming a property alone does not break that mapping.
    /// </summary>
    [XmlRoot("Type702")]
    public class Pdf702
    {
        /// <summary>
        /// Elements are created here so a layout file that leaves one out still yields an object
        /// instead of null; XmlSerializer replaces them with the elements that are present.
        /// </summary>
        public Pdf702()
        {
            LogData = new PdfTypeText();
            DateTime = new PdfTypeText();
            FinalBumpTestDate = new PdfTypeText();
            FinalBumpTestResult = new PdfTypeText();
            DetectorSN = new PdfTypeText();
            DetectorModelName = new PdfTypeText();
            CompanyName = new PdfTypeText();
            DivisionName = new PdfTypeText();
            RapporteurName = new PdfTypeText();
            EmployeeCode = new PdfTypeText();
            Image1 = new PdfTypeImage();
            Image2 = new PdfTypeImage();
            Image3 = new PdfTypeImage();
            GasKindId = new PdfTypeText();
            WarningCount = new PdfTypeText();
            PeekLevel = new PdfTypeText();
            Comment = new PdfTypeMultiText();
            ChartImage = new PdfTypeImage();
            Page = new PdfTypeText();
        }

        [XmlElement("LogData")]
        public PdfTypeText LogData { get; set; }

        [XmlElement("DateTime")]
        public PdfTypeText DateTime { get; set; }

        [XmlElement("FinalBumpTestDate")]
        public PdfTypeText FinalBumpTestDate { get; set; }

        [XmlElement("FinalBumpTestResult")]
        public PdfTypeText FinalBumpTestResult { get; set; }

        [XmlElement("DetectorSN")]
        public PdfTypeText DetectorSN { get; set; }

        [XmlElement("DetectorModelName")]
        public PdfTypeText DetectorModelName { get; set; }

        [XmlElement("CompanyName")]
        public PdfTypeText CompanyName { get; set; }

        [XmlElement("DivisionName")]
        public PdfTypeText DivisionName { get; set; }

        [XmlElement("RapporteurName")]
        public PdfTypeText RapporteurName { get; set; }

        [XmlElement("EmployeeCode")]
        public PdfTypeText EmployeeCode { get; set; }

        [XmlElement("Image1")]
        public PdfTypeImage Image1 { get; set; }

        [XmlElement("Image2")]
        public PdfTypeImage Image2 { get; set; }

        [XmlElement("Image3")]
        public PdfTypeImage Image3 { get; set; }

        /// <summary>
        /// Gas kind appears only in this layout; Pdf707 has no such element.
        /// </summary>
        [XmlElement("GasKindId")]
        public PdfTypeText GasKindId { get; set; }

        [XmlElement("WarningCount")]
        public PdfTypeText WarningCount { get; set; }

        [XmlElement("PeekLevel")]
        public PdfTypeText PeekLevel { get; set; }

        [XmlElement("Comment")]
        public PdfTypeMultiText Comment { get; set; }

        /// <summary>
        /// Box of the chart image, printed when the report has charts.
        /// </summary>
        [XmlElement("ChartImage")]
        public PdfTypeImage ChartImage { get; set; }

        [XmlElement("Page")]
        public PdfTypeText Page { get; set; }
    }

    /// <summary>
    /// Layout for the 707 report, the same as the 702 layout except that it has no GasKindId or
    /// ChartImage.
    /// </summary>
    [XmlRoot("Type707")]
    public class Pdf707
    {
        public Pdf707()
        {
            LogData = new PdfTypeText();
            DateTime = new PdfTypeText();
            FinalBumpTestDate = new PdfTypeText();
            FinalBumpTestResult = new PdfTypeText();
            DetectorSN = new PdfTypeText();
            DetectorModelName = new PdfTypeText();
            CompanyName = new PdfTypeText();
            DivisionName = new PdfTypeText();
            RapporteurName = new PdfTypeText();
            EmployeeCode = new PdfTypeText();
            Image1 = new PdfTypeImage();
            Image2 = new PdfTypeImage();
            Image3 = new PdfTypeImage();
            WarningCount = new PdfTypeText();
            PeekLevel = new PdfTypeText();
            Comment = new PdfTypeMultiText();
            Page = new PdfTypeText();
        }

        [XmlElement("LogData")]
        public PdfTypeText LogData { get; set; }

        [XmlElement("DateTime")]
        public PdfTypeText DateTime { get; set; }

        [XmlElement("FinalBumpTestDate")]
        public PdfTypeText FinalBumpTestDate { get; set; }

        [XmlElement("FinalBumpTestResult")]
        public PdfTypeText FinalBumpTestResult { get; set; }

        [XmlElement("DetectorSN")]
        public PdfTypeText DetectorSN { get; set; }

        [XmlElement("DetectorModelName")]
        public PdfTypeText DetectorModelName { get; set; }

        [XmlElement("CompanyName")]
        public PdfTypeText CompanyName { get; set; }

        [XmlElement("DivisionName")]
        public PdfTypeText DivisionName { get; set; }

        [XmlElement("RapporteurName")]
        public PdfTypeText RapporteurName { get; set; }

        [XmlElement("EmployeeCode")]
        public PdfTypeText EmployeeCode { get; set; }

        [XmlElement("Image1")]
        public PdfTypeImage Image1 { get; set; }

        [XmlElement("Image2")]
        public PdfTypeImage Image2 { get; set; }

        [XmlElement("Image3")]
        public PdfTypeImage Image3 { get; set; }

        [XmlElement("WarningCount")]
        public PdfTypeText WarningCount { get; set; }

        [XmlElement("PeekLevel")]
        public PdfTypeText PeekLevel { get; set; }

        [XmlElement("Comment")]
        public PdfTypeMultiText Comment { get; set; }

        [XmlElement("Page")]
        public PdfTypeText Page { get; set; }
    }

    /// <summary>
    /// Layout for a comment-only page, holding just the comment block and the page number.
    /// </summary>
    [XmlRoot("Comment")]
    public class PdfComment
    {
        /// <summary>
        /// Both parts are created up front so a layout with an empty Comment element still gives
        /// usable objects.
        /// </summary>
        public PdfComment()
        {
            Comment = new PdfTypeMultiText();
            Page = new PdfTypeText();
        }

        [XmlElement("Comment")]
        public PdfTypeMultiText Comment { get; set; }

        [XmlElement("Page")]
        public PdfTypeText Page { get; set; }
    }
}
