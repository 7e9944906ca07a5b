/*
 * Runs request and response exchanges with a detector over a serial port. A public Request method
 * records the request mode, resets the wait state through Init and sends a base-info command. A
 * background thread then reads bytes, Received cuts them into frames, and Response passes each
 * frame to a handler for the current request; that handler sends the next command or raises the
 * matching completion event. A 100 ms timer measures time since the last send or read. On timeout
 * it either switches to the infrared frame layout and retries, resends a saved infrared command
 * once, or raises DataReceivedError. Requests expect Open to have succeeded and every event to
 * have a handler, and fields such as requestMode, comuMode, cache and comuStatus are read and
 * written by the reading thread, the timer callback and callers alike.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.SubFunc.Class.Info;

namespace PeltaLio.XaiConnect.SubFunc.Class.Models
{
    /// <summary>
    /// 通信 (RS232C)
    /// </summary>
    public class ComuSerialPort
    {
        /// <summary> コネクションポート </summary>
        private SerialPort serialPort = null;
        /// <summary> 通信種別 </summary>
        private AnalysisDefine.ComuModes comuMode = AnalysisDefine.ComuModes.BlueTooth;
        /// <summary> データ受信スレッド </summary>
        private Thread threadRecv = null;
        /// <summary> タイマー </summary>
        private Timer timer = null;
        /// <summary> タイムアウト計算用 </summary>
        private DateTime sendTime = DateTime.Now;
        /// <summary> アプリケーション情報 </summary>
        private AppInfo appInfo = null;
        /// <summary> 共通処理 </summary>
        private CommonLibrary commonLib = null;
        /// <summary> メッセージ表示用 </summary>
        private MessageDispInfo msgDispInfo = new MessageDispInfo();
        /// <summary> メッセージ表示用 (ポートオープン) </summary>
        private MessageDispInfo openMsgDispInfo = null;
        /// <summary> コマンド解析用 </summary>
        private AnalysisComuData analysisComu = null;
        /// <summary> アドレス管理 </summary>
        private ManagerAddress managerAddress = null;
        /// <summary> ファームウェア情報 </summary>
        private ComuSerialPortFirmware comuSerialPortFirmware = null;
        /// <summary> 設定情報 </summary>
        private ComuSerialPortSetting comuSerialPortSetting = null;
        /// <summary> 測定情報 </summary>
        private ComuSerialPortMeasure comuSerialPortMeasure = null;
        /// <summary> メンテナンス </summary>
        private ComuSerialPortMente comuSerialPortMente = null;
        /// <summary> 赤外線通信 </summary>
        private ComuSerialPortInfrared comuSerialPortInfrared = null;
        /// <summary> 通信要求 </summary>
        private AnalysisDefine.RequestModes requestMode;
        /// <summary> 受信データキャッシュ </summary>
        private byte[] cache = null;
        /// <summary> 検知器情報 </summary>
        private CheckerInfo checker = null;
        /// <summary> 検知器情報 </summary>
        private ProfileInfo profile = null;
        /// <summary> 検知器情報 </summary>
        private ProfileInfo profileSave = null;
        /// <summary> 測定情報 </summary>
        private List<MeasureInfo> measures = null;
        /// <summary> EEPROM取得カラム種別 </summary>
        private CommonEnum.EepromColumn eepromGetColumn;
        /// <summary> EEPROM情報 </summary>
        private DataEeprom eepromSetData = null;
        /// <summary> EEPROM情報 </summary>
        private List<EepromInfo> eepromsOld = null;
        /// <summary> EEPROM情報 </summary>
        private List<EepromInfo> eepromsNew = null;
        /// <summary> 取得用EEPROM情報 </summary>
        private List<DataEeprom> eepromsGets = null;
        /// <summary> 設定用EEPROM情報 </summary>
        private List<DataEeprom> eepromsSets = null;
        /// <summary> コマンド種別 </summary>
        private AnalysisDefine.CommandKinds commandKind;
        /// <summary> 赤外線通信用の保管データ </summary>
        private byte[] sendCommandSave = null;
        /// <summary> 検知器 </summary>
        private CommonEnum.DataTypes detectorType;
        /// <summary> 検知器製造番号 (通信) </summary>
        private string detectorSN = string.Empty;
        /// <summary> ステータス </summary>
        private AnalysisDefine.ComuStatus comuStatus = AnalysisDefine.ComuStatus.None;

        /// <summary> ポート </summary>
        public string PortNo { get; set; }
        /// <summary> ステータス </summary>
        public AnalysisDefine.ComuStatus ComuState { get { return comuStatus; } }
        /// <summary> メッセージ </summary>
        public MessageDispInfo LastMsgDispInfo { get { return msgDispInfo; } }
        /// <summary> 受信シリアルNo </summary>
        public string ResSN { get { return detectorSN; } }
        /// <summary> デリゲートハンドラ </summary>
        private ProfileReceivedHandler profileReceived;
        /// <summary>
        /// This field and the ones after it back the custom events declared further down. They
        /// change only through those events' compare-and-swap add and remove accessors, and the
        /// reply handlers invoke them directly when a request finishes or fails.
        /// </summary>
        private ProfileSaveReceivedHandler profileSaveReceived;
        private MeasureReceivedHandler measureReceived;
        private MeasureDelReceivedHandler measureDelReceived;
        private EepromGetReceivedHandler eepromGetReceived;
        private EepromSetReceivedHandler eepromSetReceived;
        private FirmwareUpdateReceivedHandler firmwareReceived;
        private DataReceivedErrorHandler dataReceivedError;

        /// デリゲートプロシージャ
        public delegate void ProfileReceivedHandler(ProfileInfo data);
        /// <summary>
        /// ProfileSaveReceived, MeasureDelReceived, EepromSetReceived and FirmwareUpdateReceived
        /// carry no data. Completion is the whole result, and the values written are kept
        /// internally: profile for a profile save and eepromsOld for an EEPROM set.
        /// </summary>
        public delegate void ProfileSaveReceivedHandler();
        /// <summary>
        /// The handler receives the measures field itself rather than a copy, so the list it gets
        /// is the object this instance holds until the next measure reply replaces it.
        /// </summary>
        public delegate void MeasureReceivedHandler(List<MeasureInfo> data);
        public delegate void MeasureDelReceivedHandler();
        public delegate void EepromGetReceivedHandler(List<EepromInfo> data);
        public delegate void EepromSetReceivedHandler();
        public delegate void FirmwareUpdateReceivedHandler();
        /// <summary>
        /// The handler receives msgDispInfo, the single shared instance. A handler that keeps the
        /// reference sees MessageId change on the next error, and sees it cleared when the next
        /// request runs Init.
        /// </summary>
        public delegate void DataReceivedErrorHandler(MessageDispInfo msgDispInfo);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="appInfo">アプリケーション情報</param>
        /// <param name="owner">ウィンドウ</param>
        public ComuSerialPort(AppInfo appInfo, Window owner)
        {
            // Every helper is built here and given the same commonLib and the same msgDispInfo.
            // The port object is created but left closed and unconfigured, so Open must run before
            // any request can write to it.
            this.appInfo = appInfo;

            // 共通ライブラリ
            commonLib = new CommonLibrary(this.appInfo, owner, Properties.TelvaTixResources.SYSTEM_NAME);

            // コマンド解析
            analysisComu = new AnalysisComuData(commonLib);

            // アドレス管理
            managerAddress = new ManagerAddress(commonLib);

            // メッセージ情報
            openMsgDispInfo = new MessageDispInfo();

            // ファームウェア情報
            comuSerialPortFirmware = new ComuSerialPortFirmware(this.appInfo, commonLib, this.msgDispInfo);

            // 設定情報
            comuSerialPortSetting = new ComuSerialPortSetting(this.appInfo, commonLib, this.msgDispInfo);

            // 測定情報
            comuSerialPortMeasure = new ComuSerialPortMeasure(this.appInfo, commonLib, this.msgDispInfo);

            // メンテナンス
            comuSerialPortMente = new ComuSerialPortMente(this.appInfo, commonLib, this.msgDispInfo);

            // 赤外線
            comuSerialPortInfrared = new ComuSerialPortInfrared(this.appInfo, commonLib, this.msgDispInfo);

            // 通信コネクション
            serialPort = new SerialPort();
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~ComuSerialPort()
        {
            // The finalizer closes and disposes the port if End was never called.
            End();
        }

        /// <summary>
        /// ポートオープン
        /// </summary>
        /// <returns>結果</returns>
        public bool Open()
        {
            // Any failure, including a bad port name or settings, is logged and shown, and false
            // is returned; the port stays closed.
            try
            {
                // 検知器種別
                detectorType = default(CommonEnum.DataTypes);

                // クローズ
                Close();

                // ポート開く前に通信パラメーターを設定
                serialPort.PortName = PortNo;
                // The communication settings are read from the configuration at each Open, so a
                // changed baud rate, parity, data bits or stop bits takes effect on the next Open
                // rather than on a port that is already open.
                serialPort.BaudRate = appInfo.AppConfigInfo.ComuInfo.BaudRate;
                serialPort.Parity = appInfo.AppConfigInfo.ComuInfo.Parity;
                serialPort.DataBits = appInfo.AppConfigInfo.ComuInfo.DataBits;
                serialPort.StopBits = appInfo.AppConfigInfo.ComuInfo.StopBits;

                // 読み書きのタイムアウトを設定
                serialPort.ReadTimeout = appInfo.AppConfigInfo.ComuInfo.TimeoutSecond * 1000;
                // Like ReadTimeout, this converts TimeoutSecond from seconds to the milliseconds
                // SerialPort expects; a setting of 3 gives 3000 ms. IsTimeout uses the same
                // setting as the general reply limit for the timer, so a blocked Read and the
                // timer's wait are governed by the same value.
                serialPort.WriteTimeout = appInfo.AppConfigInfo.ComuInfo.TimeoutSecond * 1000;

                //メッセージ情報
                OutputLogInfo logInfo = new OutputLogInfo();

                // ポート開く試行
                logInfo.DebugString = Properties.TelvaTixResources.M_D_COMU_TRIAL_OPEN_PORT;
                // The attempt is logged before serialPort.Open, so a failing open leaves the trial
                // message without the success message, followed by the exception log from the
                // catch block.
                commonLib.OutputDebugLog(logInfo);

                // ポート開く
                serialPort.Open();

                // ポートを 開く処理成功
                logInfo.DebugString = Properties.TelvaTixResources.M_D_COMU_SUCCESS_OPEN_PORT;
                commonLib.OutputDebugLog(logInfo);

                // スレッド
                if (threadRecv == null)
                {
                    // The thread and timer are created only on the first successful Open. A later
                    // Open after Close reuses them: the running loop resumes reading once IsOpen
                    // is true again, and the timer has kept ticking the whole time.
                    threadRecv = new Thread(new ParameterizedThreadStart(linkCallback));
                    threadRecv.IsBackground = true;
                    // The instance is passed as the thread state so that the static linkCallback
                    // can cast it back and run the instance loop on the new thread.
                    threadRecv.Start(this);

                    TimerCallback tc = new TimerCallback(linkCheckCallback);
                    // The timer fires immediately and then every 100 ms, which sets how finely
                    // timeouts are detected.
                    timer = new Timer(tc, null, 0, 100);
                }

                // A successful open leaves the link in wired mode. Close has already set this, and
                // Init sets it again at the start of each request.
                comuMode = AnalysisDefine.ComuModes.BlueTooth;

                // 成功
                return true;
            }
            catch (Exception ex)
            {
                // 例外発生時の共通処理
                commonLib.ExecExceptionNoMessage(ex, Properties.XaiConnectResources.E_ALERM_HAND_TITLE);

                // エラーメッセージ
                openMsgDispInfo.MessageId = Properties.XaiConnectResources.E_ALERM_HAND_TITLE;
                // Open failures use openMsgDispInfo, a separate object, and show it directly
                // instead of raising DataReceivedError, so the message held for request errors is
                // left unchanged.
                commonLib.ShowMessage(openMsgDispInfo);
                return false;
            }
        }

        /// <summary>
        /// ポートクローズ
        /// </summary>
        public void Close()
        {
            // The mode is reset even when the port is already closed or null, so a later
            // frame-length or reply parse after Close uses the wired layout.
            comuMode = AnalysisDefine.ComuModes.BlueTooth;

            // Close does nothing for a null or closed port, which is why Open can call it
            // unconditionally before setting new parameters.
            if (serialPort != null && serialPort.IsOpen)
            {
                //メッセージ情報
                OutputLogInfo logInfo = new OutputLogInfo();

                // ポート閉じる前の処理
                logInfo.DebugString = Properties.TelvaTixResources.M_D_COMU_TRIAL_CLOSE_PORT;
                commonLib.OutputDebugLog(logInfo);

                // ポートを閉じる
                serialPort.Close();

                // クローズ後の待ち時間
                Thread.Sleep(1000);

                // ポートを 閉じる処理成功
                logInfo = new OutputLogInfo();
                // A fresh log object is used for the success message rather than reusing the one
                // written before the one-second wait.
                logInfo.DebugString = Properties.TelvaTixResources.M_D_COMU_SUCCESS_CLOSE_PORT;
                commonLib.OutputDebugLog(logInfo);
            }
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        public void End()
        {
            //メッセージ情報
            OutputLogInfo logInfo = new OutputLogInfo();

            // 閉じる
            logInfo.DebugString = Properties.TelvaTixResources.M_D_COMU_END_SERIALPORT;
            // End closes the port, disposes it, then stops the reading thread, in that order. The
            // finalizer also calls it, so End can run on the finalizer thread.
            commonLib.OutputDebugLog(logInfo);

            // 閉じる
            Close();

            // 解放
            if (serialPort != null)
            {
                // After the port is disposed and set to null, the reading loop returns on its next
                // pass and Send returns without writing. End is therefore final for this instance:
                // a later Open would use the null port and fail inside its own try block.
                serialPort.Dispose();
                serialPort = null;
            }

            // 停止
            if (threadRecv != null)
            {
                // Thread.Abort is supported on .NET Framework; the abort is caught by the outer
                // catch in linkCallback, which lets Join return.
                threadRecv.Abort();
                // Join blocks the caller of End until the reading thread has left linkCallback, so
                // no reply handler is still running once End returns.
                threadRecv.Join();
            }
        }

        /// <summary>
        /// 基本情報取得要求
        /// </summary>
        public void RequestProfile()
        {
            // requestMode is set before Init and the first send because Response picks the reply
            // handler from requestMode. Every request starts the same way, with a base-info
            // command over the wired layout.
            requestMode = AnalysisDefine.RequestModes.Profile;

            // 初期化
            Init();

            // 検知器情報
            SendCommand(AnalysisDefine.CommandKinds.BaseInfo);
        }

        /// <summary>
        /// プロファイル設定要求
        /// </summary>
        /// <param name="profile">プロファイル情報</param>
        public void RequestProfileSave(ProfileInfo profile)
        {
            // The caller's profile object is stored as given. The save commands read it, the
            // infrared Type707 path compares it with profile, and a successful save copies it into
            // profile.
            profileSave = profile;
            requestMode = AnalysisDefine.RequestModes.ProfileSave;

            // 初期化
            Init();

            // 検知器情報
            SendCommand(AnalysisDefine.CommandKinds.BaseInfo);
        }

        /// <summary>
        ///  測定データ取得要求
        /// </summary>
        public void RequestMeasure()
        {
            requestMode = AnalysisDefine.RequestModes.Measure;
            // The previous serial is cleared so ResSN never shows a stale detector while the
            // measure request runs.
            detectorSN = string.Empty;

            // 初期化
            Init();

            // 検知器情報
            SendCommand(AnalysisDefine.CommandKinds.BaseInfo);
        }

        /// <summary>
        /// 測定データ消去要求
        /// </summary>
        public void RequestMeasureDel()
        {
            // MeasureDel, like Measure and FirmwareUpdate, is not among the modes CommandCheck
            // retries over infrared. A timeout here goes straight to the timeout error.
            requestMode = AnalysisDefine.RequestModes.MeasureDel;

            // 初期化
            Init();

            // 検知器情報
            SendCommand(AnalysisDefine.CommandKinds.BaseInfo);
        }

        /// <summary>
        ///  EEPROM取得要求
        /// </summary>
        public void RequestEepromGet(CommonEnum.DataTypes dataType, CommonEnum.EepromColumn col)
        {
            // 検知器種別
            detectorType = dataType;
            // detectorType set here drives both the EEPROM address walk and which timeout
            // IsTimeout applies. Other requests keep whatever value the last EEPROM request, the
            // last measure profile or Open left behind.
            eepromGetColumn = col;
            requestMode = AnalysisDefine.RequestModes.EepromGet;

            // 初期化
            Init();

            // 検知器情報
            SendCommand(AnalysisDefine.CommandKinds.BaseInfo);
        }

        /// <summary>
        /// EEPROM設定要求
        /// </summary>
        public void RequestEepromSet(CommonEnum.DataTypes dataType, List<EepromInfo> eeproms)
        {
            // eepromsNew is kept so that a completed set can make it the new baseline. eepromsOld
            // is the list from the last successful EEPROM get or set, and SetSendDataEeproms
            // builds eepromsSets from the two.
            eepromsNew = eeproms;

            // 送信EEPROM情報作成
            comuSerialPortMente.SetSendDataEeproms(dataType, eepromsOld, eepromsNew, out eepromsSets);
            // When nothing differs, no command is sent and Init is not called. The not-changed
            // message goes out through the error event, and the status becomes Error even though
            // the port was never used.
            if (eepromsSets.Count == 0)
            {
                // 変更箇所はありません
                comuStatus = AnalysisDefine.ComuStatus.Error;
                msgDispInfo.MessageId = Properties.XaiConnectResources.E_L_CHECK_ITEM_DID_NOT_CHANGE;
                dataReceivedError(LastMsgDispInfo);
                return;
            }

            requestMode = AnalysisDefine.RequestModes.EepromSet;

            // 初期化
            Init();

            // 検知器情報
            SendCommand(AnalysisDefine.CommandKinds.BaseInfo);
        }

        /// <summary>
        ///  ファームウェア更新要求
        /// </summary>
        public void RequestUpdate(string file)
        {
            // ファームウェア情報読み込み
            comuSerialPortFirmware.Info.FileName = file;
            // A file read failure raises the error event with whatever message the firmware helper
            // left in msgDispInfo. comuStatus is not changed here, and Init has not yet run.
            if (comuSerialPortFirmware.ReadFile() == false)
            {
                dataReceivedError(LastMsgDispInfo);
                return;
            }

            // The retry counters are reset for every update so that the limit applies per run.
            comuSerialPortFirmware.Info.RetryCount = this.appInfo.AppConfigInfo.ComuInfo.FirmwareRetryCount;
            // RetryIdx and RetryTotalIdx start at zero, and RetryCount comes from the
            // configuration. CanRetry in the firmware reply handler works from these three values.
            comuSerialPortFirmware.Info.RetryIdx = 0;
            comuSerialPortFirmware.Info.RetryTotalIdx = 0;
            requestMode = AnalysisDefine.RequestModes.FirmwareUpdate;

            // 初期化
            Init();

            // 検知器情報
            SendCommand(AnalysisDefine.CommandKinds.BaseInfo);
        }

        #region デリゲートイベント
        /// <summary>
        /// プロファイル取得
        /// </summary>
        public event ProfileReceivedHandler ProfileReceived
        {
            add
            {
                // The handler list is replaced by compare-and-swap, so add and remove from
                // different threads do not lose updates. The events are raised directly without a
                // null check, so a handler must be attached before any request is made.
                ProfileReceivedHandler handler = profileReceived;
                ProfileReceivedHandler newValue;
                do
                {
                    newValue = handler;
                    ProfileReceivedHandler oldValue = (ProfileReceivedHandler)Delegate.Combine(newValue, value);
                    // CompareExchange stores the combined list only if the field still holds the
                    // list it was built from, and returns the value it found. If another thread
                    // replaced the field in between, the loop rebuilds from that newer value. As
                    // the names stand, oldValue is the list to store and newValue the list it came
                    // from.
                    handler = System.Threading.Interlocked.CompareExchange(ref profileReceived, oldValue, newValue);
                }
                while (handler != newValue);
            }
            remove
            {
                ProfileReceivedHandler handler = profileReceived;
                ProfileReceivedHandler newValue;
                do
                {
                    newValue = handler;
                    // Delegate.Remove drops the last matching entry and leaves the list unchanged
                    // when the handler is absent. Removing the only handler leaves the field null,
                    // after which raising this event throws.
                    ProfileReceivedHandler oldValue = (ProfileReceivedHandler)Delegate.Remove(newValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref profileReceived, oldValue, newValue);
                }
                while (handler != newValue);
            }
        }

        /// <summary>
        /// プロファイル設定
        /// </summary>
        public event ProfileSaveReceivedHandler ProfileSaveReceived
        {
            // Same compare-and-swap pattern as ProfileReceived. This event is raised when a
            // profile save ends: after the wired or Type702 specific save reply, after the last
            // Type707 EEPROM write, or at once when a Type707 save finds no changes.
            add
            {
                ProfileSaveReceivedHandler handler = profileSaveReceived;
                ProfileSaveReceivedHandler newValue;
                do
                {
                    newValue = handler;
                    ProfileSaveReceivedHandler oldValue = (ProfileSaveReceivedHandler)Delegate.Combine(newValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref profileSaveReceived, oldValue, newValue);
                }
                while (handler != newValue);
            }
            remove
            {
                ProfileSaveReceivedHandler handler = profileSaveReceived;
                ProfileSaveReceivedHandler newValue;
                do
                {
                    newValue = handler;
                    ProfileSaveReceivedHandler oldValue = (ProfileSaveReceivedHandler)Delegate.Remove(newValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref profileSaveReceived, oldValue, newValue);
                }
                while (handler != newValue);
            }
        }

        /// <summary>
        /// 測定データ取得
        /// </summary>
        public event MeasureReceivedHandler MeasureReceived
        {
            // Same pattern as ProfileReceived. This event is raised once the Measure reply of a
            // measure request has been parsed, with status already set to None.
            add
            {
                MeasureReceivedHandler handler = measureReceived;
                MeasureReceivedHandler newValue;
                do
                {
                    newValue = handler;
                    MeasureReceivedHandler oldValue = (MeasureReceivedHandler)Delegate.Combine(newValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref measureReceived, oldValue, newValue);
                }
                while (handler != newValue);
            }
            remove
            {
                MeasureReceivedHandler handler = measureReceived;
                MeasureReceivedHandler newValue;
                do
                {
                    newValue = handler;
                    MeasureReceivedHandler oldValue = (MeasureReceivedHandler)Delegate.Remove(newValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref measureReceived, oldValue, newValue);
                }
                while (handler != newValue);
            }
        }

        /// <summary>
        /// 測定データ消去
        /// </summary>
        public event MeasureDelReceivedHandler MeasureDelReceived
        {
            // Same pattern as ProfileReceived. This event is raised when the MeasureDel reply has
            // been parsed successfully.
            add
            {
                MeasureDelReceivedHandler handler = measureDelReceived;
                MeasureDelReceivedHandler newValue;
                do
                {
                    newValue = handler;
                    MeasureDelReceivedHandler oldValue = (MeasureDelReceivedHandler)Delegate.Combine(newValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref measureDelReceived, oldValue, newValue);
                }
                while (handler != newValue);
            }
            remove
            {
                MeasureDelReceivedHandler handler = measureDelReceived;
                MeasureDelReceivedHandler newValue;
                do
                {
                    newValue = handler;
                    MeasureDelReceivedHandler oldValue = (MeasureDelReceivedHandler)Delegate.Remove(newValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref measureDelReceived, oldValue, newValue);
                }
                while (handler != newValue);
            }
        }

        /// <summary>
        /// EEPROM取得
        /// </summary>
        public event EepromGetReceivedHandler EepromGetReceived
        {
            // Same pattern as ProfileReceived. This event is raised after the EEPROM address walk
            // finishes and the collected bytes have been turned into eepromsOld.
            add
            {
                EepromGetReceivedHandler handler = eepromGetReceived;
                EepromGetReceivedHandler newValue;
                do
                {
                    newValue = handler;
                    EepromGetReceivedHandler oldValue = (EepromGetReceivedHandler)Delegate.Combine(newValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref eepromGetReceived, oldValue, newValue);
                }
                while (handler != newValue);
            }
            remove
            {
                EepromGetReceivedHandler handler = eepromGetReceived;
                EepromGetReceivedHandler newValue;
                do
                {
                    newValue = handler;
                    EepromGetReceivedHandler oldValue = (EepromGetReceivedHandler)Delegate.Remove(newValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref eepromGetReceived, oldValue, newValue);
                }
                while (handler != newValue);
            }
        }

        /// <summary>
        /// EEPROM設定
        /// </summary>
        public event EepromSetReceivedHandler EepromSetReceived
        {
            // Same pattern as ProfileReceived. This event is raised when the last pending entry of
            // eepromsSets has been written and acknowledged.
            add
            {
                EepromSetReceivedHandler handler = eepromSetReceived;
                EepromSetReceivedHandler newValue;
                do
                {
                    newValue = handler;
                    EepromSetReceivedHandler oldValue = (EepromSetReceivedHandler)Delegate.Combine(newValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref eepromSetReceived, oldValue, newValue);
                }
                while (handler != newValue);
            }
            remove
            {
                EepromSetReceivedHandler handler = eepromSetReceived;
                EepromSetReceivedHandler newValue;
                do
                {
                    newValue = handler;
                    EepromSetReceivedHandler oldValue = (EepromSetReceivedHandler)Delegate.Remove(newValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref eepromSetReceived, oldValue, newValue);
                }
                while (handler != newValue);
            }
        }
        
        /// <summary>
        /// ファームウェア更新
        /// </summary>
        public event FirmwareUpdateReceivedHandler FirmwareUpdateReceived
        {
            // Same pattern as ProfileReceived. This event is raised only after the Reset reply
            // succeeds, the last step of start, erase, write, verify and reset.
            add
            {
                FirmwareUpdateReceivedHandler handler = this.firmwareReceived;
                FirmwareUpdateReceivedHandler newValue;
                do
                {
                    newValue = handler;
                    FirmwareUpdateReceivedHandler oldValue = (FirmwareUpdateReceivedHandler)Delegate.Combine(newValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.firmwareReceived, oldValue, newValue);
                }
                while (handler != newValue);
            }
            remove
            {
                FirmwareUpdateReceivedHandler handler = this.firmwareReceived;
                FirmwareUpdateReceivedHandler newValue;
                do
                {
                    newValue = handler;
                    FirmwareUpdateReceivedHandler oldValue = (FirmwareUpdateReceivedHandler)Delegate.Remove(newValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.firmwareReceived, oldValue, newValue);
                }
                while (handler != newValue);
            }
        }

        /// <summary>
        /// エラー
        /// </summary>
        public event DataReceivedErrorHandler DataReceivedError
        {
            // Same pattern as ProfileReceived. Every failure path raises this event: parse errors,
            // rejected base info, timeouts, write exceptions and unexpected response kinds.
            add
            {
                DataReceivedErrorHandler handler = this.dataReceivedError;
                DataReceivedErrorHandler newValue;
                do
                {
                    newValue = handler;
                    DataReceivedErrorHandler oldValue = (DataReceivedErrorHandler)Delegate.Combine(newValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dataReceivedError, oldValue, newValue);
                }
                while (handler != newValue);
            }
            remove
            {
                DataReceivedErrorHandler handler = this.dataReceivedError;
                DataReceivedErrorHandler newValue;
                do
                {
                    newValue = handler;
                    DataReceivedErrorHandler oldValue = (DataReceivedErrorHandler)Delegate.Remove(newValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dataReceivedError, oldValue, newValue);
                }
                while (handler != newValue);
            }
        }
        #endregion

        #region シリアル通信制御
        /// <summary>
        /// コールバック [Timer処理]
        /// </summary>
        /// <param name="state"></param>
        private void linkCheckCallback(object state)
        {
            // タイムアウト条件
            if (ComuState == AnalysisDefine.ComuStatus.Wait)
            {
                // Runs every 100 ms, and only while a request is waiting. sendTime is reset by
                // Init, by each read, and by the retry paths, so the elapsed time is measured from
                // the last activity.
                TimeSpan elapsed = DateTime.Now.Subtract(sendTime);
                // IsTimeout writes a debug log each time it returns true. The error path sets the
                // status to Error, so this check stops and the timeout is reported once per
                // request.
                if (IsTimeout(elapsed))
                {
                    // A wired timeout may be retried once over infrared through CommandCheck. An
                    // infrared timeout may resend the saved command once through
                    // CommandCheckInfrared. If neither retry applies, the request fails.
                    if (comuMode == AnalysisDefine.ComuModes.BlueTooth)
                    {
                        // 有線通信のコマンド送信チェック
                        if (CommandCheck())
                        {
                            // CommandCheck has already reset sendTime and sent the infrared
                            // battery command, so the request keeps waiting and the next timeout
                            // is measured from that send.
                            return;
                        }
                    }
                    else if (comuMode == AnalysisDefine.ComuModes.Infrared)
                    {
                        // 赤外線通信処理
                        if (CommandCheckInfrared())
                        {
                            return;
                        }
                    }

                    // タイムアウトにより失敗
                    comuStatus = AnalysisDefine.ComuStatus.Error;
                    // For example, with TimeoutSecond set to 5 and no reply, the first tick after
                    // 5 seconds have passed reaches this point. The status becomes Error and the
                    // handler receives the timeout message.
                    msgDispInfo.MessageId = Properties.XaiConnectResources.E_COMU_TIMEOUT_RESPONSE;
                    dataReceivedError(LastMsgDispInfo);
                }
            }
        }

        /// <summary>
        /// タイムアウト判定
        /// </summary>
        /// <param name="ts"></param>
        /// <returns></returns>
        private bool IsTimeout(TimeSpan ts)
        {
            // ログ情報
            OutputLogInfo logInfo = new OutputLogInfo();
            // Erase gets its own longer limit because it can take longer than a normal reply. This
            // check comes before the detector-type check, so it applies to every detector.
            if (commandKind == AnalysisDefine.CommandKinds.FirmwareErase)
            {
                // ファイル消去
                if (ts.TotalSeconds > appInfo.AppConfigInfo.ComuInfo.EraseTimeoutSecond)
                {
                    // The comparison is strict. With an erase limit of 30, a gap of exactly 30.0
                    // seconds is not yet a timeout, and the first 100 ms tick past it is.
                    logInfo.DebugString = Properties.TelvaTixResources.M_D_COMU_TIMEOUT_2;
                    commonLib.OutputDebugLog(logInfo);
                    return true;
                }
            }
            else if (detectorType == CommonEnum.DataTypes.Type304)
            {
                // [GP-SI検知器]
                if (ts.TotalSeconds > appInfo.AppConfigInfo.ComuInfo.TimeoutSecond2)
                {
                    // Type304 uses TimeoutSecond2 instead of the general limit for every command
                    // kind except erase.
                    logInfo.DebugString = Properties.TelvaTixResources.M_D_COMU_TIMEOUT_3;
                    commonLib.OutputDebugLog(logInfo);
                    return true;
                }
            }
            else
            {
                // 上記が以外
                if (ts.TotalSeconds > appInfo.AppConfigInfo.ComuInfo.TimeoutSecond)
                {
                    // For any other detector type, including the default value Open assigns, the
                    // general TimeoutSecond limit applies.
                    logInfo.DebugString = Properties.TelvaTixResources.M_D_COMU_TIMEOUT;
                    commonLib.OutputDebugLog(logInfo);
                    return true;
                }
            }
            // No limit was exceeded, so the timer keeps waiting.
            return false;
        }

        /// <summary>
        /// コールバック [受信スレッド]
        /// </summary>
        /// <param name="state"></param>
        private static void linkCallback(object state)
        {
            (state as ComuSerialPort).linkCallback();
        }

        /// <summary>
        /// 送信 [コマンド送信]
        /// </summary>
        /// <param name="bdata">送信データ</param>
        private void Send(byte[] bdata)
        {
            // Send runs on whichever thread calls it: the caller for the first command of a
            // request, the reading thread for commands sent from reply handlers, and the timer
            // thread for retries. Any partial frame in cache is dropped before the write, so
            // leftover bytes from an earlier reply are not joined to the new one.
            try
            {
                // シリアルポートが開いていない場合
                if (serialPort == null)
                {
                    // A null port sends nothing and raises no event. The status stays Wait, so the
                    // timer reports a timeout once the limit passes.
                    return;
                }

                // ログ出力
                analysisComu.OutputDebugLogCommand(bdata);

                // 送信キャッシュ削除
                this.cache = null;

                // 送信
                this.serialPort.Write(bdata, 0, bdata.Length);
            }
            catch (Exception ex)
            {
                // タイムアウト (COR_E_TIMEOUT)
                if (ex.HResult == -2146233083)
                {
                    // エラーメッセージ表示
                    comuStatus = AnalysisDefine.ComuStatus.Error;
                    // A write timeout reports the response-timeout message without the exception
                    // log. Any other exception, such as writing to a closed port, is logged and
                    // reported with the start-error message.
                    msgDispInfo.MessageId = Properties.XaiConnectResources.E_COMU_TIMEOUT_RESPONSE;
                    dataReceivedError(LastMsgDispInfo);
                }
                else
                {
                    // 例外発生時の共通処理
                    commonLib.ExecExceptionNoMessage(ex, Properties.TelvaTixResources.E_COMU_START);

                    // エラーメッセージ表示
                    comuStatus = AnalysisDefine.ComuStatus.Error;
                    msgDispInfo.MessageId = Properties.TelvaTixResources.E_COMU_START;
                    dataReceivedError(LastMsgDispInfo);
                }
            }
        }

        /// <summary>
        /// 受信 [処理本体]
        /// </summary>
        private void linkCallback()
        {
            try
            {
                // The loop polls BytesToRead with no sleep, so while the port is open and idle
                // this thread spins continuously. It exits only when serialPort becomes null or
                // the thread is aborted, and the outer catch swallows the abort.
                while (true)
                {
                    // シリアルポートが開いていない場合
                    if (serialPort == null)
                    {
                        return;
                    }

                    // While the port is closed but not null, the loop keeps passing through this
                    // check without reading. This is how it waits across a Close followed by Open.
                    if (this.serialPort != null && this.serialPort.IsOpen)
                    {
                        try
                        {
                            // サイズ取得 受信バイト数
                            int bytesToRead = serialPort.BytesToRead;

                            // 読み込んだデータの配列
                            byte[] bytes = new byte[bytesToRead];

                            // 取得済みのバイト数
                            int size = 0;

                            // 受信バイト数以上データが来るまで受信を待つ
                            while (size < bytesToRead)
                            {
                                // 制現在時刻を保存
                                this.sendTime = DateTime.Now;

                                // Read blocks until data arrives or ReadTimeout expires; sendTime
                                // is refreshed before each read so the timer does not count a
                                // frame that is still arriving as a timeout.
                                int readByte = this.serialPort.Read(bytes, size, (bytesToRead - size));
                                // Read can return fewer bytes than asked. For example, with 10
                                // bytes available, a first Read of 6 leaves size at 6, and the
                                // next call asks for the remaining 4 at offset 6.
                                size += readByte;
                            }
                            // Received is called again while it returns false. Each false return
                            // leaves bytes holding the leftover tail after the completed frame, so
                            // several frames arriving in one read are handled one by one.
                            if (bytesToRead > 0)
                            {
                                // Received gets the local array by ref and, when a frame ends
                                // partway through it, replaces the array with only the bytes after
                                // that frame.
                                bool finished;
                                do
                                {
                                    // 残ったデータがあれば再起で解析
                                    finished = Received(ref bytes);
                                } while (!finished);
                            }
                        }
                        catch (Exception ex)
                        {
                            // 例外発生時の共通処理
                            commonLib.ExecExceptionNoMessage(ex, Properties.TelvaTixResources.E_COMU_START);
                        }
                    }
                }
            }
            catch
            {
                // 何もしません
            }
        }

        /// <summary>
        /// 受信 [コマンド解析]
        /// </summary>
        /// <param name="bdata">受信データ</param>
        private bool Received(ref byte[] bdata)
        {
            // データキャッシュ作成
            if (this.cache == null)
            {
                // The first chunk of a frame is copied, not referenced, because bdata is resized
                // and reused by the caller for leftover data.
                this.cache = new byte[bdata.Length];
                Array.Copy(bdata, 0, this.cache, 0, bdata.Length);
            }
            else
            {
                // The earlier cached length is saved before the resize because it becomes the
                // offset for the copy.
                int cachedLength = this.cache.Length;
                // Appends the new chunk after the bytes already cached. For example, a 6-byte
                // cache plus a 4-byte chunk gives a 10-byte cache with the chunk at offset 6.
                Array.Resize(ref this.cache, this.cache.Length + bdata.Length);
                Array.Copy(bdata, 0, this.cache, cachedLength, bdata.Length);
            }

            // バイトデータ長でない場合
            if (this.cache.Length < 4)
            {
                // With fewer than 4 bytes cached the frame length cannot be read yet. The bytes
                // stay in cache, and true ends the caller's loop until the next read appends more.
                return true;
            }

            // SIZE取得
            uint size;
            // The frame length is read with the layout of the current mode, so a reply that
            // arrives after a switch to infrared is measured with the infrared layout.
            if (comuMode == AnalysisDefine.ComuModes.BlueTooth)
            {
                // GetSize returns the total frame length in bytes, which the code below compares
                // with the whole cache length. The infrared layout has its own size reader.
                size = this.analysisComu.GetSize(this.cache);
            }
            else
            {
                size = this.analysisComu.GetSizeInfrared(this.cache);
            }

            // ログ出力
            OutputLogInfo logInfo = new OutputLogInfo();
            // The log records how many bytes are cached against the expected frame size, which
            // shows whether a frame is split or joined with the next.
            logInfo.DebugString = Properties.TelvaTixResources.M_D_RECV_PREFIX
                                + this.cache.Length.ToString()
                                + Properties.TelvaTixResources.M_D_EXPECTED_SIZE
                                + size.ToString();
            commonLib.OutputDebugLog(logInfo);

            // 残りデータがある場合 [データ再解析]
            if (this.cache.Length > (int)size)
            {
                // For example, with 14 bytes cached and a size of 10, the leftover length is 4.
                // Bytes 10 to 13 move into bdata, the cache is cut to 10 and handled, and false
                // makes the caller pass the 4 bytes back in as the start of a new cache.
                int leftoverLength = (int)(this.cache.Length - size);

                // 余ったデータを取得
                Array.Resize(ref bdata, leftoverLength);
                // The leftover bytes are copied out before the cache is shortened; the order
                // matters because the resize below drops them.
                Array.Copy(this.cache, (int)size, bdata, 0, leftoverLength);

                // バッファサイズで切断
                Array.Resize(ref this.cache, (int)size);

                // コマンド処理
                Response(this.cache);

                // 再解析準備
                this.cache = null;

                // 未解析データあり
                return false;
            }
            // 複数送信でない場合 [データ処理]
            else
            {
                // A shorter cache means the frame is incomplete; it stays cached and the next read
                // appends to it.
                if (this.cache.Length == (int)size)
                {
                    // コマンド処理
                    Response(this.cache);

                    // 再解析準備
                    this.cache = null;

                    // 終了
                    return true;
                }
                else
                {
                    // このまま受信を続ける
                    return true;
                }
            }
        }
        #endregion

        #region イベント制御
        /// <summary>
        /// 初期化
        /// </summary>
        private void Init()
        {
            // 送信時刻
            sendTime = DateTime.Now;

            // ステータス
            comuStatus = AnalysisDefine.ComuStatus.Wait;
            // Clearing the message means a later report carries only the text set during this
            // request. Resetting to wired mode and clearing sendCommandSave stops a retry of the
            // previous request from carrying over.
            msgDispInfo.MessageId = string.Empty;

            // 通信モード
            comuMode = AnalysisDefine.ComuModes.BlueTooth;

            // 赤外線通信用の保管データ
            this.sendCommandSave = null;
        }

        #region 送信処理 [コマンド作成]
        /// <summary>
        /// コマンド送信 [データ指定なし]
        /// </summary>
        private void SendCommand(AnalysisDefine.CommandKinds cmdKind)
        {
            // 送信コマンド
            byte[] data = new byte[0];
            // The command has no payload. The frame layout follows comuMode, so the same kind is
            // built as a wired frame at the start and as an infrared frame after CommandCheck
            // switches modes.
            byte[] bdata;
            if (comuMode == AnalysisDefine.ComuModes.BlueTooth)
            {
                this.analysisComu.CreateCommand(cmdKind, data, out bdata);
            }
            else
            {
                this.analysisComu.CreateCommandInfrared(cmdKind, data, out bdata);
            }
            // commandKind is recorded before the write so that IsTimeout applies the erase limit
            // as soon as an erase is sent.
            this.commandKind = cmdKind;

            // 送信
            Send(bdata);
        }

        /// <summary>
        /// コマンド送信 [フラグ保護]
        /// </summary>
        private void SendCommandFlgProtect(AnalysisDefine.CommandKinds cmdKind)
        {
            // 0xa5, 0xa5 is sent as the payload of the start and reset commands; the payload
            // meaning is defined by the device protocol.
            byte[] data = new byte[] { 0xa5, 0xa5 };
            // Start and reset frames are always built with the wired layout, whatever comuMode is.
            // The firmware update never switches to infrared, because CommandCheck does not
            // include it.
            byte[] bdata;
            this.analysisComu.CreateCommand(cmdKind, data, out bdata);
            this.commandKind = cmdKind;

            // 送信
            Send(bdata);
        }

        /// <summary>
        /// コマンド送信 [ファイル書き込み]
        /// </summary>
        private void SendCommandFirmwareWrite()
        {
            // The file index advances right after the block is built, so FileDataIdx already
            // points at the next block when the write reply is checked.
            byte[] data = this.comuSerialPortFirmware.MakeFirmwareWriteData();
            this.comuSerialPortFirmware.NextFileDataIdx();
            byte[] bdata;
            // The write frame carries the block built above, and commandKind tells IsTimeout to
            // use the normal limit again rather than the erase limit.
            this.analysisComu.CreateCommand(AnalysisDefine.CommandKinds.FirmwareWrite, data, out bdata);
            this.commandKind = AnalysisDefine.CommandKinds.FirmwareWrite;

            // 送信
            Send(bdata);
        }

        /// <summary>
        /// コマンド送信 [検証コマンド送信処理]
        /// </summary>
        private void SendCommandFirmwareVerify()
        {
            // The verify payload comes from the firmware helper; only after its reply succeeds
            // does the update move on to reset.
            byte[] data = this.comuSerialPortFirmware.MakeFirmwareVerifyData();
            byte[] bdata;
            this.analysisComu.CreateCommand(AnalysisDefine.CommandKinds.FirmwareVerify, data, out bdata);
            this.commandKind = AnalysisDefine.CommandKinds.FirmwareVerify;

            // 送信
            Send(bdata);
        }

        /// <summary>
        /// コマンド送信 [赤外線EEPROM取得コマンド]
        /// </summary>
        private void SendCommandEepromGetInfrared()
        {
            // Starting a read resets the collected replies and the address record, so the walk
            // begins empty.
            this.eepromsGets = new List<DataEeprom>();

            this.eepromSetData = new DataEeprom();
            byte[] eepromAddr;
            // The walk starts at the first copy (index 0) of the column.
            this.managerAddress.GetEepromAddress(this.detectorType,
                                                 this.eepromGetColumn,
                                                 0,
                                                 out eepromAddr);

            // The frame is kept in sendCommandSave so that CommandCheckInfrared can resend it once
            // if no reply arrives. Each later infrared EEPROM send replaces it.
            this.sendCommandSave = this.comuSerialPortInfrared.SendCommandEepromGet(eepromAddr);
            this.commandKind = AnalysisDefine.CommandKinds.EepromGetInfrared;
            this.Send(sendCommandSave);

            // アドレス登録
            this.eepromSetData.Address = eepromAddr;
        }

        /// <summary>
        /// コマンド送信 [赤外線EEPROM取得コマンド]
        /// </summary>
        private void SendCommandEepromGetInfrared(byte[] type)
        {
            // This overload continues a walk already in progress. eepromsGets keeps growing, and
            // only the current address is updated for the next reply to use.
            this.sendCommandSave = this.comuSerialPortInfrared.SendCommandEepromGet(type);
            this.commandKind = AnalysisDefine.CommandKinds.EepromGetInfrared;
            this.Send(sendCommandSave);

            // アドレス登録
            this.eepromSetData.Address = type;
        }

        /// <summary>
        /// コマンド送信 [赤外線EEPROM設定コマンド]
        /// </summary>
        private void SendCommandEepromSetInfrared()
        {
            // eepromsSets is passed by ref and the saved frame is kept for one infrared resend, in
            // the same way as the infrared get.
            this.sendCommandSave = this.comuSerialPortInfrared.SendCommandEepromSet(ref eepromsSets);
            this.commandKind = AnalysisDefine.CommandKinds.EepromSetInfrared;
            this.Send(sendCommandSave);
        }

        /// <summary>
        /// コマンド送信 [有線EEPROM取得コマンド]
        /// </summary>
        private void SendCommandEepromGet()
        {
            // The wired read resets eepromsGets and eepromSetData just as the infrared one does,
            // but it does not fill sendCommandSave. A wired timeout is handled by CommandCheck
            // instead.
            this.eepromsGets = new List<DataEeprom>();

            this.eepromSetData = new DataEeprom();
            byte[] eepromAddr;
            this.managerAddress.GetEepromAddress(this.detectorType,
                                                 this.eepromGetColumn,
                                                 0,
                                                 out eepromAddr);

            // 有線モードのEEPROM取得コマンドフレー次取得
            byte[] cmdGet = comuSerialPortMente.SendCommandEepromGet(eepromAddr);
            this.commandKind = AnalysisDefine.CommandKinds.EepromGet;
            this.Send(cmdGet);

            // アドレス登録
            this.eepromSetData.Address = eepromAddr;
            // Value is set to 0xff after the command has been sent; the next reply overwrites it
            // with chk.
            this.eepromSetData.Value = 0xff;
        }

        /// <summary>
        /// コマンド送信 [有線EEPROM取得コマンド]
        /// </summary>
        private void SendCommandEepromGet(byte[] adata)
        {
            // 有線モードのEEPROM取得コマンドフレー次取得
            byte[] cmdGet = comuSerialPortMente.SendCommandEepromGet(adata);
            // This overload updates only the address. Value is overwritten with the check byte
            // when the reply for this address is handled.
            this.commandKind = AnalysisDefine.CommandKinds.EepromGet;
            this.Send(cmdGet);

            // アドレス登録
            this.eepromSetData.Address = adata;
        }

        /// <summary>
        /// コマンド送信 [有線EEPROM設定コマンド]
        /// </summary>
        private void SendCommandEepromSet()
        {
            // The wired set takes eepromsSets by ref; RecvResponseEepromSave sends again while the
            // list still holds entries.
            byte[] cmdSet = comuSerialPortMente.SendCommandEepromSet(ref this.eepromsSets);
            this.commandKind = AnalysisDefine.CommandKinds.EepromSet;
            this.Send(cmdSet);
        }

        /// <summary>
        /// コマンド送信 [プロファイル保存コマンド]
        /// </summary>
        private void SendCommandProfileSave()
        {
            // The wired profile save frame is built from profileSave. The specific save is sent
            // only after this reply parses successfully.
            byte[] cmdSave = comuSerialPortSetting.SendCommandProfileSave(profileSave);
            this.commandKind = AnalysisDefine.CommandKinds.ProfileSave;
            this.Send(cmdSave);
        }

        /// <summary>
        /// コマンド送信 [スペシフィック保存コマンド]
        /// </summary>
        private void SendCommandSpecificSave()
        {
            byte[] cmdSave = comuSerialPortSetting.SendCommandSpecificSave(profileSave);
            this.commandKind = AnalysisDefine.CommandKinds.SpecificSave;
            this.Send(cmdSave);
        }

        /// <summary>
        /// コマンド送信 [プロファイル保存コマンド]
        /// </summary>
        private void SendCommandProfileSave702Infrared()
        {
            // Unlike the infrared EEPROM sends, this frame is not kept in sendCommandSave.
            byte[] cmdSave = comuSerialPortSetting.SendCommandProfileSave702Infrared(profileSave);
            this.commandKind = AnalysisDefine.CommandKinds.ProfileSave702Infrared;
            this.Send(cmdSave);
        }

        /// <summary>
        /// コマンド送信 [スペシフィック保存コマンド] GP-702検知器
        /// </summary>
        private void SendCommandSpecificSave702Infrared()
        {
            byte[] cmdSave = comuSerialPortSetting.SendCommandSpecificSave702Infrared(profileSave);
            this.commandKind = AnalysisDefine.CommandKinds.SpecificSave702Infrared;
            this.Send(cmdSave);
        }
        #endregion

        #region 受信処理 [コマンド解析]
        /// <summary>
        /// コマンド送信チェック
        /// </summary>
        private bool CommandCheck()
        {
            // 赤外線通信で再送する要求
            if (this.requestMode == AnalysisDefine.RequestModes.Profile
             || this.requestMode == AnalysisDefine.RequestModes.ProfileSave
             || this.requestMode == AnalysisDefine.RequestModes.EepromGet
             || this.requestMode == AnalysisDefine.RequestModes.EepromSet)
            {
                // 初期化
                sendTime = DateTime.Now;

                // 赤外線モードへ変更
                this.comuMode = AnalysisDefine.ComuModes.Infrared;

                // 検知器情報
                this.SendCommand(AnalysisDefine.CommandKinds.BatteryInfrared);
                // The battery command goes out with the infrared layout because comuMode has just
                // changed. Since the mode is now infrared, a second timeout for this request goes
                // through CommandCheckInfrared instead.
                return true;
            }
            // Measure, MeasureDel and FirmwareUpdate are not switched to infrared, so a timeout in
            // those modes becomes an error at once.
            return false;
        }

        /// <summary>
        /// コマンド送信チェック [赤外線通信]
        /// </summary>
        private bool CommandCheckInfrared()
        {
            // sendCommandSave is cleared after one resend, so each saved infrared command is
            // retried at most once before the timeout is reported.
            if (this.sendCommandSave != null)
            {
                // 初期化
                sendTime = DateTime.Now;

                // 送信
                this.Send(sendCommandSave);

                // 終了
                this.sendCommandSave = null;
                // The resend resets sendTime, so the retried command gets a full timeout period of
                // its own.
                return true;
            }
            return false;
        }

        /// <summary>
        /// 応答取得
        /// </summary>
        /// <param name="bdata">受信データ</param>
        private void Response(byte[] bdata)
        {
            // ステータスバイト
            AnalysisDefine.ResponseKinds resKind;
            byte[] resData;

            // コマンド解析
            AnalysisDefine.ResponseError ret;
            // The parser is picked from the current mode, in the same way as the frame length in
            // Received.
            if (comuMode == AnalysisDefine.ComuModes.Infrared)
            {
                // 赤外線
                ret = this.analysisComu.GetResponseDataInfrared(bdata, out resKind, out resData);
            }
            else
            {
                // シリアル
                ret = this.analysisComu.GetResponseData(bdata, out resKind, out resData);
            }
            // A frame that does not parse ends the request with the protocol error, whichever step
            // it belonged to.
            if (ret != AnalysisDefine.ResponseError.OK)
            {
                // エラーを通知
                comuStatus = AnalysisDefine.ComuStatus.Error;
                msgDispInfo.MessageId = Properties.XaiConnectResources.E_COMU_INVALID_PROTOCOL;
                dataReceivedError(LastMsgDispInfo);
                return;
            }

            // 正常応答でない場合は抜ける
            if (resKind < AnalysisDefine.ResponseKinds.Normal)
            {
                // Reply kinds below Normal are dropped with no event and no new command. The
                // status stays Wait, so the timer times out unless a normal reply follows.
                return;
            }

            // 要求別の応答処理
            switch (this.requestMode)
            {
                // Only the profile request splits its handling by mode here. The other request
                // modes handle their infrared replies inside one handler, through separate
                // response kinds.
                case AnalysisDefine.RequestModes.Profile:        // プロファイル [正常]
                    if (comuMode == AnalysisDefine.ComuModes.Infrared)
                    {
                        // 赤外線
                        RecvResponseProfileInfrared(resKind, resData);
                    }
                    else
                    {
                        // シリアル
                        RecvResponseProfile(resKind, resData);
                    }
                    break;

                case AnalysisDefine.RequestModes.ProfileSave:    // プロファイル保存
                    RecvResponseProfileSave(resKind, resData);
                    break;

                case AnalysisDefine.RequestModes.Measure:        // 測定データ年月日取得
                    RecvResponseMeasure(resKind, resData);
                    break;

                case AnalysisDefine.RequestModes.MeasureDel:     // 測定データ消去
                    RecvResponseMeasureDel(resKind, resData);
                    break;

                case AnalysisDefine.RequestModes.EepromGet:      // EEPROM取得
                    RecvResponseEeprom(resKind, resData);
                    break;

                case AnalysisDefine.RequestModes.EepromSet:      // EEPROM設定
                    RecvResponseEepromSave(resKind, resData);
                    break;

                case AnalysisDefine.RequestModes.FirmwareUpdate: // ファームウェア更新
                    RecvResponseFirmwareUpdate(resKind, resData);
                    break;

                default:                                        // 上記以外のリクエスト
                    comuStatus = AnalysisDefine.ComuStatus.Error;
                    // LastMsgDispInfo returns msgDispInfo itself, so this sets the message that is
                    // reported.
                    LastMsgDispInfo.MessageId = Properties.XaiConnectResources.E_SYSTEM_EXEC_ERROR; 
                    // The message is set before the event, so the handler receives the
                    // system-error text.
                    dataReceivedError(LastMsgDispInfo);
                    break;
            }
        }

        /// <summary>
        /// 応答取得 [有線通信] [プロファイル]
        /// </summary>
        /// <param name="adata"></param>
        private void RecvResponseProfile(AnalysisDefine.ResponseKinds resKind, byte[] adata)
        {
            switch (resKind)
            {
                // The wired profile read runs in three steps: base info, then profile, then
                // specific information, each sent from the previous reply.
                case AnalysisDefine.ResponseKinds.BaseInfo:                // 基本情報
                    if (CheckCommunicationStatus(adata) == false)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        // No message is set here because CheckCommunicationStatus has already
                        // stored the reason in msgDispInfo.
                        dataReceivedError(LastMsgDispInfo);
                    }
                    else
                    {
                        // プロファイル要求
                        SendCommand(AnalysisDefine.CommandKinds.Profile);
                    }
                    break;

                case AnalysisDefine.ResponseKinds.Profile:                 // プロファイル
                    if (comuSerialPortSetting.GetDataProfileInfo(resKind, adata, out profile) == false)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                    }
                    else
                    {
                        // The serial number is exposed through ResSN as soon as the profile
                        // parses, before the specific step finishes.
                        detectorSN = this.profile.DetectorSN;

                        // スペシフィック情報
                        SendCommand(AnalysisDefine.CommandKinds.Specific);
                    }
                    break;

                case AnalysisDefine.ResponseKinds.Specific:                // スペシフィック
                    if (comuSerialPortSetting.GetDataSpecificInfo(adata, ref this.profile) == false)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                    }
                    else
                    {
                        // The status is set to None before the event is raised, so the timer stops
                        // checking and ComuState reads as idle inside the handler.
                        comuStatus = AnalysisDefine.ComuStatus.None;

                        // 取得完了
                        profileReceived((this.profile.Clone() as ProfileInfo) as ProfileInfo);
                    }
                    break;

                default:
                    comuStatus = AnalysisDefine.ComuStatus.Error;
                    // Any other reply kind during a wired profile read ends the request with the
                    // response-error message.
                    msgDispInfo.MessageId = Properties.TelvaTixResources.M_E_COMU_RESPONSE;
                    dataReceivedError(LastMsgDispInfo);
                    break;
            }
        }

        /// <summary>
        /// 応答取得 [赤外線通信] [プロファイル]
        /// </summary>
        /// <param name="resKind"></param>
        /// <param name="adata"></param>
        private void RecvResponseProfileInfrared(AnalysisDefine.ResponseKinds resKind, byte[] adata)
        {
            // The infrared profile read starts with the battery reply from CommandCheck. The
            // profile's detector type then decides the next step: an EEPROM walk for Type707,
            // profile and specific commands for Type702, and nothing further for Type333 or
            // Type304.
            CommonEnum.DataTypes dataType;
            switch (resKind)
            {
                case AnalysisDefine.ResponseKinds.BatteryInfrared:         // 電池情報
                    if (comuSerialPortInfrared.GetDataBatteryInfo(adata) == false)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                    }
                    else
                    {
                        // プロファイル
                        SendCommand(AnalysisDefine.CommandKinds.Profile);
                    }
                    break;

                case AnalysisDefine.ResponseKinds.Profile:                 // プロファイル
                    dataType = comuSerialPortSetting.GetProfileInfoDataType(resKind, adata);
                    // For Type333 and Type304 no branch sends anything or raises an event, so the
                    // request ends when the timer reports a timeout.
                    if (dataType == CommonEnum.DataTypes.Type707)
                    {
                        // Setting the column to PrfData1 makes the EEPROM walk start at the
                        // profile data addresses.
                        this.eepromGetColumn = CommonEnum.EepromColumn.PrfData1;

                        // EEPROM [GP検知器]
                        SendCommandEepromGetInfrared();
                    }
                    else if (dataType == CommonEnum.DataTypes.Type702)
                    {
                        // プロファイル [GP-702検知器]
                        SendCommand(AnalysisDefine.CommandKinds.Profile702Infrared);
                    }
                    else if (dataType != CommonEnum.DataTypes.Type333
                          && dataType != CommonEnum.DataTypes.Type304)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        LastMsgDispInfo.MessageId = Properties.XaiConnectResources.E_COMU_INVALID_PROTOCOL;
                        dataReceivedError(LastMsgDispInfo);
                    }
                    break;

                case AnalysisDefine.ResponseKinds.EepromGetInfrared:        // 赤外線EEPROM取得
                    byte chk;
                    if (comuSerialPortMente.GetDataEepromGet(adata, ref this.eepromsGets, out chk) == false)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                        break;
                    }

                    // The infrared profile read walks EEPROM addresses as GP_702 regardless of the
                    // detected type, using the last address and the returned check byte to find
                    // the next one.
                    byte[] addrOld = this.eepromSetData.Address;
                    this.eepromSetData.Value = chk;

                    byte[] addrNew;
                    if (this.managerAddress.GetEepromNext(CommonEnum.DataTypes.Type702,
                                                          addrOld,
                                                          this.eepromSetData.Value,
                                                          out addrNew) == true)
                    {
                        // Each reply sends the next address until GetEepromNext returns false, so
                        // there is one command per address.
                        SendCommandEepromGetInfrared(addrNew);
                        break;
                    }

                    // 応答解析
                    comuSerialPortInfrared.SetResProfileInfo(this.eepromsGets, out this.profile);
                        
                    // The profile is built from all the collected EEPROM replies, and its serial
                    // number is exposed through ResSN.
                    detectorSN = this.profile.DetectorSN;

                    // 取得情報
                    comuStatus = AnalysisDefine.ComuStatus.None;
                    // The handler receives a clone, so its changes do not alter profile, which the
                    // Type707 save compares against.
                    profileReceived((this.profile.Clone() as ProfileInfo) as ProfileInfo);
                    break;

                case AnalysisDefine.ResponseKinds.Profile702Infrared:       // GP-702検知器のプロファイル取得
                    if (this.comuSerialPortSetting.GetDataProfileInfo(resKind, adata, out this.profile) == false)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                    }
                    else
                    {
                        this.detectorSN = this.profile.DetectorSN;

                        // スペシフィック情報
                        this.SendCommand(AnalysisDefine.CommandKinds.Specific702Infrared);
                    }
                    break;

                case AnalysisDefine.ResponseKinds.Specific702Infrared:      // GP-702検知器のスペシフィック取得
                    if (this.comuSerialPortSetting.GetDataSpecificInfo(adata, ref this.profile) == false)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                    }
                    else
                    {
                        comuStatus = AnalysisDefine.ComuStatus.None;

                        // 取得完了
                        this.profile = this.profile.Clone() as ProfileInfo;
                        // Here the field itself is replaced by the clone and that same object is
                        // passed, so changes the handler makes are seen by later uses of profile.
                        this.profileReceived(this.profile);
                    }
                    break;

                default:
                    comuStatus = AnalysisDefine.ComuStatus.Error;
                    this.msgDispInfo.MessageId = Properties.TelvaTixResources.M_E_COMU_RESPONSE;
                    this.dataReceivedError(LastMsgDispInfo);
                    break;
            }
        }

        /// <summary>
        /// 応答取得 [プロファイル保存]
        /// </summary>
        /// <param name="adata"></param>
        private void RecvResponseProfileSave(AnalysisDefine.ResponseKinds resKind, byte[] adata)
        {
            // The wired save sends profile then specific. After the infrared battery reply, the
            // save is chosen from profileSave.DetectorType: EEPROM writes for Type707, infrared
            // profile and specific saves for Type702.
            switch (resKind)
            {
                case AnalysisDefine.ResponseKinds.BaseInfo:                // 基本情報
                    if (this.CheckCommunicationStatus(adata) == false)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                    }
                    else
                    {
                        // プロファイル保存要求
                        SendCommandProfileSave();
                    }
                    break;

                case AnalysisDefine.ResponseKinds.BatteryInfrared:         // 電池情報
                    if (comuSerialPortInfrared.GetDataBatteryInfo(adata) == false)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                    }
                    else
                    {
                        // 保存データ作成
                        switch ((CommonEnum.DataTypes)profileSave.DetectorType)
                        {
                            // GP_1000 and GP_SI take no action here, so the request waits until
                            // the timer reports a timeout.
                            case CommonEnum.DataTypes.Type333:
                            case CommonEnum.DataTypes.Type304:
                                break;

                            case CommonEnum.DataTypes.Type707:
                                // A GP detector saves through EEPROM writes of the fields that
                                // differ from the last read profile; if nothing differs, the save
                                // completes without sending anything.
                                this.comuSerialPortInfrared.SetSendDataEeproms(this.profile, this.profileSave, out eepromsSets);
                                if (this.eepromsSets.Count > 0)
                                {
                                    // EEPROM[GP] - 設定コマンド要求
                                    SendCommandEepromSetInfrared();
                                }
                                else
                                {
                                    // Once the save has finished, profile becomes a copy of what
                                    // was saved, so the next Type707 save only writes fields
                                    // changed since then.
                                    this.profile = this.profileSave.Clone() as ProfileInfo;
                                    comuStatus = AnalysisDefine.ComuStatus.None;
                                    this.profileSaveReceived();
                                }
                                break;

                            case CommonEnum.DataTypes.Type702:
                                // プロファイル保存要求[GP-702検知器.赤外線] 
                                this.SendCommandProfileSave702Infrared();
                                break;

                            default:
                                comuStatus = AnalysisDefine.ComuStatus.Error;
                                LastMsgDispInfo.MessageId = Properties.XaiConnectResources.E_COMU_INVALID_PROTOCOL;
                                dataReceivedError(LastMsgDispInfo);
                                break;
                        }
                    }
                    break;

                case AnalysisDefine.ResponseKinds.ProfileSave:             // プロファイル保存
                    // 応答解析
                    if (comuSerialPortSetting.GetDataProfileInfoSave(adata,
                                                                     this.profileSave, out profile) == false)
                    {
                        // GetDataProfileInfoSave writes profile through out before its result is
                        // checked, so profile has already changed even when this branch reports an
                        // error.
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                    }
                    else
                    {
                        // スペシフィック保存
                        this.SendCommandSpecificSave();
                    }
                    break;

                case AnalysisDefine.ResponseKinds.SpecificSave:            // スペシフィック保存
                    // 応答解析
                    if (this.comuSerialPortSetting.GetDataSpecificInfoSave(adata,
                                                                           this.profileSave, ref profile) == false)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                    }
                    else
                    {
                        this.profile = this.profileSave.Clone() as ProfileInfo;
                        comuStatus = AnalysisDefine.ComuStatus.None;
                        profileSaveReceived();
                    }
                    break;

                case AnalysisDefine.ResponseKinds.EepromSetInfrared:       // EEPROM設定[赤外線]
                    // 応答解析
                    if (this.comuSerialPortMente.GetDataEepromSet(adata) == false)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                    }
                    else
                    {
                        // The infrared EEPROM set repeats until eepromsSets is empty, with one
                        // acknowledged write per reply.
                        if (this.eepromsSets.Count > 0)
                        {
                            // EEPROM[GP] - 設定コマンド要求
                            this.SendCommandEepromSetInfrared();
                        }
                        else
                        {
                            this.profile = this.profileSave.Clone() as ProfileInfo;
                            comuStatus = AnalysisDefine.ComuStatus.None;
                            this.profileSaveReceived();
                        }
                    }
                    break;

                case AnalysisDefine.ResponseKinds.ProfileSave702Infrared:  // プロファイル保存 [GP-702検知器]
                    // 応答解析
                    if (comuSerialPortSetting.GetDataProfileInfoSaveInfrared(adata) == false)
                    {
                        // The Type702 profile save reply is checked without profileSave; only the
                        // specific save after it compares against profileSave.
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                    }
                    else
                    {
                        // スペシフィック保存[GP-702検知器]
                        this.SendCommandSpecificSave702Infrared();
                    }
                    break;

                case AnalysisDefine.ResponseKinds.SpecificSave702Infrared: // スペシフィック保存 [GP-702検知器]
                    // 応答解析
                    if (this.comuSerialPortSetting.GetDataSpecificInfoSave(adata,
                                                                           this.profileSave, ref profile) == false)
                    {
                        // The Type702 specific save is checked by the same method as the wired
                        // specific save.
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                    }
                    else
                    {
                        this.profile = this.profileSave.Clone() as ProfileInfo;
                        comuStatus = AnalysisDefine.ComuStatus.None;
                        this.profileSaveReceived();
                    }
                    break;

                default:
                    comuStatus = AnalysisDefine.ComuStatus.Error;
                    msgDispInfo.MessageId = Properties.TelvaTixResources.M_E_COMU_RESPONSE;
                    dataReceivedError(LastMsgDispInfo);
                    break;
            }
        }

        /// <summary>
        /// 応答取得 [有線通信] [測定データ情報取得]
        /// </summary>
        /// <param name="adata"></param>
        private void RecvResponseMeasure(AnalysisDefine.ResponseKinds resKind, byte[] adata)
        {
            // The measure request is wired only: base info, then profile, then measure. The
            // profile read here is used to parse the measure data.
            switch (resKind)
            {
                case AnalysisDefine.ResponseKinds.BaseInfo:                // 基本情報
                    if (this.CheckCommunicationStatus(adata) == false)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                    }
                    else
                    {
                        // プロファイル要求
                        SendCommand(AnalysisDefine.CommandKinds.Profile);
                    }
                    break;

                case AnalysisDefine.ResponseKinds.Profile:                 // プロファイル
                    if (comuSerialPortSetting.GetDataProfileInfo(resKind, adata,
                                                                 out profile) == false)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                    } 
                    else
                    {
                        detectorSN = this.profile.DetectorSN;
                        // The detector type from the profile sets the timeout rule and the measure
                        // parsing for the rest of this request.
                        detectorType = (CommonEnum.DataTypes)this.profile.DetectorType;

                        // 測定データ数情報
                        SendCommand(AnalysisDefine.CommandKinds.Measure);
                    }
                    break;

                case AnalysisDefine.ResponseKinds.Measure:                 // 測定データ
                    if (this.comuSerialPortMeasure.GetDataMeasure(adata,
                                                                  profile, out this.measures) == false)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                    }
                    else
                    {
                        // 正常
                        comuStatus = AnalysisDefine.ComuStatus.None;
                        // Status is set to None first so the timer stops checking before the
                        // handler runs.
                        measureReceived(this.measures);
                    }
                    break;

                default:
                    comuStatus = AnalysisDefine.ComuStatus.Error;
                    msgDispInfo.MessageId = Properties.TelvaTixResources.M_E_COMU_RESPONSE;
                    dataReceivedError(LastMsgDispInfo);
                    break;
            }
        }

        /// <summary>
        /// 応答取得 [有線通信] [測定データ消去処理]
        /// </summary>
        /// <param name="adata"></param>
        private void RecvResponseMeasureDel(AnalysisDefine.ResponseKinds resKind, byte[] adata)
        {
            // The delete request is two steps, base info then MeasureDel. A failed delete reply
            // reports the message the measure helper left in msgDispInfo.
            switch (resKind)
            {
                case AnalysisDefine.ResponseKinds.BaseInfo:                // 基本情報
                    if (this.CheckCommunicationStatus(adata) == false)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                    }
                    else
                    {
                        // 測定データ消去要求
                        SendCommand(AnalysisDefine.CommandKinds.MeasureDel);
                    }
                    break;

                case AnalysisDefine.ResponseKinds.MeasureDel:              // 測定データ消去
                    if (comuSerialPortMeasure.GetDataMeasureDel(adata) == false)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                    }
                    else
                    {
                        // 正常
                        comuStatus = AnalysisDefine.ComuStatus.None;
                        measureDelReceived();
                    }
                    break;

                default:
                    comuStatus = AnalysisDefine.ComuStatus.Error;
                    msgDispInfo.MessageId = Properties.TelvaTixResources.M_E_COMU_RESPONSE;
                    dataReceivedError(LastMsgDispInfo);
                    break;
            }
        }

        /// <summary>
        /// 応答取得 [EEPROM取得処理]
        /// </summary>
        /// <param name="adata"></param>
        private void RecvResponseEeprom(AnalysisDefine.ResponseKinds resKind, byte[] adata)
        {
            // Both paths start at address index 0 of eepromGetColumn: the wired one from base
            // info, and the infrared one from the battery reply after a wired timeout. Replies
            // from both layouts share the walk below.
            switch (resKind)
            {
                case AnalysisDefine.ResponseKinds.BaseInfo:                // 基本情報
                    if (this.CheckCommunicationStatus(adata) == false)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                    }
                    else
                    {
                        // EEPROM取得要求
                        SendCommandEepromGet();
                    }
                    break;

                case AnalysisDefine.ResponseKinds.BatteryInfrared:         // 電池情報
                    if (comuSerialPortInfrared.GetDataBatteryInfo(adata) == false)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                    }
                    else
                    {
                        // EEPROM取得要求
                        SendCommandEepromGetInfrared();
                    }
                    break;

                case AnalysisDefine.ResponseKinds.EepromGet:               // EEPROM取得
                case AnalysisDefine.ResponseKinds.EepromGetInfrared:       // EEPROM取得[赤外線]
                    // 応答解析
                    byte[] addrOld;
                    byte chk;
                    // Each parsed reply is appended to eepromsGets through ref, and chk is
                    // returned for GetEepromNext to work out the next address.
                    if (comuSerialPortMente.GetDataEepromGet(adata, ref this.eepromsGets, out chk) == false)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                        break;
                    }

                    // The address just answered is read before it is replaced, because
                    // GetEepromNext needs it to work out the next one.
                    addrOld = this.eepromSetData.Address;
                    this.eepromSetData.Value = chk;

                    byte[] addrNew;
                    bool hasNext;
                    // Data304 has its own address sequence; every other column follows the
                    // detector type.
                    if (this.eepromGetColumn == CommonEnum.EepromColumn.Data304)
                    {
                        hasNext = this.managerAddress.GetEepromNext304(addrOld,
                                                                    this.eepromSetData.Value, out addrNew);
                    }
                    else
                    {
                        hasNext = this.managerAddress.GetEepromNext(this.detectorType,
                                                                 addrOld,
                                                                 this.eepromSetData.Value, out addrNew);
                    }
                    // More addresses remain, so the next read goes out over the same link mode
                    // that answered.
                    if (hasNext == true)
                    {
                        if (comuMode == AnalysisDefine.ComuModes.Infrared)
                        {
                            // 赤外線
                            SendCommandEepromGetInfrared(addrNew);
                        }
                        else
                        {
                            // シリアル
                            SendCommandEepromGet(addrNew);
                        }
                        break;
                    }

                    // アドレスを基に応答からデータを取得
                    this.comuSerialPortMente.SetResEepromInfos(eepromGetColumn,
                                                               this.eepromsGets, out eepromsOld);

                    // The handler gets a copy so that changes it makes to the list do not alter
                    // eepromsOld, which is the baseline for the next set request.
                    List<EepromInfo> eepromsCopy = new List<EepromInfo>(this.eepromsOld);

                    // 正常
                    comuStatus = AnalysisDefine.ComuStatus.None;
                    // The walk is finished, and the handler receives the copied list while
                    // eepromsOld keeps the baseline.
                    this.eepromGetReceived(eepromsCopy);
                    break;

                default:
                    comuStatus = AnalysisDefine.ComuStatus.Error;
                    msgDispInfo.MessageId = Properties.TelvaTixResources.M_E_COMU_RESPONSE;
                    dataReceivedError(LastMsgDispInfo);
                    break;
            }
        }

        /// <summary>
        /// 応答取得 [EEPROM設定処理]
        /// </summary>
        /// <param name="resKind"></param>
        /// <param name="adata"></param>
        private void RecvResponseEepromSave(AnalysisDefine.ResponseKinds resKind, byte[] adata)
        {
            // The wired set starts from base info. The infrared set starts from the battery reply
            // after a wired timeout. Replies from both layouts then loop until eepromsSets is
            // empty.
            switch (resKind)
            {
                case AnalysisDefine.ResponseKinds.BaseInfo:                // 基本情報
                    if (this.CheckCommunicationStatus(adata) == false)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                    }
                    else
                    {
                        // EEPROM設定要求
                        SendCommandEepromSet();
                    }
                    break;

                case AnalysisDefine.ResponseKinds.BatteryInfrared:         // 赤外線電池情報
                    if (this.comuSerialPortInfrared.GetDataBatteryInfo(adata) == false)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                    }
                    else
                    {
                        // EEPROM設定要求
                        SendCommandEepromSetInfrared();
                    }
                    break;

                case AnalysisDefine.ResponseKinds.EepromSet:               // EEPROM設定
                case AnalysisDefine.ResponseKinds.EepromSetInfrared:       // EEPROM設定[赤外線]
                    // 応答解析
                    if (this.comuSerialPortMente.GetDataEepromSet(adata) == false)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                    }
                    else
                    {
                        // SendCommandEepromSet takes eepromsSets by ref, and a set is repeated
                        // until the list is empty, so each send consumes part of it.
                        if (this.eepromsSets.Count > 0)
                        {
                            // EEPROM設定要求
                            if (comuMode == AnalysisDefine.ComuModes.Infrared)
                            {
                                SendCommandEepromSetInfrared();
                            }
                            else
                            {
                                SendCommandEepromSet();
                            }
                        }
                        else
                        {
                            // After a successful save, the new values become the baseline for the
                            // next comparison.
                            this.eepromsOld = new List<EepromInfo>(this.eepromsNew);

                            // 取得情報
                            comuStatus = AnalysisDefine.ComuStatus.None;
                            // Status is set to None, then the completion event is raised with no
                            // data.
                            eepromSetReceived();
                        }
                    }
                    break;

                default:
                    comuStatus = AnalysisDefine.ComuStatus.Error;
                    msgDispInfo.MessageId = Properties.TelvaTixResources.M_E_COMU_RESPONSE;
                    dataReceivedError(LastMsgDispInfo);
                    break;
            }
        }

        /// <summary>
        /// 応答取得 [有線通信] [ファームウェア更新処理]
        /// </summary>
        /// <param name="resKind"></param>
        /// <param name="adata"></param>
        private void RecvResponseFirmwareUpdate(AnalysisDefine.ResponseKinds resKind, byte[] adata)
        {
            // The update runs BaseInfo, Start, Erase, Write repeated per block, Verify, Reset,
            // then the completion event. Each failed step may be resent while CanRetry allows;
            // once it refuses, the request ends in error.
            switch (resKind)
            {
                case AnalysisDefine.ResponseKinds.BaseInfo:     // 基本情報
                    // The firmware-version rejection is skipped only for updates, so a detector
                    // reporting AUTO_VERSION can still be updated while every other request is
                    // refused.
                    if (this.CheckCommunicationStatus(adata, false) == false)
                    {
                        comuStatus = AnalysisDefine.ComuStatus.Error;
                        dataReceivedError(LastMsgDispInfo);
                    }
                    else
                    {
                        // [開始コマンド送信]
                        SendCommandFlgProtect(AnalysisDefine.CommandKinds.FirmwareStart);
                    }
                    break;

                // A successful start is followed by erase, which is sent through SendCommand so
                // that commandKind switches IsTimeout to the erase limit.
                case AnalysisDefine.ResponseKinds.FirmwareStart: // [開始コマンド]受信
                    // [開始コマンド]受信
                    if (this.comuSerialPortFirmware.GetDataFirmwareStart(adata) == false)
                    {
                        // CanRetry limits the resends using the retry counters set in
                        // RequestUpdate.
                        if (this.comuSerialPortFirmware.CanRetry() == true)
                        {
                            // [開始コマンド送信]
                            SendCommandFlgProtect(AnalysisDefine.CommandKinds.FirmwareStart);
                            break;
                        }
                        else
                        {
                            comuStatus = AnalysisDefine.ComuStatus.Error;
                            dataReceivedError(LastMsgDispInfo);
                            break;
                        }
                    }

                    // [消去コマンド送信]
                    SendCommand(AnalysisDefine.CommandKinds.FirmwareErase);
                    break;

                case AnalysisDefine.ResponseKinds.FirmwareErase: // [消去コマンド]受信
                    // [消去コマンド]受信
                    if (this.comuSerialPortFirmware.GetDataFirmwareElase(adata) == false)
                    {
                        // A failed erase is resent while CanRetry allows; otherwise the helper's
                        // message is reported.
                        if (this.comuSerialPortFirmware.CanRetry() == true)
                        {
                            // [消去コマンド送信]
                            SendCommand(AnalysisDefine.CommandKinds.FirmwareErase);
                            break;
                        }
                        else
                        {
                            comuStatus = AnalysisDefine.ComuStatus.Error;
                            dataReceivedError(LastMsgDispInfo);
                            break;
                        }
                    }

                    // [書込コマンド送信]
                    this.SendCommandFirmwareWrite();
                    break;

                case AnalysisDefine.ResponseKinds.FirmwareWrite: // [書込コマンド]受信
                    // [書込コマンド]受信
                    if (this.comuSerialPortFirmware.GetDataFirmwareWrite(adata) == false)
                    {
                        // A failed write, and likewise a failed verify, restarts from erase rather
                        // than rewriting the single block.
                        if (this.comuSerialPortFirmware.CanRetry() == true)
                        {
                            // [消去コマンド送信]
                            this.SendCommand(AnalysisDefine.CommandKinds.FirmwareErase);
                            break;
                        }
                        else
                        {
                            comuStatus = AnalysisDefine.ComuStatus.Error;
                            dataReceivedError(LastMsgDispInfo);
                            break;
                        }
                    }

                    // All blocks are written once the index reaches the file length; only then is
                    // verify sent.
                    if (this.comuSerialPortFirmware.Info.FileData.Length <= this.comuSerialPortFirmware.Info.FileDataIdx)
                    {
                        // [検証コマンド送信]
                        this.SendCommandFirmwareVerify();
                    }
                    else
                    {
                        // 次のファイル分の[書込コマンド送信]
                        this.SendCommandFirmwareWrite();
                    }
                    break;

                case AnalysisDefine.ResponseKinds.FirmwareVerify: // [検証コマンド]受信
                    // [検証コマンド]受信
                    if (this.comuSerialPortFirmware.GetDataFirmwareVerify(adata) == false)
                    {
                        if (this.comuSerialPortFirmware.CanRetry() == true)
                        {
                            // [消去コマンド送信]
                            this.SendCommand(AnalysisDefine.CommandKinds.FirmwareErase);
                            break;
                        }
                        else
                        {
                            comuStatus = AnalysisDefine.ComuStatus.Error;
                            dataReceivedError(LastMsgDispInfo);
                            break;
                        }
                    }

                    // [再起動コマンド送信]
                    SendCommandFlgProtect(AnalysisDefine.CommandKinds.Reset);
                    // A successful verify leads to reset, sent with the protected payload like
                    // start.
                    break;

                case AnalysisDefine.ResponseKinds.Reset: // [再起動コマンド]受信
                    // [再起動コマンド]受信
                    if (this.comuSerialPortFirmware.GetDataReset(adata) == false)
                    {
                        if (this.comuSerialPortFirmware.CanRetry() == true)
                        {
                            // [再起動コマンド送信]
                            SendCommandFlgProtect(AnalysisDefine.CommandKinds.Reset);
                            break;
                        }
                        else
                        {
                            comuStatus = AnalysisDefine.ComuStatus.Error;
                            dataReceivedError(LastMsgDispInfo);
                            break;
                        }
                    }

                    // 正常
                    comuStatus = AnalysisDefine.ComuStatus.None;
                    // The update is complete only after the reset reply parses successfully.
                    firmwareReceived();
                    break;

                default:
                    comuStatus = AnalysisDefine.ComuStatus.Error;
                    msgDispInfo.MessageId = Properties.TelvaTixResources.M_E_COMU_RESPONSE;
                    dataReceivedError(LastMsgDispInfo);
                    break;
            }
        }

        /// <summary>
        /// [基本情報応答]受信
        /// </summary>
        /// <param name="bdata"></param>
        /// <returns></returns>
        private bool CheckCommunicationStatus(byte[] bdata)
        {
            // All callers except the firmware update use this overload, which refuses a detector
            // reporting AUTO_VERSION.
            return CheckCommunicationStatus(bdata, true);
        }

        /// <summary>
        /// [基本情報応答]受信
        /// </summary>
        /// <param name="bdata"></param>
        /// <returns></returns>
        private bool CheckCommunicationStatus(byte[] bdata, bool bRejectFirmware)
        {
            // 基本情報解析
            if (analysisComu.GetDataCheckerInfo(bdata, out this.checker) == false)
            {
                // A base-info reply that does not parse is reported as a protocol error, and the
                // request does not continue.
                this.msgDispInfo.MessageId = Properties.XaiConnectResources.E_COMU_INVALID_PROTOCOL;
                return false;
            }

            // 状態チェック
            // ファームウェアバージョン
            if (bRejectFirmware == true)
            {
                // A detector reporting this version must be updated before other operations, so
                // the request is stopped with that message.
                if (this.checker.Version == Properties.Settings.Default.AUTO_VERSION)
                {
                    //[ファームウェアを先に更新が必要となり、実行中止].
                    this.msgDispInfo.MessageId = Properties.TelvaTixResources.E_ALART_FIRMWARE_UPDATE;
                    return false;
                }
            }
            // 電源電力異常
            if (this.checker.BatteryPowerError == CheckerInfo.BatteryPowerErrorFlg.Error)
            {
                // The battery check runs even when bRejectFirmware is false, so a power error
                // blocks firmware updates as well as every other request.
                this.msgDispInfo.MessageId = Properties.TelvaTixResources.E_ALART_BATTELY_POWER;
                return false;
            }

            // Only when every check passes does the caller send the next command of the request.
            return true;
        }      
        #endregion
        #endregion
    }
}
