/*
 * Runs the map page of a WPF page-navigation flow, keeping its screen-to-screen state in the
 * shared appInfo.AppKeyInfo object. The Loaded handler decides between three paths: it sends the
 * user back when MeasureKeyList is empty, reloads the map list when the page is reached by a
 * return, and otherwise builds a MapViewModel, binds it and loads viewModel.Uri into MapBrowser
 * with the view model's MapHost exposed to the page script. Buttons either call named script
 * functions in that page, open MeasureEdit or go back. Before each GoBack, IsBack and BfrClassName
 * are set so the page returned to can tell it was revisited.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.MainFunc.Class.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace PeltaLio.XaiConnect.MainFunc.Class.Views
{
    /// <summary>
    /// マップ画面
    /// </summary>
    public partial class Map : CommonXaiConnect.Class.Views.BasePage
    {
        // ビューモデル
        private MapViewModel viewModel;

        /// <summary>
        /// Only stores appInfo, builds the XAML tree and wires events; the real setup waits for
        /// Loaded, because it needs this.NavigationService and the hosting window, which a page
        /// gets once it is hosted.
        /// </summary>
        public Map(AppInfo pAppInfo)
        {
            try
            {
                appInfo = pAppInfo;
                InitializeComponent();
                // 先頭行でドラック可能としておく（validationのトリガの表示欄が反応しないためラベルで指定）
                TitleLabel.MouseLeftButtonDown += this.DragMove;
                // ロード完了イベント
                this.Loaded += Map_Loaded;
            }
            catch (Exception ex)
            {
                // A CommonLibrary is built here from pAppInfo and the hosting window so the
                // constructor failure can still be reported.
                CommonXaiConnect.Class.CommonLibrary commonLibrary =
                new CommonXaiConnect.Class.CommonLibrary(pAppInfo, Window.GetWindow(this), AppResources.ResourceKeys.MeasureEditExceptionMessageId());
                commonLibrary.ExecException(ex, AppResources.ResourceKeys.MeasureEditExceptionMessageId());
            }
        }

        /// <summary>
        /// 画面ロード
        /// </summary>
        private void Map_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires again each time navigation returns to this page, so the order of tests
            // matters: an empty key list wins over IsBack. For example, IsBack true with zero keys
            // goes back again instead of refreshing, and IsBack true with three keys refreshes the
            // existing view model.
            try
            {
                // キー配列がなければ一覧返す
                if (appInfo.AppKeyInfo.MeasureKeyList == null ||
                    appInfo.AppKeyInfo.MeasureKeyList.Count == 0)
                {
                    // BfrClassName gets "Map" so the previous page can see which page sent the
                    // return.
                    NavigationService navigationService = this.NavigationService;
                    if (navigationService.CanGoBack)
                    {
                        appInfo.AppKeyInfo.MeasureKey = null;
                        appInfo.AppKeyInfo.IsBack = true;
                        appInfo.AppKeyInfo.BfrClassName = this.GetType().Name;
                        navigationService.GoBack();
                        return;
                    }
                    else
                    {
                        // With no back history the page cannot leave, so the exception is raised
                        // and handled by the catch below.
                        throw new Exception(AppResources.ResourceKeys.cannotGoBack());
                    }
                }
                else if (appInfo.AppKeyInfo.IsBack)
                {
                    // 戻ってきた場合はリストを再取得
                    viewModel.GetMeasureList(true);
                    // GetMeasureList(true) refetches the list first, so DispMapList draws the
                    // current data.
                    viewModel.DispMapList();
                }
                else
                {
                    // ビューモデル生成
                    viewModel = new MapViewModel(
                        appInfo, Window.GetWindow(this), this);
                    // ObjectForScripting is set before Navigate so that the loaded page's script
                    // can reach MapHost.
                    this.DataContext = viewModel;

                    // 地図ページを開き、地図ホストをスクリプトに渡す
                    MapBrowser.ObjectForScripting = viewModel.MapHost;
                    MapBrowser.Navigate(new Uri(viewModel.Uri));
                }
                // キーは除去
                appInfo.AppKeyInfo.IsBack = false;
                // Reached by the refresh and first-load paths, not the go-back path. A later
                // Loaded not preceded by a return therefore takes the first-load branch and builds
                // a fresh view model.
                appInfo.AppKeyInfo.MeasureKey = null;
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, AppResources.ResourceKeys.MeasureEditExceptionMessageId());
            }
        }

        /// <summary>
        /// 測定編集画面へ遷移
        /// </summary>
        private void btnGpxExport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Navigation happens only when GoToMeasureEdit returns true; the new MeasureEdit
                // page shares the same appInfo, so the keys set by the view model travel with it.
                if (viewModel.GoToMeasureEdit())
                {
                    MeasureEdit pagInfo = new MeasureEdit(appInfo);
                    this.NavigationService.Navigate(pagInfo);
                }
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, AppResources.ResourceKeys.MeasureEditExceptionMessageId());
            }
        }

        /// <summary>
        /// 戻る
        /// </summary>
        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // On failure the catch reports cannotShutdown and then calls Shutdown.
                NavigationService navigationService = this.NavigationService;
                if (navigationService.CanGoBack)
                {
                    appInfo.AppKeyInfo.IsBack = true;
                    appInfo.AppKeyInfo.BfrClassName = this.GetType().Name;
                    navigationService.GoBack();
                    return;
                }
                else
                {
                    throw new Exception(AppResources.ResourceKeys.cannotGoBack());
                }

            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, AppResources.ResourceKeys.cannotShutdown());
                this.Shutdown();
            }
        }

        /// <summary>
        ///  Gpx追加実行 
        /// </summary>
        private void btnAddGpx_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Calls a script function in the loaded map page whose name comes from the
                // resources; any exception from the call is reported here.
                MapBrowser.InvokeScript(AppResources.ResourceKeys.addGpx());
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, AppResources.ResourceKeys.MeasureEditExceptionMessageId());
            }
        }


        /// <summary>
        ///  Gpxクリア実行
        /// </summary>
        private void btnAddGpxAfter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Counterpart of the GPX add button; the script name comes from ClearGpxScript.
                MapBrowser.InvokeScript(AppResources.ResourceKeys.ClearGpxScript());
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, AppResources.ResourceKeys.MeasureEditExceptionMessageId());
            }
        }

        /// <summary>
        ///  Csv追加実行 
        /// </summary>
        private void btnAddCsv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same pattern as the GPX add button, using the addCsv script name.
                MapBrowser.InvokeScript(AppResources.ResourceKeys.addCsv());
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, AppResources.ResourceKeys.MeasureEditExceptionMessageId());
            }
        }


        /// <summary>
        ///  Csvクリア実行
        /// </summary>
        private void btnAddCsvAfter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Counterpart of the CSV add button; the script name comes from ClearCsvScript.
                MapBrowser.InvokeScript(AppResources.ResourceKeys.ClearCsvScript());
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, AppResources.ResourceKeys.MeasureEditExceptionMessageId());
            }
        }
    }
}
