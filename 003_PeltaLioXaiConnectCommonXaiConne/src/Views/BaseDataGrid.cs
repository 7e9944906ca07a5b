using System.Windows;
using System.Windows.Controls;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Views {
	/// <summary>
	/// Maps the inactive selection brushes to the active ones, so a selected row keeps the same
	/// highlight after the grid loses focus.
	/// </summary>
	public class BaseDataGrid : DataGrid {
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public BaseDataGrid() {
			// 非アクティブ時、ハイライトを無効にする
			this.Resources.Add(SystemColors.InactiveSelectionHighlightBrushKey, SystemColors.HighlightBrush);
			this.Resources.Add(SystemColors.InactiveSelectionHighlightTextBrushKey, SystemColors.HighlightTextBrush);
		}
	}
}
