/*
 * Reads a device profile over a registered serial port, shows it as editable grid rows, and writes
 * the edits back to the device, a local profile file and a server upload. OnInit queues
 * RequestProfileData, and ComuSerialPort replies on its callback thread through profileReceived,
 * profileSaveReceived or dataReceiveError, which close the port and post messages to the UI
 * dispatcher. SetProfileData builds SettingListInfo in a fixed row order for each DetectorType,
 * and validation, byte packing and IME choice all index rows by that order. Per-name input
 * histories in appInfo.PreviousInfo.Settings feed each row's combo list.
 */
namespace PeltaLio.XaiConnect.SubFunc.Class.Views
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Navigation;
    using PeltaLio.XaiConnect.Common.Class.EnumExtention;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
    using PeltaLio.XaiConnect.SubFunc.Class.Models;
    using PeltaLio.XaiConnect.SubFunc.Class.ViewModels;
    using PeltaLio.XaiConnect.SubFunc.Class.Info;
    using static PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition.CommonEnum;

    /// <summary>
    /// 設定画面用のクラスです。
    /// </summary>
    public partial class Setting : BasePage
    {
        #region Properties

        /// <summary>
        /// データバインドの対象です。
        /// </summary>
        public SettingViewModel viewModel { get; set; }

        #endregion

        #region Proeprties

        /// <summary>
        /// シリアルポートを管理するクラスです。
        /// </summary>
        private ComuSerialPort comPort;

        /// <summary>
        /// 登録ポート情報(コレクション)です。
        /// </summary>
        private ObservableCollection<ComPortInfo> registComPortInfos;

        /// <summary>
        /// 履歴起動を判定するフラグです。
        /// </summary>
        private bool _isHistoryStart;

        /// <summary>
        /// プロファイルデータの受信完了を判定するフラグです。
        /// </summary>
        private bool _isReceived;

        /// <summary>
        /// 表示するメッセージ情報です。
        /// </summary>
        private MessageDispInfo _messageDispInfo;

        /// <summary>
        /// プロファイルデータです。
        /// </summary>
        private ProfileInfo profileData;

        /// <summary>
        /// プログレスウィンドウです。
        /// </summary>
        private ProgressWindow _progressWindow;

        /// <summary>
        /// プロファイルデータの取得を再試行した回数を示します。
        /// </summary>
        private int _confirmCount;

        /// <summary>
        /// 設定情報(コレクション)です。
        /// </summary>
        private ObservableCollection<SettingListInfo> SettingListInfo
        {
            get { return _settingListInfo; }
            set { _settingListInfo = value; }
        }
        /// <summary>
        /// Assigned once in OnLoaded. Elsewhere the list is only cleared and refilled, so the
        /// dgDetail binding and the collection synchronization registered for it keep pointing at
        /// the same instance.
        /// </summary>
        private ObservableCollection<SettingListInfo> _settingListInfo;

        /// <summary>
        /// 設定情報(コレクション)の同期用ロックです。
        /// </summary>
        private readonly object _settingListLock = new object();
        #endregion

        #region Constructor

        /// <summary>
        /// 設定画面用のコンストラクタです。
        /// </summary>
        /// <param name="pAppInfo">アプリケーション共有情報です。</param>
        /// <param name="history">履歴から起動した場合はtrueです。</param>
        public Setting(AppInfo pAppInfo, bool history = false)
        {
            // Any exception here, including one from InitializeComponent, is reported through a
            // CommonLibrary that the catch builds from pAppInfo.
            try
            {
                // appInfo is read later by OnLoaded for the view model and the serial port, and by
                // the validation, history and save code.
                appInfo = pAppInfo;

                // Read in OnLoaded to show or hide btnReset, and in OnFinish to drop a back entry
                // before going back.
                _isHistoryStart = history;

                // Creates the XAML-named controls (titleLabel, dgComPort, dgDetail, btnReset) that
                // the handlers below use.
                InitializeComponent();
                titleLabel.MouseLeftButtonDown += new MouseButtonEventHandler(base.DragMove);
                // The rest of the setup waits for Loaded, because Window.GetWindow(this) finds the
                // host window only once the page is placed in it, and ComuSerialPort and the
                // progress window both take that window.
                this.Loaded += OnLoaded;
            }
            catch (Exception exception)
            {
                // Built locally from pAppInfo, so the report does not depend on appInfo having
                // been assigned before the failure.
                CommonLibrary commonLibrary = new CommonLibrary(pAppInfo, Window.GetWindow(this), CommonConst.INFOMATION_INFNO_NONE);
                commonLibrary.ExecException(exception, CommonConst.INFOMATION_INFNO_NONE);
            }
        }
        #endregion

        #region Event

        /// <summary>
        /// Loadedイベントです。
        /// </summary>
        /// <param name="sender">オブジェクトです。</param>
        /// <param name="e">ルーティングイベント情報です。</param>
        void OnLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // ビューモデルの生成
                viewModel = new SettingViewModel(appInfo);

                // ビューモデルの設定
                this.DataContext = viewModel;

                // One ComuSerialPort serves the whole page. RequestProfileData and
                // DispatcherSaveProfile open it for each exchange and each callback closes it,
                // until EndExecute ends it and sets it to null.
                comPort = new ComuSerialPort(appInfo, Window.GetWindow(this));
                // One MessageDispInfo is shared by most prompts. Each caller sets MessageId before
                // ShowMessage, and CheckInputData also sets its BeforeString and AfterString.
                _messageDispInfo = new MessageDispInfo();
                // profileReceived fills the rows after a read request sent by RequestProfileData.
                comPort.ProfileReceived += new ComuSerialPort.ProfileReceivedHandler(profileReceived);
                // profileSaveReceived runs when the device answers the write sent by
                // DispatcherSaveProfile.
                comPort.ProfileSaveReceived += new ComuSerialPort.ProfileSaveReceivedHandler(profileSaveReceived);
                // dataReceiveError handles failed exchanges and retries read timeouts, counted by
                // _confirmCount.
                comPort.DataReceivedError += new ComuSerialPort.DataReceivedErrorHandler(dataReceiveError);

                // 登録ポート情報の読み込み
                SetRgistComPortGrid(true);

                // Created once here. The lock registration below ties this instance to
                // _settingListLock, which profileReceived also takes while it refills the list.
                SettingListInfo = new ObservableCollection<SettingListInfo>();
                // The collection is filled from serial-port callbacks, which may run off the UI
                // thread. Collection synchronization lets the bound grid accept those changes.
                BindingOperations.EnableCollectionSynchronization(SettingListInfo, _settingListLock);
                // Fixes dgDetail as a single-selection grid where the user cannot add or delete
                // rows, so the row count stays the one SetProfileData built.
                this.SetDataGridStyle(dgDetail);
                // Binds the still-empty collection. Rows appear once a profile has been received.
                DataBaseOperation(SettingListInfo, dgDetail);

                // The reset button is shown only when the page was started from history.
                if (_isHistoryStart)
                {
                    btnReset.Visibility = Visibility.Visible;
                }
                else
                {
                    btnReset.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception exception)
            {
                // Setup errors are reported through the page's commonLibrary with ComErrorNo.
                commonLibrary.ExecException(exception, CommonConst.ComErrorNo);
            }
        }

        /// <summary>
        /// COMポートが選択された時に発生するイベントです。
        /// </summary>
        /// <param name="sender">オブジェクトです。</param>
        /// <param name="e">ルーティングイベント情報です。</param>
        private void DgComPortSelected(object sender, RoutedEventArgs e)
        {
            try
            {
                // SelectedItem is null when no port row is selected, and the cast then gives null.
                ComPortInfo comPortInfo = (ComPortInfo)dgComPort.SelectedItem;
                // With no selection the remembered port stays unchanged, but the rows below are
                // still cleared.
                if (comPortInfo != null)
                {
                    // KeyUp, double-click and mouse-up all call this handler. Choosing the same
                    // port again must not clear data that has already been read.
                    if (appInfo.PreviousInfo.PreComPort == comPortInfo.ComPort)
                    {
                        return;
                    }
                    // The new port is remembered in PreviousInfo. EndExecute writes it to disk,
                    // and SetRgistComPortGrid uses it to select the port again on the next load.
                    appInfo.PreviousInfo.PreComPort = comPortInfo.ComPort;
                }

                // ポートが変わったので受信済みの設定情報を破棄
                SettingListInfo.Clear();
                // Clearing _isReceived makes OnSave refuse to save until a profile has been read
                // from the newly chosen port.
                _isReceived = false;
            }
            catch (Exception exception)
            {
                commonLibrary.ExecException(exception, CommonConst.ComErrorNo);
            }
        }

        /// <summary>
        /// セルが編集モードになる時のイベントです。
        /// </summary>
        /// <param name="sender">オブジェクトです。</param>
        /// <param name="e">ルーティングイベント情報です。</param>
        private void DgDetailPreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            try
            {
                // 編集対象の列がコンボボックスのクラス場合
                if (e.Column is DataGridTemplateColumn)
                {
                    // 編集中のセルのコンボボックスをコントロールに変換
                    ComboBox cb = FindVisualChildComboBox(e.EditingElement);
                    // If the editing element holds no combo box, the cell is left as it is.
                    if (cb == null) return;

                    // Finds the edited row by id, which SetProfileData assigns as the list
                    // position, and gives the combo box that row's remembered entries.
                    int id = ((SettingListInfo)dgDetail.SelectedItem).id;
                    // If no row has the id, ItemsSource is set to null and the drop-down is empty.
                    IEnumerable colList = null;
                    foreach (SettingListInfo item in SettingListInfo)
                    {
                        if (item.id == id)
                        {
                            colList = item.comboList;
                            // SetProfileData gives each row a different id, so the first match is
                            // the edited row.
                            break;
                        }
                    }
                    // Each row has its own list: its current value first, then earlier entries
                    // remembered under that row's key name.
                    cb.ItemsSource = colList;

                    // WPF OSK Disable
                    TextBox textBox = FindVisualChildTextBox(cb);
                    // The IME state is applied to the editable combo box's text box. Without one,
                    // the state is not changed.
                    if (textBox == null) return;
                    // Rows 1 to 4 are the user information fields, which may need Japanese input.
                    // All other rows are codes, mail addresses or numbers, so the IME is turned
                    // off for them.
                    InputMethodState inputMethodState = getStateOsk(id);
                    // Example: id 2 (user information 2) gets On, and id 5 (user mail address)
                    // gets Off.
                    InputMethod.SetPreferredImeState(textBox, inputMethodState);
                }
            }
            catch (Exception exception)
            {
                commonLibrary.ExecException(exception, CommonConst.ComErrorNo);
            }
        }

        /// <summary>
        /// 初期化ボタンのクリック時に発生するイベントです。
        /// </summary>
        /// <param name="sender">オブジェクトです。</param>
        /// <param name="e">ルーティングイベント情報です。</param>
        void OnInit(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reading needs a selected port, because RequestProfileData reads
                // dgComPort.SelectedItem.
                if (dgComPort.SelectedItems.Count <= 0)
                {
                    _messageDispInfo.MessageId = MessageConst.I_COM028;
                    commonLibrary.ShowMessage(_messageDispInfo);
                    return;
                }

                // Asks for confirmation. Only a No answer stops here, so any other result goes on
                // to read.
                _messageDispInfo.MessageId = MessageConst.I_COM006;
                FrmResults result = commonLibrary.ShowMessage(_messageDispInfo);
                if (result == FrmResults.No)
                {
                    return;
                }

                // システムの軽負荷化のため,時間差で初期化処理.
                this.Dispatcher.BeginInvoke(new Action(DispatcherOnInit));
            }
            catch (Exception exception)
            {
                commonLibrary.ExecException(exception, CommonConst.INFOMATION_INFNO_NONE);
            }
        }

        /// <summary>
        /// データ保存ボタンのクリック時に発生するイベントです。
        /// </summary>
        /// <param name="sender">オブジェクトです。</param>
        /// <param name="e">ルーティングイベント情報です。</param>
        void OnSave(object sender, RoutedEventArgs e)
        {
            try
            {
                // Saving also needs a selected port, since DispatcherSaveProfile opens the port
                // taken from dgComPort.SelectedItem.
                if (dgComPort.SelectedItems.Count <= 0)
                {
                    _messageDispInfo.MessageId = MessageConst.I_COM007;
                    commonLibrary.ShowMessage(_messageDispInfo);
                    return;
                }

                // _isReceived is set only by SetProfileData, so saving is blocked until the rows
                // and profileData come from a device read.
                if (!_isReceived)
                {
                    _messageDispInfo.MessageId = MessageConst.I_COM004;
                    commonLibrary.ShowMessage(_messageDispInfo);
                    return;
                }

                // CheckInputData shows its own message for the first row that fails and stops
                // there.
                if (!CheckInputData())
                {
                    return;
                }

                // Only a No answer cancels. The save itself runs later from the dispatcher queue.
                _messageDispInfo.MessageId = MessageConst.I_COM005;
                FrmResults result = commonLibrary.ShowMessage(_messageDispInfo);
                if (result == FrmResults.No)
                {
                    return;
                }

                // システムの軽負荷化のため,時間差で保存処理.
                this.Dispatcher.BeginInvoke(new Action(DispatcherSaveProfile));
            }
            catch (Exception exception)
            {
                commonLibrary.ExecException(exception, CommonConst.INFOMATION_INFNO_NONE);
            }
        }

        /// <summary>
        /// 切替ボタンのクリック時に発生するイベントです。
        /// </summary>
        /// <param name="sender">オブジェクトです。</param>
        /// <param name="e">ルーティングイベント情報です。</param>
        void OnFinish(object sender, RoutedEventArgs e)
        {
            try
            {
                // RemoveBackEntry drops the most recent journal entry, so the GoBack below lands
                // one page further back than OnReturn would.
                if (_isHistoryStart)
                {
                    // When the page was opened from history, the entry before it is removed, so
                    // going back skips that page.
                    this.NavigationService.RemoveBackEntry();
                }

                NavigationService navigationService = this.NavigationService;
                // GoBack is tried only when the journal has an entry to return to.
                if (navigationService.CanGoBack)
                {
                    navigationService.GoBack();
                    // EndExecute also saves PreviousInfo, so the chosen port and the input
                    // histories are written when the page is left this way.
                    EndExecute();
                }
                else
                {
                    // With nothing to go back to, the exception goes to the catch, which reports
                    // E_COM003.
                    throw new Exception(CommonConst.RESULT_NODATA);
                }
            }
            catch (Exception exception)
            {
                commonLibrary.ExecException(exception, MessageConst.E_COM003);
                // Failure to go back is treated as fatal, and the application shuts down.
                this.Shutdown();
            }
        }

        /// <summary>
        /// 戻るボタンのクリック時に発生するイベントです。
        /// </summary>
        /// <param name="sender">オブジェクトです。</param>
        /// <param name="e">ルーティングイベント情報です。</param>
        void OnReturn(object sender, RoutedEventArgs e)
        {
            try
            {
                NavigationService navigationService = this.NavigationService;
                // Same back navigation as OnFinish, without removing a back entry.
                if (navigationService.CanGoBack)
                {
                    navigationService.GoBack();
                    EndExecute();
                }
                else
                {
                    // Unlike in OnFinish, a failure here is only reported and the application
                    // keeps running.
                    throw new Exception(CommonConst.RESULT_NODATA);
                }
            }
            catch (Exception exception)
            {
                commonLibrary.ExecException(exception, CommonConst.ComErrorNo);
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// 機器への保存が完了した時に起動します。
        /// </summary>
        void profileSaveReceived()
        {
            // Runs on the serial-port callback thread. UI work below is posted to this page's
            // dispatcher.
            try
            {
                // シリアルポートを閉じる
                comPort.Close();
                // Runs on the serial-port callback thread. SetControl closes the progress window
                // through that window's own dispatcher.
                SetControl(true);
                // The save-complete message is queued before the file save and the upload, so it
                // is shown whatever their outcome.
                this.Dispatcher.BeginInvoke(new Action(DispatcherMessageDisp));

                // プロファイル情報ファイルに保存
                xmlOperatorLibrary.SaveProfileInfo(profileData);

                // サーバー保存
                bool isSuccessUploadLedger = CommonXaiConnectUtil.UploadLedger(appInfo, profileData, EditType.Setting);
                // The upload result is shown on the UI thread, and only on failure.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // A failed upload shows W_CM_200 after the completion message. A successful
                    // one shows nothing more.
                    if (!isSuccessUploadLedger)
                    {
                        _messageDispInfo.MessageId = MessageConst.W_CM_200;
                        commonLibrary.ShowMessage(_messageDispInfo);
                    }
                }));
            }
            catch (Exception exception)
            {
                // Errors from closing, the file save or the upload are reported on the UI thread
                // with ComErrorNo.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    commonLibrary.ExecException(exception, CommonConst.ComErrorNo);
                }));
            }
        }

        /// <summary>
        /// 機器からのデータを受信した時に起動します。
        /// </summary>
        /// <param name="profileInfo">プロファイルデータです。</param>
        void profileReceived(ProfileInfo profileInfo)
        {
            try
            {
                // The port is closed first, so it is free for the next request even if building
                // the rows throws.
                comPort.Close();
                // This is the lock given to EnableCollectionSynchronization, so the grid's reads
                // of the collection do not interleave with the clear and refill.
                lock (_settingListLock)
                {
                    // SetProfileData also sets _isReceived and sleeps 10 ms per row inside
                    // SetListInfo, so this lock is held for the whole rebuild.
                    SetProfileData(profileInfo);
                }

                // プロファイル情報ファイルに機器情報を保存
                xmlOperatorLibrary.SaveProfileInfo(profileInfo);

                // Saving needs profileData to have been received, and _isReceived is set by
                // SetProfileData above.
                this.profileData = profileInfo;
                // Closes the progress window opened by RequestProfileData and enables the controls
                // again.
                SetControl(true);

                // Shows I_COM003 on the UI thread once the rows are in place.
                this.Dispatcher.BeginInvoke(new Action(DispatcherProfileReceived));
            }
            catch (Exception exception)
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    commonLibrary.ExecException(exception, CommonConst.ComErrorNo);
                }));
            }
        }

        /// <summary>
        /// データを受信していないエラーを取得した時に起動します。
        /// </summary>
        /// <param name="messageInfo">メッセージ情報です。</param>
        void dataReceiveError(MessageDispInfo messageInfo)
        {
            try
            {
                // Every error path closes the port and hides the progress window before it retries
                // or reports.
                comPort.Close();
                SetControl(true);

                // 機器からのデータを受信するまでに時間がかかることがあるので、最大3回取直す.
                if (_confirmCount < 3 && messageInfo.MessageId == Properties.XaiConnectResources.E_COMU_TIMEOUT_RESPONSE)
                {
                    // Trace: timeouts with _confirmCount at 0, 1 and 2 each retry and raise it to
                    // 1, 2 and 3. A fourth timeout finds 3 and shows the message, so one OnInit
                    // sends up to four requests.
                    _confirmCount++;
                    // Callbacks come from the serial port. RequestProfileData reads dgComPort, so
                    // it has to run on the UI thread.
                    this.Dispatcher.BeginInvoke(new Action(RequestProfileData));
                    // A retried timeout shows no message to the user.
                    return;
                }

                // Errors other than timeouts, and the timeout after the retries run out, show the
                // message that ComuSerialPort passed in.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // ShowMessage runs on the UI thread with the MessageDispInfo received from
                    // ComuSerialPort.
                    commonLibrary.ShowMessage(messageInfo);
                }));
            }
            catch (Exception exception)
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    commonLibrary.ExecException(exception, CommonConst.ComErrorNo);
                }));
            }
        }

        /// <summary>
        /// 入力欄のコンボボックスの日本語IME を無効化/有効化するメソッドです。
        /// </summary>
        InputMethodState getStateOsk(int id)
        {
            InputMethodState state;
            // The id range matches the order in SetProfileData: 0 is the manager code, 1 to 4 are
            // user information 1 to 4, and 5 and 6 are the mail addresses.
            if (id >= 1 && id <= 4)
            {
                // ユーザー情報1～4はIMEを有効化にする
                state = InputMethodState.On;
            }
            else
            {
                // IMEを無効化にする
                state = InputMethodState.Off;
            }
            // Ids 0 and 5 onward, including every device-specific row, get Off.
            return state;
        }

        /// <summary>
        /// 設定を復元する処理です。
        /// </summary>
        void DispatcherOnInit()
        {
            // Resets the retry count, so each OnInit allows its own three timeout retries.
            _confirmCount = 0;
            // Called here on the UI thread, where reading dgComPort is allowed.
            RequestProfileData();
        }

        /// <summary>
        /// 選択したCOMポートを開き、機器にプロファイルデータを要求します。
        /// </summary>
        void RequestProfileData()
        {
            // After EndExecute sets comPort to null, a retry that was already queued does nothing.
            if (comPort == null)
            {
                return;
            }

            // OnInit has already required a selected port. A queued retry reads whichever port is
            // selected at that moment.
            ComPortInfo comPortInfo = (ComPortInfo)dgComPort.SelectedItem;
            // The port number is set on every request, so a change of selection between requests
            // is picked up.
            comPort.PortNo = comPortInfo.ComPort;
            // If the port fails to open, the controls stay enabled and no request is sent.
            if (!comPort.Open())
            {
                return;
            }
            // The progress window and the disabled controls stay until a callback calls
            // SetControl(true).
            SetControl(false);
            // The reply is handled by the callbacks subscribed in OnLoaded.
            comPort.RequestProfile();
        }

        /// <summary>
        /// プロファイルデータ受信完了のメッセージを表示します。
        /// </summary>
        void DispatcherProfileReceived()
        {
            _messageDispInfo.MessageId = MessageConst.I_COM003;
            commonLibrary.ShowMessage(_messageDispInfo);
        }

        /// <summary>
        /// 入力した情報を機器に書き込みを実施する際のロジックです。
        /// (スレッド切替を実施するとUI要素にアクセスが出来ないためロジックを切り出し)
        /// </summary>
        void DispatcherSaveProfile()
        {
            // OnSave has already required a selected port and received data.
            ComPortInfo comPortInfo = (ComPortInfo)dgComPort.SelectedItem;
            comPort.PortNo = comPortInfo.ComPort;

            // If the port does not open, nothing below runs, and profileData, the rows and the
            // histories keep their values. Otherwise the rows are packed into profileData before
            // it is sent. SaveProfileItem then records the sent values in the histories, and
            // SetProfileData rebuilds the rows so their combo lists include those new entries.
            if (!comPort.Open())
            {
                return;
            }

            // 入力した情報をプロファイルデータに格納
            SetInputDataToProfileInfo(ref profileData);

            // ユーザーコントロールの制御
            SetControl(false);

            // 入力した値が反映されているプロファイルデータを機器に保存
            comPort.RequestProfileSave(profileData);

            // 入力確定処理
            SaveProfileItem(profileData);

            // 設定情報を入力した値で作り直す
            SetProfileData(profileData);
        }

        /// <summary>
        /// 機器への保存完了のメッセージを表示します。
        /// </summary>
        void DispatcherMessageDisp()
        {
            _messageDispInfo.MessageId = MessageConst.I_COM036;
            commonLibrary.ShowMessage(_messageDispInfo);
        }

        /// <summary>
        /// 画面終了時の後処理です。
        /// </summary>
        void EndExecute()
        {
            // Closes any open progress window and enables the controls before the page is left.
            SetControl(true);
            // Writes the selected port and remembered entries to disk before the port object is
            // released.
            new XmlOperatorLibrary(appInfo).SavePreviousInfo(appInfo.PreviousInfo);
            comPort.End();
            comPort = null;
        }

        /// <summary>
        /// プログレスウィンドウを閉じます。
        /// </summary>
        void DispatcherControlVisibleToRed()
        {
            // Must run on the progress window's own dispatcher, and SetControl invokes it there.
            _progressWindow.Close();
            // Clearing the field lets the next SetControl(false) create a new window.
            _progressWindow = null;
        }

        /// <summary>
        /// false shows one progress window, reusing any that is open, and disables the buttons.
        /// true closes that window. DoEvents lets the change draw before a blocking call.
        /// </summary>
        void SetControl(bool onOff)
        {
            if (onOff)
            {
                if (_progressWindow != null)
                {
                    // Invoke blocks the caller until DispatcherControlVisibleToRed has run on the
                    // window's dispatcher, which may be a different thread from the one that calls
                    // SetControl.
                    _progressWindow.Dispatcher.Invoke(new Action(DispatcherControlVisibleToRed));
                }
            }
            else
            {
                if (_progressWindow == null)
                {
                    // A window is created only when none is open, so repeated calls while waiting
                    // show a single window.
                    _progressWindow = new ProgressWindow(appInfo);
                    // Sets the window's text, PROPMPT_010, through its view model before it is
                    // shown.
                    _progressWindow.viewModel.Message = CommonConst.PROPMPT_010;
                    // Owned by this page's host window, so the progress window stays in front of
                    // it.
                    _progressWindow.Owner = Window.GetWindow(this);
                    // Show is modeless, so this returns at once and the caller goes on to send its
                    // request while the window is up.
                    _progressWindow.Show();
                }
            }
            // Set on every call, whether or not a window was opened or closed.
            viewModel.IsControlEnabled = onOff;
            DoEvents();
        }

        /// <summary>
        /// 登録ポート情報を読み込みます。
        /// </summary>
        void SetRgistComPortGrid(bool isLoad = false)
        {
            // Reads the registered ports through the XML library each time this method is called.
            RegistComPortInfo rgistComPortInfo = xmlOperatorLibrary.LoadRegistComPortInfo();
            // If there is no port file, or it has no entries, the grid stays empty and unbound.
            if (rgistComPortInfo == null || rgistComPortInfo.ComPortInfo == null)
            {
                // In that case registComPortInfos and dgComPort.DataContext keep their earlier
                // values.
                return;
            }

            ObservableCollection<ComPortInfo> rgistComPortInfos = new ObservableCollection<ComPortInfo>(rgistComPortInfo.ComPortInfo);
            // The loaded list is copied and sorted by Id, so the grid shows the ports in Id order
            // whatever their order in the file.
            registComPortInfos = new ObservableCollection<ComPortInfo>(rgistComPortInfos.OrderBy(f => f.Id));

            // グリッドのスタイルを設定
            CommonStyles.setRgistComPortGridStyle(dgComPort, true);

            dgComPort.CanUserResizeColumns = true;
            // The grid binds through its DataContext, so a newly built list is shown only after
            // this assignment.
            dgComPort.DataContext = registComPortInfos;

            // Only when isLoad is true is the remembered port selected again.
            if (isLoad)
            {
                // 前回選択したポート番号の位置にフォーカス
                for (int i = 0; i < registComPortInfos.Count; i++)
                {
                    // If several ports match, the last one stays selected. If none matches, the
                    // selection is not changed.
                    if (registComPortInfos[i].ComPort == appInfo.PreviousInfo.PreComPort)
                    {
                        dgComPort.SelectedIndex = i;
                    }
                }
            }
        }

        /// <summary>
        /// 項目一覧グリッドのスタイルを設定します。
        /// </summary>
        private void SetDataGridStyle(DataGrid pDataGrid)
        {
            pDataGrid.CanUserAddRows = false; // 行の追加を不可とする
            pDataGrid.CanUserDeleteRows = false; // 行の削除を不可とする
            pDataGrid.CanUserResizeColumns = true; // 列幅の変更を可能とする
            pDataGrid.CanUserResizeRows = false; // 行の高さの変更を不可とする
            pDataGrid.CanUserReorderColumns = false; // 列の入れ替えを不可とする
            pDataGrid.CanUserSortColumns = false; // 列単位でのソートを不可とする
            // Rows and column headers share this 38-unit height.
            pDataGrid.RowHeight = 38; // 行の高さ
            pDataGrid.RowHeaderWidth = 38;
            pDataGrid.ColumnHeaderHeight = pDataGrid.RowHeight;
            pDataGrid.Background = SystemColors.ControlDarkBrush;
            pDataGrid.BorderBrush = Brushes.Black;
            pDataGrid.BorderThickness = new Thickness(1);
            // Single selection keeps dgDetail.SelectedItem to one row, which
            // DgDetailPreparingCellForEdit reads for the row id.
            pDataGrid.SelectionMode = DataGridSelectionMode.Single;
        }

        /// <summary>
        /// 設定情報をグリッドに設定します。
        /// </summary>
        private void DataBaseOperation(ObservableCollection<PeltaLio.XaiConnect.SubFunc.Class.Info.SettingListInfo> pDetailInfo, DataGrid pDataGrid)
        {
            // Binding the grid is posted back to the UI thread through Invoke, so the DataContext
            // is always set on the UI thread.
            Task.Factory.StartNew(() =>
            {
                pDataGrid.Dispatcher.Invoke(() =>
                {
                    pDataGrid.DataContext = pDetailInfo;
                });
            });
        }

        /// <summary>
        /// 入力したアイテムを保存します。
        /// </summary>
        void SaveProfileItem(ProfileInfo profileInfo)
        {
            // ドロップダウンリストになるので保存しておくもの
            SetDropDownItem(DataInputDisplayName.ManagerCode, profileInfo.ManagerCode);
            // Each key name here must match the one SetProfileData passes to SetListInfo, or the
            // saved history would not appear in that row's drop-down.
            SetDropDownItem(DataInputDisplayName.UserInfo1, profileInfo.UserInfo1);
            SetDropDownItem(DataInputDisplayName.UserInfo2, profileInfo.UserInfo2);
            SetDropDownItem(DataInputDisplayName.UserInfo3, profileInfo.UserInfo3);
            SetDropDownItem(DataInputDisplayName.UserInfo4, profileInfo.UserInfo4);
            SetDropDownItem(DataInputDisplayName.UserMailAddress, profileInfo.UserMailAddress);
            SetDropDownItem(DataInputDisplayName.ManagerMailAddress, profileInfo.ManagerMailAddress);

            // 機器の種類ごとに特定情報項目のアイテムを保存
            switch ((DataTypes)profileInfo.DetectorType)
            {
                // Rows for 702 and 333 map one byte to one row, so each byte is saved as its own
                // history entry.
                case DataTypes.Type702:
                    for (int index = 0; index < CommonConst.ArrayMaxIndex10; index++)
                    {
                        Specific702 specific = (Specific702)index;
                        // Uses the same names as SetProfileData, so each remembered list is
                        // offered again for the same row.
                        SetDropDownItem(DataInputDisplayName.Specific + specific.ToString(), profileInfo.Specific[index].ToString());
                    }
                    break;
                case DataTypes.Type707:
                    // Types 707 and 304 split byte 3 into bit rows, so their own helpers save the
                    // histories in that layout.
                    SetDropDownItem717(profileInfo);
                    break;
                case DataTypes.Type333:
                    for (int index = 0; index < CommonConst.ArrayMaxIndex10; index++)
                    {
                        Specific333 specific = (Specific333)index;
                        // 333 uses the SpecificGS key prefix, the same prefix that
                        // SetSettingXtMultiProfileData builds with.
                        SetDropDownItem(DataInputDisplayName.SpecificGS + specific.ToString(), profileInfo.Specific[index].ToString());
                    }
                    break;
                case DataTypes.Type304:
                    SetDropDownItem3(profileInfo);
                    break;
            }

            // Written to disk straight away, so the entries are kept even if the page never closes
            // normally.
            new XmlOperatorLibrary(appInfo).SavePreviousInfo(appInfo.PreviousInfo);
        }

        /// <summary>
        /// ソフトウェアバージョンを数値で取得します。
        /// </summary>
        /// <param name="profileInfo">プロファイルデータです。</param>
        /// <returns>バージョン(取得できない場合は0)</returns>
        double GetSoftwareVer(ProfileInfo profileInfo)
        {
            double version;
            // Drops the first character before parsing, so a value such as "V1.13" parses as 1.13.
            // If parsing fails the result is 0, which counts as older than 1.13. An empty
            // SoftwareVer makes Substring(1) throw.
            if (double.TryParse(profileInfo.SoftwareVer.Substring(1), out version))
            {
                return version;
            }
            // 0 when parsing fails, which every version check here treats as below 1.13.
            return 0;
        }

        /// <summary>
        /// 引数で指定したビット範囲の値を返します
        /// </summary>
        /// <param name="Value">判定するバイト</param>
        /// <param name="firstIndex">判定する最初のビット</param>
        /// <param name="lastIndex">判定する最後のビット</param>
        /// <returns>取り出した値</returns>
        int GetBit(byte Value, int firstIndex, int lastIndex)
        {
            // 255 is eight one-bits. Shifting it right by 7 - size leaves size + 1 one-bits.
            int flagBit = 255;

            // Shifts the wanted field down to bit 0, then masks it with (lastIndex - firstIndex +
            // 1) one-bits. Example: Value 0x17, bits 4..4 gives 0x17 >> 4 = 1, mask 255 >> 7 = 1,
            // result 1.
            int tmpVal = Value >> firstIndex;
            // size is the field width minus one.
            int size = lastIndex - firstIndex;

            // For a single bit, size is 0 and the mask is 1. For bits 0..3, size is 3 and the mask
            // is 255 >> 4 = 15. lastIndex must not be less than firstIndex, or the shift count
            // goes past 7.
            flagBit = flagBit >> (7 - size);

            // Example from SetSetting3chProfileData: for byte 0x06 and bits 2..2, 0x06 >> 2 = 1
            // and the mask is 1, giving 1. For bits 0..0, 6 & 1 = 0.
            return tmpVal & flagBit;
        }

        /// <summary>
        /// 編集中のセルのコンボボックスの中からTextBoxを探します
        /// </summary>
        private TextBox FindVisualChildTextBox(DependencyObject child)
        {
            // Boxをチェックし、TextBoxでなければ範囲を広げる。TextBoxが見つかったらループ終了
            TextBox box = child as TextBox;
            // Depth-first search: checks the element itself, then each child subtree in order.
            // Returns the first TextBox found, or null if there is none.
            if (box == null)
            {
                int children = VisualTreeHelper.GetChildrenCount(child);
                if (children > 0)
                {
                    for (int i = 0; (box == null) && (i < children); i++)
                    {
                        // The loop condition stops at the first child subtree that yields a text
                        // box.
                        box = FindVisualChildTextBox(VisualTreeHelper.GetChild(child, i));
                    }
                }
            }

            return box;
        }

        /// <summary>
        /// 編集中のセルのコンボボックスを探します
        /// </summary>
        private ComboBox FindVisualChildComboBox(DependencyObject child)
        {
            // Cbをチェックし、コンボボックスでなければ範囲を広げる。コンボボックスが見つかったらループ終了
            ComboBox cb = child as ComboBox;
            // Same depth-first search as FindVisualChildTextBox, but for a ComboBox. Returns null
            // when the tree holds none.
            if (cb == null)
            {
                int children = VisualTreeHelper.GetChildrenCount(child);
                if (children > 0)
                {
                    for (int i = 0; (cb == null) && (i < children); i++)
                    {
                        cb = FindVisualChildComboBox(VisualTreeHelper.GetChild(child, i));
                    }
                }
            }

            return cb;
        }

        /// <summary>
        /// 設定情報(コレクション)にプロファイルデータを保存します。
        /// </summary>
        /// <param name="profileInfo">プロファイルデータです。</param>
        void SetProfileData(ProfileInfo profileInfo)
        {
            // id counts rows as they are added. The model-specific builders continue from the
            // value it has after the seven common rows.
            int id = 0;
            // Rows are rebuilt in a fixed order, and each id equals its list index.
            // CheckInputData, SetInputDataToProfileInfo and getStateOsk all rely on that index
            // order.
            SettingListInfo.Clear();
            // History is looked up under the key name (ManagerCode), while the row shows the
            // display name (ManagerCodeName).
            SetListInfo(DataInputDisplayName.ManagerCode, profileInfo.ManagerCode, out ObservableCollection<string> managerCodeList);
            SettingListInfo.Add(new SettingListInfo() { id = id, name = DataInputDisplayName.ManagerCodeName, value = profileInfo.ManagerCode, comboList = managerCodeList });
            id++;
            SetListInfo(DataInputDisplayName.UserInfo1, profileInfo.UserInfo1, out ObservableCollection<string> userInfo1List);
            SettingListInfo.Add(new SettingListInfo() { id = id, name = DataInputDisplayName.UserInfo1Name, value = profileInfo.UserInfo1, comboList = userInfo1List });
            id++;
            SetListInfo(DataInputDisplayName.UserInfo2, profileInfo.UserInfo2, out ObservableCollection<string> userInfo2List);
            SettingListInfo.Add(new SettingListInfo() { id = id, name = DataInputDisplayName.UserInfo2Name, value = profileInfo.UserInfo2, comboList = userInfo2List });
            id++;
            SetListInfo(DataInputDisplayName.UserInfo3, profileInfo.UserInfo3, out ObservableCollection<string> userInfo3List);
            SettingListInfo.Add(new SettingListInfo() { id = id, name = DataInputDisplayName.UserInfo3Name, value = profileInfo.UserInfo3, comboList = userInfo3List });
            id++;
            SetListInfo(DataInputDisplayName.UserInfo4, profileInfo.UserInfo4, out ObservableCollection<string> userInfo4List);
            SettingListInfo.Add(new SettingListInfo() { id = id, name = DataInputDisplayName.UserInfo4Name, value = profileInfo.UserInfo4, comboList = userInfo4List });
            id++;
            SetListInfo(DataInputDisplayName.UserMailAddress, profileInfo.UserMailAddress, out ObservableCollection<string> userMailAddressList);
            SettingListInfo.Add(new SettingListInfo() { id = id, name = DataInputDisplayName.UserMailAddressName, value = profileInfo.UserMailAddress, comboList = userMailAddressList });
            id++;
            SetListInfo(DataInputDisplayName.ManagerMailAddress, profileInfo.ManagerMailAddress, out ObservableCollection<string> managerMailAddressList);
            SettingListInfo.Add(new SettingListInfo() { id = id, name = DataInputDisplayName.ManagerMailAddressName, value = profileInfo.ManagerMailAddress, comboList = managerMailAddressList });
            // After the seven common rows id is 7, the index where CheckInputData and
            // SetInputDataToProfileInfo begin the model-specific rows.
            id++;


            // A DetectorType not listed here adds no model-specific rows.
            switch ((DataTypes)profileInfo.DetectorType)
            {
                case DataTypes.Type702:
                    // Each 702 byte becomes one row that is never read-only, named with ToText and
                    // keyed with the Specific prefix plus the enum member name.
                    for (int index = 0; index < CommonConst.ArrayMaxIndex10; index++)
                    {
                        Specific702 specific = (Specific702)index;
                        SetListInfo(specific.ToText(), DataInputDisplayName.Specific + specific.ToString(), profileInfo.Specific[index].ToString(), id, false);
                        id++;
                    }
                    break;
                case DataTypes.Type707:// XA-717
                    // id is passed by value, so the helper does not update this local counter.
                    // Nothing after the switch reads it.
                    SetSettingProfileData(profileInfo, id);
                    break;
                case DataTypes.Type333:
                    SetSettingXtMultiProfileData(profileInfo, id);
                    break;
                case DataTypes.Type304:
                    SetSetting3chProfileData(profileInfo, id);
                    break;
            }

            // Marks that the data can be saved. OnSave refuses to save until this is set.
            _isReceived = true;
        }

        /// <summary>
        /// 設定情報に設定画面の情報をセットする
        /// </summary>
        void SetSettingProfileData(ProfileInfo profileInfo, int id)
        {
            // Bytes 0 to 2 become one row each.
            for (int index = 0; index <= 2; index++)
            {
                Specific707 specific = (Specific707)index;
                // Each row's history key is the Specific prefix plus the enum member name.
                SetListInfo(specific, profileInfo.Specific[index], id);
                id++;
            }

            // Below version 1.13, byte 3 is shown as one raw row. From 1.13 on it is split into
            // two bit rows. The row count changes the ids and indexes of every later row, and
            // CheckInputData and SetProfileInfoXa717 expect the same layout.
            if (GetSoftwareVer(profileInfo) < 1.13)
            {
                Specific707 overSpeedError = Specific707.OverSpeedErrorFlg;
                // Below 1.13 the whole of byte 3 is one row under OverSpeedErrorFlg.
                SetListInfo(overSpeedError, profileInfo.Specific[3], id);
                id++;
            }
            else
            {
                Specific707 overSpeedError = Specific707.OverSpeedErrorFlg2;
                // Bit 0 of byte 3. The other bits of byte 3 are not shown as rows, and on save
                // SetProfileInfoXa717 rebuilds the byte from these two rows alone.
                int overSpeedErrorValue = GetBit(profileInfo.Specific[3], 0, 0);
                SetListInfo(overSpeedError, overSpeedErrorValue, id);
                id++;

                Specific707 sensorSpeedError = Specific707.SensorSpeedErrorFlg;
                // Bit 4 of byte 3. Example: byte 3 = 0x11 gives 1 for both rows.
                int sensorSpeedErrorValue = GetBit(profileInfo.Specific[3], 4, 4);
                SetListInfo(sensorSpeedError, sensorSpeedErrorValue, id);
                id++;
            }

            // Bytes 4 onward are one row each and follow straight after the byte-3 rows.
            for (int index = 4; index < CommonConst.ArrayMaxIndex10; index++)
            {
                Specific707 specific = (Specific707)index;
                bool isReadOnly = false;
                // For GpsLogFlg, the row is read-only when AppStartingMode is below 8.
                if (appInfo.AppConfigInfo.AppStartingMode < (int)AppStartingModes.Mente
                    && specific == Specific707.GpsLogFlg)
                {
                    isReadOnly = true;
                }
                SetListInfo(specific, profileInfo.Specific[index], id, isReadOnly);
                id++;
            }
        }

        /// <summary>
        /// 設定情報に設定画面(3ch用)の情報をセットする
        /// </summary>
        void SetSetting3chProfileData(ProfileInfo profileInfo, int id)
        {
            for (int index = 0; index <= 2; index++)
            {
                Specific304 specific = (Specific304)index;
                SetListInfo(specific, profileInfo.Specific[index], id);
                id++;
            }

            // Byte 3 becomes three rows taken from bits 0, 1 and 2. Example: byte 3 = 5 gives 1, 0
            // and 1. The rest of that byte is not shown, and SetProfileInfoXa3 rebuilds it from
            // these rows.
            Specific304 display = Specific304.Display;
            int displayValue = GetBit(profileInfo.Specific[3], 0, 0);
            SetListInfo(display, displayValue, id);
            id++;

            Specific304 backlightLightingMode = Specific304.BacklightLightingMode;
            int backlightLightingModeValue = GetBit(profileInfo.Specific[3], 1, 1);
            SetListInfo(backlightLightingMode, backlightLightingModeValue, id);
            id++;

            Specific304 fixedModeVol = Specific304.FixedModeVOL;
            int fixedModeVolValue = GetBit(profileInfo.Specific[3], 2, 2);
            SetListInfo(fixedModeVol, fixedModeVolValue, id);
            id++;

            // Bytes 4 onward follow, one row each.
            for (int index = 4; index < CommonConst.ArrayMaxIndex10; index++)
            {
                Specific304 specific = (Specific304)index;
                SetListInfo(specific, profileInfo.Specific[index], id);
                id++;
            }
        }

        /// <summary>
        /// Builds the 333 rows, one per byte for indexes 0 up to ArrayMaxIndex10, with history
        /// keyed under the SpecificGS prefix.
        /// </summary>
        void SetSettingXtMultiProfileData(ProfileInfo profileInfo, int id)
        {
            for (int index = 0; index < CommonConst.ArrayMaxIndex10; index++)
            {
                Specific333 specific = (Specific333)index;
                bool IsReadOnly = false;
                // Dummy1 and Dummy3 (bytes 0 and 2) are shown read-only for this model, but they are still
                // validated and written back.
                if (specific == Specific333.Dummy1 || specific == Specific333.Dummy3)
                {
                    IsReadOnly = true;
                }
                // Each value is shown as the byte's decimal text. For example, byte 30 becomes
                // "30".
                SetListInfo(specific.ToText(), DataInputDisplayName.SpecificGS + specific.ToString(), profileInfo.Specific[index].ToString(), id, IsReadOnly);
                id++;
            }
        }

        /// <summary>
        /// XA-717の特定情報項目を設定情報に追加します。
        /// </summary>
        void SetListInfo(Specific707 specific, int value, int id, bool isReadOnly = false)
        {
            // 707 rows use the Specific key prefix, as 702 and 304 rows do, so two enums with a
            // member of the same name would share one history list.
            SetListInfo(specific.ToText(), DataInputDisplayName.Specific + specific.ToString(), value.ToString(), id, isReadOnly);
        }

        /// <summary>
        /// 3ch用の特定情報項目を設定情報に追加します。
        /// </summary>
        void SetListInfo(Specific304 specific, int value, int id)
        {
            // Never read-only, unlike rows from the 707 overload.
            SetListInfo(specific.ToText(), DataInputDisplayName.Specific + specific.ToString(), value.ToString(), id, false);
        }

        /// <summary>
        /// Adds one row whose read-only flags are stored as strings for XAML binding. A read-only
        /// row also stops hit testing and tab stops, so its combo box can't be reached at all.
        /// </summary>
        void SetListInfo(string name, string value, string defValue, int id, bool isReadOnly)
        {
            ObservableCollection<string> comboList;
            // Builds the combo list from the history under the key (value), with the current text
            // (defValue) first.
            SetListInfo(value, defValue, out comboList);
            // Example: isReadOnly true stores "True" for isReadOnly and "False" for both
            // isHitTestVisible and isTabStop.
            SettingListInfo.Add(new SettingListInfo() { id = id, name = name, value = defValue, isReadOnly = isReadOnly.ToString(), isHitTestVisible = (!isReadOnly).ToString(), isTabStop = (!isReadOnly).ToString(), comboList = comboList });
        }

        /// <summary>
        /// 前回入力した値からドロップダウンリストを作成します。
        /// </summary>
        /// <param name="settingName">設定名です。</param>
        /// <param name="defValue">現在の値です。</param>
        /// <param name="comboList">作成したリストです。</param>
        void SetListInfo(string settingName, string defValue, out ObservableCollection<string> comboList)
        {
            // The current value always comes first. After it come up to 9 distinct earlier entries
            // for this name, giving at most 10 items. An earlier entry equal to the current value
            // is not added again.
            comboList = new ObservableCollection<string>();
            comboList.Add(defValue);
            // Looks for the history entry whose name equals settingName exactly.
            for (int i = 0; i < appInfo.PreviousInfo.Settings.Count; i++)
            {
                SettingInfo settingInfo = appInfo.PreviousInfo.Settings[i];
                if (settingInfo.Name.Equals(settingName))
                {
                    // count starts at 1 because the current value is already in the list.
                    int count = 1;
                    for (int c = 0; c < settingInfo.Value.Count; c++)
                    {
                        if (!comboList.Contains(settingInfo.Value[c]))
                        {
                            comboList.Add(settingInfo.Value[c]);
                            count++;
                            // Example: current "A" with history ["A", "B", "C"] gives A, B, C, and
                            // the duplicate A is skipped.
                            if (count >= 10)
                            {
                                break;
                            }
                        }
                    }
                    // Only the first history entry with a matching name is used.
                    break;
                }
            }
            // Pauses 10 ms for every row built, so SetProfileData blocks the calling thread about
            // 10 ms per row.
            Thread.Sleep(10);
        }

        /// <summary>
        /// 入力情報を確認します。
        /// </summary>
        bool CheckInputData()
        {
            // index walks SettingListInfo in the order SetProfileData built it, and the seven
            // common rows come first.
            int index = 0;

            // 管理コード
            SettingListInfo managerCode = SettingListInfo[index];
            // An empty manager code only asks for confirmation when AppStartingMode is 1 or more.
            // Any other entry must have exactly InputLimitLength3 characters, all single-byte.
            if (managerCode.value.Length == 0)
            {
                if (appInfo.AppConfigInfo.AppStartingMode >= (int)AppStartingModes.Normal)
                {
                    _messageDispInfo.MessageId = MessageConst.Q_COM012;
                    _messageDispInfo.BeforeString = CommonConst.COM_SettingItem;
                    _messageDispInfo.AfterString = DataInputDisplayName.ManagerCodeName;
                    // Only a No answer rejects the empty manager code. Any other answer lets it
                    // through, and SetInputDataToProfileInfo later fills in DEFAULT_MANAGER_CODE.
                    FrmResults result = commonLibrary.ShowMessage(_messageDispInfo);
                    if (result == FrmResults.No)
                    {
                        return false;
                    }
                }
            }
            else if (!IsValidLength(managerCode, CommonConst.InputLimitLength3, CommonConst.InputLimitLength3))
            {
                return false;
            }

            // ユーザー情報1
            index++;
            SettingListInfo userInfo1 = SettingListInfo[index];
            // The limit is in characters, checked as Shift_JIS bytes at twice that count. Example:
            // a limit of 30 allows 60 bytes, which is 30 double-byte or 60 single-byte characters.
            if (!IsValidLength(userInfo1, CommonConst.InputLimitLength30))
            {
                return false;
            }

            // ユーザー情報2
            index++;
            SettingListInfo userInfo2 = SettingListInfo[index];
            // Each user information row has its own character limit and is checked in the same
            // way.
            if (!IsValidLength(userInfo2, CommonConst.InputLimitLength60))
            {
                return false;
            }

            // ユーザー情報3
            index++;
            SettingListInfo userInfo3 = SettingListInfo[index];
            if (!IsValidLength(userInfo3, CommonConst.InputLimitLength25))
            {
                return false;
            }

            // ユーザー情報4
            index++;
            SettingListInfo userInfo4 = SettingListInfo[index];
            if (!IsValidLength(userInfo4, CommonConst.InputLimitLength5))
            {
                return false;
            }

            // 使用者メールアドレス
            index++;
            SettingListInfo userMailAddress = SettingListInfo[index];
            // Mail addresses follow the manager code pattern. An empty value may be confirmed, and
            // a filled one must be single-byte and no longer than InputLimitLength255 characters.
            if (userMailAddress.value.Length == CommonConst.ArrayMinIndex0)
            {
                if (appInfo.AppConfigInfo.AppStartingMode >= (int)AppStartingModes.Normal)
                {
                    _messageDispInfo.MessageId = MessageConst.Q_COM012;
                    _messageDispInfo.BeforeString = CommonConst.COM_SettingItem;
                    _messageDispInfo.AfterString = DataInputDisplayName.UserMailAddressName;
                    FrmResults result = commonLibrary.ShowMessage(_messageDispInfo);
                    if (result == FrmResults.No)
                    {
                        return false;
                    }
                }
            }
            else if (!IsValidLength(userMailAddress, CommonConst.ArrayMinIndex0, CommonConst.InputLimitLength255))
            {
                return false;
            }

            // 管理者メールアドレス
            index++;
            SettingListInfo managerMailAddress = SettingListInfo[index];
            if (managerMailAddress.value.Length == CommonConst.ArrayMinIndex0)
            {
                if (appInfo.AppConfigInfo.AppStartingMode >= (int)AppStartingModes.Normal)
                {
                    _messageDispInfo.MessageId = MessageConst.Q_COM012;
                    _messageDispInfo.BeforeString = CommonConst.COM_SettingItem;
                    _messageDispInfo.AfterString = DataInputDisplayName.ManagerMailAddressName;
                    FrmResults result = commonLibrary.ShowMessage(_messageDispInfo);
                    if (result == FrmResults.No)
                    {
                        return false;
                    }
                }
            }
            else if (!IsValidLength(managerMailAddress, CommonConst.ArrayMinIndex0, CommonConst.InputLimitLength255))
            {
                return false;
            }
            // index now points at the first model-specific row.
            index++;

            // The checks below must walk the rows in the same order and count as the row builders
            // for each model. A mismatch checks the wrong row or throws from the indexer.
            switch ((DataTypes)profileData.DetectorType)
            {
                case DataTypes.Type702:
                    SettingListInfo monitoringInterval702 = SettingListInfo[index];
                    // The bounds come from CommonConst, and a failure shows them in the message.
                    if (!IsValidRange(monitoringInterval702, CommonConst.InputLimitLength4, CommonConst.limitLength255))
                    {
                        return false;
                    }
                    index++;
                    // Second 702 row, with the same bounds. CheckLimitSpecific1 then compares it
                    // with the first.
                    SettingListInfo alarmInterval702 = SettingListInfo[index];
                    if (!IsValidRange(alarmInterval702, CommonConst.InputLimitLength4, CommonConst.limitLength255))
                    {
                        return false;
                    }
                    index++;

                    // The first Specific value must be greater than or equal to the second.
                    // Example: 50 and 30 pass, 30 and 50 are rejected.
                    if (!CheckLimitSpecific1(monitoringInterval702, alarmInterval702))
                    {
                        return false;
                    }

                    // Third 702 row, bounded by limitLength2Bit.
                    SettingListInfo loggingStart702 = SettingListInfo[index];
                    if (!IsValidRange(loggingStart702, CommonConst.ArrayMinIndex0, CommonConst.limitLength2Bit))
                    {
                        return false;
                    }
                    index++;

                    for (int i = 4; i <= CommonConst.ArrayMaxIndex10; i++)
                    {
                        SettingListInfo specificItem = SettingListInfo[index];
                        if (!IsValidRange(specificItem, CommonConst.ArrayMinIndex0, CommonConst.limitLength255))
                        {
                            return false;
                        }
                        index++;
                    }
                    break;

                // The 707 checks follow SetSettingProfileData's row order, including the same
                // version split for byte 3.
                case DataTypes.Type707:
                    SettingListInfo monitoringInterval707 = SettingListInfo[index];
                    if (!IsValidRange(monitoringInterval707, CommonConst.InputLimitLength4, CommonConst.limitLength255))
                    {
                        return false;
                    }
                    index++;

                    SettingListInfo alarmInterval707 = SettingListInfo[index];
                    if (!IsValidRange(alarmInterval707, CommonConst.InputLimitLength4, CommonConst.limitLength255))
                    {
                        return false;
                    }
                    index++;

                    if (!CheckLimitSpecific1(monitoringInterval707, alarmInterval707))
                    {
                        return false;
                    }

                    // Fourth 707 row, bounded by ArrayMaxIndex3.
                    SettingListInfo loggingDestination = SettingListInfo[index];
                    if (!IsValidRange(loggingDestination, CommonConst.ArrayMinIndex0, CommonConst.ArrayMaxIndex3))
                    {
                        return false;
                    }
                    index++;

                    // Reads the version from profileData, the same object that
                    // SetSettingProfileData read when it built these rows.
                    if (GetSoftwareVer(profileData) < 1.13)
                    {
                        // Below 1.13 the raw byte-3 row is held to the same 0..limitLength1Bit
                        // range as the bit rows.
                        SettingListInfo overSpeedError = SettingListInfo[index];
                        if (!IsValidRange(overSpeedError, CommonConst.ArrayMinIndex0, CommonConst.limitLength1Bit))
                        {
                            return false;
                        }
                        index++;
                    }
                    else
                    {
                        // From 1.13 there are two single-bit rows here, each held to
                        // 0..limitLength1Bit.
                        SettingListInfo overSpeedError = SettingListInfo[index];
                        if (!IsValidRange(overSpeedError, CommonConst.ArrayMinIndex0, CommonConst.limitLength1Bit))
                        {
                            return false;
                        }
                        index++;

                        SettingListInfo sensorSpeedError = SettingListInfo[index];
                        if (!IsValidRange(sensorSpeedError, CommonConst.ArrayMinIndex0, CommonConst.limitLength1Bit))
                        {
                            return false;
                        }
                        index++;
                    }

                    SettingListInfo showLcd = SettingListInfo[index];
                    if (!IsValidRange(showLcd, CommonConst.ArrayMinIndex0, CommonConst.limitLength4Bit))
                    {
                        return false;
                    }
                    index++;

                    SettingListInfo srangeAlarmThreshold = SettingListInfo[index];
                    if (!IsValidRange(srangeAlarmThreshold, CommonConst.ArrayMinIndex0, CommonConst.limitLength30Bit))
                    {
                        return false;
                    }
                    index++;

                    SettingListInfo buzzer = SettingListInfo[index];
                    if (!IsValidRange(buzzer, CommonConst.ArrayMinIndex0, CommonConst.limitLength1Bit))
                    {
                        return false;
                    }
                    index++;

                    SettingListInfo gpsLog = SettingListInfo[index];
                    if (!IsValidRange(gpsLog, CommonConst.ArrayMinIndex0, CommonConst.limitLength1Bit))
                    {
                        return false;
                    }
                    index++;

                    SettingListInfo speedLog = SettingListInfo[index];
                    if (!IsValidRange(speedLog, CommonConst.ArrayMinIndex0, CommonConst.limitLength1Bit))
                    {
                        return false;
                    }
                    index++;

                    SettingListInfo restMode = SettingListInfo[index];
                    if (!IsValidRange(restMode, CommonConst.ArrayMinIndex0, CommonConst.limitLength2Bit))
                    {
                        return false;
                    }
                    index++;
                    break;

                // 333 rows are checked against literal ranges where the code gives them: peak and
                // average time 25 to 180, and the alarm threshold 1 to 200.
                case DataTypes.Type333:
                    SettingListInfo dummy1 = SettingListInfo[index];
                    if (!IsValidRange(dummy1, CommonConst.ArrayMinIndex0, CommonConst.limitLength255))
                    {
                        return false;
                    }
                    index++;

                    SettingListInfo lcdBrightness = SettingListInfo[index];
                    if (!IsValidRange(lcdBrightness, CommonConst.ArrayMinIndex0, CommonConst.limitLength4Bit))
                    {
                        return false;
                    }
                    index++;

                    SettingListInfo dummy3 = SettingListInfo[index];
                    if (!IsValidRange(dummy3, CommonConst.ArrayMinIndex0, CommonConst.limitLength255))
                    {
                        return false;
                    }
                    index++;

                    SettingListInfo peakTime = SettingListInfo[index];
                    // The bounds are inclusive: 25 and 180 pass, while 24 and 181 fail.
                    if (!IsValidRange(peakTime, 25, 180))
                    {
                        return false;
                    }
                    index++;

                    SettingListInfo averageTime = SettingListInfo[index];
                    if (!IsValidRange(averageTime, 25, 180))
                    {
                        return false;
                    }
                    index++;

                    SettingListInfo showLedIndicator = SettingListInfo[index];
                    if (!IsValidRange(showLedIndicator, CommonConst.ArrayMinIndex0, CommonConst.limitLength1Bit))
                    {
                        return false;
                    }
                    index++;

                    SettingListInfo judgeMode = SettingListInfo[index];
                    if (!IsValidRange(judgeMode, CommonConst.ArrayMinIndex0, CommonConst.ArrayMaxIndex3))
                    {
                        return false;
                    }
                    index++;

                    SettingListInfo monitoringBacklight = SettingListInfo[index];
                    if (!IsValidRange(monitoringBacklight, CommonConst.ArrayMinIndex0, CommonConst.limitLength1Bit))
                    {
                        return false;
                    }
                    index++;

                    SettingListInfo monitoringAlarm = SettingListInfo[index];
                    if (!IsValidRange(monitoringAlarm, CommonConst.ArrayMinIndex0, CommonConst.limitLength1Bit))
                    {
                        return false;
                    }
                    index++;

                    SettingListInfo monitoringAlarmThreshold = SettingListInfo[index];
                    if (!IsValidRange(monitoringAlarmThreshold, 1, 200))
                    {
                        return false;
                    }
                    index++;
                    break;

                // The 304 checks follow SetSetting3chProfileData: three whole-byte rows, three bit
                // rows from byte 3, then the rest.
                case DataTypes.Type304:
                    // First 304 row, bounded by ArrayMaxIndex3.
                    SettingListInfo backlightBrightness = SettingListInfo[index];
                    if (!IsValidRange(backlightBrightness, CommonConst.ArrayMinIndex0, CommonConst.ArrayMaxIndex3))
                    {
                        return false;
                    }
                    index++;

                    // For these rows only the listed values are accepted, not a range.
                    int[] graphCycles = new int[] { 1, 5, 10, 30, 60 };
                    // Example: 30 passes, while 15 and "abc" fail with a message listing
                    // 1,5,10,30,60.
                    SettingListInfo graphCycleMode = SettingListInfo[index];
                    if (!CheckLimitMeasureInterval(graphCycleMode, graphCycles))
                    {
                        return false;
                    }
                    index++;

                    // Both graph-cycle rows accept the same five values.
                    SettingListInfo graphCycleLog = SettingListInfo[index];
                    if (!CheckLimitMeasureInterval(graphCycleLog, graphCycles))
                    {
                        return false;
                    }
                    index++;

                    // The three bit rows from byte 3 each take 0 to limitLength1Bit.
                    SettingListInfo display = SettingListInfo[index];
                    if (!IsValidRange(display, CommonConst.ArrayMinIndex0, CommonConst.limitLength1Bit))
                    {
                        return false;
                    }
                    index++;

                    SettingListInfo backlightLightingMode = SettingListInfo[index];
                    if (!IsValidRange(backlightLightingMode, CommonConst.ArrayMinIndex0, CommonConst.limitLength1Bit))
                    {
                        return false;
                    }
                    index++;

                    SettingListInfo fixedModeVol = SettingListInfo[index];
                    if (!IsValidRange(fixedModeVol, CommonConst.ArrayMinIndex0, CommonConst.limitLength1Bit))
                    {
                        return false;
                    }
                    index++;

                    // i only counts the iterations. index picks the row.
                    for (int i = 5; i <= CommonConst.ArrayMaxIndex10; i++)
                    {
                        SettingListInfo specificItem = SettingListInfo[index];
                        if (!IsValidRange(specificItem, CommonConst.ArrayMinIndex0, CommonConst.limitLength255))
                        {
                            return false;
                        }
                        index++;
                    }
                    break;
            }

            // Reached only when every row checked above has passed.
            return true;
        }


        /// <summary>
        /// 入力した文字列のバイト数が引数の値を上回っていた場合メッセージダイアログを表示する。
        /// </summary>
        /// <param name="item">入力情報です。</param>
        /// <param name="count">制限する文字数です。</param>
        /// <returns>true:制限文字数以下、false:制限文字数より上</returns>
        bool IsValidLength(SettingListInfo item, int count)
            {
                // Shift_JIS encodes each character in 1 or 2 bytes, so twice the count is the
                // upper byte limit.
                int byteCount = count * 2;
                // Example: a limit of 5 allows 10 bytes, so five double-byte characters pass and
                // six fail.
                if (Encoding.GetEncoding(CommonConst.SETTING_SHIFT_JIS).GetByteCount(item.value) > byteCount)
                {
                    MessageDispInfo messageInfo = new MessageDispInfo();
                    messageInfo.MessageId = MessageConst.E_COM010;
                    messageInfo.BeforeString = CommonConst.COM_InputDataMaximumByteNumber;
                    // The message names the row and the character limit, not the byte limit.
                    messageInfo.AfterString = item.name + CommonConst.COM_customer + count;
                    commonLibrary.ShowMessage(messageInfo);
                    return false;
                }
                return true;
            }
            /// <summary>
            /// 入力した文字列の文字数が範囲外の場合、メッセージダイアログを表示する。
            /// </summary>
            /// <param name="item">入力情報です。</param>
            /// <param name="min">最小文字数です。</param>
            /// <param name="max">最大文字数です。</param>
            /// <returns>true:範囲内、false:範囲外</returns>
            bool IsValidLength(SettingListInfo item, int min, int max)
            {
                // The Shift_JIS byte count must equal the character count, so any double-byte
                // character fails here before the length checks run.
                if (!IsDoubleByte(item.value))
                {
                    // This check runs first, so a double-byte entry reports the maximum-length
                    // message even when its length would pass.
                    MessageDispInfo messageInfo = new MessageDispInfo();
                    messageInfo.MessageId = MessageConst.E_COM010;
                    messageInfo.BeforeString = CommonConst.COM_InputDataMaximumByteNumber;
                    messageInfo.AfterString = item.name + CommonConst.COM_NumberOfInputCharacters + max;
                    commonLibrary.ShowMessage(messageInfo);
                    return false;
                }

                // When min is 0, only the maximum length is checked. When min equals max, the
                // length must match exactly.
                if (min == CommonConst.ArrayMinIndex0 && item.value.Length > max)
                {
                    MessageDispInfo messageInfo = new MessageDispInfo();
                    messageInfo.MessageId = MessageConst.E_COM010;
                    messageInfo.BeforeString = CommonConst.COM_InputDataMaximumByteNumber;
                    messageInfo.AfterString = item.name + CommonConst.COM_NumberOfInputCharacters + max;
                    commonLibrary.ShowMessage(messageInfo);
                    return false;
                }
                else if (min == max && item.value.Length != max)
                {
                    MessageDispInfo messageInfo = new MessageDispInfo();
                    // The exact-length case uses I_COM029 instead of E_COM010.
                    messageInfo.MessageId = MessageConst.I_COM029;
                    messageInfo.BeforeString = CommonConst.COM_InputDataMaximumByteNumber;
                    messageInfo.AfterString = item.name + CommonConst.COM_NumberOfInputCharacters + max;
                    commonLibrary.ShowMessage(messageInfo);
                    return false;
                }
                else if (item.value.Length < min || item.value.Length > max)
                {
                    // Any other pair of bounds is checked inclusively here.
                    MessageDispInfo messageInfo = new MessageDispInfo();
                    messageInfo.MessageId = MessageConst.E_COM010;
                    messageInfo.BeforeString = CommonConst.COM_InputDataMaximumByteNumber;
                    messageInfo.AfterString = item.name + CommonConst.COM_NumberOfInputCharacters + max;
                    commonLibrary.ShowMessage(messageInfo);
                    return false;
                }

                return true;
            }



        /// <summary>
        /// 入力した文字列がすべて1バイト文字の場合はtrueを返す。
        /// </summary>
        /// <param name="data">入力文字</param>
        /// <returns>1バイト文字のみの場合はtrue</returns>
        bool IsDoubleByte(string data)
        {
            // Example: "AB1" is 3 bytes for 3 characters and gives true. "Aあ" is 3 bytes for 2
            // characters and gives false.
            if (Encoding.GetEncoding(CommonConst.SETTING_SHIFT_JIS).GetByteCount(data) == data.Length)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 入力した文字列が設定した範囲の値かどうかを判定し範囲以外の場合にメッセージダイアログを出す
        /// </summary>
        /// <param name="item">アイテム</param>
        /// <param name="min">設定の最小制限値</param>
        /// <param name="max">設定の最大制限値</param>
        /// <returns>範囲内の場合はtrue</returns>
        bool IsValidRange(SettingListInfo item, int min, int max)
        {
            // Anything that is not an integer fails, including an empty value. The bounds are
            // inclusive.
            if (!int.TryParse(item.value, out int result) || result < min || result > max)
            {
                MessageDispInfo messageInfo = new MessageDispInfo();
                messageInfo.MessageId = MessageConst.E_COM009;
                messageInfo.BeforeString = CommonConst.COM_InputDataMaximumByteNumber;
                // The message shows the row name and the bounds, for example 25 ～ 180 for a
                // peak-time row.
                messageInfo.AfterString = item.name + CommonConst.COM_InputRange + min + " ～ " + max + CommonConst.COM_AddRanges;
                commonLibrary.ShowMessage(messageInfo);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 入力した文字列が設定可能な値のいずれかかどうかを判定し、それ以外の場合にメッセージダイアログを出す
        /// </summary>
        /// <param name="item">アイテム</param>
        /// <param name="interval">設定可能な値</param>
        /// <returns>設定可能な値の場合はtrue</returns>
        bool CheckLimitMeasureInterval(SettingListInfo item, int[] interval)
        {
            bool isNumber;
            bool isHit = false;
            int result;

            // Text that is not a number skips the search and goes straight to the message.
            isNumber = int.TryParse(item.value, out result);
            if (isNumber)
            {
                for (int i = 0; i < interval.Length; i++)
                {
                    // Stops at the first match in the allowed list.
                    if (result == interval[i])
                    {
                        isHit = true;
                        break;
                    }
                }
            }
            if (!isNumber || !isHit)
            {
                string choices = CommonConst.EMPTY_STRING;
                for (int i = 0; i < interval.Length; i++)
                {
                    // Builds a list that begins with a comma, and Substring(1) then removes that
                    // first comma. This assumes COM_Comma is one character.
                    choices += CommonConst.COM_Comma + interval[i];
                }
                MessageDispInfo messageInfo = new MessageDispInfo();
                messageInfo.MessageId = MessageConst.E_COM009;
                // Only this message sets Separator, to '_'.
                messageInfo.Separator = '_';
                messageInfo.BeforeString = CommonConst.COM_CannotSetForCancel;
                messageInfo.AfterString = item.name + CommonConst.COM_SetValue + choices.Substring(1) + CommonConst.COM_AddRanges;
                commonLibrary.ShowMessage(messageInfo);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 設定値指定１のガス濃度の設定値を比較しメッセージダイアログを表示する
        /// </summary>
        /// <param name="monitoringInterval">アイテム最小</param>
        /// <param name="alarmInterval">アイテム最大</param>
        /// <returns>monitoringIntervalがalarmInterval以上の場合はtrue</returns>
        bool CheckLimitSpecific1(SettingListInfo monitoringInterval, SettingListInfo alarmInterval)
        {
            int min;
            int max;
            // A value that fails to parse counts as 0. The range checks before this call have
            // already rejected such values.
            int.TryParse(monitoringInterval.value, out min);
            int.TryParse(alarmInterval.value, out max);
            // Equal values pass. Only a first value below the second fails, with I_COM035.
            if (min < max)
            {
                MessageDispInfo messageInfo = new MessageDispInfo();
                messageInfo.MessageId = MessageConst.I_COM035;
                commonLibrary.ShowMessage(messageInfo);
                return false;
            }
            return true;
        }

        /// <summary>
        /// プロファイルデータに設定情報を保存します。
        /// </summary>
        /// <param name="profileInfo">プロファイルデータです。</param>
        void SetInputDataToProfileInfo(ref ProfileInfo profileInfo)
        {
            // index walks the rows in the order SetProfileData built them, matching
            // CheckInputData.
            int index = 0;

            /// 管理コード
            SettingListInfo managerCode = SettingListInfo[index];
            if (managerCode.value.Length == 0)
            {
                // The row's own value is overwritten too, so SaveProfileItem and the rebuilt rows
                // carry the default instead of an empty entry.
                managerCode.value = CommonConst.DEFAULT_MANAGER_CODE;
            }
            profileInfo.ManagerCode = managerCode.value;

            /// ユーザー情報1
            index++;
            SettingListInfo userInfo1 = SettingListInfo[index];
            profileInfo.UserInfo1 = userInfo1.value;

            /// ユーザー情報2
            index++;
            SettingListInfo userInfo2 = SettingListInfo[index];
            profileInfo.UserInfo2 = userInfo2.value;

            /// ユーザー情報3
            index++;
            SettingListInfo userInfo3 = SettingListInfo[index];
            profileInfo.UserInfo3 = userInfo3.value;

            /// ユーザー情報4
            index++;
            SettingListInfo userInfo4 = SettingListInfo[index];
            profileInfo.UserInfo4 = userInfo4.value;

            /// 使用者メールアドレス
            index++;
            SettingListInfo userMailAddress = SettingListInfo[index];
            profileInfo.UserMailAddress = userMailAddress.value;

            /// 管理者メールアドレス
            index++;
            SettingListInfo managerMailAddress = SettingListInfo[index];
            profileInfo.ManagerMailAddress = managerMailAddress.value;
            // index is now 7, the first model-specific row.
            index++;

            // 機器毎にSpecificの扱いを変更
            profileInfo.Specific = new List<byte>();
            // These models pack several screen rows into byte 3. The other models map rows to
            // bytes one to one.
            switch ((DataTypes)profileInfo.DetectorType)
            {
                case DataTypes.Type707:
                    SetProfileInfoXa717(index, ref profileInfo);
                    break;
                case DataTypes.Type304:
                    SetProfileInfoXa3(index, ref profileInfo);
                    break;
                // The default branch handles 702, 333 and any other type, taking one byte per row
                // from index 7 on.
                default:
                    for (int i = 0; i < CommonConst.ArrayMaxIndex10; i++)
                    {
                        // Convert.ToByte parses each remaining row's text as a decimal number.
                        SettingListInfo specificItem = SettingListInfo[index];
                        // Convert.ToByte throws on values outside 0 to 255. CheckInputData runs
                        // first and limits each row to that range.
                        profileInfo.Specific.Add(Convert.ToByte(specificItem.value));
                        index++;
                    }
                    break;
            }
        }

        /// <summary>
        /// プロファイルデータに設定情報を保存します(XA-717)
        /// </summary>
        /// <param name="index">開始位置</param>
        /// <param name="profileInfo">プロファイルデータです。</param>
        void SetProfileInfoXa717(int index, ref ProfileInfo profileInfo)
        {
            // Bytes 0 to 2 come from whole-byte rows.
            for (int i = 0; i <= 2; i++)
            {
                SettingListInfo Specific = SettingListInfo[index];
                profileInfo.Specific.Add(Convert.ToByte(Specific.value));
                index++;
            }

            // This branch must use the same version threshold as SetSettingProfileData and
            // CheckInputData. Otherwise index drifts, because the rows built for byte 3 are one
            // row below 1.13 and two rows from 1.13 on.
            if ((GetSoftwareVer(profileData) < 1.13))
            {
                // Below 1.13 the byte-3 row is written back as the whole byte.
                SettingListInfo SpecificItem31C = SettingListInfo[index];
                profileInfo.Specific.Add(Convert.ToByte(SpecificItem31C.value));
                index++;
            }
            else
            {
                // From 1.13 the two bit rows are read in build order: the over-speed row, then the
                // sensor-speed row.
                SettingListInfo SpecificItem31C = SettingListInfo[index];
                index++;
                SettingListInfo SpecificItem32C = SettingListInfo[index];
                index++;
                int SpecificItem31;
                // TryParse leaves 0 on failure. CheckInputData has already limited both rows to
                // 0..limitLength1Bit.
                int.TryParse(SpecificItem31C.value, out SpecificItem31);
                int SpecificItem32;
                int.TryParse(SpecificItem32C.value, out SpecificItem32);
                // Packs the two single-bit entries into one byte: the second goes to the bit at
                // the limitLength16Bit weight, the first to bit 0. This mirrors GetBit(…,4,4) and
                // GetBit(…,0,0) in SetSettingProfileData. Example: first 1, second 1 gives 16 + 1
                // = 17, assuming limitLength16Bit is 16.
                int Specific31_Bit = SpecificItem32 * CommonConst.limitLength16Bit + SpecificItem31;
                // Convert.ToByte throws if the packed sum is above 255.
                profileInfo.Specific.Add(Convert.ToByte(Specific31_Bit.ToString()));
            }

            // Bytes 4 onward continue from the row after the byte-3 rows.
            for (int i = 4; i < CommonConst.ArrayMaxIndex10; i++)
            {
                SettingListInfo Specific = SettingListInfo[index];
                profileInfo.Specific.Add(Convert.ToByte(Specific.value));
                index++;
            }
        }

        /// <summary>
        /// プロファイルデータに設定情報を保存します(3ch)
        /// </summary>
        /// <param name="index">開始位置</param>
        /// <param name="profileInfo">プロファイルデータです。</param>
        void SetProfileInfoXa3(int index, ref ProfileInfo profileInfo)
        {

            for (int i = 0; i <= 2; i++)
            {
                SettingListInfo Specific = SettingListInfo[index];
                profileInfo.Specific.Add(Convert.ToByte(Specific.value));
                index++;
            }

            // The three bit rows are read in build order: Display, BacklightLightingMode, then
            // FixedModeVOL.
            SettingListInfo Specific31 = SettingListInfo[index];
            index++;
            SettingListInfo Specific32 = SettingListInfo[index];
            index++;
            SettingListInfo Specific33 = SettingListInfo[index];
            index++;
            int SpecificItem31;
            int.TryParse(Specific31.value, out SpecificItem31);
            int SpecificItem32;
            int.TryParse(Specific32.value, out SpecificItem32);
            int SpecificItem33;
            int.TryParse(Specific33.value, out SpecificItem33);
            // Packs three single-bit entries into one byte at the weights limitLength4Bit,
            // limitLength2Bit and 1, mirroring GetBit at bits 2, 1 and 0 in
            // SetSetting3chProfileData. Example: 1, 0, 1 gives 4 + 0 + 1 = 5, assuming those
            // weights are 4 and 2.
            int Specific31_Bit = SpecificItem33 * CommonConst.limitLength4Bit + SpecificItem32 * CommonConst.limitLength2Bit + SpecificItem31;
            // Convert.ToByte throws if the packed sum is above 255.
            profileInfo.Specific.Add(Convert.ToByte(Specific31_Bit.ToString()));

            // Bytes 4 onward map one row to one byte again.
            for (int i = 4; i < CommonConst.ArrayMaxIndex10; i++)
            {
                SettingListInfo Specific = SettingListInfo[index];
                profileInfo.Specific.Add(Convert.ToByte(Specific.value));
                index++;
            }
        }

        /// <summary>
        /// XA-717の入力値をドロップダウンリストに保存します。
        /// </summary>
        /// <param name="profileInfo"></param>
        void SetDropDownItem717(ProfileInfo profileInfo)
        {
            // Records history per key name in the same layout SetSettingProfileData uses to build
            // the rows.
            for (int index = 0; index <= 2; index++)
            {
                Specific707 specific = (Specific707)index;
                SetDropDownItem(DataInputDisplayName.Specific + specific.ToString(), profileInfo.Specific[index].ToString());
            }

            // The version comes from profileData. SaveProfileItem is only called with profileData,
            // so the version matches the values read here.
            if (GetSoftwareVer(profileData) < 1.13)
            {
                Specific707 specific31C = Specific707.OverSpeedErrorFlg;
                SetDropDownItem(DataInputDisplayName.Specific + specific31C.ToString(), profileInfo.Specific[3].ToString());
            }
            else
            {
                Specific707 specific31C = Specific707.OverSpeedErrorFlg2;
                // Saves the bit values, not the packed byte, so the history matches the single-bit
                // rows.
                int overSpeedErrorValue = GetBit(profileInfo.Specific[3], 0, 0);
                SetDropDownItem(DataInputDisplayName.Specific + specific31C.ToString(), overSpeedErrorValue.ToString());

                Specific707 specific32C = Specific707.SensorSpeedErrorFlg;
                int sensorSpeedErrorValue = GetBit(profileInfo.Specific[3], 4, 4);
                SetDropDownItem(DataInputDisplayName.Specific + specific32C.ToString(), sensorSpeedErrorValue.ToString());
            }

            for (int index = 4; index < CommonConst.ArrayMaxIndex10; index++)
            {
                Specific707 specific = (Specific707)index;
                SetDropDownItem(DataInputDisplayName.Specific + specific.ToString(), profileInfo.Specific[index].ToString());
            }
        }

        /// <summary>
        /// 3chの入力値をドロップダウンリストに保存します。
        /// </summary>
        /// <param name="profileInfo"></param>
        void SetDropDownItem3(ProfileInfo profileInfo)
        {
            // Mirrors SetSetting3chProfileData's row layout for the history keys.
            for (int index = 0; index <= 2; index++)
            {
                Specific304 specific = (Specific304)index;
                SetDropDownItem(DataInputDisplayName.Specific + specific.ToString(), profileInfo.Specific[index].ToString());
            }

            // Each bit row is stored by its bit value, matching the rows that
            // SetSetting3chProfileData builds.
            Specific304 specific31C = Specific304.Display;
            int displayValue = GetBit(profileInfo.Specific[3], 0, 0);
            SetDropDownItem(DataInputDisplayName.Specific + specific31C.ToString(), displayValue.ToString());

            Specific304 specific32C = Specific304.BacklightLightingMode;
            int backlightLightingModeValue = GetBit(profileInfo.Specific[3], 1, 1);
            SetDropDownItem(DataInputDisplayName.Specific + specific32C.ToString(), backlightLightingModeValue.ToString());

            Specific304 specific33C = Specific304.FixedModeVOL;
            int fixedModeVolValue = GetBit(profileInfo.Specific[3], 2, 2);
            SetDropDownItem(DataInputDisplayName.Specific + specific33C.ToString(), fixedModeVolValue.ToString());


            for (int index = 4; index < CommonConst.ArrayMaxIndex10; index++)
            {
                Specific304 specific = (Specific304)index;
                SetDropDownItem(DataInputDisplayName.Specific + specific.ToString(), profileInfo.Specific[index].ToString());
            }
        }

        /// <summary>
        /// 設定を保存します。
        /// </summary>
        /// <param name="indate">入力データです。</param>
        /// <param name="saveData">保存する値です。</param>
        void SetDropDownItem(string indate, string saveData)
        {
            // found marks whether a history list with this name already exists.
            bool found = false;
            for (int i = 0; i < appInfo.PreviousInfo.Settings.Count; i++)
            {
                SettingInfo settingInfo = appInfo.PreviousInfo.Settings[i];
                if (settingInfo.Name.Equals(indate))
                {
                    // Contains is an exact, case-sensitive string match.
                    if (!settingInfo.Value.Contains(saveData))
                    {
                        // A new entry goes to the front, so the most recent input comes first. An
                        // entry already in the list keeps its position.
                        settingInfo.Value.Insert(0, saveData);
                    }
                    // Trims the list toward at most 10 entries. Removing shifts the later items
                    // down while c still goes up, so the trim relies on at most one item having
                    // been added since the last trim.
                    for (int c = 10; c < settingInfo.Value.Count; c++)
                    {
                        settingInfo.Value.RemoveAt(c);
                    }
                    appInfo.PreviousInfo.Settings[i] = settingInfo;
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                // The first save under a name starts its history with this one entry.
                SettingInfo SettingInfo = new SettingInfo();
                SettingInfo.Name = indate;
                SettingInfo.Value = new List<string>();
                SettingInfo.Value.Add(saveData);
                // New names are added at the end of PreviousInfo.Settings. SaveProfileItem writes
                // the whole list to disk after all the rows.
                appInfo.PreviousInfo.Settings.Add(SettingInfo);
            }
        }
        #endregion
    }
}
