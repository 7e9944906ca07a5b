/*
 * Code-behind for a navigation page whose ArchiveDataGrid lists records, passing each button and
 * command on to an ArchiveListViewModel. The constructor only wires events. The view model is
 * built on Loaded, made the DataContext and then asked to refresh its filter, so every handler
 * below expects Loaded to have run. Cell selection in the grid is cleared as soon as it is made.
 * Closing goes back through the page's NavigationService after the back move is recorded in the
 * shared appInfo.AppKeyInfo.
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
using System.Windows.Navigation;

namespace PeltaLio.XaiConnect.MainFunc.Class.Views
{
    /// <summary>
    /// ArchiveList.xaml の相互作用ロジック
    /// </summary>
    public partial class ArchiveList : BasePage
    {
        #region Public プロパティ
        /// <summary>
        /// Null until FWindow_Loaded assigns it, and the handlers read it without a check. A
        /// handler that fired earlier would throw, and its catch block would pass that error to
        /// ExecException.
        /// </summary>
        public ArchiveListViewModel viewModel { get; set; }
        #endregion
        #region Constructor
        public ArchiveList(AppInfo pAppInfo)
        {
            try
            {
                this.appInfo = pAppInfo;

                this.InitializeComponent();

                this.TitleLabel.MouseLeftButtonDown += this.DragMove;

                // The view model needs the host window from Window.GetWindow, which can only find
                // that window once the page is in its tree, so it is created on Loaded rather than
                // here.
                this.Loaded += this.FWindow_Loaded;
            }
            catch (Exception ex)
            {
                // A new CommonLibrary is built here rather than using this.commonLibrary. It gets
                // the parameter, the host window (which may be null this early) and the current
                // method name, which for a constructor is ".ctor".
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
            // Mouse.OverrideCursor applies to the whole application. The finally block resets it
            // to null so that a failure while building the view model or filtering does not leave
            // the wait cursor showing.
            try
            {
                // マウスカーソルを待ち状態に変更(処理時間が長い処理になるため)
                Mouse.OverrideCursor = Cursors.Wait;

                this.viewModel = new ArchiveListViewModel(this.appInfo, Window.GetWindow(this), this);
                // The DataContext is set before RefreshFilter, so the filter runs after the
                // bindings already point at the new view model.
                this.DataContext = this.viewModel;

                // スタイル
                CommonStyles.setMainDataGridStyle(this.ArchiveDataGrid);

                // 検索条件の依存性プロパティを呼び出す
                this.viewModel.RefreshFilter();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
            finally
            {
                // マウスカーソルを元に戻す
                Mouse.OverrideCursor = null;
            }
        }
        #endregion
        #region Private メソッド
        private void BtnRefresh_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.viewModel.GetDataGrid(true);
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
                // Any cell selection is undone at once, so the grid never keeps cells selected.
                this.ArchiveDataGrid.UnselectAll();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }


        /// <summary>
        /// BtnClear0 calls DeleteConditionRecord, while BtnClear below calls DeleteSelectRecord.
        /// </summary>
        private void BtnClear0_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.viewModel.DeleteConditionRecord();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }

        private void BtnClear_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.viewModel.DeleteSelectRecord();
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
                NavigationService _nav = this.NavigationService;
                // Going back needs journal history. If there is none, the exception thrown below
                // is caught in this same method, reported, and then the application is shut down.
                if (_nav.CanGoBack == true)
                {
                    // Both values are written before GoBack, so when navigation starts AppKeyInfo
                    // already holds IsBack true and BfrClassName "ArchiveList".
                    this.appInfo.AppKeyInfo.IsBack = true;
                    this.appInfo.AppKeyInfo.BfrClassName = this.GetType().Name;
                    _nav.GoBack();
                }
                else
                {
                    throw new Exception(ErrDef.getMsgErr0001());
                }
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
                // Unlike the other handlers here, a failure while closing ends the application
                // after it is reported.
                this.Shutdown();
            }
        }

        private void CommandBinding_Executed_Move(object sender, RoutedEventArgs e)
        {
            try
            {
                this.viewModel.MoveList();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }

        private void CommandBinding_Executed_Refresh(object sender, RoutedEventArgs e)
        {
            try
            {
                this.viewModel.Refresh();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }
        #endregion
    }
}
