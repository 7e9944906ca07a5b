/*
 * Exports map data as KML or GPX for the measurements listed in AppKeyInfo.MeasureKeyList, with an
 * embedded map and zoom buttons. Loaded takes one of three paths. With no measurement keys, the
 * page steps straight back. When arriving through a back navigation, it reuses its view model and
 * reloads the list and map. Otherwise it creates the view model, selects KML and opens the map
 * page. Loads that stay on the page clear IsBack and MeasureKey, so these flags only matter on a
 * later load if another page sets them again.
 */
using AppResources;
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
    /// MapExport.xaml の相互作用ロジック
    /// </summary>
    public partial class MapExport : BasePage
    {

        #region フィールド

        /// <summary>
        /// 地図データ出力ビューモデル
        /// </summary>
        private MapExportViewModel viewModel = null;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="pAppInfo">アプリケーション情報クラス</param>
        public MapExport(AppInfo pAppInfo)
        {
            try
            {
                this.appInfo = pAppInfo;
                this.InitializeComponent();

                //Labelをドラッグしたとき、ウィンドウを移動させる
                titleLabel.MouseLeftButtonDown += new MouseButtonEventHandler(DragMove);

                //ページを開いた時
                this.Loaded += new RoutedEventHandler(MapExport_Loaded);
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
        private void MapExport_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null list and an empty list are treated alike. For example, Count 0 means
                // there is nothing to export, so nothing is built and the page leaves.
                if (this.appInfo.AppKeyInfo.MeasureKeyList == null || this.appInfo.AppKeyInfo.MeasureKeyList.Count == 0)
                {
                    System.Windows.Navigation.NavigationService ns = this.NavigationService;
                    if (ns.CanGoBack)
                    {
                        // MeasureKey is cleared and IsBack is set before leaving. The return skips
                        // the reset at the end of this handler, so the previous page still sees
                        // IsBack as true.
                        appInfo.AppKeyInfo.MeasureKey = null;
                        appInfo.AppKeyInfo.IsBack = true;
                        appInfo.AppKeyInfo.BfrClassName = this.GetType().Name;
                        ns.GoBack();
                        return;
                    }
                    else
                    {
                        throw new Exception(ResourceKeys.cannotGoBack());
                    }
                }
                else if (appInfo.AppKeyInfo.IsBack)
                {
                    // This path uses the view model created by an earlier fresh load of this same
                    // page instance. It passes true to GetMeasureList and then redraws the map
                    // list.
                    this.viewModel.GetMeasureList(true);
                    this.viewModel.DispMapList();
                }
                else
                {
                    //ラジオボタンを選択しておく
                    kmlRadio.IsChecked = true;
                    // KML is checked before the view model is built, so a fresh load always starts
                    // with KML as the export format.
                    this.viewModel = new MapExportViewModel(this.appInfo, Window.GetWindow(this), this);
                    this.DataContext = this.viewModel;

                    // 地図ページを開き、地図ホストをスクリプトに渡す
                    this.mapBrowser.ObjectForScripting = this.viewModel.MapHost;
                    // The scripting host was assigned just above so that the page's script can
                    // reach it through window.external once navigation starts.
                    this.mapBrowser.Navigate(new Uri(this.viewModel.Uri));
                }

                // Only the two paths that stay on this page reach here. Clearing both flags means
                // a later load takes the fresh path unless another page sets IsBack before coming
                // here.
                this.appInfo.AppKeyInfo.IsBack = false;
                appInfo.AppKeyInfo.MeasureKey = null;

            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, ResourceKeys.EmptyText());
            }
        }
        
        /// <summary>
        /// 出力ボタンが押されたとき
        /// </summary>
        /// <param name=e"sender">ボタンオブジェクト</param>
        /// <param name=e "e">イベントオブジェクト</param>
        private void Button_Export_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // IsChecked is a nullable bool, so only true selects KML. Both false and null lead
                // to the GPX export.
                if (this.kmlRadio.IsChecked == true)
                {
                    this.viewModel.ExportKml();
                }
                else
                {
                    this.viewModel.ExportGpx();
                }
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
                    // The flags are set for the previous page as in the other back paths. A
                    // failure, including a missing history, is reported and the application is
                    // shut down.
                    appInfo.AppKeyInfo.IsBack = true;
                    appInfo.AppKeyInfo.BfrClassName = this.GetType().Name;
                    ns.GoBack();
                }
                else
                {
                    throw new Exception(ResourceKeys.cannotGoBack());
                }
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, ResourceKeys.cannotShutdown());
                base.Shutdown();
            }
        }

        /// <summary>
        /// 拡大ボタンが押されたとき
        /// </summary>
        /// <param name=e"sender">ボタンオブジェクト</param>
        /// <param name=e "e">イベントオブジェクト</param>
        private void Button_MapUp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each zoom button calls a script function in the loaded map page, and the
                // function's name comes from ResourceKeys. If the call fails, the exception is
                // reported like any other.
                this.mapBrowser.InvokeScript(ResourceKeys.ZoomInScript());
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, ResourceKeys.EmptyText());
            }
        }

        /// <summary>
        /// 縮小ボタンが押されたとき
        /// </summary>
        /// <param name=e"sender">ボタンオブジェクト</param>
        /// <param name=e "e">イベントオブジェクト</param>
        private void Button_MapDown_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.mapBrowser.InvokeScript(ResourceKeys.ZoomOutScript());
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, ResourceKeys.EmptyText());
            }
        }

        #endregion
    }
}
