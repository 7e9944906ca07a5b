/*
 * Describes where each item of a single-page PDF report is placed, as an object that can be read
 * from XML under a Type333 root element. Each property is one slot (text, text over several rows,
 * or image) and maps to an XML element of the same name. The constructor gives every slot a Left
 * and a Bottom value, and images also get a size. Bottom runs from 810 for the top header row down
 * to 15 for Page. XmlSerializer runs that constructor before it reads any elements, so slots that
 * are absent from the XML keep these positions. A slot that is present is replaced by the object
 * read from the XML.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Format
{
    /// <summary>
    /// XML must use Type333 as its root element name for it to deserialize into this type.
    /// </summary>
    [XmlRootAttribute("Type333")]
    public class Pdf333
    {
        /// <summary>
        /// ログデータ
        /// </summary>
        [XmlElement("LogData")]
        public PdfTypeText LogData { get; set; }

        /// <summary>
        /// 印刷日時
        /// </summary>
        [XmlElement("DateTime")]
        public PdfTypeText DateTime { get; set; }

        /// <summary>
        /// 最終日常点検日（ラベル）
        /// </summary>
        [XmlElement("LabelFinalBumpTestDate")]
        public PdfTypeText LabelFinalBumpTestDate { get; set; }

        /// <summary>
        /// 最終日常点検結果（ラベル）
        /// </summary>
        [XmlElement("LabelFinalBumpTestResult")]
        public PdfTypeText LabelFinalBumpTestResult { get; set; }

        /// <summary>
        /// 最終日常点検日
        /// </summary>
        [XmlElement("FinalBumpTestDate")]
        public PdfTypeText FinalBumpTestDate { get; set; }

        /// <summary>
        /// 最終日常点検結果
        /// </summary>
        [XmlElement("FinalBumpTestResult")]
        public PdfTypeText FinalBumpTestResult { get; set; }

        /// <summary>
        /// 製造番号
        /// </summary>
        [XmlElement("DetectorSN")]
        public PdfTypeText DetectorSN { get; set; }

        /// <summary>
        /// 検知器名
        /// </summary>
        [XmlElement("DetectorModelName")]
        public PdfTypeText DetectorModelName { get; set; }

        /// <summary>
        /// 会社名
        /// </summary>
        [XmlElement("CompanyName")]
        public PdfTypeText CompanyName { get; set; }

        /// <summary>
        /// 部署名
        /// </summary>
        [XmlElement("DivisionName")]
        public PdfTypeText DivisionName { get; set; }

        /// <summary>
        /// 報告者名
        /// </summary>
        [XmlElement("RapporteurName")]
        public PdfTypeText RapporteurName { get; set; }

        /// <summary>
        /// 報告者社員番号
        /// </summary>
        [XmlElement("EmployeeCode")]
        public PdfTypeText EmployeeCode { get; set; }

        /// <summary>
        /// 写真データ(Comment1)
        /// </summary>
        [System.Xml.Serialization.XmlElement("Image1")]
        public PdfTypeImage Image1 { get; set; }

        /// <summary>
        /// 写真データ(Comment2)
        /// </summary>
        [System.Xml.Serialization.XmlElement("Image2")]
        public PdfTypeImage Image2 { get; set; }

        /// <summary>
        /// 写真データ(Comment3)
        /// </summary>
        [System.Xml.Serialization.XmlElement("Image3")]
        public PdfTypeImage Image3 { get; set; }

        /// <summary>
        /// ガス種
        /// </summary>
        [XmlElement("GasKindId")]
        public PdfTypeText GasKindId { get; set; }

        /// <summary>
        /// モード
        /// </summary>
        [XmlElement("DataMode")]
        public PdfTypeText DataMode { get; set; }

        /// <summary>
        /// 総合判定(ラベル)
        /// </summary>
        [XmlElement("LabelMeasuredValue")]
        public PdfTypeText LabelMeasuredValue { get; set; }

        /// <summary>
        /// 総合判定
        /// </summary>
        [XmlElement("MeasuredValue")]
        public PdfTypeText MeasuredValue { get; set; }

        /// <summary>
        /// 判定(ラベル)
        /// </summary>
        [XmlElement("LabelMeasuredResult")]
        public PdfTypeText LabelMeasuredResult { get; set; }

        /// <summary>
        /// 判定
        /// </summary>
        [XmlElement("MeasuredResult")]
        public PdfTypeText MeasuredResult { get; set; }

        /// <summary>
        /// 測定日時(ラベル)
        /// </summary>
        [XmlElement("LabelMeasuredTime")]
        public PdfTypeText LabelMeasuredTime { get; set; }

        /// <summary>
        /// 測定日時
        /// </summary>
        [XmlElement("MeasuredTime")]
        public PdfTypeText MeasuredTime { get; set; }

        /// <summary>
        /// 表示情報
        /// </summary>
        [XmlElement("ShowInfo")]
        public PdfTypeText ShowInfo { get; set; }

        /// <summary>
        /// 凡例
        /// </summary>
        [XmlElement("Legend")]
        public PdfTypeText Legend { get; set; }

        /// <summary>
        /// コメント
        /// </summary>
        [XmlElement("Comment")]
        public PdfTypeMultiText Comment { get; set; }

        /// <summary>
        /// グラフ画像
        /// </summary>
        [XmlElement("ChartImage")]
        public PdfTypeImage ChartImage { get; set; }

        /// <summary>
        /// 出力ページ数
        /// </summary>
        [XmlElement("Page")]
        public PdfTypeText Page { get; set; }

        /// <summary>
        /// Header rows are 15 apart (810, 795, 780, 765, 750, 735, 720, 705). Most rows use a left
        /// column at x 40 and a right column at x 300.
        /// </summary>
        public Pdf333()
        {
            // LogData and DateTime share the top row, only 30 apart horizontally at x 40 and x 70.
            LogData = new PdfTypeText { Left = 40, Bottom = 810 };
            DateTime = new PdfTypeText { Left = 70, Bottom = 810 };
            // The bump-test values start at x 110 and x 350. That puts each one just right of its
            // label at x 40 or x 300, and those labels are assigned near the end of this
            // constructor.
            FinalBumpTestDate = new PdfTypeText { Left = 110, Bottom = 795 };
            FinalBumpTestResult = new PdfTypeText { Left = 350, Bottom = 795 };
            DetectorSN = new PdfTypeText { Left = 40, Bottom = 780 };
            DetectorModelName = new PdfTypeText { Left = 300, Bottom = 780 };
            CompanyName = new PdfTypeText { Left = 40, Bottom = 765 };
            DivisionName = new PdfTypeText { Left = 300, Bottom = 765 };
            RapporteurName = new PdfTypeText { Left = 40, Bottom = 750 };
            EmployeeCode = new PdfTypeText { Left = 300, Bottom = 750 };
            // The three photos share Bottom 570 and a size of 160 by 120. Their left edges at 40,
            // 217 and 395 leave gaps of 17 and 18, and the last photo ends at 555.
            Image1 = new PdfTypeImage { Left = 40, Bottom = 570, Width = 160, Height = 120 };    // 画像データ
            Image2 = new PdfTypeImage { Left = 217, Bottom = 570, Width = 160, Height = 120 };    // 画像データ
            Image3 = new PdfTypeImage { Left = 395, Bottom = 570, Width = 160, Height = 120 };    // 画像データ
            GasKindId = new PdfTypeText { Left = 40, Bottom = 735 };
            DataMode = new PdfTypeText { Left = 300, Bottom = 735 };
            // Bottom 550 puts the comment block just below the photos, whose lower edge is at 570.
            // It is set up with RowCount 5, RowStringCount 40 and RowInterval 12.
            Comment = new PdfTypeMultiText { Left = 40, Bottom = 550, RowStringCount = 40, RowCount = 5, RowInterval = 12 };
            // The measured row at Bottom 720 uses the same x offsets as the bump-test row: labels
            // at 40 and 300, values at 110 and 350.
            LabelMeasuredResult = new PdfTypeText { Left = 300, Bottom = 720 };
            MeasuredResult = new PdfTypeText { Left = 350, Bottom = 720 };
            LabelMeasuredValue = new PdfTypeText { Left = 40, Bottom = 720 };
            MeasuredValue = new PdfTypeText { Left = 110, Bottom = 720 };
            // The Bottom 705 row holds the measured-time label and value at x 40 and x 110.
            // ShowInfo at 300 and Legend at 450, set further down, share this row.
            LabelMeasuredTime = new PdfTypeText { Left = 40, Bottom = 705 };
            MeasuredTime = new PdfTypeText { Left = 110, Bottom = 705 };
            // The chart spans x 40 to 555, the same outer edges as the photo row, and y 60 to 430
            // (60 + 370).
            ChartImage = new PdfTypeImage { Left = 40, Bottom = 60, Width = 515, Height = 370 };
            // The order of these assignments does not matter, because each one sets a separate
            // property.
            LabelFinalBumpTestDate = new PdfTypeText { Left = 40, Bottom = 795 };
            LabelFinalBumpTestResult = new PdfTypeText { Left = 300, Bottom = 795 };
            ShowInfo = new PdfTypeText { Left = 300, Bottom = 705 };
            Legend = new PdfTypeText { Left = 450, Bottom = 705 };
            // Page sits at Bottom 15, below the chart's lower edge at 60, and at x 520, inside the
            // chart's right edge at 555.
            Page = new PdfTypeText { Left = 520, Bottom = 15 };
        }
    }
}
