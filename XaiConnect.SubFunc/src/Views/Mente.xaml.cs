/*
 * Runs a maintenance page that reads named values from a connected device's EEPROM over a serial
 * port, shows them in an editable grid, writes them back, and sends a firmware file. Each button
 * handler checks its preconditions, asks for confirmation, then queues a delegate on the
 * dispatcher that opens the port, disables the controls and sends one request. ComuSerialPort
 * answers through events. A read is a chain: the profile reply picks the detector type, the type
 * picks the first EEPROM column to request, and the EEPROM reply fills the grid. Every reply or
 * error handler closes the port, re-enables the controls and queues a message dialog. The grid
 * rows, the loaded flag and the detector type are shared between a read and a later save, so a
 * save is only allowed after a completed read on the current port.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Navigation;
using Microsoft.Win32;

using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.SubFunc.Class.Info;
using PeltaLio.XaiConnect.SubFunc.Class.ViewModels;
using PeltaLio.XaiConnect.SubFunc.Class.Models;


namespace PeltaLio.XaiConnect.SubFunc.Class.Views
{

    /// <summary>
    /// メンテ画面コードビハインドクラス
    /// </summary>
    public partial class Mente : BasePage
    {
        #region--- フィールド ---

        /// <summary>
        /// Created in PageLoaded and reached through the viewModel property; EnabledControl writes
        /// IsControlEnabled on it, so EnabledControl must not run before PageLoaded has set it.
        /// </summary>
        private MenteViewModel menteViewModel;

        /// <summary>
        /// Created in PageLoaded with the page's window, opened by the button delegates and closed
        /// by each reply handler; ReleaseCommunication ends it and sets it to null, so any later
        /// use of it on this page instance would find null.
        /// </summary>
        private ComuSerialPort comuSerialPort;

        /// <summary>
        /// Port rows from the registered COM port list, sorted by Id in ReadComPortList and set as
        /// the list view's DataContext.
        /// </summary>
        private ObservableCollection<ComPortInfo> listViewSource;

        /// <summary>
        /// Rows shown in the grid; the same instance is cleared and refilled on each read, and a
        /// save is built from it, so its rows are what the device receives.
        /// </summary>
        private ObservableCollection<MenteListInfo> dataGridSource;

        /// <summary>データグリッド用変数の同期用ロック</summary>
        private readonly object dataGridSourceLock = new object();

        /// <summary>
        /// Set true only at the end of SetViewDispData and reset to false when a different port is
        /// selected; btnSave_Click refuses to write while it is false, which ties a save to a read
        /// made on the current port.
        /// </summary>
        private bool loaded = false;

        /// <summary>
        /// One shared instance whose MessageId is overwritten before each ShowMessage call;
        /// CheckData builds its own instance because it also sets BeforeString and AfterString.
        /// </summary>
        private MessageDispInfo messageDispInfo;

        /// <summary>電力プロファイルの検出器種別</summary>
        private CommonEnum.DataTypes datatype;

        /// <summary>プログレスウィンドウ</summary>
        private ProgressWindow progress;

        /// <summary>
        /// メンテバインディング用変数
        /// </summary>
        public MenteViewModel viewModel
        {
            get { return this.menteViewModel; }
            set { this.menteViewModel = value; }
        }
        /// <summary>
        /// データグリッド用変数
        /// </summary>
        private ObservableCollection<MenteListInfo> DataGridSource
        {
            get { return this.dataGridSource; }
            set { this.dataGridSource = value; }
        }

        #endregion

        #region--- コンストラクタ

        /// <summary>
        /// The history parameter is not read in this constructor; only the app info is stored, and
        /// all port and grid setup waits for the Loaded event.
        /// </summary>
        public Mente(AppInfo pAppInfo, bool history = false)
        {
            try
            {
                // Stored before InitializeComponent so that anything run during component setup
                // can already use the app info.
                appInfo = pAppInfo;

                // Creates label_title, listView and dataGrid; the next line needs label_title to
                // exist.
                InitializeComponent();

                // Pressing the left mouse button on the title label drags the window through the
                // base page's DragMove handler.
                label_title.MouseLeftButtonDown += base.DragMove;

                // Setup that needs the window, such as ComuSerialPort, which takes
                // Window.GetWindow(this), is done in PageLoaded, after the page is in the visual
                // tree.
                Loaded += PageLoaded;
            }
            catch (Exception ex)
            {
                // A fresh CommonLibrary is built from pAppInfo here rather than using the
                // commonLibrary member the other handlers use, and the exception is reported with
                // the ResBaseMessageIF message.
                var comLib = new CommonLibrary(pAppInfo, Window.GetWindow(this), Constants.ResBaseMessageIF);
                comLib.ExecException(ex, Constants.ResBaseMessageIF);
            }
        }

        #endregion

        #region--- イベント処理 ---

        /// <summary>
        /// ページロード時イベントハンドラ
        /// </summary>
        /// <remarks>
        /// 呼び出すタイミングが早すぎるとIDJ一覧の表示ができないため、Page.Loadイベントハンドラからここのメソッドに変更しました。
        /// </remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PageLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // バインディングにViewModelを使用する
                viewModel = new MenteViewModel(appInfo);
                // The page binds to the view model, whose IsControlEnabled drives the controls.
                // The grid gets its own DataContext later: UpdateValue starts a task that sets
                // dataGrid.DataContext to DataGridSource through the grid's dispatcher, so the
                // assignment still runs on the UI thread. The five event subscriptions that follow
                // must exist before any button sends a request, or the replies would have no
                // handler.
                this.DataContext = viewModel;

                // シリアル通信モデルの生成
                comuSerialPort = new ComuSerialPort(appInfo, Window.GetWindow(this));

                // メッセージダイアログ表示オブジェクトを生成する
                messageDispInfo = new MessageDispInfo();

                //受信監視イベント登録
                comuSerialPort.ProfileReceived += new ComuSerialPort.ProfileReceivedHandler(PageProfileReceived);

                //EEPROM参照受信監視イベント登録
                comuSerialPort.EepromGetReceived += new ComuSerialPort.EepromGetReceivedHandler(PageEepromGetReceived);

                //EEPROM更新完了受信監視イベント登録
                comuSerialPort.EepromSetReceived += new ComuSerialPort.EepromSetReceivedHandler(PageEepromSetReceived);

                //プログラム更新受信監視イベント登録
                comuSerialPort.FirmwareUpdateReceived += new ComuSerialPort.FirmwareUpdateReceivedHandler(PageFirmwareUpdateReceived);

                //受信エラー監視イベント登録
                comuSerialPort.DataReceivedError += new ComuSerialPort.DataReceivedErrorHandler(PageDataReceivedError);

                //ポート一覧を読み込む
                ReadComPortList(true);

                //メンテ用のデータグリッドソースを初期化する
                DataGridSource = new ObservableCollection<MenteListInfo>();

                //トランザクションを許可する
                BindingOperations.EnableCollectionSynchronization(this.DataGridSource, this.dataGridSourceLock);

                //データグリッドの書式を複数行編集用に設定する
                SetStyle(dataGrid);

                // 値を更新する
                UpdateValue(this.DataGridSource, dataGrid);
            }
            catch (Exception ex)
            {
                // Any setup failure is reported, and the page stays with whatever part was already
                // built, for example a port object with no grid source.
                commonLibrary.ExecException(ex, Constants.ResBaseMessageIF);
            }
        }

        /// <summary>
        /// 選択したCOMポート情報を保持する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSelectionChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // SelectedItem can be null, for example when the list is rebuilt or the page is
                // returned to while communicating, so the cast result is checked before use.
                ComPortInfo reg = (ComPortInfo)listView.SelectedItem;
                // When the selection is null the stored previous port is left unchanged, but the
                // grid is still cleared and loaded is reset below.
                if (reg != null) //未判定だと、通信中、画面に戻った場合にNullでＥＲになる。
                {
                    //前回選択したCOMポートが存在する場合に、現在の選択値と比較する
                    if (appInfo.PreviousInfo.PreComPort == reg.ComPort)
                    {
                        // Reselecting the port already stored keeps the grid and the loaded flag.
                        // This also covers ReadComPortList preselecting the stored port at
                        // startup, which matches PreComPort and so returns here without clearing.
                        return;
                    }
                    //選択したCOMポートを保持する
                    appInfo.PreviousInfo.PreComPort = reg.ComPort;
                }

                //メンテの値リストのデータを削除する
                dataGridSource.Clear();

                //値を取得完了フラグをOFFにする
                loaded = false;
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.ResBaseMessageIF);
            }

        }

        /// <summary>
        /// 参照ボタン押下イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRead_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Guards against reading with no port chosen; message ResMsgId41 is shown and
                // nothing is sent.
                if (listView.SelectedItems.Count <= 0)
                {
                    messageDispInfo.MessageId = Constants.ResMsgId41;
                    commonLibrary.ShowMessage(messageDispInfo);
                    return;
                }

                //確認メッセージ表示
                messageDispInfo.MessageId = Constants.ResMsgId02;
                // A Cancel answer ends the handler before anything is queued, so the port is never
                // opened.
                if (commonLibrary.ShowMessage(messageDispInfo) == CommonEnum.FrmResults.Cancel)
                {
                    return;
                }

                // USBのデータ参照開始処理
                Action doEepromRead = delegate
                {
                    //USBポートを開く
                    ComPortInfo reg = (ComPortInfo)listView.SelectedItem;
                    // The selected port is read again inside the delegate, when the dispatcher
                    // runs it, not when the button was clicked.
                    comuSerialPort.PortNo = reg.ComPort;
                    // If Open fails, the delegate returns before EnabledControl(false), so no
                    // progress window is shown and the controls stay enabled.
                    if (!comuSerialPort.Open())
                    {
                        return;
                    }
                    //操作ボタンを非活性にする(EEPROMデータ問い合わせ)
                    EnabledControl(false);
                    //プロファイル要求を送信する
                    comuSerialPort.RequestProfile();
                };
                // Queued with BeginInvoke, so the open and send run after this click handler has
                // returned. The reply arrives later through ProfileReceived, which continues the
                // read in PageProfileReceived.
                Dispatcher.BeginInvoke(doEepromRead);

            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.ResBaseMessageIF);
            }
        }

        /// <summary>
        /// 登録ボタン押下イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same no-port guard as the read button, but with its own message ResMsgId42.
                if (listView.SelectedItems.Count <= 0)
                {
                    messageDispInfo.MessageId = Constants.ResMsgId42;
                    commonLibrary.ShowMessage(messageDispInfo);
                    return;
                }

                // Without a completed read on the current port there are no grid rows and no
                // detector type to send with, so the save is refused with ResMsgId43.
                if (!loaded)
                {
                    messageDispInfo.MessageId = Constants.ResMsgId43;
                    commonLibrary.ShowMessage(messageDispInfo);
                    return;
                }

                //テキストボックス値のチェック処理を行う
                if (!CheckTextData())
                {
                    // CheckTextData has already shown a message for the first bad row, so this
                    // return needs no dialog of its own.
                    return;
                }

                //EEPROM更新用のリストをHIDのデータ型に変換する
                List<EepromInfo> eepRomInfos = new List<EepromInfo>();
                // Builds the write list from the grid rows in their displayed order, copying each
                // Column and Value. Date rows and text rows are both sent; rows the read switch
                // skipped were never added to the grid, so they are never sent. The list is built
                // before the confirmation and captured by the delegate below.
                foreach (MenteListInfo reg in dataGridSource)
                {
                    EepromInfo eepRomInfo = new EepromInfo();
                    eepRomInfo.Column = reg.Column;
                    eepRomInfo.Value = reg.Value;
                    eepRomInfos.Add(eepRomInfo);
                }

                //確認メッセージ表示
                messageDispInfo.MessageId = Constants.ResMsgId03;
                // Cancel here discards the built list; nothing has been sent to the device.
                if (commonLibrary.ShowMessage(messageDispInfo) == CommonEnum.FrmResults.Cancel)
                {
                    return;
                }

                // USBのデータ設定開始処理
                Action doEepromSet = delegate
                {
                    //USBポートを開く
                    ComPortInfo reg = (ComPortInfo)listView.SelectedItem;
                    // As in the read delegate, the port is taken from the list's selection when
                    // the delegate runs.
                    comuSerialPort.PortNo = reg.ComPort;
                    if (!comuSerialPort.Open())
                    {
                        return;
                    }
                    //操作ボタンを非活性にする（EEPROMデータ設定）
                    EnabledControl(false);
                    //EEPROM更新要求を送信する
                    comuSerialPort.RequestEepromSet(datatype, eepRomInfos);
                };
                // The device's reply raises EepromSetReceived. datatype, captured with the list,
                // is the detector type from the last profile read, which the loaded check above
                // requires to have happened.
                Dispatcher.BeginInvoke(doEepromSet);

            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.ResBaseMessageIF);
            }
        }

        /// <summary>
        /// プログラム更新ボタン押下イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The dialog starts with the file name, filter and default extension from the
                // constants; the chosen path stays in dlg.FileName and is captured by the delegate
                // below.
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.FileName = Constants.ResParamFwFileName;
                dlg.Filter = Constants.ResParamFwFilter;
                dlg.DefaultExt = Constants.ResParamFwExtension;

                //ファイルダイアログを表示する
                if (dlg.ShowDialog() != true)
                {
                    return;
                }

                //確認メッセージ表示
                messageDispInfo.MessageId = Constants.ResMsgId04;
                if (commonLibrary.ShowMessage(messageDispInfo) == CommonEnum.FrmResults.Cancel)
                {
                    return;
                }

                // USBのデータ送信開始処理
                Action doDataSend = delegate
                {
                    //USBポートを開く
                    ComPortInfo reg = (ComPortInfo)listView.SelectedItem;
                    // Unlike the read and save delegates, this one does not check the list
                    // selection beforehand, so a null selection is caught here and nothing is
                    // sent.
                    if (reg == null)
                    {
                        return;
                    }
                    comuSerialPort.PortNo = reg.ComPort;
                    if (!comuSerialPort.Open())
                    {
                        return;
                    }
                    //操作ボタンを非活性にする（EEPROMデータ設定）
                    EnabledControl(false);
                    //プログラムファイルの更新要求を送信する
                    comuSerialPort.RequestUpdate(dlg.FileName);
                };
                // Completion arrives through FirmwareUpdateReceived and is handled by
                // PageFirmwareUpdateReceived.
                Dispatcher.BeginInvoke(doDataSend);

            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.ResBaseMessageIF);
            }
        }

        /// <summary>
        /// 終了ボタン押下イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The page is expected to have been navigated to from another page; leaving goes
                // back through its NavigationService.
                NavigationService navigator = this.NavigationService;

                if (navigator.CanGoBack == true)
                {
                    // GoBack is called first and the port is released after it;
                    // ReleaseCommunication also closes any progress window through
                    // EnabledControl(true).
                    navigator.GoBack();

                    //通信を終了する
                    ReleaseCommunication();
                }
                else
                {
                    // With no page to go back to, the exception sends control to the catch below,
                    // which reports it and shuts down.
                    throw new Exception(Constants.ResParamThereIsNocomeback);
                }

            }
            catch (Exception ex)
            {
                // Reported with the ResBaseMessageFT message rather than ResBaseMessageIF used
                // elsewhere, and followed by Shutdown, so any failure in this handler, including a
                // missing back entry, ends the application.
                commonLibrary.ExecException(ex, Constants.ResBaseMessageFT);
                //終了処理を行う
                Shutdown();

            }
        }

        /// <summary>
        /// データグリッドのボタン押下時に選択行の日付を現在日時に更新する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCellEditEnding(object sender, RoutedEventArgs e)
        {
            //編集セルの情報を取得する
            MenteListInfo menterow = (MenteListInfo)dataGrid.SelectedItem;
            //同じ情報の列が見つかるまでリストを繰り返す
            foreach (MenteListInfo reg in dataGridSource)
            {
                //同じ情報を見つけた場合は更新日付を書き込む指示をする。
                if (reg.Equals(menterow))
                {
                    // The first row whose Equals returns true for the selected grid row gets the
                    // current local time formatted with ResParamDataGridDate. If no row is
                    // selected or none matches, no Value changes, but the edit is still committed
                    // below.
                    reg.Value = DateTime.Now.ToString(Constants.ResParamDataGridDate);
                    // Stops after the first match, so at most one row is updated per call.
                    break;
                }
            }
            //編集終了をコミットする
            dataGrid.CommitEdit();
        }

        /// <summary>
        /// データグリッドのDatePickerで日付が変更された場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDateChanged(object sender, EventArgs e)
        {
            // The sender is cast to DatePicker, so this handler only works for events raised by a
            // DatePicker.
            DatePicker crtlDate = (DatePicker)sender;
            // A cleared picker leaves the row's stored Value as it was instead of writing an empty
            // date.
            if (!crtlDate.SelectedDate.HasValue)
            {
                // Nothing is written to the grid source on this path.
                return;
            }

            //DataPickerで選択された日付
            string dateValue = crtlDate.SelectedDate?.ToString(Constants.ResParamDataGridDate);

            //編集セルの情報を取得する
            MenteListInfo menterow = (MenteListInfo)dataGrid.SelectedItem;
            //同じ情報の列が見つかるまでリストを繰り返す
            foreach (MenteListInfo reg in dataGridSource)
            {
                //同じ情報を見つけた場合はデータリストにセルに入力された情報を書き込む指示をする。
                if (reg.Equals(menterow))
                {
                    reg.Value = dateValue;
                    break;
                }
            }
        }

        #endregion

        #region--- シリアル通信ポートのデータチェック処理 ---

        /// <summary>
        /// 「プロファイルを受信」の受信作業処理
        /// </summary>
        /// <param name="profile"></param>
        private void PageProfileReceived(ProfileInfo profile)
        {
            //例外対応
            try
            {
                //検出器の種類を取得
                datatype = (CommonEnum.DataTypes)profile.DetectorType;

                // The detector type from the profile decides which column the EEPROM request
                // starts with: types 702, 707 and 333 start at PumpSn, 304 starts at T304Pump1Sn,
                // and any other type is not read. The value is kept in datatype and reused by the
                // next save.
                if (datatype == CommonEnum.DataTypes.Type702 || datatype == CommonEnum.DataTypes.Type707 || datatype == CommonEnum.DataTypes.Type333)
                {//EEPROMから値を取得を行う
                    // The port opened by the read delegate stays open, because the EEPROM reply
                    // must arrive on it; PageEepromGetReceived closes it.
                    comuSerialPort.RequestEepromGet(datatype, CommonEnum.EepromColumn.PumpSn);
                }
                else if (datatype == CommonEnum.DataTypes.Type304)
                {
                    // Type 304 uses the T304-prefixed column set, which SetViewDispData maps
                    // through the helper overloads.
                    comuSerialPort.RequestEepromGet(datatype, CommonEnum.EepromColumn.T304Pump1Sn);
                }
                else
                {
                    // For an unsupported detector type, the read ends here: the port is closed and
                    // the controls are enabled again, with no message shown and no grid rows
                    // filled, so loaded stays false.
                    comuSerialPort.Close();
                    EnabledControl(true);
                }
            }
            catch (Exception ex)
            {
                // This handler may be raised outside the UI thread, so the exception report is
                // queued onto the page's dispatcher instead of being shown here.
                Dispatcher.BeginInvoke((Action)(() => commonLibrary.ExecException(ex, Constants.ResBaseMessageIF)));
            }
        }

        /// <summary>
        /// 「EEPROM参照要求」の受信作業処理
        /// </summary>
        /// <param name="eepRomInfos">EEPROMのデータリスト</param>
        private void PageEepromGetReceived(List<EepromInfo> eepRomInfos)
        {
            //例外対応
            try
            {
                //通信を終了する
                comuSerialPort.Close();
                //画面表示用のデータリストにデータを設定する
                lock (this.dataGridSourceLock)
                {
                    // Taken under the same lock that was registered with
                    // EnableCollectionSynchronization, so WPF binding reads of the collection and
                    // this clear-and-refill do not overlap when the reply arrives off the UI
                    // thread. SetViewDispData also sets loaded to true.
                    SetViewDispData(eepRomInfos);
                }
                //画面コントロールの活性状態を更新する
                EnabledControl(true);
                //ページに対するアクションを実行する
                Dispatcher.BeginInvoke((Action)ClickReadButton);
            }
            catch (Exception ex)
            {
                // Exception reporting is queued to the UI thread, as in the profile handler.
                Dispatcher.BeginInvoke((Action)(() => commonLibrary.ExecException(ex, Constants.ResBaseMessageIF)));
            }
        }

        /// <summary>
        /// 「EEPROM更新完了」の受信作業処理
        /// </summary>
        private void PageEepromSetReceived()
        {
            //例外対応
            try
            {
                //通信を終了する
                comuSerialPort.Close();
                //画面コントロールの活性状態を更新する
                EnabledControl(true);
                //ページに対するアクションを実行する
                Dispatcher.BeginInvoke((Action)ClickSaveButton);
            }
            catch (Exception ex)
            {
                // The port is closed and the controls re-enabled before the completion message
                // ResMsgId26 is queued through ClickSaveButton.
                Dispatcher.BeginInvoke((Action)(() => commonLibrary.ExecException(ex, Constants.ResBaseMessageIF)));
            }
        }

        /// <summary>
        /// 「ファームウェア更新完了」の受信作業処理
        /// </summary>
        private void PageFirmwareUpdateReceived()
        {
            //例外対応
            try
            {
                //通信を終了する
                comuSerialPort.Close();
                //画面コントロールの活性状態を更新する
                EnabledControl(true);
                //ページに対するアクションを実行する
                Dispatcher.BeginInvoke((Action)ClickUpdateButton);
            }
            catch (Exception ex)
            {
                // Same close, enable and message order as the save reply, with ResMsgId27 through
                // ClickUpdateButton.
                Dispatcher.BeginInvoke((Action)(() => commonLibrary.ExecException(ex, Constants.ResBaseMessageIF)));
            }
        }

        /// <summary>
        /// 受信エラー発生の処理
        /// </summary>
        /// <param name="retVal"></param>
        private void PageDataReceivedError(MessageDispInfo retVal)
        {
            //例外対応
            try
            {
                //通信を終了する
                comuSerialPort.Close();
                //コントロールを活性化する
                EnabledControl(true);
                //ページに対するアクションを実行する
                Dispatcher.BeginInvoke((Action)(() => commonLibrary.ShowMessage(retVal)));
            }
            catch (Exception ex)
            {
                // The MessageDispInfo built by the serial model is shown as received, after the
                // port is closed and the controls are enabled.
                Dispatcher.BeginInvoke((Action)(() => commonLibrary.ExecException(ex, Constants.ResBaseMessageIF)));
            }
        }

        #endregion

        #region--- シリアル通信ポートデータチェック処理で使用する関数 ---

        /// <summary>
        /// 画面を閉じる際にシリアル通信を終了する
        /// </summary>
        private void ReleaseCommunication()
        {
            //画面コントロールの活性状態を更新する
            EnabledControl(true);
            //シリアル通信を終了する
            comuSerialPort.End();
            // Setting the reference to null follows End, so the port object is not reused by this
            // page after leaving.
            comuSerialPort = null;
        }

        /// <summary>
        /// 引数で指定したメッセージ画面コントロールの活性状態を更新する
        /// </summary>
        private void EnabledControl(bool enabled)
        {
            // EnabledControl is the single place that pairs the progress window with the controls:
            // false shows the window and disables the controls, true closes the window and enables
            // them.
            if (enabled)
            {//処理完了時には、プログレスウインドウを削除する
                // Enabling when no progress window exists is allowed and only changes the
                // controls, as on the unsupported detector type path.
                if (progress != null)
                {
                    // closeProgress runs through the progress window's own dispatcher, so Close is
                    // called on the thread that owns that window; it also clears the field so the
                    // next disable creates a new one.
                    progress.Dispatcher.Invoke(closeProgress);
                }
            }
            else
            {
                //ファームウェア更新画面以外は、プログレスウインドウを表示する
                if (progress == null)
                {
                    // Only one progress window exists at a time; a second disable while one is
                    // open keeps the existing window.
                    progress = new ProgressWindow(appInfo);
                    // The progress text is always ResMsgId30, whichever operation started it.
                    progress.viewModel.Message = Constants.ResMsgId30;
                    // Owned by this page's window, so it stays tied to that window while it is
                    // shown.
                    progress.Owner = Window.GetWindow(this);
                    progress.Show();
                }
            }

            //コントロールの活性状態を更新する
            viewModel.IsControlEnabled = enabled;
            //画面のコントロールを更新する
            DoEvents();
        }

        /// <summary>
        /// ポート一覧を読み込む
        /// </summary>
        /// <param name="boolTemp"></param>
        private void ReadComPortList(bool boolTemp)
        {
            //COMポートの情報を取得する
            RegistComPortInfo registComPortInfo = xmlOperatorLibrary.LoadRegistComPortInfo();

            //COMポートの情報の一覧以外の場合は処理を抜ける
            if (registComPortInfo == null || registComPortInfo.ComPortInfo == null)
            {
                // When the stored registration or its port list is null the list view is left
                // without a source and no port is preselected.
                return;
            }

            //COMポート情報の一覧を画面に表示する
            ObservableCollection<ComPortInfo> compProtInfos = new ObservableCollection<ComPortInfo>(registComPortInfo.ComPortInfo);
            // Rows are shown in ascending Id order, regardless of the order in the stored list.
            listViewSource = new ObservableCollection<ComPortInfo>(compProtInfos.OrderBy(x => x.Id));

            // The shared grid style is applied before the source is set, and column resizing is
            // turned on for this list.
            CommonStyles.setRgistComPortGridStyle(listView, true);
            listView.CanUserResizeColumns = true;
            // The list binds through DataContext rather than ItemsSource, so the XAML binding
            // decides how the rows are shown.
            listView.DataContext = listViewSource;

            //初回読み込みの場合のみ処理を行う
            if (boolTemp)
            {
                //前回接続したポート番号が存在する場合は、対象選択させる
                for (int i = 0; i < listViewSource.Count; i++)
                {
                    // Every row whose port equals the stored previous port is selected in turn
                    // without breaking out of the loop, so with duplicate port entries the last
                    // match ends up selected.
                    if (listViewSource[i].ComPort == appInfo.PreviousInfo.PreComPort)
                    {
                        // Only done when boolTemp is true, which PageLoaded passes, so the stored
                        // port from an earlier session is preselected on page load.
                        listView.SelectedIndex = i;
                    }
                }
            }
        }

        /// <summary>
        /// データグリッドの書式を設定する
        /// </summary>
        /// <param name="pDataGrid"></param>
        private void SetStyle(DataGrid pDataGrid)
        {
            //画面に対するユーザーの操作を禁止する
            pDataGrid.CanUserAddRows = false;
            // Rows come only from device reads, so the user cannot add or delete rows; sorting and
            // reordering are also off, which keeps the displayed order equal to the order rows are
            // written back.
            pDataGrid.CanUserDeleteRows = false;
            pDataGrid.CanUserResizeColumns = true;
            pDataGrid.CanUserResizeRows = false;
            pDataGrid.CanUserReorderColumns = false;
            pDataGrid.CanUserSortColumns = false;

            //画面の行の高さを設定する
            pDataGrid.RowHeight = 38;
            //行ヘッダーの幅を設定する
            pDataGrid.RowHeaderWidth = 38;
            //列ヘッダーの高さを設定する
            pDataGrid.ColumnHeaderHeight = pDataGrid.RowHeight;

            //背景色
            pDataGrid.Background = SystemColors.ControlDarkBrush;
            //枠線の色
            pDataGrid.BorderBrush = Brushes.Black;
            //枠線の位置
            pDataGrid.BorderThickness = new Thickness(1);

            //画面一覧の選択モードを行選択に変更する
            pDataGrid.SelectionMode = DataGridSelectionMode.Single;
        }

        /// <summary>
        /// 値をデータグリッドに表示する
        /// </summary>
        /// <param name="dataGridSource">表示先の値が書き込まれているデータソース</param>
        /// <param name="dataGrid">データグリッド</param>
        private void UpdateValue(ObservableCollection<MenteListInfo> dataGridSource, DataGrid dataGrid)
        {
            //非同期で処理を実行する
            Task.Factory.StartNew(delegate ()
            {
                //データソースの表示を自動更新する
                dataGrid.Dispatcher.Invoke(() => dataGrid.DataContext = dataGridSource);
            });
        }

        /// <summary>
        /// データ受信時に画面表示用のデータソースにデータを設定する
        /// </summary>
        /// <param name="eepRomInfos">受信データのリスト</param>
        private void SetViewDispData(List<EepromInfo> eepRomInfos)
        {
            //画面表示用リストの情報をクリアする
            dataGridSource.Clear();

            // Rows are added in the order the device reported them; only columns handled by a case
            // below produce a row.
            foreach (EepromInfo eepRomInfo in eepRomInfos)
            {
                // Each case fills the new row's column, group, name and value; the text rows also
                // get a max length and a box width, which CheckData later uses as the exact
                // required length.
                MenteListInfo menteViewInfo = new MenteListInfo();

                // For the non-304 columns each case sets the fields inline; the T304 columns below
                // use the SetViewDispData overloads with the same field values.
                switch (eepRomInfo.Column)
                {
                    // Serial number rows are text rows with a max length of 10 and a box width of
                    // 150; SensorSn is filled the same way under another name.
                    case CommonEnum.EepromColumn.PumpSn:
                        //EEPROM列種を設定する
                        menteViewInfo.Column = CommonEnum.EepromColumn.PumpSn;
                        //グループ名
                        menteViewInfo.Group = Constants.ResCsTitle;
                        //項目名
                        menteViewInfo.Name = Constants.ResSerialNumberTitle;
                        //値
                        menteViewInfo.Value = eepRomInfo.Value;
                        //日付列か否か
                        menteViewInfo.IsDateColumn = false;
                        //入力制限を設定する
                        menteViewInfo.TextBoxMaxLength = 10;
                        //入力制限幅を設定する
                        menteViewInfo.TextBoxWidth = 150;
                        break;
                    case CommonEnum.EepromColumn.SensorSn:
                        //EEPROM列種を設定する
                        menteViewInfo.Column = CommonEnum.EepromColumn.SensorSn;
                        //グループ名
                        menteViewInfo.Group = Constants.ResCsTitle;
                        //項目名
                        menteViewInfo.Name = Constants.ResSerialNumber2Title;
                        //値
                        menteViewInfo.Value = eepRomInfo.Value;
                        //日付列か否か
                        menteViewInfo.IsDateColumn = false;
                        //入力制限を設定する
                        menteViewInfo.TextBoxMaxLength = 10;
                        //入力制限幅を設定する
                        menteViewInfo.TextBoxWidth = 150;
                        break;
                    // The lot number row is the one text row with a max length of 20 and a box
                    // width of 200; the two-argument overload fills T304BaseLotNo the same way.
                    case CommonEnum.EepromColumn.BaseLotNo:
                        //EEPROM列種を設定する
                        menteViewInfo.Column = CommonEnum.EepromColumn.BaseLotNo;
                        //グループ名
                        menteViewInfo.Group = Constants.ResCsTitle;
                        //項目名
                        menteViewInfo.Name = Constants.ResTubeSerialNumberTitle;
                        //値
                        menteViewInfo.Value = eepRomInfo.Value;
                        //日付列か否か
                        menteViewInfo.IsDateColumn = false;
                        //入力制限を設定する
                        menteViewInfo.TextBoxMaxLength = 20;
                        //入力制限幅を設定する
                        menteViewInfo.TextBoxWidth = 200;
                        break;
                    // Date rows set IsDateColumn true and no max length; CheckTextData does not
                    // check them, so their Value is sent back as it stands.
                    case CommonEnum.EepromColumn.BodyUseStartDate:
                        //EEPROM列種を設定する
                        menteViewInfo.Column = CommonEnum.EepromColumn.BodyUseStartDate;
                        //グループ名
                        menteViewInfo.Group = Constants.ResCsAcquisitionTimesTitle;
                        //項目名
                        menteViewInfo.Name = Constants.ResAcquisitionDateTile;
                        //値
                        menteViewInfo.Value = eepRomInfo.Value;
                        //日付列か否か
                        menteViewInfo.IsDateColumn = true;
                        break;

                    // Within each start and end date block only the first row gets a dedicated
                    // group title, here ResCsDateGroup1Title; the following rows of that block use
                    // ResCsTitle.
                    case CommonEnum.EepromColumn.PumpUseStartDate1:
                        //EEPROM列種を設定する
                        menteViewInfo.Column = CommonEnum.EepromColumn.PumpUseStartDate1;
                        //グループ名
                        menteViewInfo.Group = Constants.ResCsDateGroup1Title;
                        //項目名
                        menteViewInfo.Name = Constants.ResCalibrationDateTile;
                        //値
                        menteViewInfo.Value = eepRomInfo.Value;
                        //日付列か否か
                        menteViewInfo.IsDateColumn = true;
                        break;

                    case CommonEnum.EepromColumn.PumpUseEndDate1:
                        //EEPROM列種を設定する
                        menteViewInfo.Column = CommonEnum.EepromColumn.PumpUseEndDate1;
                        //グループ名
                        menteViewInfo.Group = Constants.ResCsTitle;
                        //項目名
                        menteViewInfo.Name = Constants.ResCalibrationLimitDateTile;
                        //値
                        menteViewInfo.Value = eepRomInfo.Value;
                        //日付列か否か
                        menteViewInfo.IsDateColumn = true;
                        break;

                    case CommonEnum.EepromColumn.PumpUseStartDate2:
                        //EEPROM列種を設定する
                        menteViewInfo.Column = CommonEnum.EepromColumn.PumpUseStartDate2;
                        //グループ名
                        menteViewInfo.Group = Constants.ResCsTitle;
                        //項目名
                        menteViewInfo.Name = Constants.ResVerificationDateTile;
                        //値
                        menteViewInfo.Value = eepRomInfo.Value;
                        //日付列か否か
                        menteViewInfo.IsDateColumn = true;
                        break;

                    case CommonEnum.EepromColumn.PumpUseEndDate2:
                        //EEPROM列種を設定する
                        menteViewInfo.Column = CommonEnum.EepromColumn.PumpUseEndDate2;
                        //グループ名
                        menteViewInfo.Group = Constants.ResCsTitle;
                        //項目名
                        menteViewInfo.Name = Constants.ResVerificationLimitDateTile;
                        //値
                        menteViewInfo.Value = eepRomInfo.Value;
                        //日付列か否か
                        menteViewInfo.IsDateColumn = true;
                        break;

                    case CommonEnum.EepromColumn.PumpUseStartDate3:
                        //EEPROM列種を設定する
                        menteViewInfo.Column = CommonEnum.EepromColumn.PumpUseStartDate3;
                        //グループ名
                        menteViewInfo.Group = Constants.ResCsTitle;
                        //項目名
                        menteViewInfo.Name = Constants.ResRepairDateTitle;
                        //値
                        menteViewInfo.Value = eepRomInfo.Value;
                        //日付列か否か
                        menteViewInfo.IsDateColumn = true;
                        break;

                    case CommonEnum.EepromColumn.PumpUseEndDate3:
                        //EEPROM列種を設定する
                        menteViewInfo.Column = CommonEnum.EepromColumn.PumpUseEndDate3;
                        //グループ名
                        menteViewInfo.Group = Constants.ResCsTitle;
                        //項目名
                        menteViewInfo.Name = Constants.ResRepairLimitDateTitle;
                        //値
                        menteViewInfo.Value = eepRomInfo.Value;
                        //日付列か否か
                        menteViewInfo.IsDateColumn = true;
                        break;

                    case CommonEnum.EepromColumn.SensorUseStartDate1:
                        //EEPROM列種を設定する
                        menteViewInfo.Column = CommonEnum.EepromColumn.SensorUseStartDate1;
                        //グループ名
                        menteViewInfo.Group = Constants.ResCsDateGroup2Title;
                        //項目名
                        menteViewInfo.Name = Constants.ResCalibrationDateTile;
                        //値
                        menteViewInfo.Value = eepRomInfo.Value;
                        //日付列か否か
                        menteViewInfo.IsDateColumn = true;
                        break;

                    case CommonEnum.EepromColumn.SensorUseEndDate1:
                        //EEPROM列種を設定する
                        menteViewInfo.Column = CommonEnum.EepromColumn.SensorUseEndDate1;
                        //グループ名
                        menteViewInfo.Group = Constants.ResCsTitle;
                        //項目名
                        menteViewInfo.Name = Constants.ResCalibrationLimitDateTile;
                        //値
                        menteViewInfo.Value = eepRomInfo.Value;
                        //日付列か否か
                        menteViewInfo.IsDateColumn = true;
                        break;

                    case CommonEnum.EepromColumn.SensorUseStartDate2:
                        //EEPROM列種を設定する
                        menteViewInfo.Column = CommonEnum.EepromColumn.SensorUseStartDate2;
                        //グループ名
                        menteViewInfo.Group = Constants.ResCsTitle;
                        //項目名
                        menteViewInfo.Name = Constants.ResVerificationDateTile;
                        //値
                        menteViewInfo.Value = eepRomInfo.Value;
                        //日付列か否か
                        menteViewInfo.IsDateColumn = true;
                        break;

                    case CommonEnum.EepromColumn.SensorUseEndDate2:
                        //EEPROM列種を設定する
                        menteViewInfo.Column = CommonEnum.EepromColumn.SensorUseEndDate2;
                        //グループ名
                        menteViewInfo.Group = Constants.ResCsTitle;
                        //項目名
                        menteViewInfo.Name = Constants.ResVerificationLimitDateTile;
                        //値
                        menteViewInfo.Value = eepRomInfo.Value;
                        //日付列か否か
                        menteViewInfo.IsDateColumn = true;
                        break;

                    case CommonEnum.EepromColumn.SensorUseStartDate3:
                        //EEPROM列種を設定する
                        menteViewInfo.Column = CommonEnum.EepromColumn.SensorUseStartDate3;
                        //グループ名
                        menteViewInfo.Group = Constants.ResCsTitle;
                        //項目名
                        menteViewInfo.Name = Constants.ResRepairDateTitle;
                        //値
                        menteViewInfo.Value = eepRomInfo.Value;
                        //日付列か否か
                        menteViewInfo.IsDateColumn = true;
                        break;

                    case CommonEnum.EepromColumn.SensorUseEndDate3:
                        //EEPROM列種を設定する
                        menteViewInfo.Column = CommonEnum.EepromColumn.SensorUseEndDate3;
                        //グループ名
                        menteViewInfo.Group = Constants.ResCsTitle;
                        //項目名
                        menteViewInfo.Name = Constants.ResRepairLimitDateTitle;
                        //値
                        menteViewInfo.Value = eepRomInfo.Value;
                        //日付列か否か
                        menteViewInfo.IsDateColumn = true;
                        break;

                    case CommonEnum.EepromColumn.BaseUseStartDate1:
                        //EEPROM列種を設定する
                        menteViewInfo.Column = CommonEnum.EepromColumn.BaseUseStartDate1;
                        //グループ名
                        menteViewInfo.Group = Constants.ResCsDateGroup3Title;
                        //項目名
                        menteViewInfo.Name = Constants.ResCalibrationDateTile;
                        //値
                        menteViewInfo.Value = eepRomInfo.Value;
                        //日付列か否か
                        menteViewInfo.IsDateColumn = true;
                        break;

                    case CommonEnum.EepromColumn.BaseUseEndDate1:
                        //EEPROM列種を設定する
                        menteViewInfo.Column = CommonEnum.EepromColumn.BaseUseEndDate1;
                        //グループ名
                        menteViewInfo.Group = Constants.ResCsTitle;
                        //項目名
                        menteViewInfo.Name = Constants.ResCalibrationLimitDateTile;
                        //値
                        menteViewInfo.Value = eepRomInfo.Value;
                        //日付列か否か
                        menteViewInfo.IsDateColumn = true;
                        break;

                    case CommonEnum.EepromColumn.BaseUseStartDate2:
                        //EEPROM列種を設定する
                        menteViewInfo.Column = CommonEnum.EepromColumn.BaseUseStartDate2;
                        //グループ名
                        menteViewInfo.Group = Constants.ResCsTitle;
                        //項目名
                        menteViewInfo.Name = Constants.ResVerificationDateTile;
                        //値
                        menteViewInfo.Value = eepRomInfo.Value;
                        //日付列か否か
                        menteViewInfo.IsDateColumn = true;
                        break;

                    case CommonEnum.EepromColumn.BaseUseEndDate2:
                        //EEPROM列種を設定する
                        menteViewInfo.Column = CommonEnum.EepromColumn.BaseUseEndDate2;
                        //グループ名
                        menteViewInfo.Group = Constants.ResCsTitle;
                        //項目名
                        menteViewInfo.Name = Constants.ResVerificationLimitDateTile;
                        //値
                        menteViewInfo.Value = eepRomInfo.Value;
                        //日付列か否か
                        menteViewInfo.IsDateColumn = true;
                        break;

                    case CommonEnum.EepromColumn.BaseUseStartDate3:
                        //EEPROM列種を設定する
                        menteViewInfo.Column = CommonEnum.EepromColumn.BaseUseStartDate3;
                        //グループ名
                        menteViewInfo.Group = Constants.ResCsTitle;
                        //項目名
                        menteViewInfo.Name = Constants.ResRepairDateTitle;
                        //値
                        menteViewInfo.Value = eepRomInfo.Value;
                        //日付列か否か
                        menteViewInfo.IsDateColumn = true;
                        break;

                    case CommonEnum.EepromColumn.BaseUseEndDate3:
                        //EEPROM列種を設定する
                        menteViewInfo.Column = CommonEnum.EepromColumn.BaseUseEndDate3;
                        //グループ名
                        menteViewInfo.Group = Constants.ResCsTitle;
                        //項目名
                        menteViewInfo.Name = Constants.ResRepairLimitDateTitle;
                        //値
                        menteViewInfo.Value = eepRomInfo.Value;
                        //日付列か否か
                        menteViewInfo.IsDateColumn = true;
                        break;

                    // The three-argument overload writes a serial row: group ResCsTitle, max
                    // length 10, width 150, with only the name varying between the six T304 serial
                    // columns.
                    case CommonEnum.EepromColumn.T304Pump1Sn:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeSerialNumberTitle);
                        break;
                    case CommonEnum.EepromColumn.T304Pump2Sn:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeSerialNumber2Title);
                        break;
                    case CommonEnum.EepromColumn.T304MLSensorSn:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeSerialNumber3Title);
                        break;
                    case CommonEnum.EepromColumn.T304SLSensorSn:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeSerialNumber4Title);
                        break;
                    case CommonEnum.EepromColumn.T304MVSensorSn:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeSerialNumber5Title);
                        break;
                    case CommonEnum.EepromColumn.T304SVSensorSn:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeSerialNumber6Title);
                        break;
                    case CommonEnum.EepromColumn.T304BaseLotNo:
                        // The two-argument overload fixes the name to ResTubeSerialNumberTitle and
                        // uses max length 20 and width 200, matching the inline BaseLotNo case.
                        this.SetViewDispData(menteViewInfo, eepRomInfo);
                        break;
                    case CommonEnum.EepromColumn.T304BodyUseStartDate:
                        // The four-argument overload writes a date row: the given group and name,
                        // IsDateColumn true and no max length.
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResCsAcquisitionTimesTitle, Constants.ResAcquisitionDateTile);
                        break;

                    case CommonEnum.EepromColumn.T304Pump1UseStartDate1:
                        // The T304 pump and sensor date rows each pass their own group title, so
                        // unlike the blocks above every one of these rows carries a group title.
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeP10Title, Constants.ResCalibrationDateTile);
                        break;
                    case CommonEnum.EepromColumn.T304Pump2UseStartDate1:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeH10Title, Constants.ResCalibrationDateTile);
                        break;
                    case CommonEnum.EepromColumn.T304Pump1UseStartDate2:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeP10Title, Constants.ResVerificationDateTile);
                        break;
                    case CommonEnum.EepromColumn.T304Pump2UseStartDate2:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeH10Title, Constants.ResVerificationDateTile);
                        break;
                    case CommonEnum.EepromColumn.T304Pump1UseStartDate3:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeP10Title, Constants.ResRepairDateTitle);
                        break;
                    case CommonEnum.EepromColumn.T304Pump2UseStartDate3:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeH10Title, Constants.ResRepairDateTitle);
                        break;
                    case CommonEnum.EepromColumn.T304MLSensorUseStartDate1:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeP40Title, Constants.ResCalibrationDateTile);
                        break;
                    case CommonEnum.EepromColumn.T304SLSensorUseStartDate1:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeH40Title, Constants.ResCalibrationDateTile);
                        break;
                    case CommonEnum.EepromColumn.T304MVSensorUseStartDate1:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeP250Title, Constants.ResCalibrationDateTile);
                        break;
                    case CommonEnum.EepromColumn.T304SVSensorUseStartDate1:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeH250Title, Constants.ResCalibrationDateTile);
                        break;
                    case CommonEnum.EepromColumn.T304MLSensorUseStartDate2:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeP40Title, Constants.ResVerificationDateTile);
                        break;
                    case CommonEnum.EepromColumn.T304SLSensorUseStartDate2:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeH40Title, Constants.ResVerificationDateTile);
                        break;
                    case CommonEnum.EepromColumn.T304MVSensorUseStartDate2:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeP250Title, Constants.ResVerificationDateTile);
                        break;
                    case CommonEnum.EepromColumn.T304SVSensorUseStartDate2:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeH250Title, Constants.ResVerificationDateTile);
                        break;
                    case CommonEnum.EepromColumn.T304MLSensorUseStartDate3:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeP40Title, Constants.ResRepairDateTitle);
                        break;
                    case CommonEnum.EepromColumn.T304SLSensorUseStartDate3:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeH40Title, Constants.ResRepairDateTitle);
                        break;
                    case CommonEnum.EepromColumn.T304MVSensorUseStartDate3:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeP250Title, Constants.ResRepairDateTitle);
                        break;
                    case CommonEnum.EepromColumn.T304SVSensorUseStartDate3:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResNeH250Title, Constants.ResRepairDateTitle);
                        break;

                    case CommonEnum.EepromColumn.T304BaseUseStartDate1:
                        // The T304 base dates repeat the non-304 base block: only the first row
                        // gets ResCsDateGroup3Title and the next two use ResCsTitle.
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResCsDateGroup3Title, Constants.ResCalibrationDateTile);
                        break;
                    case CommonEnum.EepromColumn.T304BaseUseStartDate2:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResCsTitle, Constants.ResVerificationDateTile);
                        break;
                    case CommonEnum.EepromColumn.T304BaseUseStartDate3:
                        this.SetViewDispData(menteViewInfo, eepRomInfo, Constants.ResCsTitle, Constants.ResRepairDateTitle);
                        break;

                    // continue skips the Add below, so any column without a case is neither shown
                    // nor included in a later save.
                    default:
                        //対象外
                        continue;
                }

                //表示用データソースのリストに書き込む
                dataGridSource.Add(menteViewInfo);
            }

            //画面表示用リストの値を取得完了フラグを登録する
            loaded = true;
        }

        /// <summary>
        /// 表示用データ書込み処理（シリアル番号）
        /// </summary>
        /// <param name="menteViewInfo"></param>
        /// <param name="eepRomInfo"></param>
        /// <param name="strName"></param>
        private void SetViewDispData(MenteListInfo menteViewInfo, EepromInfo eepRomInfo, string strName)
        {
            //EEPROM列種を設定する
            menteViewInfo.Column = eepRomInfo.Column;
            //グループ名
            menteViewInfo.Group = Constants.ResCsTitle;
            //項目名
            menteViewInfo.Name = strName;
            //値
            menteViewInfo.Value = eepRomInfo.Value;
            //日付列か否か
            menteViewInfo.IsDateColumn = false;
            //入力制限を設定する
            menteViewInfo.TextBoxMaxLength = 10;
            //入力制限幅を設定する
            menteViewInfo.TextBoxWidth = 150;
        }

        /// <summary>
        /// 表示用データ書込み処理
        /// </summary>
        /// <param name="menteViewInfo"></param>
        /// <param name="eepRomInfo"></param>
        /// <param name="strGroup"></param>
        /// <param name="strName"></param>
        private void SetViewDispData(MenteListInfo menteViewInfo, EepromInfo eepRomInfo, string strGroup, string strName)
        {
            //EEPROM列種を設定する
            menteViewInfo.Column = eepRomInfo.Column;
            //グループ名
            menteViewInfo.Group = strGroup;
            //項目名
            menteViewInfo.Name = strName;
            //値
            menteViewInfo.Value = eepRomInfo.Value;
            //日付列か否か
            menteViewInfo.IsDateColumn = true;
        }

        /// <summary>
        /// 表示用データ書込み処理
        /// </summary>
        /// <param name="menteViewInfo"></param>
        /// <param name="eepRomInfo"></param>
        private void SetViewDispData(MenteListInfo menteViewInfo, EepromInfo eepRomInfo)
        {
            //EEPROM列種を設定する
            menteViewInfo.Column = eepRomInfo.Column;
            //グループ名
            menteViewInfo.Group = Constants.ResCsTitle;
            //項目名
            menteViewInfo.Name = Constants.ResTubeSerialNumberTitle;
            //値
            menteViewInfo.Value = eepRomInfo.Value;
            //日付列か否か
            menteViewInfo.IsDateColumn = false;
            //入力制限を設定する
            menteViewInfo.TextBoxMaxLength = 20;
            //入力制限幅を設定する
            menteViewInfo.TextBoxWidth = 200;
        }

        /// <summary>
        /// テキストボックスの値が条件に一致しているかを判定する
        /// </summary>
        /// <returns>true:条件に一致,false:条件に一致しない</returns>
        private bool CheckTextData()
        {
            // The rows are checked in grid order and the first row that fails ends the check,
            // after CheckData has shown its message.
            foreach (MenteListInfo reg in dataGridSource)
            {
                // Date rows match none of the cases and pass without a check.
                switch (reg.Column)
                {
                    // Pump serial rows are 10-character rows, so they pass only with exactly 10
                    // single-byte characters.
                    case CommonEnum.EepromColumn.PumpSn:
                    case CommonEnum.EepromColumn.T304Pump1Sn:
                    case CommonEnum.EepromColumn.T304Pump2Sn:
                        //入力値チェック処理
                        if (!CheckData(reg))
                        {
                            return false;
                        }
                        break;
                    // Sensor serial rows are also 10-character rows and use the same check.
                    case CommonEnum.EepromColumn.SensorSn:
                    case CommonEnum.EepromColumn.T304MLSensorSn:
                    case CommonEnum.EepromColumn.T304SLSensorSn:
                    case CommonEnum.EepromColumn.T304MVSensorSn:
                    case CommonEnum.EepromColumn.T304SVSensorSn:
                        //入力値チェック処理
                        if (!CheckData(reg))
                        {
                            return false;
                        }
                        break;
                    // Lot number rows are 20-character rows, so they need exactly 20 single-byte
                    // characters.
                    case CommonEnum.EepromColumn.BaseLotNo:
                    case CommonEnum.EepromColumn.T304BaseLotNo:
                        //入力値チェック処理
                        if (!CheckData(reg))
                        {
                            return false;
                        }
                        break;
                }
            }
            // Reached when every checked row passed, or when the grid holds no text rows.
            return true;
        }

        #endregion

        #region--- 値チェック用の処理 ---

        /// <summary>
        /// テキストボックスに入力された値をチェックする
        /// </summary>
        /// <param name="regist">一つのテキストボックス内のデータ</param>
        /// <returns>true:条件OK,false：条件不備</returns>
        private bool CheckData(MenteListInfo regist)
        {
            //検査項目は半角英数字を含む。ページ画面ごとに桁数は任意
            if (!IsHalfAlphanumeric(regist.Value))
            {//条件に不備がある場合はエラー

                // A local message object is used so that BeforeString and AfterString do not stay
                // on the shared messageDispInfo used by the other dialogs.
                MessageDispInfo messageDispInfo = new MessageDispInfo();
                messageDispInfo.MessageId = Constants.ResMsgId34;
                messageDispInfo.BeforeString = Constants.ResMsgId10;
                // The message names the row and appends its required length, for example the row
                // name, then ResMsgId32, then "10" for a serial row.
                messageDispInfo.AfterString = regist.Name + Constants.ResMsgId32 + regist.TextBoxMaxLength.ToString();
                commonLibrary.ShowMessage(messageDispInfo);
                return false;
            }

            // The length must equal TextBoxMaxLength exactly, not just stay under it: for a serial
            // row, "AB12345678" with 10 characters passes and "AB123" with 5 fails. For a row
            // whose TextBoxMaxLength was never set, the check uses that property's default.
            if (regist.Value.Length != regist.TextBoxMaxLength)
            {//条件に不備がある場合はエラー
                MessageDispInfo messageDispInfo = new MessageDispInfo();
                messageDispInfo.MessageId = Constants.ResMsgId34;
                messageDispInfo.BeforeString = Constants.ResMsgId10;
                messageDispInfo.AfterString = regist.Name + Constants.ResMsgId32 + regist.TextBoxMaxLength.ToString();
                commonLibrary.ShowMessage(messageDispInfo);

                return false;

            }
            return true;
        }

        /// <summary>
        /// 文字列が半角英数字のみで構成されていることを検証する
        /// </summary>
        /// <param name="halfWidthString">入力文字列</param>
        /// <returns>true：正,false:不正</returns>
        private bool IsHalfAlphanumeric(string halfWidthString)
        {
            // Counts the bytes the string takes in the encoding named by ResParamShiftJIS; a
            // character that encodes to more than one byte makes the count larger than the
            // character count.
            Int32 count = System.Text.Encoding.GetEncoding(Constants.ResParamShiftJIS).GetByteCount(halfWidthString);

            // True only when every character took exactly one byte: "ABC123" gives 6 bytes for 6
            // characters and passes, while any character taking two bytes gives a count of 7 or
            // more for 6 characters. An empty string gives 0 for 0 and passes here, leaving
            // rejection to the length check.
            return count == halfWidthString.Length ? true : false;
        }

        #endregion

        #region--- HIDドライバ用  **メッセージダイアログを表示させる**

        /// <summary>
        /// 「EEPROM参照要求」の受信完了メッセージを表示する
        /// </summary>
        private void ClickReadButton()
        {
            //確認メッセージ表示
            messageDispInfo.MessageId = Constants.ResMsgId13;
            // Queued by PageEepromGetReceived after the grid is filled, so this completion message
            // appears after the rows are in place.
            commonLibrary.ShowMessage(messageDispInfo);
        }

        /// <summary>
        /// 「EEPROM更新完了」の受信作業処理
        /// </summary>
        private void ClickSaveButton()
        {
            //確認メッセージ表示
            messageDispInfo.MessageId = Constants.ResMsgId26;
            // Queued by PageEepromSetReceived once the device has confirmed the write and the port
            // is closed.
            commonLibrary.ShowMessage(messageDispInfo);
        }

        /// <summary>
        /// 「ファームエア更新作業」の受信処理
        /// </summary>
        private void ClickUpdateButton()
        {
            //確認メッセージ表示
            messageDispInfo.MessageId = Constants.ResMsgId27;
            // Queued by PageFirmwareUpdateReceived after the port is closed and the controls are
            // enabled.
            commonLibrary.ShowMessage(messageDispInfo);
        }

        /// <summary>
        /// プログレスウインドウを閉じる
        /// </summary>
        private void closeProgress()
        {
            // Called only from EnabledControl, which checks progress for null first and invokes
            // this on the window's own dispatcher.
            progress.Close();
            // Clearing the field lets the next EnabledControl(false) create a new progress window.
            progress = null;
        }

        #endregion


    }

}
