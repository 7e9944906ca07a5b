/*
 * A DataGrid whose selected row looks the same with or without focus, because its own resources
 * map the inactive-selection brush keys to the active highlight brushes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Views {
	public class BaseDataGrid : DataGrid {
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public BaseDataGrid() {
			// 非アクティブ時、ハイライトを無効にする
			this.Resources.Add(SystemColors.InactiveSelectionHighlightBrushKey, SystemColors.HighlightBrush);
			this.Resources.Add(SystemColors.InactiveSelectionHighlightTextBrushKey, SystemColors.HighlightTextBrush);
		}

		#region プロパティ
		/// <summary>
		/// 固定する列の番号(0始まり)。この番号の列まで横スクロールで固定する
		/// </summary>
		public int FreezeTargetColumnNo {
			// The 0-based column index and the frozen count differ by one: setting 2 gives
			// FrozenColumnCount 3, and a count of 0 reads back as -1.
			get { return this.FrozenColumnCount - 1; }
			set { this.FrozenColumnCount = value + 1; }
		}

		/// <summary>
		/// 選択行の背景色(非アクティブ時も同じ色)
		/// </summary>
		public Brush SelectedBackColor {
			get { return this.Resources[SystemColors.HighlightBrushKey] as Brush; }
			set {
				// Writing both keys keeps the chosen colour when the grid loses focus.
				this.Resources[SystemColors.HighlightBrushKey] = value;
				this.Resources[SystemColors.InactiveSelectionHighlightBrushKey] = value;
			}
		}
		#endregion
	}
}
