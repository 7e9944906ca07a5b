using System.Collections.Generic;
using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo
{
	/// <summary>
	/// CSV設定情報クラス
	/// </summary>
	[XmlRoot("CsvConfigInfo")]
	public class CsvConfigInfo
	{
		/// <summary>
		/// ガスディテクターモデル一覧
		/// </summary>
		[XmlElement("GasDetectorModelList")]
		public List<string> GasDetectorModelList { get; set; }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CsvConfigInfo()
		{
			// Starting with an empty list keeps IsCsv from throwing when the XML has no
			// GasDetectorModelList elements; in that case no model is exported. XmlSerializer
			// appends loaded items to this same list.
			GasDetectorModelList = new List<string>();
		}

		/// <summary>
		/// ガスディテクターモデルのCSV出力フラグ取得
		/// </summary>
		/// <param name="detectorModel">ガスディテクターモデル</param>
		/// <returns>CSV出力フラグ(TRUE:CSV出力する,FALSE:CSV出力しない)</returns>
		public bool IsCsv(string detectorModel)
		{
			// The match is exact and case-sensitive, so "ABC" and "abc" count as different models.
			// A null model gives true only if the list holds a null entry.
			return GasDetectorModelList.Contains(detectorModel);
		}
	}
}
