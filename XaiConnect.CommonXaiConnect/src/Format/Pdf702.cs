/*
 * Holds the default positions for fields on the 702 and 707 report pages and on a comment-only
 * page, as objects that XmlSerializer fills from a layout file. Each class sets every box in its
 * constructor, so any element the file leaves out keeps these coordinates. Pdf702 and Pdf707 keep
 * separate copies of the shared values, so editing one constructor does not move anything in the
 * other.
 */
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
            // Header text rows step down by 15 units: 810, 795, 780, 765, 750 and 735, with a left
            // column at 40 and a second column at 300. Only the 810 row is split differently, at
            // 40 and 70.
            LogData = new PdfTypeText { Left = 40, Bottom = 810 };
            DateTime = new PdfTypeText { Left = 70, Bottom = 810 };
            FinalBumpTestDate = new PdfTypeText { Left = 110, Bottom = 795 };
            FinalBumpTestResult = new PdfTypeText { Left = 350, Bottom = 795 };
            DetectorSN = new PdfTypeText { Left = 40, Bottom = 780 };
            DetectorModelName = new PdfTypeText { Left = 300, Bottom = 780 };
            CompanyName = new PdfTypeText { Left = 40, Bottom = 765 };
            DivisionName = new PdfTypeText { Left = 300, Bottom = 765 };
            RapporteurName = new PdfTypeText { Left = 40, Bottom = 750 };
            EmployeeCode = new PdfTypeText { Left = 300, Bottom = 750 };
            // The three images are 160 wide, at Left 40, 217 and 395. That leaves gaps of 17 and
            // 18, and the last box ends at 395 + 160 = 555.
            Image1 = new PdfTypeImage { Left = 40, Bottom = 570, Width = 160, Height = 120 };
            Image2 = new PdfTypeImage { Left = 217, Bottom = 570, Width = 160, Height = 120 };
            Image3 = new PdfTypeImage { Left = 395, Bottom = 570, Width = 160, Height = 120 };
            GasKindId = new PdfTypeText { Left = 40, Bottom = 735 };
            WarningCount = new PdfTypeText { Left = 300, Bottom = 735 };
            PeekLevel = new PdfTypeText { Left = 450, Bottom = 735 };
            // Five rows 12 apart put 4 × 12 = 48 units between the first and last row. These
            // values are lost once the file has a Comment element, because the serializer then
            // builds a new object for it.
            Comment = new PdfTypeMultiText { Left = 40, Bottom = 550, RowStringCount = 40, RowCount = 5, RowInterval = 12 };
            // 40 + 515 = 555, so the chart's right edge lines up with the right edge of Image3.
            ChartImage = new PdfTypeImage { Left = 40, Bottom = 60, Width = 515, Height = 370 };
            Page = new PdfTypeText { Left = 520, Bottom = 15 };
        }

        /// <summary>
        /// When the file has this element, XmlSerializer assigns a newly built PdfTypeText.
        /// Coordinates the element omits then take that type's own defaults, not the ones set in
        /// the constructor.
        /// </summary>
        [XmlElement("LogData")]
        public PdfTypeText LogData { get; set; }

        /// <summary>
        /// Inside this class the name DateTime refers to this property, not System.DateTime, so
        /// code added here must qualify the system type.
        /// </summary>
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

        /// <summary>
        /// The element name PeekLevel must stay spelled as it is, or existing layout files stop
        /// mapping onto this property.
        /// </summary>
        [XmlElement("PeekLevel")]
        public PdfTypeText PeekLevel { get; set; }

        [XmlElement("Comment")]
        public PdfTypeMultiText Comment { get; set; }

        /// <summary>
        /// Box of the chart image, printed when the report has charts.
        /// </summary>
        [XmlElement("ChartImage")]
        public PdfTypeImage ChartImage { get; set; }

        /// <summary>
        /// Page sits at the foot of the sheet, at Left 520 and Bottom 15, well below every other
        /// box.
        /// </summary>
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
        /// <summary>
        /// Without GasKindId, the slot at Left 40, Bottom 735 stays empty, while WarningCount and
        /// PeekLevel keep the same positions they have in Pdf702. XmlSerializer needs this public
        /// parameterless constructor to build the object.
        /// </summary>
        public Pdf707()
        {
            LogData = new PdfTypeText { Left = 40, Bottom = 810 };
            DateTime = new PdfTypeText { Left = 70, Bottom = 810 };
            FinalBumpTestDate = new PdfTypeText { Left = 110, Bottom = 795 };
            FinalBumpTestResult = new PdfTypeText { Left = 350, Bottom = 795 };
            DetectorSN = new PdfTypeText { Left = 40, Bottom = 780 };
            DetectorModelName = new PdfTypeText { Left = 300, Bottom = 780 };
            CompanyName = new PdfTypeText { Left = 40, Bottom = 765 };
            DivisionName = new PdfTypeText { Left = 300, Bottom = 765 };
            RapporteurName = new PdfTypeText { Left = 40, Bottom = 750 };
            EmployeeCode = new PdfTypeText { Left = 300, Bottom = 750 };
            Image1 = new PdfTypeImage { Left = 40, Bottom = 570, Width = 160, Height = 120 };
            Image2 = new PdfTypeImage { Left = 217, Bottom = 570, Width = 160, Height = 120 };
            Image3 = new PdfTypeImage { Left = 395, Bottom = 570, Width = 160, Height = 120 };
            // These values must be changed together with the matching line in Pdf702 if both
            // reports are meant to stay aligned.
            WarningCount = new PdfTypeText { Left = 300, Bottom = 735 };
            PeekLevel = new PdfTypeText { Left = 450, Bottom = 735 };
            // This copy matches the Pdf702 comment box: five rows spaced 12 apart, starting at
            // Bottom 550.
            Comment = new PdfTypeMultiText { Left = 40, Bottom = 550, RowStringCount = 40, RowCount = 5, RowInterval = 12 };
            // The page number uses the same box as in the other two layouts.
            Page = new PdfTypeText { Left = 520, Bottom = 15 };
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
            // 54 rows at 14 apart span 53 × 14 = 742 units. If the rows run downward from 800, the
            // last one sits at 58, above the page number at 15. Raising RowCount or RowInterval
            // can push rows into or past it.
            Comment = new PdfTypeMultiText { Left = 40, Bottom = 800, RowStringCount = 40, RowCount = 54, RowInterval = 14 };
            Page = new PdfTypeText { Left = 520, Bottom = 15 };
        }

        /// <summary>
        /// The root element and this child element are both named Comment, so the file nests one
        /// Comment element inside another.
        /// </summary>
        [XmlElement("Comment")]
        public PdfTypeMultiText Comment { get; set; }

        /// <summary>
        /// The Page element falls back to the default box at Left 520, Bottom 15 when the file
        /// omits it.
        /// </summary>
        [XmlElement("Page")]
        public PdfTypeText Page { get; set; }
    }
}
