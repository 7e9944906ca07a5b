/*
 * Places each item of a one-page measurement report. Every property is a positioned text,
 * multi-line text or image box, and XmlSerializer attributes map the class to an XML document
 * rooted at Type304. The constructor fills in a default layout, so when the class is read with
 * XmlSerializer, elements missing from the XML keep that layout. Bottom values fall from 810 for
 * the first header row to 15 for the page number.
 */
using System;
using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Format
{
    // プロファイル別出力（ＯＧＦ形式）入力ファイル ※BOE-GC本体形式(パターンＣ)用レイアウト
    [XmlRoot("Type304")]
    public class Pdf304
    {
        [XmlElement("LogData")]
        public PdfTypeText LogData { get; set; }                                //            測定開始: 2021-09-29 10:33:24

        [XmlElement("DateTime")]
        public PdfTypeText DateTime { get; set; }                               //            2021-10-01 10:48:53

        /// <summary>
        /// This label and the result label below are printed when the report shows the bump test.
        /// </summary>
        [XmlElement("LabelFinalBumpTestDate")]
        public PdfTypeText LabelFinalBumpTestDate { get; set; }                 //            日常点検日時：

        [XmlElement("LabelFinalBumpTestResult")]
        public PdfTypeText LabelFinalBumpTestResult { get; set; }               //            点検結果 ：

        [XmlElement("FinalBumpTestDate")]
        public PdfTypeText FinalBumpTestDate { get; set; }                      //            2021-09-30 11:16:29

        [XmlElement("FinalBumpTestResult")]
        public PdfTypeText FinalBumpTestResult { get; set; }                    //            OK

        [XmlElement("DetectorSN")]
        public PdfTypeText DetectorSN { get; set; }                             //            Serial : LAA030800002

        [XmlElement("DetectorModelName")]
        public PdfTypeText DetectorModelName { get; set; }                      //            Model  : MO-302

        [XmlElement("CompanyName")]
        public PdfTypeText CompanyName { get; set; }                            //            Management code : Company Name

        [XmlElement("DivisionName")]
        public PdfTypeText DivisionName { get; set; }                           //            User code : Division Name

        [XmlElement("RapporteurName")]
        public PdfTypeText RapporteurName { get; set; }                         //            Rapporteur

        [XmlElement("EmployeeCode")]
        public PdfTypeText EmployeeCode { get; set; }                           //            Operator code

        [XmlElement("Image1")]
        public PdfTypeImage Image1 { get; set; }

        [XmlElement("Image2")]
        public PdfTypeImage Image2 { get; set; }

        [XmlElement("Image3")]
        public PdfTypeImage Image3 { get; set; }

        [XmlElement("IdentificationResult")]
        public PdfTypeText IdentificationResult { get; set; }                   // OB001

        [XmlElement("DayNo")]
        public PdfTypeText DayNo { get; set; }                                  // 1

        [XmlElement("Concentration")]
        public PdfTypeText Concentration { get; set; }                          // 361.734

        [XmlElement("Peak")]
        public PdfTypeText Peak { get; set; }                                   // 1

        [XmlElement("Comment")]
        public PdfTypeMultiText Comment { get; set; }                           //            Comment : 

        /// <summary>
        /// Box of the chart image, printed when the report has charts.
        /// </summary>
        [XmlElement("ChartImage")]
        public PdfTypeImage ChartImage { get; set; }

        [XmlElement("Page")]
        public PdfTypeText Page { get; set; }                                   // 1 / 1

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor and runs it before reading any
        /// elements. An element present in the XML replaces that property's whole object, so the
        /// defaults here survive only for elements that are absent.
        /// </summary>
        public Pdf304()
        {
            // Header rows step down by 15 in Bottom, from 810 to 720, with a left column at 40 and
            // a right one at 300. LogData and DateTime share the 810 row at 40 and 70.
            LogData = new PdfTypeText { Left = 40, Bottom = 810 };
            DateTime = new PdfTypeText { Left = 70, Bottom = 810 };
            // The bump test date and result sit at 110 and 350 on the 795 row, to the right of
            // their labels at 40 and 300, which are set near the end of this constructor.
            FinalBumpTestDate = new PdfTypeText { Left = 110, Bottom = 795 };
            FinalBumpTestResult = new PdfTypeText { Left = 350, Bottom = 795 };
            DetectorSN = new PdfTypeText { Left = 40, Bottom = 780 };
            DetectorModelName = new PdfTypeText { Left = 300, Bottom = 780 };
            CompanyName = new PdfTypeText { Left = 40, Bottom = 765 };
            DivisionName = new PdfTypeText { Left = 300, Bottom = 765 };
            RapporteurName = new PdfTypeText { Left = 40, Bottom = 750 };
            EmployeeCode = new PdfTypeText { Left = 300, Bottom = 750 };
            // The three images are 160 wide with left edges at 40, 217 and 395, so their right
            // edges fall at 200, 377 and 555. Each spans Bottom 570 to 690.
            Image1 = new PdfTypeImage { Left = 40, Bottom = 570, Width = 160, Height = 120 };
            Image2 = new PdfTypeImage { Left = 217, Bottom = 570, Width = 160, Height = 120 };
            Image3 = new PdfTypeImage { Left = 395, Bottom = 570, Width = 160, Height = 120 };
            IdentificationResult = new PdfTypeText { Left = 40, Bottom = 735 };
            DayNo = new PdfTypeText { Left = 300, Bottom = 735 };
            Concentration = new PdfTypeText { Left = 40, Bottom = 720 };
            Peak = new PdfTypeText { Left = 300, Bottom = 720 };
            // Five rows 12 apart put 48 units between the first and last row, starting from Bottom
            // 550, just under the image row at 570.
            Comment = new PdfTypeMultiText { Left = 40, Bottom = 550, RowStringCount = 40, RowCount = 5, RowInterval = 12 };
            // The chart spans 40 to 555 across, matching Image3's right edge, and Bottom 60 to
            // 430. That leaves the page number at 15 below it.
            ChartImage = new PdfTypeImage { Left = 40, Bottom = 60, Width = 515, Height = 370 };
            LabelFinalBumpTestDate = new PdfTypeText { Left = 40, Bottom = 795 };
            LabelFinalBumpTestResult = new PdfTypeText { Left = 300, Bottom = 795 };
            Page = new PdfTypeText { Left = 520, Bottom = 15 };
        }
    }
}
