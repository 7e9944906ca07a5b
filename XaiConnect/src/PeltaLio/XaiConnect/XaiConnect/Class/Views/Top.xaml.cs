/*
 * Top is the main menu page. It loads the registered COM port list and the read log, shows or
 * hides buttons by startup mode, offers a version-up prompt and navigates to the other pages.
 * Measures arrive two ways: from the serial device through ComuSerialPort events, or from files
 * through InputFileMeasure. Both paths end in SaveMeasureInfoListUsingMagneticFiledCorrect, which
 * skips duplicates, saves measures and profiles and prepends a read log entry. A device read is a
 * chain: MeasureStart opens the port and requests data, ReceivedMeasureInfoList saves the data and
 * requests deletion or asks first, and the delete reply closes the session. The viewModel,
 * comuSerialPort and messageDispInfo fields are created in Top_Loaded, and every later handler
 * reads them, so Top_Loaded must run first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.CommonResources;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.MainFunc.Class.Views;
using PeltaLio.XaiConnect.SubFunc.Class.Models;
using PeltaLio.XaiConnect.SubFunc.Class.Views;
using PeltaLio.XaiConnect.XaiConnect.Class.ViewModels;

namespace PeltaLio.XaiConnect.XaiConnect.Class.Views
{
    /// <summary>
    /// Topページ
    /// </summary>
    public partial class Top : BasePage
    {
        #region ■プロパティ■
        /// <summary>
        /// TopViewModel
        /// </summary>
        public TopViewModel viewModel { get; set; }
        #endregion

        #region ■プライベート変数■
        /// <summary>
        /// COMポート制御用クラス
        /// </summary>
        private ComuSerialPort comuSerialPort;
        /// <summary>
        /// ComPortInfo
        /// </summary>
        private ObservableCollection<ComPortInfo> comPortInfoList;
        /// <summary>
        /// メッセージ用管理クラス
        /// </summary>
        private MessageDispInfo messageDispInfo;
        /// <summary>
        /// ProgressWindow（読み取り中）
        /// </summary>
        private ProgressWindow progressWindow;
        /// <summary>
        /// バージョンアップチェック済みフラグ
        /// </summary>
        private bool IsVersionUpChecked;
        /// <summary>
        /// リトライ回数
        /// </summary>
        private int retrayCount;
        #endregion

        #region ■コンストラクタ■
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="pAppInfo">AppInfoインスタンス</param>
        public Top(AppInfo pAppInfo)
        {
            // The constructor only stores appInfo, builds the controls and wires the drag and
            // Loaded handlers. Creating the view model and serial port is left to Top_Loaded.
            try
            {
                //引数のappInfoを保持
                this.appInfo = pAppInfo;
                //画面部品初期化
                this.InitializeComponent();
                //ドラッグイベント指定
                this.TitleLabel.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.DragMove);
                //画面表示イベント指定
                this.Loaded += new System.Windows.RoutedEventHandler(this.Top_Loaded);
            }
            catch (Exception exception)
            {
                //例外ハンドル
                CommonLibrary commonLibrary = new CommonLibrary(pAppInfo, Window.GetWindow(this), "");
                // This catch builds a local CommonLibrary from the argument instead of using the
                // inherited commonLibrary field that the other handlers use.
                commonLibrary.ExecException(exception, "");
            }
        }
        #endregion

        #region ■イベント■
        /// <summary>
        /// 画面表示
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void Top_Loaded(object sender, RoutedEventArgs e)
        {
            // The view model, serial port controller and shared message holder are created here
            // rather than in the constructor. The handlers below read these fields, so they depend
            // on this having run.
            try
            {
                //カーソル切り替え
                Mouse.OverrideCursor = Cursors.Wait;

                //ViewModel生成
                this.viewModel = new TopViewModel(this.appInfo);
                // The view model must exist before setReadLogArea runs further down, because that
                // method writes viewModel.MessageText.
                this.DataContext = this.viewModel;

                //COMポート制御
                this.comuSerialPort = new ComuSerialPort(this.appInfo, Window.GetWindow(this));
                //メッセージ用管理クラス生成
                this.messageDispInfo = new MessageDispInfo();

                // These three events form the device reply path: measure data received, delete
                // acknowledged, and communication error. Each handler below continues the chain
                // started by MeasureStart.
                this.comuSerialPort.MeasureReceived += new ComuSerialPort.MeasureReceivedHandler(this.ReceivedMeasureInfoList);
                this.comuSerialPort.MeasureDelReceived += new ComuSerialPort.MeasureDelReceivedHandler(this.DeleteReceivedMeasureInfoList);
                this.comuSerialPort.DataReceivedError += new ComuSerialPort.DataReceivedErrorHandler(this.ReceivedMeasureInfoListErr);

                //バージョン情報
                this.VersionLabel.Content = CommonStrings.ApplicationName + this.appInfo.TerminalConfigInfo.AppVersion;
                // When a special version string is set, it goes on a second line under the
                // application name and version.
                if (this.appInfo.AppConfigInfo.SpecialVersionString != CommonStrings.WORD_EMPTY)
                {
                    //バージョン情報
                    this.VersionLabel.Content = this.VersionLabel.Content + Environment.NewLine + this.appInfo.AppConfigInfo.SpecialVersionString;
                }
                //コンテンツボタン表示
                if (this.appInfo.AppConfigInfo.HiddenContntsButton == true)
                {
                    // Hidden rather than Collapsed, so the button keeps its space in the layout.
                    this.ContentsButton.Visibility = Visibility.Hidden;
                }
                //読み取りログ領域作成
                this.setReadLogArea();
                //COMポート登録リスト設定
                this.setComPortGridList(true);
                //管理メニュー非表示
                if (this.appInfo.AppConfigInfo.AppStartingMode < 1)
                {
                    // AppStartingMode works as a level. Below 1 hides the admin group, below 5
                    // hides the inquiry button, and below 8 hides the maintenance button. For
                    // example, mode 5 shows the admin group and inquiry button but hides
                    // maintenance; mode 0 hides all three.
                    this.AdminGroupBox.Visibility = Visibility.Hidden;
                }
                //公正な計量ボタン非表示
                if (this.appInfo.AppConfigInfo.AppStartingMode < 8)
                {
                    this.MenteButton.Visibility = Visibility.Hidden;
                }
                //問合せボタン非表示
                if (this.appInfo.AppConfigInfo.AppStartingMode < 5)
                {
                    this.RequestLedgerButton.Visibility = Visibility.Hidden;
                }
                //バージョンアップ
                this.CheckVersion();
            }
            catch (Exception exception)
            {
                // The finally block restores the cursor whether loading succeeded or threw.
                this.commonLibrary.ExecException(exception, "");
            }
            finally
            {
                //カーソルを戻す
                Mouse.OverrideCursor = null;
            }
        }
        /// <summary>
        /// 画面アンロード
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void Top_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unloading runs the same exit step as the exit button: previous info is saved and the
            // serial port is ended.
            try
            {
                //終了処理
                this.exit();
            }
            catch (Exception exception)
            {
                this.commonLibrary.ExecException(exception, "");
            }
        }
        /// <summary>
        /// 終了
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void btn_exit_Click(object sender, RoutedEventArgs e)
        {
            // Shutdown sits in finally, so the application still exits when exit() throws, for
            // example if saving previous info fails.
            try
            {
                //終了処理
                this.exit();
            }
            catch (Exception exception)
            {
                this.commonLibrary.ExecException(exception, "");
            }
            finally
            {
                //アプリケーション終了
                this.Shutdown();
            }
        }
        /// <summary>
        /// COMポートリストリストダブルクリック
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void ComPort_TableRow_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking only records the row's port in PreviousInfo.PreComPort. exit()
            // writes it to disk, and setComPortGridList uses it to preselect the row on the next
            // start. With no row selected, the stored value stays unchanged.
            try
            {
                //COMポートID取得
                ComPortInfo comPortInfo = (ComPortInfo)this.ComPortGrid.SelectedItem;
                if (comPortInfo != null)
                {
                    //選択中の値と異なるか確認
                    if (this.appInfo.PreviousInfo.PreComPort == comPortInfo.ComPort)
                    {
                        //選択中の値と同じだったら何もしない
                        return;
                    }
                    //保持しているCOMポート更新
                    this.appInfo.PreviousInfo.PreComPort = comPortInfo.ComPort;
                }
            }
            catch (Exception exception)
            {
                //例外ハンドル
                this.commonLibrary.ExecException(exception, "");
            }
        }

        /// <summary>
        /// 測定開始
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void btn_measureStart_Click(object sender, RoutedEventArgs e)
        {
            // Starting a measure needs a selected row and the user's confirmation. retrayCount is
            // then reset, so each start from the button gets a fresh set of retries.
            try
            {
                //選択されていない場合：エラー
                if (this.ComPortGrid.SelectedItems.Count <= 0)
                {
                    //エラーメッセージ
                    this.messageDispInfo.MessageId = this.appInfo.CommonStrings.MSG_E_NONE_SELC_COM;
                    // The shared messageDispInfo is reused for every dialog on this page. Only its
                    // MessageId is changed before each ShowMessage.
                    this.commonLibrary.ShowMessage(this.messageDispInfo);
                    return;
                }

                //測定開始メッセージ表示
                this.messageDispInfo.MessageId = this.appInfo.CommonStrings.MSG_I_NORMAL_CONFIRM_MEASURE_START;
                // Only an explicit No cancels; any other dialog result goes on to start the
                // measure.
                if (this.commonLibrary.ShowMessage(this.messageDispInfo) == CommonEnum.FrmResults.No)
                {
                    //測定開始しない
                    return;
                }
                this.retrayCount = 0;
                // MeasureStart is split out because ReceivedMeasureInfoListErr posts it again for
                // retries.
                this.MeasureStart();
            }
            catch (Exception exception)
            {
                this.commonLibrary.ExecException(exception, "");
            }
        }

        /// <summary>
        /// 測定開始処理（本処理からのリトライ時に使用）
        /// </summary>
        private void MeasureStart()
        {
            //コンポート情報取得
            ComPortInfo objComPortInfo = (ComPortInfo)this.ComPortGrid.SelectedItem;
            //ポート番号設定
            this.comuSerialPort.PortNo = objComPortInfo.ComPort;
            //COMポートをオープンする
            if (this.comuSerialPort.Open() == false)
            {
                // A failed open returns before setControlEnabled(false), so no progress window
                // appears and the menu stays usable. The port comes from the grid's current
                // selection, so a retry uses whichever row is selected when it runs.
                return;
            }
            //メニューボタン操作不可
            this.setControlEnabled(false);
            //機器に測定データ問合せ
            this.comuSerialPort.RequestMeasure();
        }

        /// <summary>
        /// ファイル取り込み
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void btn_measureFileLoading_Click(object sender, RoutedEventArgs e)
        {
            // File import reads every chosen file first and collects their measures. It then saves
            // them in one call and writes one batch log entry.
            try
            {
                //カーソル切り替え
                Mouse.OverrideCursor = Cursors.Wait;

                //インスタンス生成
                InputFileMeasure inputFileMeasure = new InputFileMeasure(this.appInfo, Window.GetWindow(this));
                // Accumulates measures from all readable files. Files that fail to read add
                // nothing.
                List<MeasureInfo> measureInfoList = new List<MeasureInfo>();

                //フォルダパス
                string folderPath = "";

                //ファイル名一覧
                string[] fileNameList = null;

                //ファイル選択
                if (!inputFileMeasure.GetFileNames(out folderPath, out fileNameList))
                {
                    //ファイルが選択されてない場合には処理終了
                    return;
                }
                //読み取りログ情報を作成
                ReadLogInfo readLogInfo = new ReadLogInfo();
                readLogInfo.ReadType = ReadLogInfo.ReadTypes.File;
                // The batch log entry records the folder path, not the individual file names.
                readLogInfo.FileName = folderPath;
                //ファイル取り込み
                foreach (string fileName in fileNameList)
                {
                    //測定ファイル読み込み
                    List<MeasureInfo> inputMeasureInfoList;
                    // A file that cannot be read gets its own failure log entry and dialog, using
                    // the same readLogInfo object. The loop then moves on to the next file.
                    if (!inputFileMeasure.ReadMeasure(fileName, out inputMeasureInfoList))
                    {
                        //ファイル取込みログ出力＆異常ダイアログ
                        this.AppendReadLogAndShowMessage(readLogInfo, inputFileMeasure.LastMsgDispInfo);
                        continue;
                    }
                    //SDカードファイル名を設定
                    string sdCardFileName = fileName.Replace(folderPath, CommonStrings.WORD_EMPTY);
                    // The SD card name is the file path with the folder path text removed. For
                    // folder C:\in and file C:\in\M01.txt this gives \M01.txt. Only measures that
                    // carry MData707 receive it.
                    for (int i = 0; i < inputMeasureInfoList.Count; i++)
                    {
                        if (inputMeasureInfoList[i].MData707 != null)
                        {
                            inputMeasureInfoList[i].MData707.SdCardFileName = sdCardFileName;
                        }
                    }
                    // Measures from this file join the batch, to be saved together after the loop.
                    measureInfoList.AddRange(inputMeasureInfoList);
                }
                //測定情報保存
                if (SaveMeasureInfoListUsingMagneticFiledCorrect(measureInfoList, readLogInfo) == false)
                {
                    // On failure the save method has already logged the failure entry, so only the
                    // dialog is shown here.
                    this.messageDispInfo.MessageId = this.appInfo.CommonStrings.MSG_E_HAS_FALED_IMPORT;
                    this.commonLibrary.ShowMessage(this.messageDispInfo);
                    return;
                }
                //読み取りログ更新
                readLogInfo.Result = true;
                // The success entry carries the read and overlap counts that the save method added
                // to readLogInfo. If every file failed, the list is empty and this entry shows
                // zero counts.
                this.AppendReadLog(readLogInfo);
                //取り込み完了メッセージ表示
                this.messageDispInfo.MessageId = this.appInfo.CommonStrings.MSG_I_NORMAL_SUCCESS_LOAD_MEASURE;
                this.commonLibrary.ShowMessage(this.messageDispInfo);
            }
            catch (Exception exception)
            {
                this.commonLibrary.ExecException(exception, "");
            }
            finally
            {
                //カーソルを戻す
                Mouse.OverrideCursor = null;
            }
        }
        /// <summary>
        /// 測定ファイル集計
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void btn_measureList_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //カーソル切り替え
                Mouse.OverrideCursor = Cursors.Wait;

                //画面遷移
                MeasureList measureList = new MeasureList(this.appInfo);
                // Each menu target is a new page built with the shared appInfo and opened through
                // the page's NavigationService.
                this.NavigationService.Navigate(measureList);
            }
            catch (Exception exception)
            {
                this.commonLibrary.ExecException(exception, "");
            }
            finally
            {
                //カーソルを戻す
                Mouse.OverrideCursor = null;
            }
        }
        /// <summary>
        /// 計量証明書等
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void btn_report_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //カーソル切り替え
                Mouse.OverrideCursor = Cursors.Wait;

                //画面遷移
                ReportList reportList = new ReportList(this.appInfo);
                this.NavigationService.Navigate(reportList);
            }
            catch (Exception exception)
            {
                this.commonLibrary.ExecException(exception, "");
            }
            finally
            {
                //カーソルを戻す
                Mouse.OverrideCursor = null;
            }
        }
        /// <summary>
        /// アプリ設定
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void btn_env_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //画面遷移
                EnvSetting envSetting = new EnvSetting(this.appInfo);
                // Unlike the list and report buttons, this and the following navigation handlers
                // do not switch to the wait cursor.
                this.NavigationService.Navigate(envSetting);
            }
            catch (Exception exception)
            {
                this.commonLibrary.ExecException(exception, "");
            }
        }
        /// <summary>
        /// コンテンツ
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void btn_contents_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The contents link comes from the server info. Without it, the user is asked to
                // configure the server, and nothing opens.
                ServerInfo serverInfo = CommonXaiConnectUtil.GetServerInfo(this.appInfo);
                //サーバ情報が未作成の場合は作成を促す
                if (serverInfo == null)
                {
                    this.messageDispInfo.MessageId = this.appInfo.CommonStrings.MSG_E_SETTING_SERVER;
                    this.commonLibrary.ShowMessage(this.messageDispInfo);
                    return;
                }
                // Process.Start with a URL hands it to the system's default handler, normally the
                // browser.
                Process.Start(serverInfo.ContentsUrl);
            }
            catch (Exception exception)
            {
                this.commonLibrary.ExecException(exception, "");
            }
        }
        /// <summary>
        /// 計量証明書発行依頼
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void btn_reportReqest_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //画面遷移
                RequestReport requestReport = new RequestReport(this.appInfo);
                this.NavigationService.Navigate(requestReport);
            }
            catch (Exception exception)
            {
                this.commonLibrary.ExecException(exception, "");
            }
        }
        /// <summary>
        /// 問合せ
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void btn_inquiry_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //画面遷移
                RequestLedger requestLedger = new RequestLedger(this.appInfo);
                this.NavigationService.Navigate(requestLedger);
            }
            catch (Exception exception)
            {
                this.commonLibrary.ExecException(exception, "");
            }
        }
        /// <summary>
        /// 公正な計量
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void btn_officialMaintenance_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //画面遷移
                Mente mente = new Mente(this.appInfo, false);
                this.NavigationService.Navigate(mente);
            }
            catch (Exception exception)
            {
                this.commonLibrary.ExecException(exception, "");
            }
        }
        /// <summary>
        /// 管理メニュー(COMポート登録)
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void btn_comPort_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //画面遷移
                ComPortRegist comPortRegist = new ComPortRegist(this.appInfo);
                this.NavigationService.Navigate(comPortRegist);
            }
            catch (Exception exception)
            {
                this.commonLibrary.ExecException(exception, "");
            }
        }
        /// <summary>
        /// 管理メニュー(環境設定)
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void btn_menu_carExport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //画面遷移
                Setting setting = new Setting(this.appInfo, false);
                this.NavigationService.Navigate(setting);
            }
            catch (Exception exception)
            {
                this.commonLibrary.ExecException(exception, "");
            }
        }
        /// <summary>
        /// 管理メニュー(購入元選択)
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void btn_deleteProfile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //画面遷移
                DeleteProfile deleteProfile = new DeleteProfile(this.appInfo);
                this.NavigationService.Navigate(deleteProfile);
            }
            catch (Exception exception)
            {
                this.commonLibrary.ExecException(exception, "");
            }
        }
        #endregion

        #region ■プライベートメソッド■
        /// <summary>
        /// 測定情報ファイル取得非同期通知(読取)
        /// 測定データ照会の応答を受信
        /// </summary>
        /// <param name="measureInfoList">測定情報リスト(読取は1件取得)</param>
        private void ReceivedMeasureInfoList(List<MeasureInfo> measureInfoList)
        {
            // Called through ComuSerialPort's MeasureReceived event with the device's reply.
            // Dialogs and follow-up steps are posted through Dispatcher.BeginInvoke instead of
            // being run inline.
            try
            {
                //読み取りログ初期化
                var readLogInfo = new ReadLogInfo();
                readLogInfo.ReadType = ReadLogInfo.ReadTypes.Comu;
                // The detector serial number for the log comes from the port controller's last
                // response.
                readLogInfo.DetectorSN = this.comuSerialPort.ResSN;

                //測定情報保存
                if (this.SaveMeasureInfoListUsingMagneticFiledCorrect(measureInfoList, readLogInfo) == false)
                {
                    //検知器切断しNGダイアログ
                    this.comuSerialPort.Close();
                    this.setControlEnabled(true);
                    // On a save failure the session ends here: the port is closed and controls are
                    // re-enabled before the failure dialog is posted. No delete request is sent to
                    // the device.
                    this.Dispatcher.BeginInvoke(new Action(this.ShowImportFailedMessage));
                    return;
                }

                //読み取りログ更新
                readLogInfo.Result = true;
                // The success entry goes into the log before the delete decision, so it is kept
                // even if the delete step later fails.
                this.AppendReadLog(readLogInfo);

                bool result;
                // result is true only when the reply holds at least one measure and the first one
                // carries MData304; an empty list gives false.
                if (measureInfoList.Count <= 0 || measureInfoList[0].MData304 == null)
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
                // The settings are stored as integers and cast straight to the enum, so a stored
                // value outside the enum passes through unchanged and counts as "not AutoDel".
                CommonEnum.ReadDataDelModes firstMode = (CommonEnum.ReadDataDelModes)(this.appInfo.EnvSettingInfo.ReadDataDelMode);
                // firstMode governs when result is false and secondMode when result is true. For
                // example, result true with ReadDataDelMode2 set to AutoDel deletes without
                // asking. Result true with only ReadDataDelMode set to AutoDel still asks the
                // user.
                CommonEnum.ReadDataDelModes secondMode = (CommonEnum.ReadDataDelModes)(this.appInfo.EnvSettingInfo.ReadDataDelMode2);
                //「いいえ」の場合
                if ((result == false && firstMode == CommonEnum.ReadDataDelModes.AutoDel) || 
                    (result == true && secondMode == CommonEnum.ReadDataDelModes.AutoDel))
                {
                    //機器に測定データ削除
                    this.comuSerialPort.RequestMeasureDel();
                }
                else
                {
                    //削除確認
                    this.Dispatcher.BeginInvoke(new Action(this.ConfirmMeasureDel));
                }
            }
            catch (Exception exception)
            {
                //例外ハンドル
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Exceptions are also reported through the dispatcher, like the other dialogs
                    // from this handler.
                    this.commonLibrary.ExecException(exception, "");
                }));
            }
        }
        /// <summary>
        /// 測定情報ファイル取得非同期通知(削除)
        /// 測定データ削除の応答を受信
        /// 通信切断
        /// </summary>
        private void DeleteReceivedMeasureInfoList()
        {
            // The device's delete acknowledgement is the normal end of a session. The port closes,
            // controls are re-enabled and the end message is shown.
            try
            {
                //機器切断
                this.FinishMeasure();
            }
            catch (Exception exception)
            {
                //例外ハンドル
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.commonLibrary.ExecException(exception, "");
                }));
            }
        }

        /// <summary>
        /// 測定情報ファイル取得異常非同期イベント受信
        /// </summary>
        /// <param name="messageDispInfo">メッセージ表示用管理情報</param>
        private void ReceivedMeasureInfoListErr(MessageDispInfo messageDispInfo)
        {
            // Every error closes the port and re-enables controls first. A retry therefore starts
            // from a closed port, and MeasureStart reopens it and disables controls again.
            try
            {
                //機器切断
                this.comuSerialPort.Close();
                this.setControlEnabled(true);

                //リトライ対象のエラーの場合は再測定
                if (this.retrayCount < 3 && messageDispInfo.MessageId == global::Resources.StringTable.GetText21())
                {
                    // Retries happen only for the error whose MessageId equals GetText21(), and
                    // only while retrayCount is below 3. Counts 0, 1 and 2 each post a new
                    // MeasureStart; a fourth such error, at count 3, is logged and shown.
                    this.retrayCount++;
                    this.Dispatcher.BeginInvoke(new Action(this.MeasureStart));
                    return;
                }

                //読み取りログ初期化
                var readLogInfo = new ReadLogInfo();
                readLogInfo.ReadType = ReadLogInfo.ReadTypes.Comu;
                // The failure entry uses whatever serial number the port controller holds after
                // the failed exchange.
                readLogInfo.DetectorSN = this.comuSerialPort.ResSN;

                //読み取りログ記録しNGダイアログ
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // The log entry and the error dialog are both posted through the dispatcher,
                    // with the log written before the dialog opens.
                    this.AppendReadLogAndShowMessage(readLogInfo, messageDispInfo);
                }));
            }
            catch (Exception exception)
            {
                //例外ハンドル
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.commonLibrary.ExecException(exception, "");
                }));
            }
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        private void exit()
        {
            //前回情報書き込み
            XmlOperatorLibrary xmlOperatorLibrary = new XmlOperatorLibrary(this.appInfo);
            // PreviousInfo, including the port chosen by double-click, is written here so it can
            // be restored on the next start.
            xmlOperatorLibrary.SavePreviousInfo(this.appInfo.PreviousInfo);

            //COMポートを閉じる
            this.comuSerialPort.End();
            // After End the field is set to null, so no handler here can use the serial port after
            // exit() has run.
            this.comuSerialPort = null;
        }
        /// <summary>
        /// 取り込み失敗メッセージ表示
        /// </summary>
        private void ShowImportFailedMessage()
        {
            // Posted by ReceivedMeasureInfoList after a failed save; by then the port is already
            // closed.
            this.messageDispInfo.MessageId = this.appInfo.CommonStrings.MSG_E_HAS_FALED_IMPORT;
            this.commonLibrary.ShowMessage(this.messageDispInfo);
        }
        /// <summary>
        /// 測定データ削除確認
        /// </summary>
        private void ConfirmMeasureDel()
        {
            //確認メッセージ表示
            this.messageDispInfo.MessageId = global::Resources.StringTable.GetText26();
            // Only Ok sends the delete request, and the session then ends when the delete reply
            // arrives. Any other answer ends the session at once without deleting data on the
            // device.
            if (this.commonLibrary.ShowMessage(this.messageDispInfo) == CommonEnum.FrmResults.Ok)
            {
                //機器に測定データ削除
                this.Dispatcher.BeginInvoke(new Action(this.RequestMeasureDel));
                return;
            }
            this.FinishMeasure();
        }
        /// <summary>
        /// 機器に測定データ削除を要求
        /// </summary>
        private void RequestMeasureDel()
        {
            // Wrapper so the delete request can be posted to the dispatcher as a plain Action.
            this.comuSerialPort.RequestMeasureDel();
        }
        /// <summary>
        /// 測定終了
        /// </summary>
        private void FinishMeasure()
        {
            //COMポートを閉じる
            this.comuSerialPort.Close();
            //メニューボタン操作可
            this.setControlEnabled(true);

            //終了メッセージ表示
            this.Dispatcher.BeginInvoke(new Action(this.ShowMeasureEndMessage));
        }
        /// <summary>
        /// 測定終了メッセージ表示
        /// </summary>
        private void ShowMeasureEndMessage()
        {
            // Reached through FinishMeasure, after either the delete acknowledgement or a declined
            // delete, once the port is closed.
            this.messageDispInfo.MessageId = global::Resources.StringTable.GetText27();
            this.commonLibrary.ShowMessage(this.messageDispInfo);
        }
        /// <summary>
        /// ユーザー操作可能設定
        /// </summary>
        /// <param name="enabled">true＞操作可/false＞操作不可</param>
        private void setControlEnabled(bool enabled)
        {
            // Enabling closes the progress window through its own dispatcher, using the blocking
            // Invoke. Disabling creates the window only when none exists, so a retry that disables
            // again does not open a second one.
            if (enabled == true)
            {
                //プログレスウインドウを消す
                if (this.progressWindow != null)
                {
                    this.progressWindow.Dispatcher.Invoke(new Action(this.closeProgressWindow));
                }
            }
            else
            {
                //プログレスウインドウの表示
                if (this.progressWindow == null)
                {
                    this.progressWindow = new ProgressWindow(this.appInfo);
                    this.progressWindow.viewModel.Message = CommonStrings.MSG_DEVICE_READ_DATA;
                    // Owning the progress window by this page's window keeps it above the main
                    // window.
                    this.progressWindow.Owner = Window.GetWindow(this);
                    this.progressWindow.Show();
                }
            }
            //操作制限
            this.viewModel.IsControlEnabled = enabled;
            // Both branches end by updating the view model's IsControlEnabled flag, then call
            // DoEvents.
            this.DoEvents();
        }
        /// <summary>
        /// プログレスウインドウを閉じる
        /// </summary>
        private void closeProgressWindow()
        {
            // Clearing the field lets the next setControlEnabled(false) create a fresh window.
            this.progressWindow.Close();
            this.progressWindow = null;
        }
        /// <summary>
        /// COMポート情報読み込み
        /// </summary>
        /// <param name="isInit">初期表示？</param>
        private void setComPortGridList(bool isInit)
        {
            //COMポート情報読み込み
            RegistComPortInfo registComPortInfo = this.xmlOperatorLibrary.LoadRegistComPortInfo();
            //情報があるなら
            if (registComPortInfo != null && registComPortInfo.ComPortInfo != null)
            {
                // When the file or its list is missing, the grid keeps whatever it had before.
                ObservableCollection<ComPortInfo> list = new ObservableCollection<ComPortInfo>(registComPortInfo.ComPortInfo);

                //COMポート情報一覧取得し登録順に並び変える
                this.comPortInfoList = new ObservableCollection<ComPortInfo>(list.OrderBy(x => x.Id));

                //COMポートリスト一覧グリット設定
                CommonStyles.setRgistComPortGridStyle(this.ComPortGrid, true);
                this.ComPortGrid.CanUserResizeColumns = true;
                // Ordering by Id shows the ports in registration order, and the selection index
                // below refers to this sorted list.
                this.ComPortGrid.DataContext = this.comPortInfoList;

                //初期表示の場合は、前回選択COM番号と同じものを選択状態とする
                if (isInit == true)
                {
                    for (int i = 0; i < this.comPortInfoList.Count; i++)
                    {
                        // The loop does not stop at the first match, so the last row with the
                        // stored port wins. For ports COM3, COM5, COM3 in Id order with PreComPort
                        // COM3, SelectedIndex becomes 2.
                        if (this.comPortInfoList[i].ComPort == this.appInfo.PreviousInfo.PreComPort)
                        {
                            this.ComPortGrid.SelectedIndex = i;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 読み取りログ領域作成
        /// </summary>
        private void setReadLogArea()
        {
            this.MessageTextBox.TextAlignment = TextAlignment.Left;
            Thickness thickness = this.MessageTextBox.Padding;
            // Padding is 8 on the left and right and 4 on the top and bottom.
            thickness.Left = 8;
            thickness.Right = 8;
            thickness.Top = 4;
            thickness.Bottom = 4;
            this.MessageTextBox.Padding = thickness;
            // The text box starts with the saved log file's contents, so the log persists across
            // runs.
            this.viewModel.MessageText = this.fileOperatorLibrary.ReadReadLog();
        }
        /// <summary>
        /// 読み取りログ記録
        /// </summary>
        /// <param name="readLogInfo">読み取りログ情報</param>
        private void AppendReadLog(ReadLogInfo readLogInfo)
        {
            string msg = this.fileOperatorLibrary.GetReadLog(readLogInfo);
            // New entries are prepended, so the newest appears first. The whole text, not just the
            // new line, is then written back, keeping the file identical to the text box.
            this.viewModel.MessageText = msg + this.appInfo.CommonStrings.LOG_NEW_LINE + this.viewModel.MessageText;
            this.fileOperatorLibrary.WriteReadLog(this.viewModel.MessageText);
        }

        /// <summary>
        /// 計量データ更新
        /// </summary>
        /// <param name="measureInfoList">測定情報(ファイルリード分)</param>
        /// <param name="readLogInfo">測定ファイルリードログ</param>
        /// <returns>正常:true/異常:false</returns>
        private bool SaveMeasureInfoListUsingMagneticFiledCorrect(List<MeasureInfo> measureInfoList, ReadLogInfo readLogInfo)
        {
            //登録件数
            int importCount = 0;
            //重複スキップ件数
            int overlapCount = 0;

            // GPS error repair runs before the duplicate check. It takes the list by ref, so the
            // list may be replaced by the repaired one.
            try
            {
                //GPSエラーデータ補正
                CommonXaiConnectUtil.RepairGpsErrorData(this.appInfo, ref measureInfoList);
                foreach (MeasureInfo measureInfo in measureInfoList)
                {
                    //重複チェック
                    if (this.fileOperatorLibrary.IsOverlapMeasure(measureInfo.MeasureKey) == true)
                    {
                        //重複したらスキップ件数に加算
                        overlapCount++;
                        // A measure whose MeasureKey is already stored is counted as an overlap
                        // and skipped; it is neither saved nor its profile updated.
                        continue;
                    }

                    //測定値情報保存
                    this.xmlOperatorLibrary.SaveMeasureInfo(measureInfo);
                    //プロファイル保存
                    this.xmlOperatorLibrary.SaveProfileInfo(measureInfo.Profile);
                    // Each new measure is saved along with its profile and then counted.
                    importCount += 1;
                }

                //読み取りログ情報
                readLogInfo.ReadCount += importCount;
                // Counts are added, not assigned, to the caller's readLogInfo. For example, 5
                // measures with 2 already stored add 3 to ReadCount and 2 to OverlapCount.
                readLogInfo.OverlapCount += overlapCount;

                return true;
            }
            catch (Exception exception)
            {
                //測定情報保存処理でエラー
                MessageDispInfo messageDispInfo = new MessageDispInfo();
                messageDispInfo.MessageId = this.appInfo.CommonStrings.MSG_E_HAS_FALED_IMPORT;
                // The exception is recorded without a dialog. Callers show their own failure
                // message, and measures saved before the exception stay saved while the counts are
                // not added.
                this.commonLibrary.ExecExceptionNoMessage(exception, messageDispInfo.MessageId);
                readLogInfo.Result = false;
                readLogInfo.FailureError = this.commonLibrary.GetShowMessage(messageDispInfo);
                //読み取りログ更新
                this.AppendReadLog(readLogInfo);
                // The failure log entry is written here, so callers must not log the same failure
                // again.
                return false;
            }
        }
        /// <summary>
        /// 読み取りログを記録し、ダイアログ表示
        /// </summary>
        private void AppendReadLogAndShowMessage(ReadLogInfo readLogInfo, MessageDispInfo messageDispInfo)
        {
            //読み取りログ更新
            readLogInfo.Result = false;
            // The dialog's text is stored as the failure reason and logged before the dialog
            // opens.
            readLogInfo.FailureError = this.commonLibrary.GetShowMessage(messageDispInfo);
            this.AppendReadLog(readLogInfo);
            this.commonLibrary.ShowMessage(messageDispInfo);
        }

        /// <summary>
        /// バージョンアップチェック
        /// </summary>
        private void CheckVersion()
        {
            //サーバー情報取得
            ServerInfo serverInfo = CommonXaiConnectUtil.GetServerInfo(this.appInfo);
            //サーバー情報がない場合は終了
            if (serverInfo == null)
            {
                // The check stops at the first of these: no server info, check disabled, a mode
                // other than 0 or 5, a matching version, or an earlier prompt from this instance.
                return;
            }
            //バージョンチェックを行わない場合は終了
            if (this.appInfo.AppConfigInfo.DisableVersionCheck == true)
            {
                return;
            }
            //スタンドアローンの場合
            if (this.appInfo.AppConfigInfo.AppStartingMode == 0)
            {
                //バージョンが一致していれば終了
                if (serverInfo.VersionStandalone.Equals(this.appInfo.TerminalConfigInfo.AppVersion) == true)
                {
                    // Mode 0 compares against the standalone version. Mode 5, below, compares
                    // against the network version.
                    return;
                }
            }
            //通信モードの場合
            else if (this.appInfo.AppConfigInfo.AppStartingMode == 5)
            {
                //バージョンが一致していれば終了
                if (serverInfo.VersionNetwork.Equals(this.appInfo.TerminalConfigInfo.AppVersion) == true)
                {
                    return;
                }
            }
            else
            {
                return;
            }
            //既にバージョンチェック処理をやっていれば終了
            if (this.IsVersionUpChecked == true)
            {
                // Loaded can fire more than once for the same WPF page instance, so this flag
                // limits the prompt to one per instance.
                return;
            }
            //バージョンチェック処理実施済みに変更
            this.IsVersionUpChecked = true;
            //バージョンアップメッセージ表示
            this.messageDispInfo.MessageId = this.appInfo.CommonStrings.MSG_I_RECEIVE_NEW_VER;
            // Only Ok opens the download page; declining leaves the flag set, so this instance
            // does not ask again.
            if (this.commonLibrary.ShowMessage(this.messageDispInfo) == CommonEnum.FrmResults.Ok)
            {
                //ダウンロードページを開く
                Process.Start(serverInfo.DownloadUrl);
            }
        }
        #endregion
    }
}
