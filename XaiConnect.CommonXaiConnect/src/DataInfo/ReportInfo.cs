using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
	/// <summary>
	/// レポート保存情報クラス
	/// </summary>
	[XmlRoot("Report")]
    public class ReportInfo
    {
        /// <summary>
        /// レポートキー（テーブルの自動生成値）
        /// </summary>
        [XmlElement("ReportKey")]
        public string ReportKey { get; set; }

        /// <summary>
        /// レポート出力年月日（測定開始日時）
        /// </summary>
        [XmlElement("ReportDate")]
        public string ReportDate { get; set; }

        /// <summary>
        /// 測定開始日時（GPSにより設定が変動する場合がある）
        /// </summary>
        [XmlElement("MeasurementStartDate")]
        public string MeasurementStartDate { get; set; }

        /// <summary>
        /// 測定終了日時（GPSにより設定が変動する場合がある）
        /// </summary>
        [XmlElement("MeasurementEndDate")]
        public string MeasurementEndDate { get; set; }

        /// <summary>
        /// 会社名
        /// </summary>
        [XmlElement("CompanyName")]
        public string CompanyName { get; set; }

        /// <summary>
        /// 事業部名
        /// </summary>
        [XmlElement("DivisionName")]
        public string DivisionName { get; set; }

        /// <summary>
        /// 報告者名
        /// </summary>
        [XmlElement("RapporteurName")]
        public string RapporteurName { get; set; }

        /// <summary>
        /// 報告者社員番号
        /// </summary>
        [XmlElement("EmployeeCode")]
        public string EmployeeCode { get; set; }

        /// <summary>
        /// 地図画像（Background = 0）
        /// </summary>
        [XmlElement("ImageName1")]
        public string ImageName1 { get; set; }

        /// <summary>
        /// 地図画像（Background = 1）
        /// </summary>
        [XmlElement("ImageName2")]
        public string ImageName2 { get; set; }

        /// <summary>
        /// 地図画像（Background = 2）
        /// </summary>
        [XmlElement("ImageName3")]
        public string ImageName3 { get; set; }

        /// <summary>
        /// 主な作業者に対してのコメント
        /// </summary>
        [XmlElement("ReportComment1")]
        public string ReportComment1 { get; set; }

        /// <summary>
        /// 管理者に対してのコメント
        /// </summary>
        [XmlElement("ReportComment2")]
        public string ReportComment2 { get; set; }

        /// <summary>
        /// 報告日時（初期値 = 空）
        /// </summary>
        [XmlElement("SendPdfDate")]
        public string SendPdfDate { get; set; }

        /// <summary>
        /// サーバからの戻り値
        /// </summary>
        [XmlElement("ReturnStatus")]
        public int ReturnStatus { get; set; }

        /// <summary>
        /// 中心緯度
        /// </summary>
        [XmlElement("CenterLat")]
        public double CenterLat { get; set; }

        /// <summary>
        /// 中心経度
        /// </summary>
        [XmlElement("CenterLon")]
        public double CenterLon { get; set; }

        /// <summary>
        /// 地図の拡大率
        /// </summary>
        [XmlElement("MapZoom")]
        public int MapZoom { get; set; }

        /// <summary>
        /// レポートのPDF化拡大率
        /// </summary>
        [XmlElement("HtmlZoom")]
        public double HtmlZoom { get; set; }

        /// <summary>
        /// 走行距離(meter)
        /// </summary>
        [XmlElement("TotalMileage")]
        public int TotalMileage { get; set; }

        /// <summary>
        /// 測定ポイントのキー
        /// </summary>
        [XmlElement("MeasureKeys")]
        public MeasureKeyInfo MeasureKeyInfo { get; set; }

        /// <summary>
        /// ポップアップのキー
        /// </summary>
        [XmlElement("PopupKeys")]
        public System.Collections.Generic.List<string> PopupKeyList { get; set; }

        /// <summary>
        /// グラフ使用フラグ
        /// </summary>
        [XmlElement("IsChartFlag")]
        public bool IsChartFlag { get; set; }

        /// <summary>
        /// 測定エリア一覧使用フラグ
        /// </summary>
        [XmlElement("IsResultFlag")]
        public bool IsResultFlag { get; set; }

        /// <summary>
        /// 出力GPS情報
        /// </summary>
        [XmlElement("ViewGpsInfo")]
        public ViewGpsOptionInfo ViewGpsInfo { get; set; }

        /// <summary>
        /// 判定結果の直近のスタンプ番号
        /// </summary>
        public string SelectedStamp { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ReportInfo()
		{
			// XmlSerializer runs this constructor before reading elements, so these values stay as
			// defaults only when the saved XML lacks the matching element. Older report files
			// without the chart or result flags therefore load with both turned on and a PDF zoom
			// of 1.0.
			HtmlZoom = 1.0;
			// ViewGpsInfo is created here so callers can read it without a null check, but an XML
			// file with an explicit empty or nil ViewGpsInfo element can still replace it.
			ViewGpsInfo = new ViewGpsOptionInfo();
            // The chart and area-list sections default to shown, so a report saved before these
            // flags existed keeps its earlier full layout.
            IsChartFlag = true;
            IsResultFlag = true;
        }
    }
}
