/*
 * Describes a page layout as XML. PdfMain gives each printed item a position, and PdfTypeText,
 * PdfTypeMultiText and PdfTypeImage hold those positions together with font or size settings.
 * Coordinates are ints; in the defaults, Bottom runs from 800 for ReportDate down to 15 for Page.
 * The PdfMain constructor fills every member with a default, and XmlSerializer then replaces only
 * the elements present in the XML. Font paths and the added comment text are read from
 * CustomizeAgent.Instance during construction, so that instance must be usable before any of these
 * classes is created.
 */
using System.Xml.Serialization;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Service.Utility;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Format
{
    /// <summary>
    /// Each property is a plain wrapper over its backing field with no checks, so XML or callers
    /// can still replace a default with null.
    /// </summary>
    [XmlRoot("Main")]
    public class PdfMain
    {
        [XmlElement("ReportDate")]
        public PdfTypeText ReportDate {
            get { return _ReportDate; }
            set { _ReportDate = value; }
        }
        private PdfTypeText _ReportDate;

        [XmlElement("MeasurementDate")]
        public PdfTypeText MeasurementDate {
            get { return _MeasurementDate; }
            set { _MeasurementDate = value; }
        }
        private PdfTypeText _MeasurementDate;

        [XmlElement("CompanyName")]
        public PdfTypeText CompanyName {
            get { return _CompanyName; }
            set { _CompanyName = value; }
        }
        private PdfTypeText _CompanyName;
        
        [XmlElement("DivisionName")]
        public PdfTypeText DivisionName {
            get { return _DivisionName; }
            set { _DivisionName = value; }
        }
        private PdfTypeText _DivisionName;

        [XmlElement("RapporteurName")]
        public PdfTypeText RapporteurName {
            get { return _RapporteurName; }
            set { _RapporteurName = value; }
        }
        private PdfTypeText _RapporteurName;

        [XmlElement("EmployeeCode")]
        public PdfTypeText EmployeeCode {
            get { return _EmployeeCode; }
            set { _EmployeeCode = value; }
        }
        private PdfTypeText _EmployeeCode;
        
        [XmlElement("Image1")]
        public PdfTypeImage Image1 {
            get { return _Image1; }
            set { _Image1 = value; }
        }
        private PdfTypeImage _Image1;
        
        [XmlElement("Image2")]
        public PdfTypeImage Image2 {
            get { return _Image2; }
            set { _Image2 = value; }
        }
        private PdfTypeImage _Image2;

        [XmlElement("Image3")]
        public PdfTypeImage Image3 {
            get { return _Image3; }
            set { _Image3 = value; }
        }
        private PdfTypeImage _Image3;

        /// <summary>
        /// The only multi-row text item. It carries row limits and spacing, where the other text
        /// items carry only a position and font.
        /// </summary>
        [XmlElement("Comment")]
        public PdfTypeMultiText Comment {
            get { return _Comment; }
            set { _Comment = value; }
        }
        private PdfTypeMultiText _Comment;

        [XmlElement("AddComment")]
        public PdfTypeText AddComment {
            get { return _AddComment; }
            set { _AddComment = value; }
        }
        private PdfTypeText _AddComment;

        /// <summary>
        /// A plain string rather than a layout object: it holds the comment text itself, while
        /// AddComment holds where and how that text is placed.
        /// </summary>
        [XmlElement("AddCommentText")]
        public string AddCommentText {
            get { return _AddCommentText; }
            set { _AddCommentText = value; }
        }
        private string _AddCommentText;
        
        [XmlElement("MapImage")]
        public PdfTypeImage MapImage {
            get { return _MapImage; }
            set { _MapImage = value; }
        }
        private PdfTypeImage _MapImage;
    
        [XmlElement("MapLabel")]
        public PdfTypeText MapLabel {
            get { return _MapLabel; }
            set { _MapLabel = value; }
        }
        private PdfTypeText _MapLabel;
    
        [XmlElement("TotalMileageLabel")]
        public PdfTypeText TotalMileageLabel {
            get { return _TotalMileageLabel; }
            set { _TotalMileageLabel = value; }
        }
        private PdfTypeText _TotalMileageLabel;
    
        [XmlElement("TotalMileage")]
        public PdfTypeText TotalMileage {
            get { return _TotalMileage; }
            set { _TotalMileage = value; }
        }
        private PdfTypeText _TotalMileage;

        [XmlElement("Page")]
        public PdfTypeText Page {
            get { return _Page; }
            set { _Page = value; }
        }
        private PdfTypeText _Page;

        /// <summary>
        /// Every member gets an instance here, so a layout file that leaves one out still prints.
        /// </summary>
        public PdfMain()
        {
            // Header defaults: the report date at the upper right, then rows at Bottom 775, 755
            // and 740, with a left column at 40 and a right column at 300.
            this.ReportDate = new PdfTypeText { Left = 420, Bottom = 800 };
            this.MeasurementDate = new PdfTypeText { Left = 40, Bottom = 775 };
            this.CompanyName = new PdfTypeText { Left = 40, Bottom = 755 };
            this.DivisionName = new PdfTypeText { Left = 300, Bottom = 755 };
            this.RapporteurName = new PdfTypeText { Left = 40, Bottom = 740 };
            this.EmployeeCode = new PdfTypeText { Left = 300, Bottom = 740 };
            // The three images are each 160 wide and start at 40, 217 and 395. This leaves gaps of
            // 17 and 18, and the row ends at 555.
            this.Image1 = new PdfTypeImage { Left = 40, Bottom = 560, Width = 160, Height = 120 };
            this.Image2 = new PdfTypeImage { Left = 217, Bottom = 560, Width = 160, Height = 120 };
            this.Image3 = new PdfTypeImage { Left = 395, Bottom = 560, Width = 160, Height = 120 };
            this.Comment = new PdfTypeMultiText { Left = 40, Bottom = 540, RowStringCount = 40, RowCount = 14, RowInterval = 14 };
            this.AddComment = new PdfTypeText { Left = 40, Bottom = 330 };
            // Copied once from CustomizeAgent, so later changes there do not reach an existing
            // PdfMain. An AddCommentText element in the XML replaces this value.
            this.AddCommentText = CustomizeAgent.Instance.AddCommentText;
            // MapImage spans 40 to 555, the same width as the image row. Its top edge is at 300
            // (110 + 190), so MapLabel at 310 sits just above it.
            this.MapImage = new PdfTypeImage { Left = 40, Bottom = 110, Width = 515, Height = 190 };
            this.MapLabel = new PdfTypeText { Left = 40, Bottom = 310 };
            // The label and its value share Bottom 720, with the value starting 80 to the right of
            // the label.
            this.TotalMileageLabel = new PdfTypeText { Left = 40, Bottom = 720 };
            this.TotalMileage = new PdfTypeText { Left = 120, Bottom = 720 };
            this.Page = new PdfTypeText { Left = 520, Bottom = 15 };
        }
    }

    /// <summary>
    /// Holds the position and size of an image box. The class has no constructor, so any member not
    /// set by XML or an initializer stays 0.
    /// </summary>
    public class PdfTypeImage
    {
        [XmlElement("Left")]
        public int Left {
            get { return _Left; }
            set { _Left = value; }
        }
        private int _Left;

        [XmlElement("Bottom")]
        public int Bottom {
            get { return _Bottom; }
            set { _Bottom = value; }
        }
        private int _Bottom;

        [XmlElement("Width")]
        public int Width {
            get { return _Width; }
            set { _Width = value; }
        }
        private int _Width;

        [XmlElement("Height")]
        public int Height {
            get { return _Height; }
            set { _Height = value; }
        }
        private int _Height;
    }

    /// <summary>
    /// Holds settings for a text block. RowStringCount, RowCount and RowInterval stay 0 unless XML
    /// or an initializer sets them, as PdfMain does for Comment.
    /// </summary>
    public class PdfTypeMultiText
    {
        [XmlElement("Left")]
        public int Left {
            get { return _Left; }
            set { _Left = value; }
        }
        private int _Left;

        [XmlElement("Bottom")]
        public int Bottom {
            get { return _Bottom; }
            set { _Bottom = value; }
        }
        private int _Bottom;

        [XmlElement("Font")]
        public string Font {
            get { return _Font; }
            set { _Font = value; }
        }
        private string _Font;

        [XmlElement("FontSize")]
        public int FontSize {
            get { return _FontSize; }
            set { _FontSize = value; }
        }
        private int _FontSize;

        [XmlElement("RowStringCount")]
        public int RowStringCount {
            get { return _RowStringCount; }
            set { _RowStringCount = value; }
        }
        private int _RowStringCount;

        [XmlElement("RowCount")]
        public int RowCount {
            get { return _RowCount; }
            set { _RowCount = value; }
        }
        private int _RowCount;
        
        [XmlElement("RowInterval")]
        public int RowInterval {
            get { return _RowInterval; }
            set { _RowInterval = value; }
        }
        private int _RowInterval;
        
        /// <summary>
        /// The font path and size 9 are set here first, so object initializers and XML elements can
        /// replace them afterwards.
        /// </summary>
        public PdfTypeMultiText()
        {
            this.Font = CustomizeAgent.Instance.FontLabelGothicW5Filepath;
            this.FontSize = 9;
        }
    }

    /// <summary>
    /// Describes a single text item. FontBold and alignment can also be set from XML; alignment is
    /// read from the element named Aligned.
    /// </summary>
    public class PdfTypeText
    {
        [XmlElement("Left")]
        public int Left {
            get { return _Left; }
            set { _Left = value; }
        }
        private int _Left;

        [XmlElement("Bottom")]
        public int Bottom {
            get { return _Bottom; }
            set { _Bottom = value; }
        }
        private int _Bottom;

        [XmlElement("Font")]
        public string Font {
            get { return _Font; }
            set { _Font = value; }
        }
        private string _Font;

        [XmlElement("FontSize")]
        public int FontSize {
            get { return _FontSize; }
            set { _FontSize = value; }
        }
        private int _FontSize;

        [XmlElement("FontBold")]
        public bool FontBold {
            get { return _FontBold; }
            set { _FontBold = value; }
        }
        private bool _FontBold;

        /// <summary>
        /// The property is named alignment, but the XML element is Aligned. This class does not
        /// interpret the int value.
        /// </summary>
        [XmlElement("Aligned")]
        public int alignment {
            get { return _alignment; }
            set { _alignment = value; }
        }
        private int _alignment;

        /// <summary>
        /// XmlSerializer and every initializer in PdfMain use this constructor, so these defaults
        /// apply to each PdfMain text item unless the XML overrides them.
        /// </summary>
        public PdfTypeText()
        { 
            this.Font = CustomizeAgent.Instance.FontLabelGothicW5Filepath;
            this.FontSize = 9;
            this.FontBold = false;
            this.alignment = 0;
        }

        /// <summary>
        /// An overload with different defaults: FontServiceDotMatrix at size 12. PdfMain never
        /// calls it, so choosing between the two constructors changes the font of a new item.
        /// </summary>
        public PdfTypeText(int left, int bottom)
        { 
            this.Font = CustomizeAgent.Instance.FontServiceDotMatrix;
            this.FontSize = 12;
            this.Left = left;
            this.Bottom = bottom;
            this.FontBold = false;
            this.alignment = 0;
        }
    }
}
