/*
 * Runs the edit page for one measurement, reached from the map page and sharing its
 * appInfo.AppKeyInfo state. On Loaded, a return with no MeasureKey is passed straight back to the
 * previous page. In every other case it builds a MeasureEditViewModel, binds it, and fits the
 * screen to the data: it hides the CSV buttons when the mode and detector rule them out, and
 * either hides the chart for Type707 data or draws it into ChartGrid. Buttons hand the work to the
 * view model. Its boolean results (GoToReportEdit, DeleteMeasure, GoToBack) decide whether
 * navigation follows. Failures are reported through commonLibrary.ExecException.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.MainFunc.Class.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;

namespace PeltaLio.XaiConnect.MainFunc.Class.Views
{
    /// <summary>
    /// 測定編集画面
    /// </summary>
    public partial class MeasureEdit : CommonXaiConnect.Class.Views.BasePage
    {
        // ビューモデル
        public MeasureEditViewModel viewModel { get; set; }

        #region コンストラクタ
        /// <summary>
        /// Setup is left to Loaded, which runs once the page is hosted and has a NavigationService
        /// and window.
        /// </summary>
        public MeasureEdit(AppInfo pAppInfo)
        {
            try
            {
                appInfo = pAppInfo;
                InitializeComponent();
                // 先頭行でドラック可能としておく（validationのトリガの表示欄が反応しないためラベルで指定）
                TitleLabel.MouseLeftButtonDown += this.DragMove;
                // ロード完了イベント
                this.Loaded += MeasureEdit_Loaded;
            }
            catch (Exception ex)
            {
                // A CommonLibrary is built from pAppInfo here so the constructor failure can still
                // be reported.
                CommonXaiConnect.Class.CommonLibrary commonLibrary =
                    new CommonXaiConnect.Class.CommonLibrary(pAppInfo, Window.GetWindow(this), AppResources.ResourceKeys.MeasureEditExceptionMessageId());
                commonLibrary.ExecException(ex, AppResources.ResourceKeys.MeasureEditExceptionMessageId());
            }
        }
        #endregion


        #region 画面表示
        /// <summary>
        /// 画面表示イベント
        /// </summary>
        private void MeasureEdit_Loaded(object sender, RoutedEventArgs e)
        {
            // This passes a return down the stack. For example, when a page above goes back with
            // IsBack true and MeasureKey empty, this page goes back too. Map then sees IsBack true
            // and, if its key list is not empty, refreshes its list.
            try
            {
                // 戻ってきた場合はそのまま終了
                if (appInfo.AppKeyInfo.IsBack &&
                    string.IsNullOrEmpty(appInfo.AppKeyInfo.MeasureKey))
                {
                    NavigationService navigationService = this.NavigationService;
                    if (navigationService.CanGoBack)
                    {
                        // IsBack stays true for the page below, and BfrClassName is overwritten
                        // with "MeasureEdit".
                        appInfo.AppKeyInfo.IsBack = true;
                        appInfo.AppKeyInfo.BfrClassName = this.GetType().Name;
                        navigationService.GoBack();
                        return;
                    }
                    else
                    {
                        // With no back history the return cannot be passed on, so the exception is
                        // raised and reported by the catch below.
                        throw new Exception(AppResources.ResourceKeys.cannotGoBack());
                    }
                }

                // ビューモデル生成
                viewModel = new MeasureEditViewModel(
                    appInfo, Window.GetWindow(this), this);
                // The view model is rebuilt on every Loaded that does not pass the return on,
                // including a return that carries a MeasureKey, so edits not saved in the old view
                // model are not carried over.
                this.DataContext = viewModel;

                // CSV非対応の場合はCSVボタンを非表示
                if (appInfo.AppConfigInfo.AppStartingMode < 8 &&
                    !appInfo.AppConfigInfo.CsvInfo.IsCsv(viewModel.DetectorModel))
                {
                    // Both buttons are hidden only when the mode is below 8 and IsCsv is false for
                    // the detector model. Mode 5 with IsCsv false hides them, while mode 8 keeps
                    // them whatever the detector. Hidden keeps the buttons' layout space, unlike
                    // Collapsed.
                    SendButton.Visibility = Visibility.Hidden;
                    SaveCsvButton.Visibility = Visibility.Hidden;
                }

                // 歩行サーベイ表示変更（1：歩行）
                if (viewModel.DataType == (int)CommonEnum.DataTypes.Type707)
                {
                    // For Type707 data both the no-chart text and the chart area are hidden, so no
                    // chart is built.
                    NoChartTextBlock.Visibility = Visibility.Hidden;
                    ChartGrid.Visibility = Visibility.Hidden;
                }
                else
                {
                    // The chart is created into ChartGrid only after DataContext is set, using the
                    // view model built above.
                    viewModel.CreateChart(ChartGrid);
                }

                // キーは除去
                appInfo.AppKeyInfo.IsBack = false;
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, AppResources.ResourceKeys.MeasureEditExceptionMessageId());
            }
        }
        #endregion


        #region [ボタンクリックイベント]
        /// <summary>
        /// CSV保存
        /// </summary>
        private void btnSaveCsv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The page stays open after saving; only the view model handles the file.
                viewModel.SaveCsv();
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, AppResources.ResourceKeys.MeasureEditExceptionMessageId());
            }
        }

        /// <summary>
        /// メール送信
        /// </summary>
        private void btnSendCsv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The mail-specific exception is caught first so it gets the cannotSendMail
                // message; C# requires the more specific catch before the general one.
                viewModel.SendCsv();
            }
            catch (PeltaLio.XaiConnect.Common.Class.SendMail.SmtpException exSMtp)
            {
                commonLibrary.ExecException(exSMtp, AppResources.ResourceKeys.cannotSendMail());
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, AppResources.ResourceKeys.MeasureEditExceptionMessageId());
            }
        }

        /// <summary>
        /// 報告書編集画面へ遷移
        /// </summary>
        private void btnKouhyo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The type is read before GoToReportEdit so the right report page is chosen. Only
                // Type702 and Type707 have a report page; for any other type nothing happens even when
                // GoToReportEdit succeeds.
                CommonEnum.DataTypes dataType = (CommonEnum.DataTypes)viewModel.DataType;
                // A false result from GoToReportEdit leaves the user on this page.
                if (viewModel.GoToReportEdit())
                {
                    if (dataType == CommonEnum.DataTypes.Type702) 
                    {
                        // Type702 opens ReportEdit702.
                        ReportEdit702 pagInfo = new ReportEdit702(appInfo);
                        this.NavigationService.Navigate(pagInfo);
                    }
                    else if (dataType == CommonEnum.DataTypes.Type707) 
                    {
                        // Type707 opens ReportEdit707.
                        ReportEdit707 pagInfo = new ReportEdit707(appInfo);
                        this.NavigationService.Navigate(pagInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, AppResources.ResourceKeys.MeasureEditExceptionMessageId());
            }
        }

        /// <summary>
        /// 測定データ保存
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Saving does not navigate; the page stays open on the same view model.
                viewModel.SaveMeasure();
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, AppResources.ResourceKeys.MeasureEditExceptionMessageId());
            }
        }

        /// <summary>
        /// 測定データ削除
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only a successful delete leaves the page. The return sets IsBack, so Map
                // refreshes its list, or goes back further if its key list is then empty.
                if (viewModel.DeleteMeasure())
                {
                    NavigationService navigationService = this.NavigationService;
                    if (navigationService.CanGoBack)
                    {
                        appInfo.AppKeyInfo.IsBack = true;
                        appInfo.AppKeyInfo.BfrClassName = this.GetType().Name;
                        navigationService.GoBack();
                    }
                    else
                    {
                        throw new Exception(AppResources.ResourceKeys.cannotGoBack());
                    }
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
                // GoToBack returning false keeps the user on this page without an error.
                if (viewModel.GoToBack())
                {
                    NavigationService navigationService = this.NavigationService;
                    if (navigationService.CanGoBack)
                    {
                        appInfo.AppKeyInfo.IsBack = true;
                        appInfo.AppKeyInfo.BfrClassName = this.GetType().Name;
                        navigationService.GoBack();
                    }
                    else
                    {
                        throw new Exception(AppResources.ResourceKeys.cannotGoBack());
                    }
                }

            }
            catch (Exception ex)
            {
                // A failed return is treated as fatal: after the cannotShutdown message is shown,
                // the application is shut down.
                commonLibrary.ExecException(ex, AppResources.ResourceKeys.cannotShutdown());
                this.Shutdown();
            }
        }
        #endregion


        #region [写真編集画面に遷移]
        /// <summary>
        /// 写真（１）
        /// </summary>
        private void btnCommunication1_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The slot number 1 to 3 picks the picture. These handlers take
                // MouseButtonEventArgs, so they are wired to mouse events rather than a button
                // Click.
                viewModel.GoToPictureEdit(1);
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, AppResources.ResourceKeys.MeasureEditExceptionMessageId());
            }
        }

        /// <summary>
        /// 写真（２）
        /// </summary>
        private void btnCommunication2_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                viewModel.GoToPictureEdit(2);
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, AppResources.ResourceKeys.MeasureEditExceptionMessageId());
            }
        }

        /// <summary>
        /// 写真（３）
        /// </summary>
        private void btnCommunication3_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                viewModel.GoToPictureEdit(3);
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, AppResources.ResourceKeys.MeasureEditExceptionMessageId());
            }
        }
        #endregion
    }
}
