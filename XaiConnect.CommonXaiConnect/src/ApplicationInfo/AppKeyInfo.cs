/*
 * Carries key values handed between screens while the app runs, such as the selected report or
 * measure keys and whether to go back.
 */
using System.Collections.Generic;

using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo
{
	// アプリ動作中にやりとりされるキー情報
	public class AppKeyInfo
	{
		/// <summary>
		/// Assigns nothing, so every list, ImageFileNumber and EditStatus stay null until a screen
		/// sets them.
		/// </summary>
		public AppKeyInfo()
		{

		}



		// 前画面に戻るかどうか
		public bool IsBack { get; set; }

		// 前の画面クラス名
		public string BfrClassName { get; set; }

		// 選択レポートキー値
		public string ReportKey { get; set; }

		// 検定計キー値
		public string MeasureKey { get; set; }

		// 検定計キー値リスト
		public List<string> MeasureKeyList { get; set; }

		// コメント
		public string Comment { get; set; }


		// 画像管理番号
		public int? ImageFileNumber { get; set; }

		// 画像ファイル名
		public string ImageFile { get; set; }

		// 編集ステータス
		public CommonEnum.EditStatus? EditStatus { get; set; }

		// レポートキー値リスト
		public List<string> ReportKeyList { get; set; }
		public List<string> MailAddressList { get; set; }
	}
}
