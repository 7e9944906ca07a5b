/*
 * Static helpers that style a DataGrid in code. Each one turns off adding, deleting, resizing,
 * reordering and sorting, sets a black one-pixel border on the control background, and allows only
 * one row to be selected. They differ in row and header heights, read-only handling and scroll
 * bars.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Views  {
  public class CommonStyles {
    #region setRgistComPortGridStyle
    /// <summary>
    /// isReadOnly defaults to true. The header height copies RowHeight, so both are 38.
    /// </summary>
    public static void setRgistComPortGridStyle(DataGrid dataGrid, bool isReadOnly = true) {
      dataGrid.CanUserAddRows = false;
      dataGrid.CanUserDeleteRows = false;
      dataGrid.CanUserResizeColumns = false;
      dataGrid.CanUserResizeRows = false;
      dataGrid.CanUserReorderColumns = false;
      dataGrid.CanUserSortColumns = false;
      dataGrid.IsReadOnly = isReadOnly;

      dataGrid.RowHeight = 38;
      dataGrid.RowHeaderWidth = 0;
      dataGrid.ColumnHeaderHeight = dataGrid.RowHeight;
      dataGrid.Background = SystemColors.ControlBrush;
      dataGrid.BorderBrush = Brushes.Black;
      dataGrid.BorderThickness = new Thickness(1);
      dataGrid.SelectionMode = DataGridSelectionMode.Single;
    }
    #endregion setRgistComPortGridStyle

    #region setMainDataGridStyle
    public static void setMainDataGridStyle(DataGrid dataGrid) {
      dataGrid.CanUserAddRows = false;
      dataGrid.CanUserDeleteRows = false;
      dataGrid.CanUserResizeColumns = false;
      dataGrid.CanUserResizeRows = false;
      dataGrid.CanUserReorderColumns = false;
      dataGrid.CanUserSortColumns = false;

      // Rows are taller than in the COM-port grid and the header is a fixed 48; IsReadOnly keeps
      // whatever value the grid already has.
      dataGrid.RowHeight = 80;
      dataGrid.RowHeaderWidth = 0;
      dataGrid.ColumnHeaderHeight = 48;
      dataGrid.Background = SystemColors.ControlBrush;
      dataGrid.BorderBrush = Brushes.Black;
      dataGrid.BorderThickness = new Thickness(1);
      dataGrid.SelectionMode = DataGridSelectionMode.Single;
    }
    #endregion setMainDataGridStyle

    #region setSimpleGridStyle
    public static void setSimpleGridStyle(DataGrid dataGrid) {
      dataGrid.CanUserAddRows = false;
      dataGrid.CanUserDeleteRows = false;
      dataGrid.CanUserResizeColumns = false;
      dataGrid.CanUserResizeRows = false;
      dataGrid.CanUserReorderColumns = false;
      dataGrid.CanUserSortColumns = false;

      // No heights are set here; the horizontal scroll bar is hidden and the vertical one is
      // always shown.
      dataGrid.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
      dataGrid.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
      dataGrid.Background = SystemColors.ControlBrush;
      dataGrid.BorderBrush = Brushes.Black;
      dataGrid.BorderThickness = new Thickness(1);
      dataGrid.SelectionMode = DataGridSelectionMode.Single;
    }
    #endregion setSimpleGridStyle
  }
}
