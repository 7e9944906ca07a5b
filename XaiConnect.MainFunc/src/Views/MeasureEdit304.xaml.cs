/*
 * Edits a single measurement. The page shows its chart and offers save, delete, report, CSV save
 * and CSV send, plus jumps to picture editing for field, point and sampler details, all carried
 * out by MeasureEdit304ViewModel. On Loaded, the page either passes a back navigation straight
 * through when no MeasureKey is set, or builds a fresh view model, hides the CSV buttons for some
 * configurations and draws the chart into chartGrid. Buttons that leave the page navigate only
 * when the view model's call returns true, so checks and confirmations stay in the view model.
 * Leaving backwards records IsBack and this class name in the shared AppKeyInfo.
 */
using AppResources;
using PeltaLio.XaiConnect.Common.Class.SendMail;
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
    /// MeasureEdit304.xaml の相互作用ロジック
    /// </summary>
    public partial class MeasureEdit304 : BasePage
    {

        #region プロパティ

        /// <summary>
        /// 測定日編集画面データ変更ビューモデル
        /// </summary>
        public MeasureEdit304ViewModel viewModel { get; set; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="pAppInfo">アプリケーション情報クラス</param>
        public MeasureEdit304(AppInfo pAppInfo)
        {
            try
            {
                this.appInfo = pAppInfo;
                this.InitializeComponent();

                //Labelをドラッグしたとき、ウィンドウを移動させる
                titleLabel.MouseLeftButtonDown += new MouseButtonEventHandler(DragMove);

                //ページを開いた時
                this.Loaded += new RoutedEventHandler(Delete_Loaded);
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
        private void Delete_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both conditions must hold. Arriving back from another page with MeasureKey null
                // or empty leaves no measurement to show, so this page goes back as well instead
                // of building a view model.
                if (this.appInfo.AppKeyInfo.IsBack && string.IsNullOrEmpty(this.appInfo.AppKeyInfo.MeasureKey))
                {
                    System.Windows.Navigation.NavigationService ns = this.NavigationService;
                    if (ns.CanGoBack)
                    {
                        // IsBack stays true and BfrClassName now names this class, so the back
                        // navigation chains on to the page before this one.
                        this.appInfo.AppKeyInfo.IsBack = true;
                        this.appInfo.AppKeyInfo.BfrClassName = this.GetType().Name;
                        ns.GoBack();
                        return;
                    }
                    else
                    {
                        throw new Exception(ResourceKeys.cannotGoBack());
                    }
                }

                // A new view model is built on every load that reaches here, including returns
                // from the report or picture pages, so no view model from before the navigation is
                // reused.
                this.viewModel = new MeasureEdit304ViewModel(this.appInfo, Window.GetWindow(this), this);
                this.DataContext = this.viewModel;

                // DetectorModel is read from the view model, so this check must follow its
                // construction. The buttons are hidden only when both conditions hold. For
                // example, AppStartingMode 5 with a detector model that IsCsv rejects hides them,
                // while mode 8 or above, or an accepted model, leaves them visible. Hidden keeps
                // their layout space.
                if (this.appInfo.AppConfigInfo.AppStartingMode < 8 && !this.appInfo.AppConfigInfo.CsvInfo.IsCsv(this.viewModel.DetectorModel))
                {
                    this.sendButton.Visibility = Visibility.Hidden;
                    this.saveCsvButton.Visibility = Visibility.Hidden;
                }

                //チャート作成
                this.viewModel.CreateChart(chartGrid);

                // IsBack is cleared only after the chart is drawn. If any earlier step throws, the
                // flag keeps its previous value.
                this.appInfo.AppKeyInfo.IsBack = false;
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, ResourceKeys.EmptyText());
            }
        }

        /// <summary>
        /// CSVを保存するボタンが押されたとき
        /// </summary>
        /// <param name=e"sender">ボタンオブジェクト</param>
        /// <param name=e "e">イベントオブジェクト</param>
        private void Button_SaveCsv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Saving and sending the CSV are carried out entirely by the view model.
                this.viewModel.SaveCsv();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, ResourceKeys.EmptyText());
            }
        }

        /// <summary>
        /// CSVを送信するボタンが押されたとき
        /// </summary>
        /// <param name=e"sender">ボタンオブジェクト</param>
        /// <param name=e "e">イベントオブジェクト</param>
        private void Button_SendCsv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The SMTP-specific catch comes before the general one. A mail failure is reported
                // with the cannot-send-mail message, and any other error with the empty text.
                this.viewModel.SendCsv();
            }
            catch (SmtpException se)
            {
                this.commonLibrary.ExecException(se, ResourceKeys.cannotSendMail());
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, ResourceKeys.EmptyText());
            }
        }
        
        /// <summary>
        /// レポートボタンが押されたとき
        /// </summary>
        /// <param name=e"sender">ボタンオブジェクト</param>
        /// <param name=e "e">イベントオブジェクト</param>
        private void Button_Report_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                int dataType = this.viewModel.DataType;
                // The view model decides whether the report page may open, and on false the page
                // stays. Each navigation creates a new ReportEdit304 that receives the same
                // application info.
                if (this.viewModel.GoToReportEdit())
                {
                    ReportEdit304 newWindow = new ReportEdit304(this.appInfo);
                    this.NavigationService.Navigate(newWindow);
                }
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, ResourceKeys.EmptyText());
            }
        }

        /// <summary>
        /// 完了ボタンが押されたとき
        /// </summary>
        /// <param name=e"sender">ボタンオブジェクト</param>
        /// <param name=e "e">イベントオブジェクト</param>
        private void Button_Back_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Saving keeps the user on this page, with no navigation afterwards.
                this.viewModel.SaveMeasure();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, ResourceKeys.EmptyText());
            }
        }

        /// <summary>
        /// 測定日削除ボタンが押されたとき
        /// </summary>
        /// <param name=e"sender">ボタンオブジェクト</param>
        /// <param name=e "e">イベントオブジェクト</param>
        private void Button_Back_Delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // The page goes back only when DeleteMeasure returns true; otherwise it stays as
                // it is.
                if (this.viewModel.DeleteMeasure())
                {
                    //前の画面へ戻る
                    System.Windows.Navigation.NavigationService ns = this.NavigationService;
                    if (ns.CanGoBack)
                    {
                        // This uses the same back-flag handling as the other back paths, so the
                        // previous page can tell this page was left.
                        this.appInfo.AppKeyInfo.IsBack = true;
                        this.appInfo.AppKeyInfo.BfrClassName = this.GetType().Name;
                        ns.GoBack();
                    }
                    else
                    {
                        throw new Exception(ResourceKeys.cannotGoBack());
                    }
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

                //変更が未保存だった場合の警告ダイアログの表示
                if (this.viewModel.GoToBack())
                {
                    //前の画面に戻る
                    System.Windows.Navigation.NavigationService ns = this.NavigationService;
                    if (ns.CanGoBack)
                    {
                        this.appInfo.AppKeyInfo.IsBack = true;
                        this.appInfo.AppKeyInfo.BfrClassName = this.GetType().Name;
                        ns.GoBack();
                    }
                    else
                    {
                        throw new Exception(ResourceKeys.cannotGoBack());
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure on the plain back button, including a missing history, is reported
                // with the cannot-shut-down message and followed by Shutdown. The delete path
                // above only reports.
                this.commonLibrary.ExecException(ex, ResourceKeys.cannotShutdown());
                base.Shutdown();
            }
        }

        /// <summary>
        /// フィールド情報を更新ラベルをクリックした時
        /// </summary>
        /// <param name=e"sender">ボタンオブジェクト</param>
        /// <param name=e "e">イベントオブジェクト</param>
        private void Button_Reload_Field_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The three label handlers differ only in the number passed: 1 here for field
                // information, 2 for the measuring point and 3 for the sampler, as their summaries
                // state.
                this.viewModel.GoToPictureEdit(1);

            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, ResourceKeys.EmptyText());
            }
        }

        /// <summary>
        /// 測定点情報を更新ラベルをクリックした時
        /// </summary>
        /// <param name=e"sender">ボタンオブジェクト</param>
        /// <param name=e "e">イベントオブジェクト</param>
        private void Button_Reload_Point_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.viewModel.GoToPictureEdit(2);

            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, ResourceKeys.EmptyText());
            }
        }

        /// <summary>
        /// サンプラ情報を更新ラベルをクリックした時
        /// </summary>
        /// <param name=e"sender">ボタンオブジェクト</param>
        /// <param name=e "e">イベントオブジェクト</param>
        private void Button_Reload_Sampler_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.viewModel.GoToPictureEdit(3);

            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, ResourceKeys.EmptyText());
            }
        }

        /// <summary>
        /// 組み合わせ時の種別が変更されたとき
        /// </summary>
        /// <param name=e"sender">コンテキストオブジェクト</param>
        /// <param name=e"e">選択オブジェクト</param>
        private void ComboBox_DataType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The chart is redrawn into the same chartGrid whenever the data type selection
            // changes, using the view model built on Loaded.
            try
            {
                //チャート画像を作成
                viewModel.CreateChart(chartGrid);
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, ResourceKeys.EmptyText());
            }
        }

        #endregion 

    }
}
