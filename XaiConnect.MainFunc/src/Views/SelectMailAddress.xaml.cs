/*
 * Code-behind for a window that is closed through DialogResult and so is meant to be opened with
 * ShowDialog. In it the user picks a mail address from AddressDataGrid through a
 * SelectMailAddressViewModel created on Loaded. The caller gets false from Close, or true once the
 * view model's SelectMailAddress succeeds, and setting DialogResult closes the window either way.
 * Refresh reloads the grid through the view model, and any cell selection is cleared as soon as it
 * is made.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.MainFunc.Class.ViewModels;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PeltaLio.XaiConnect.MainFunc.Class.Views
{
    /// <summary>
    /// SelectMailAddress.xaml の相互作用ロジック
    /// </summary>
    public partial class SelectMailAddress : BaseWindow
    {
        #region Public プロパティ
        public SelectMailAddressViewModel viewModel { get; set; }
        #endregion
        #region Constructor
        public SelectMailAddress(AppInfo pAppInfo)
        {
            try
            {
                this.appInfo = pAppInfo;

                this.InitializeComponent();

                this.TitleLabel.MouseLeftButtonDown += this.DragMove;

                this.Loaded += this.FWindow_Loaded;
            }
            catch (Exception ex)
            {
                CommonLibrary commonLibrary = new CommonLibrary(pAppInfo, Window.GetWindow(this), MethodBase.GetCurrentMethod().Name);
                commonLibrary.ExecException(ex);
            }
        }
        #endregion
        #region イベント
        /// <summary>
        /// 画面起動時のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void FWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // On a Window, Window.GetWindow(this) returns the window itself, so the view model
                // receives this window both as host and as view.
                this.viewModel = new SelectMailAddressViewModel(this.appInfo, Window.GetWindow(this), this);
                this.DataContext = this.viewModel;

                // スタイル
                CommonStyles.setRgistComPortGridStyle(this.AddressDataGrid, true);
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }
        /// <summary>
        /// 一覧更新ボタンクリック時イベント処理
        /// </summary>
        /// <param name="sender">ボタンオブジェクト</param>
        /// <param name="e">ルートイベント</param>
        private void BtnRefresh_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.viewModel.GetDataGrid();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }

        private void DataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            try
            {
                // Any cell selection is undone at once, so AddressDataGrid never keeps cells
                // selected.
                this.AddressDataGrid.UnselectAll();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }

        private void CommandBinding_Executed_Close(object sender, RoutedEventArgs e)
        {
            try
            {
                // Setting DialogResult closes the window and makes ShowDialog return false. On a
                // window not opened with ShowDialog it throws InvalidOperationException, which is
                // reported below and then ends the application.
                this.DialogResult = false;
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
                this.Shutdown();
            }
        }

        private void CommandBinding_Executed_Select(object sender, RoutedEventArgs e)
        {
            try
            {
                // When SelectMailAddress returns false, DialogResult is not set and the dialog
                // stays open.
                if (this.viewModel.SelectMailAddress())
                {
                    // The wait cursor is set on this window just before DialogResult true closes
                    // it and makes ShowDialog return true.
                    this.Cursor = Cursors.Wait;
                    this.DialogResult = true;
                }
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }
        #endregion
        #region メソッド
        #endregion
    }

}
