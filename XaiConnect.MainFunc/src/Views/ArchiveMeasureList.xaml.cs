/*
 * Shows a list of archived measurements next to an embedded map and passes each user action to an
 * ArchiveMeasureListViewModel. The constructor only loads the markup and hooks the title-label
 * drag and the Loaded event. The view model, grid style and map page are set up in the Loaded
 * handler, so the click handlers depend on Loaded having run first. The back button records IsBack
 * and this class name in the shared AppKeyInfo before navigating back, which lets the previous
 * page tell how it was reached. Every handler sends exceptions to ExecException instead of letting
 * them escape.
 */
using AppResources;
using Microsoft.Win32;
using PeltaLio.XaiConnect.Common.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.MainFunc.Class.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PeltaLio.XaiConnect.MainFunc.Class.Views
{
    /// <summary>
    /// ArchiveMeasureList.xaml の相互作用ロジック
    /// </summary>
    public partial class ArchiveMeasureList : BasePage
    {
        #region フィールド

        /// <summary>
        /// アーカイブ測定日一覧ビューモデル
        /// </summary>
        private ArchiveMeasureListViewModel viewModel = null;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="pAppInfo">アプリケーション情報クラス</param>
        public ArchiveMeasureList(AppInfo pAppInfo)
        {
            // Errors in this path are reported through a CommonLibrary built on the spot from
            // pAppInfo and the hosting window.
            try
            {
                this.appInfo = pAppInfo;
                this.InitializeComponent();

                //Labelをドラッグしたとき、ウィンドウを移動させる
                titleLabel.MouseLeftButtonDown += new MouseButtonEventHandler(DragMove);

                //ページを開いた時
                this.Loaded += new RoutedEventHandler(ArchiveMeasureList_Loaded);
            }
            catch (Exception ex)
            {
                CommonLibrary commonLibrary = new CommonLibrary(pAppInfo, Window.GetWindow(this), ResourceKeys.EmptyText());
                commonLibrary.ExecException(ex, ResourceKeys.EmptyText());
            }
        }
        #endregion

        #region イベント

        /// <summary>
        /// ページを開いた時
        /// </summary>
        /// <param name=e"sender">ページ</param>
        /// <param name=e"e">イベントオブジェクト</param>
        private void ArchiveMeasureList_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The wait cursor covers the whole setup, including the map navigation and the
                // first filter run. The finally block sets OverrideCursor back to null, so the
                // normal cursor returns even when a step throws.
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                // The view model receives the application info, the hosting window and this page.
                // Binding it as DataContext lets the XAML bindings for the grid and filters read
                // from it.
                this.viewModel = new ArchiveMeasureListViewModel(this.appInfo, Window.GetWindow(this), this);
                this.DataContext = this.viewModel;
                CommonStyles.setMainDataGridStyle(this.measureGrid);
                // 地図ページを開き、地図ホストをスクリプトに渡す
                this.mapBrowser.ObjectForScripting = this.viewModel.MapHost;
                this.mapBrowser.Navigate(new Uri(this.viewModel.Uri));
                // The filter is applied last, so the list is filled only once the view model,
                // binding and grid style are in place.
                this.viewModel.RefreshFilter();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, ResourceKeys.EmptyText());
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// DataGridをクリックした時
        /// </summary>
        /// <param name=e"sender">ボタンオブジェクト</param>
        /// /// <param name=e"e">イベントオブジェクト</param>
        private void DataGrid_MeasureList_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A mouse-up on the grid is passed to the view model with the argument true. What
                // a click does is driven from here, not by the grid's own selection.
                this.viewModel.GetDataGrid(true);

            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, ResourceKeys.EmptyText());
            }
        }

        /// <summary>
        /// DataGridを選択変更時
        /// </summary>
        /// <param name=e"sender">ボタンオブジェクト</param>
        /// /// <param name=e"e">イベントオブジェクト</param>
        private void DataGrid_MeasureList_SelectionChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            try
            {
                // Any cell selection is cleared at once, so the grid never keeps a highlighted row
                // of its own.
                this.measureGrid.UnselectAll();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, ResourceKeys.EmptyText());
            }
        }

        /// <summary>
        /// 絞込条件クリア時
        /// </summary>
        /// <param name=e"sender">ボタンオブジェクト</param>
        /// /// <param name=e"e">イベントオブジェクト</param>
        private void Button_ClearConditions_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both clear buttons only forward to the view model, which holds the conditions
                // and selections they remove.
                this.viewModel.DeleteConditionRecord();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, ResourceKeys.EmptyText());
            }
        }

        /// <summary>
        /// 選択解除時
        /// </summary>
        /// <param name=e"sender">ボタンオブジェクト</param>
        /// /// <param name=e"e">イベントオブジェクト</param>
        private void Button_ClearSelect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.viewModel.DeleteSelectRecord();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, ResourceKeys.EmptyText());
            }
        }

        /// <summary>
        /// 戻るボタンが押されたとき
        /// </summary>
        /// <param name=e"sender">ボタンオブジェクト</param>
        /// <param name=e "e">イベントオブジェクト</param>
        private void Button_Back_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Navigation.NavigationService ns = this.NavigationService;
                if (ns.CanGoBack)
                {
                    // IsBack and BfrClassName are written before GoBack so that the page being
                    // returned to can read them while it loads.
                    this.appInfo.AppKeyInfo.IsBack = true;
                    this.appInfo.AppKeyInfo.BfrClassName = this.GetType().Name;
                    ns.GoBack();
                }
                else
                {
                    // Throwing sends the no-history case into the catch below, which reports it
                    // and closes the application.
                    throw new Exception(ResourceKeys.cannotGoBack());
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, any failure here, including one from GoBack itself,
                // is reported with the cannot-shut-down message and then followed by the base
                // page's Shutdown.
                this.commonLibrary.ExecException(ex, ResourceKeys.cannotShutdown());
                base.Shutdown();
            }
        }

        /// <summary>
        /// ビューを切り替えた時
        /// </summary>
        /// <param name=e"sender">ボタンオブジェクト</param>
        /// <param name=e "e">イベントオブジェクト</param>
        private void Button_MoveList_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Switching the view and refreshing the list (below) are handled entirely in the
                // view model.
                this.viewModel.MoveList();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, ResourceKeys.EmptyText());
            }
        }

        /// <summary>
        /// 一覧を更新した時
        /// </summary>
        /// <param name=e"sender">ボタンオブジェクト</param>
        /// <param name=e "e">イベントオブジェクト</param>
        private void Button_Refresh_Click(object sender , RoutedEventArgs e)
        {
            try
            {
                this.viewModel.Refresh();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, ResourceKeys.EmptyText());
            }
        }

        #endregion
    }
}
