/*
 * Code-behind for a WPF report-editing page that hands most user actions to a
 * ReportEdit707ViewModel and handles navigation, layout and errors itself. The view model is
 * created only in OnLoaded, which binds it as DataContext and opens two WebBrowser map pages with
 * the view model's host objects exposed to their script, so the handlers rely on loading having
 * run first. Send, delete, archive and back return to the previous page when the view model
 * returns true. Map buttons call named script functions, two toggles switch between a normal and
 * an enlarged map layout, and errors go to the inherited commonLibrary.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Forms = System.Windows.Forms;
using System.Collections.ObjectModel;

using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.MainFunc.Class.ViewModels;
using PeltaLio.XaiConnect.Common.Class.SendMail;
using PeltaLio.XaiConnect.MainFunc.Class.Common;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;

namespace PeltaLio.XaiConnect.MainFunc.Class.Views
{
    /// <summary>
    /// 報告書作成画面
    /// </summary>
    public partial class ReportEdit707 : BasePage
    {
        #region プロパティ
        /// <summary>
        /// ビューモデル
        /// </summary>
        public ReportEdit707ViewModel viewModel { get; set; }

        /// <summary>
        /// 測定値リスト
        /// </summary>
        public ObservableCollection<MeasureRecord> recordList { get; set; }

        #endregion

        #region 初期化
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ReportEdit707(AppInfo pAppInfo)
        {
            // If anything here fails, the catch below reports it through a CommonLibrary built on
            // the spot from pAppInfo, instead of the inherited commonLibrary used by every other
            // handler.
            try
            {
                // Stored before InitializeComponent so that appInfo is already set when the page's
                // controls and the later OnLoaded handler use it.
                this.appInfo = pAppInfo;

                this.InitializeComponent();

                // タイトルバードラッグ
                this.titleLabel.MouseLeftButtonDown += new MouseButtonEventHandler(DragMove);

                // The rest of the setup waits for Loaded, because it needs the page to be inside a
                // window.
                this.Loaded += OnLoaded;
            }
            catch (Exception ex)
            {
                // 共通処理ライブラリ呼出・処理も含め予期しない動作となった場合
                var library = new CommonLibrary(pAppInfo, Window.GetWindow(this), Literal.MAIN45);
                // Reports the constructor failure under the MAIN45 message key and then lets
                // construction finish, so the page may exist without its title drag or Loaded
                // handler attached.
                library.ExecException(ex, Literal.MAIN45);
            }
        }

        /// <summary>
        /// 画面ロード後
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Window.GetWindow(this) is only meaningful once the page sits in a window's
                // visual tree, which is why the view model is built here and not in the
                // constructor.
                viewModel = new ReportEdit707ViewModel(appInfo, Window.GetWindow(this), this);
                // Setting DataContext here makes the XAML bindings point at this view model;
                // before this line they have no source.
                this.DataContext = viewModel;
                CommonStyles.setMainDataGridStyle(recordDataGrid);

                // 地図ページ（画面表示用・PDF出力用）を開き、地図ホストをスクリプトに渡す
                this.mapBrowser.ObjectForScripting = viewModel.MapHost;
                // ObjectForScripting is assigned before Navigate so that the loaded page's script
                // can reach MapHost from its first run.
                this.mapBrowser.Navigate(new Uri(viewModel.Uri));
                this.previewBrowser.ObjectForScripting = viewModel.MapHostOutput;
                // A second browser loads the output version of the map with its own host object,
                // MapHostOutput, so the on-screen map and the output map keep separate state.
                this.previewBrowser.Navigate(new Uri(viewModel.UriOutput));
                // Hidden, not Collapsed, keeps the restore button's layout space while it is
                // invisible; it is only shown by btnMeasureToggle1_Click when the map is enlarged.
                this.restoreMapButton.Visibility = System.Windows.Visibility.Hidden;
                // Both option boxes start unchecked each time the page is loaded, whatever state
                // the XAML or an earlier visit left them in.
                this.firstOptionCheckBox.IsChecked = false;
                this.secondOptionCheckBox.IsChecked = false;
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Literal.MAIN45);
            }
        }
        #endregion

        #region PDFファイルを保存
        /// <summary>
        /// PDFファイルを保存
        /// </summary>
        private void btnPdfSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // ローカルPDF保存処理部
                viewModel.SavePdf();

            }
            catch (Exception ex)
            {
                // 共通処理ライブラリ呼出・処理
                commonLibrary.ExecException(ex, Literal.MAIN45);
            }
        }
        #endregion

        #region PDF送信
        /// <summary>
        /// PDF送信
        /// </summary>
        private void btnPdfSend_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Navigation only happens when SendPdf returns true; on false the page stays open
                // and nothing else is done here.
                if (viewModel.SendPdf())
                {
                    // 前の画面へ
                    var nav = NavigationService;

                    // If there is no history entry to return to, the thrown exception is caught by
                    // the general catch below and reported with MAIN45, not the SMTP message.
                    if (nav.CanGoBack)
                    {
                        // 戻る場合
                        appInfo.AppKeyInfo.IsBack = true;
                        // IsBack and BfrClassName are written to the shared AppKeyInfo before
                        // GoBack, so they are already set when the earlier page is shown again,
                        // telling it this is a return from this class.
                        appInfo.AppKeyInfo.BfrClassName = this.GetType().Name;

                        // 起動元画面へ
                        nav.GoBack();
                    }
                    else
                    {
                        // Exception has to stay the last catch: SmtpException derives from it, so
                        // listing Exception first would hide the MAIN29 mail-server case.
                        throw new Exception(Literal.MAIN8);
                    }
                }
            }
            catch (SmtpException ex)
            {
                // 公共サーバー接続エラー
                commonLibrary.ExecException(ex, Literal.MAIN29);
            }
            catch (Exception ex)
            {
                // 共通処理ライブラリ呼出・処理
                commonLibrary.ExecException(ex, Literal.MAIN45);
            }
        }
        #endregion

        #region 報告書登録
        /// <summary>
        /// 報告書登録
        /// </summary>
        private void btnReportSave_Click(object sender, RoutedEventArgs e)
        {
            // Saving the report does not leave the page, unlike send, delete and archive.
            try
            {
                // 報告書登録
                viewModel.SaveReport();
            }
            catch (Exception ex)
            {
                // 共通処理ライブラリ呼出・処理
                commonLibrary.ExecException(ex, Literal.MAIN45);
            }
        }
        #endregion

        #region 報告書破棄
        /// <summary>
        /// 報告書破棄
        /// </summary>
        private void btnReportDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // 報告書破棄
                if (viewModel.DeleteReport())
                {
                    // 前の画面へ
                    var nav = NavigationService;

                    if (nav.CanGoBack)
                    {
                        // 戻る場合
                        appInfo.AppKeyInfo.IsBack = true;
                        appInfo.AppKeyInfo.BfrClassName = this.GetType().Name;

                        // 起動元画面へ
                        nav.GoBack();
                    }
                    else
                    {
                        throw new Exception(Literal.MAIN8);
                    }
                }
            }
            catch (Exception ex)
            {
                // 共通処理ライブラリ呼出・処理
                commonLibrary.ExecException(ex, Literal.MAIN45);
            }
        }
        #endregion

        #region 報告書アーカイブ
        /// <summary>
        /// 報告書アーカイブ
        /// </summary>
        private void btnArchive_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // 報告書をアーカイブ
                if (viewModel.MoveArchive())
                {
                    // 前の画面へ
                    var nav = NavigationService;

                    if (nav.CanGoBack)
                    {
                        // 戻る場合
                        appInfo.AppKeyInfo.IsBack = true;
                        appInfo.AppKeyInfo.BfrClassName = this.GetType().Name;

                        // 起動元画面へ
                        nav.GoBack();
                    }
                    else
                    {
                        throw new Exception(Literal.MAIN8);
                    }
                }
            }
            catch (Exception ex)
            {
                // 共通処理ライブラリ呼出・処理
                commonLibrary.ExecException(ex, Literal.MAIN45);
            }
        }
        #endregion

        #region 戻る
        /// <summary>
        /// 戻る
        /// </summary>
        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // GoToBack decides whether leaving is allowed; on false the page stays open.
                if (viewModel.GoToBack())
                {
                    // 前の画面へ
                    var nav = NavigationService;

                    if (nav.CanGoBack)
                    {
                        // 戻る場合
                        appInfo.AppKeyInfo.IsBack = true;
                        appInfo.AppKeyInfo.BfrClassName = this.GetType().Name;

                        // 起動元画面へ
                        nav.GoBack();
                    }
                    else
                    {
                        throw new Exception(Literal.MAIN8);
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, any failure here is reported with MAIN29 and then the
                // whole application is shut down.
                commonLibrary.ExecException(ex, Literal.MAIN29);
                // ただちにシステム終了
                this.Shutdown();
            }
        }
        #endregion

        #region マップ領域指定

        /// <summary>
        /// マップ領域指定押下
        /// </summary>
        private void btnAreaStart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Calls the script function named by Literal.MAIN47 in the on-screen map page,
                // with no arguments; the map browser must already have finished loading that page.
                mapBrowser.InvokeScript(Literal.MAIN47);
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Literal.MAIN45);
            }
        }

        #endregion

        #region マップ待避

        /// <summary>
        /// マップ待避押下
        /// </summary>
        private void btnMapEvacuation_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Calls the script function named by Literal.MAIN48 in the on-screen map page,
                // with no arguments.
                mapBrowser.InvokeScript(Literal.MAIN48);
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Literal.MAIN45);
            }
        }

        #endregion

        #region ズームレベル変更

        /// <summary>
        /// ズームレベル変更
        /// </summary>
        private void sliderZoomLevelNo_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                // ValueChanged can fire while XAML is still being parsed, before mapBrowser
                // exists, so this guard skips that case.
                if (this.mapBrowser == null)
                {
                    return;
                }

                // Only changes made while the slider has focus are passed on, so a value set from
                // code, such as a binding update, does not push a zoom change to the map.
                if (this.mapSlider.IsFocused == false)
                {
                    return;
                }
                // The zoom script is invoked without arguments, so the script has to read the zoom
                // level itself.
                // スライダーの値をマップホストのズームに渡す
                viewModel.MapHost.Zoom = (int)this.mapSlider.Value;
                // The integer cast truncates, for example a slider value of 12.7 becomes Zoom 12,
                // and MapHost.Zoom must be set before this call.
                mapBrowser.InvokeScript(Literal.MAIN60);
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Literal.MAIN45);
            }
        }

        #endregion

        #region マップ種別変更

        /// <summary>
        /// マップ種別変更
        /// </summary>
        private void wfUrg_Checked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// マップ種別変更
        /// </summary>
        private void wfExrd_Checked(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// マップ種別変更
        /// </summary>
        private void wfUrg_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// マップ種別変更
        /// </summary>
        private void wfExrd_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region 強制再表示

        /// <summary>
        /// 強制再表示
        /// </summary>
        private void btnReload_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Redraw is left to the view model; this handler only routes errors.
                viewModel.RedrawMap();
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Literal.MAIN45);
            }
        }

        #endregion


        #region マップ表示変更

        /// <summary>
        /// マップ表示変更
        /// </summary>
        private void btnMapFigAll_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Checking and unchecking the show-all toggle both call the same redraw, so the
                // view model reads the current state itself instead of being told the new value.
                viewModel.RedrawMapFlag();
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Literal.MAIN45);
            }
        }

        /// <summary>
        /// マップ表示変更
        /// </summary>
        private void btnMapFigAll_UnChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                viewModel.RedrawMapFlag();
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Literal.MAIN45);
            }
        }

        #endregion


        #region コメントの編集

        /// <summary>
        /// コメントの編集を押した際に編集可能な画面を表示
        /// </summary>
        private void btnCommentEdit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // AppKeyInfo.Comment is the channel between this page and the CommentEdit dialog:
                // it is filled before the dialog opens and read back after it closes.
                appInfo.AppKeyInfo.Comment = viewModel.Comment2;
                Window win = new CommentEdit(appInfo);
                // Setting Owner keeps the dialog tied to this page's window instead of standing on
                // its own.
                win.Owner = Window.GetWindow(this);
                // ShowDialog blocks until the dialog closes, so the next line reads the comment
                // only once editing is done.
                win.ShowDialog();
                // The value is copied back whether or not it was changed, so if the dialog leaves
                // Comment as it was, Comment2 keeps its earlier text.
                viewModel.Comment2 = appInfo.AppKeyInfo.Comment;
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Literal.MAIN45);
            }
        }

        #endregion


        #region 画像表示変更

        /// <summary>
        /// 画像取込み
        /// </summary>
        private void borderPictureMap_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The number selects which of the three picture slots to edit, and the matching
                // panel and this page go with it so the view model can update the right area.
                viewModel.GoToPictureEdit(1, this.picturePanel1, this);
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Literal.MAIN45);
            }
        }

        /// <summary>
        /// 画像取込み
        /// </summary>
        private void borderPeriodMapA_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Slot 2 pairs with picturePanel2, in the same pattern as the other two picture
                // handlers.
                viewModel.GoToPictureEdit(2, this.picturePanel2, this);
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Literal.MAIN45);
            }
        }

        /// <summary>
        /// 画像取込み
        /// </summary>
        private void borderPeriodMapB_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Slot 3 pairs with picturePanel3.
                viewModel.GoToPictureEdit(3, this.picturePanel3, this);
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Literal.MAIN45);
            }
        }

        #endregion


        #region 測定値

        /// <summary>
        /// 測定値の解除
        /// </summary>
        private void btnReleaseMeasure_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Releasing measurements is left entirely to the view model; this page only
                // reports any error.
                viewModel.ReleaseMeasure();
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Literal.MAIN45);
            }
        }

        /// <summary>
        /// データグリッドのスタイル
        /// </summary>
        private void dataGridCell_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// 測定値の選択解除
        /// </summary>
        private void recordDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            try
            {
                // Any selection change is cleared at once, so the grid never keeps a highlighted
                // row or cell.
                this.recordDataGrid.UnselectAll();
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Literal.MAIN45);
            }
        }

        /// <summary>
        /// 測定値
        /// </summary>
        private void btnMeasureToggle1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Enlarges the map and grid: all command buttons and the command group are
                // collapsed so their space can go to the map area.
                this.savePdfButton.Visibility = Visibility.Collapsed;
                this.saveReportButton.Visibility = Visibility.Collapsed;
                this.moveArchiveButton.Visibility = Visibility.Collapsed;
                this.deleteReportButton.Visibility = Visibility.Collapsed;
                this.goBackButton.Visibility = Visibility.Collapsed;
                this.commandGroup.Visibility = Visibility.Collapsed;
                // The map group grows to 701 and moves down to a top margin of 50, while the grid
                // grows to 676, against 154 and 130 in the normal layout.
                this.mapGroup.Height = double.Parse("701");
                this.mapGroup.Margin = new Thickness(35, 50, 0, 0);
                this.recordDataGrid.Height = double.Parse("676");
                this.maximizeMapButton.Visibility = Visibility.Collapsed;
                // Only one of the maximize and restore buttons is visible at a time; here restore
                // replaces maximize.
                this.restoreMapButton.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Literal.MAIN45);
            }
        }

        /// <summary>
        /// 測定値
        /// </summary>
        private void btnMeasureToggle2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Restores the normal layout, undoing each change made by btnMeasureToggle1_Click,
                // and the sizes here must match the XAML defaults to return to the original look.
                this.savePdfButton.Visibility = Visibility.Visible;
                this.saveReportButton.Visibility = Visibility.Visible;
                this.moveArchiveButton.Visibility = Visibility.Visible;
                this.deleteReportButton.Visibility = Visibility.Visible;
                this.goBackButton.Visibility = Visibility.Visible;
                this.commandGroup.Visibility = Visibility.Visible;
                // Back to a 154-high map group with a top margin of 2 and a 130-high grid.
                this.mapGroup.Height = double.Parse("154");
                this.mapGroup.Margin = new Thickness(35, 2, 0, 0);
                this.recordDataGrid.Height = double.Parse("130");
                this.maximizeMapButton.Visibility = Visibility.Visible;
                this.restoreMapButton.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Literal.MAIN45);
            }
        }
        #endregion



    }
}
