/*
 * Shows the serial ports currently detected on the machine in a grid, merged with the COM port
 * registrations saved in XML, and writes the registered rows back when the user leaves the page.
 * On load, each detected port is matched by port name against the saved list. Matches keep their
 * saved checker name and are flagged registered, other ports get a new unregistered entry, and the
 * rows are ordered by the number parsed from the port name. Leaving through Back or the settings
 * button first runs CheckInput, which validates the registered checker names, renumbers their Ids
 * by row position and saves them; a failed check keeps the user on this page. Clicking a row
 * stores that port as the previously used port.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.Common.Class;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Navigation;

namespace PeltaLio.XaiConnect.SubFunc.Class.Views
{
    /// <summary>
    /// ComPortRegist.xaml の相互作用ロジック
    /// </summary>
    public partial class ComPortRegist : BasePage
    {
        #region プロパティ
        #region フィールド
        /// <summary>
        /// 発見チェッカー情報
        /// </summary>
        private ObservableCollection<ComPortInfo> dataList;

        #endregion
        #endregion

        #region メソッド
        #region ComPortRegist(コンストラクタ)
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="pAppInfo">アプリケーション情報クラス</param>
        public ComPortRegist(AppInfo pAppInfo)
        {
            // appInfo is assigned before InitializeComponent, and the Loaded handler hooked here
            // is where the grid is filled.
            try
            {
                //アプリ情報
                this.appInfo = pAppInfo;
                this.InitializeComponent();

                this.label_TitleBar.MouseLeftButtonDown += this.DragMove;
                //画面表示時
                this.Loaded += this.Window_Loaded;
            }
            catch (Exception ex)
            {
                // Builds a CommonLibrary from the pAppInfo parameter itself, so the error can be
                // reported even when the assignment to appInfo was not reached.
                var commonLibrary = new CommonLibrary(pAppInfo, Window.GetWindow(this), MethodBase.GetCurrentMethod().ToString());
                commonLibrary.ExecException(ex);
            }
        }
        #endregion
        #region Window_Loaded
        /// <summary>
        /// 初期表示処理
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントハンドラ</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The wait cursor covers device enumeration and the XML read, and the finally
                // block resets it even when loading fails.
                Mouse.OverrideCursor = Cursors.Wait;

                //COMポート情報取得(抽出したCOMポート取得)
                var ret = CommonUtil.GetDeviceNames();

                //発見チェッカー情報読込(登録済みCOMポート読込)
                var registComPortInfo = this.xmlOperatorLibrary.LoadRegistComPortInfo();

                var dispComPortInfoList = new ObservableCollection<ComPortInfo>();

                // Each item from GetDeviceNames is read as port name at index 0, description at
                // index 1 and friendly name at index 2.
                foreach (string[] item in ret)
                {
                    var portName = item[0];

                    var description = item[1];

                    var friendlyName = item[2];

                    // Matching is by exact port name; when the saved file or its list is null,
                    // every detected port is treated as unregistered.
                    ComPortInfo find = null;
                    if (registComPortInfo != null && registComPortInfo.ComPortInfo != null)
                    {
                        find = registComPortInfo.ComPortInfo.Find(x => x.ComPort == portName);
                    }

                    // The saved object itself is updated and shown, so its checker name from the
                    // file is kept while Id and description come from the current scan.
                    if (find != null)
                    {
                        //登録済みデータの場合

                        find.Id = this.GetComPortNumId(portName);

                        find.ComPort = portName;

                        //今回の名称はそのままコメントポート名称に設定
                        find.ComPortName = description;

                        //チェッカー名称が未設定(工程ごとの異なるフォルダを参照した場合)は今回のフレンドリー名をセットする
                        if (find.CheckerName.Length == 0)
                        {
                            //friendlyNameに変更
                            find.CheckerName = friendlyName;
                        }

                        //登録した旨を設定
                        find.RegistFlg = true;

                        // Only detected ports reach the grid, so a saved port that is not
                        // connected now is not shown, and the next CheckInput save writes only
                        // grid rows.
                        dispComPortInfoList.Add(find);

                        continue;
                    }

                    //未登録データの場合
                    var addInfo = new ComPortInfo();

                    addInfo.Id = this.GetComPortNumId(portName);

                    addInfo.ComPort = portName;

                    addInfo.ComPortName = description;

                    //friendlyNameに変更
                    addInfo.CheckerName = friendlyName;

                    // New ports start unregistered and are written to XML only after RegistFlg is
                    // set and the page is left through CheckInput.
                    addInfo.RegistFlg = false;

                    dispComPortInfoList.Add(addInfo);
                }

                CommonStyles.setRgistComPortGridStyle(this.dataGrid, false);
                this.dataGrid.CanUserResizeColumns = true;
                //データグリッド
                this.dataList = new ObservableCollection<ComPortInfo>(dispComPortInfoList.OrderBy(x => x.Id));
                // The grid binds to dataList sorted by numeric Id, so COM10 (Id 10) comes after
                // COM3 (Id 3) rather than in string order, and ports whose number cannot be parsed
                // get 999 and sort after ports numbered below 999.
                this.dataGrid.DataContext = this.dataList;
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }
        #endregion
        #region Click_Row
        /// <summary>
        /// データグリッド行クリック
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントハンドラ</param>
        private void Click_Row(object sender, RoutedEventArgs e)
        {
            //表メンテナンスグリッドの選択した行
            var comPortInfo = (ComPortInfo)this.dataGrid.SelectedItem;

            // SelectedItem is null when no row is selected, and nothing is stored then.
            if (comPortInfo == null)
            {
                return;
            }

            //選択中のCOMポート
            this.appInfo.PreviousInfo.PreComPort = comPortInfo.ComPort;

            // The selection is written to the previous-launch XML immediately on every row click,
            // not only when leaving the page.
            var xmlOperator = new XmlOperatorLibrary(this.appInfo);
            //アプリケーション前回起動情報保存
            xmlOperator.SavePreviousInfo(this.appInfo.PreviousInfo);
        }
        #endregion
        #region Click_Back
        /// <summary>
        /// 前画面押下処理
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントハンドラ</param>
        private void Click_Back(object sender, RoutedEventArgs e)
        {
            // Validation and saving in CheckInput run before navigation, and if the check fails
            // the page stays open with its edits.
            try
            {
                //チェック
                if (!this.CheckInput())
                {
                    return;
                }

                //ナビゲーションサービス
                var navigationService = this.NavigationService;

                // With no back history an exception is thrown, so the catch below reports it and
                // then shuts the application down.
                if (navigationService.CanGoBack)
                {
                    //バックする
                    navigationService.GoBack();
                }
                else
                {
                    //エラーメッセージを表示
                    throw new Exception(MasterInformation.MESSAGE_CANT_GO_BACK);
                }
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
                this.Shutdown();
            }
        }
        #endregion
        #region Click_OpenSite
        /// <summary>
        /// サイトへボタン押下処理
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントハンドラ</param>
        private void Click_OpenSite(object sender, RoutedEventArgs e)
        {
            try
            {
                //サーバ情報読込
                var serverInfo = CommonXaiConnectUtil.GetServerInfo(this.appInfo);

                //未接続
                if (serverInfo == null)
                {
                    //メッセージ表示
                    var messageDispInfo = new MessageDispInfo();
                    // When GetServerInfo returns null a server error message is shown and nothing
                    // is opened; otherwise the pairing URL is passed to Process.Start.
                    messageDispInfo.MessageId = MasterInformation.MESSAGE_SERVER_ERROR;

                    this.commonLibrary.ShowMessage(messageDispInfo);
                    return;
                }

                //ペアリングURL
                Process.Start(serverInfo.PairingUrl);
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }
        #endregion
        #region Click_EnvSetting
        /// <summary>
        /// 環境設定ボタン押下処理
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントハンドラ</param>
        private void Click_EnvSetting(object sender, RoutedEventArgs e)
        {
            try
            {
                //チェック
                if (!this.CheckInput())
                {
                    return;
                }

                // CheckInput has already saved the registrations, so they are in XML before the
                // settings page opens.
                var envSetting = new Setting(this.appInfo, true);
                this.NavigationService.Navigate(envSetting);
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);

            }
        }
        #endregion
        #region CheckInput
        /// <summary>
        /// チェック
        /// </summary>
        /// <returns></returns>
        private bool CheckInput()
        {
            //登録対象のCOMポート情報
            var comPortInfoList = new List<ComPortInfo>();
            //発見チェッカー
            var valueList = new List<string[]>();

            //データグリッドの最大値まで
            for (int idx = 0; idx < this.dataList.Count; idx++)
            {
                // The loop index, not the port number, becomes the Id: registered rows at grid
                // positions 1 and 3 get Ids 1 and 3, and unregistered rows are skipped but still
                // advance the index.
                var dataInfo = this.dataList[idx];
                //登録された場合
                if (dataInfo.RegistFlg)
                {
                    //チェック用リストにセット
                    var columns = new string[2];
                    columns[1] = dataInfo.CheckerName;
                    // Each check entry pairs the 1-based row number at index 0 with the checker
                    // name at index 1.
                    columns[0] = (idx + 1).ToString();
                    valueList.Add(columns);

                    // Id is overwritten here, before validation, so it changes even when the check
                    // below fails.
                    dataInfo.Id = idx + 1;

                    comPortInfoList.Add(dataInfo);
                }
            }

            //COMポート名称のチェック
            if (valueList.Count != 0)
            {
                var checkLibrary = new CheckLibrary(this.appInfo, Window.GetWindow(this));
                // Only registered names are checked, and a result of Err returns before anything
                // is saved.
                if (checkLibrary.CheckTextList(MasterInformation.MESSAGE_CHECKER_INPUT_ERROR, valueList, 32, true) == CommonEnum.CheckResults.Err)
                {
                    return false;
                }
            }

            // When no row is registered the check is skipped and an empty list is saved, replacing
            // the earlier registrations.
            var registComPortInfo = new RegistComPortInfo();
            registComPortInfo.ComPortInfo = comPortInfoList;

            //xml
            this.xmlOperatorLibrary.SaveRegistComPortInfo(registComPortInfo);

            return true;
        }
        #endregion
        #region GetComPortNumId
        /// <summary>
        /// COMポート名称から番号Idを取得
        /// </summary>
        /// <param name="comPortName"></param>
        /// <returns></returns>
        private int GetComPortNumId(string comPortName)
        {
            //仮で999
            if (comPortName.Length <= 3)
            {
                // Names of three characters or fewer, such as "COM", get 999.
                return 999;
            }

            //COM3とかの場合の番号の部分を抜かしてIdとする
            var strId = comPortName.Substring(3);

            // For "COM12" the text after the first three characters is "12" and the Id is 12,
            // while a suffix that is not an integer, as in "COMx", falls through to 999.
            if (int.TryParse(strId, out int id))
            {
                return id;
            }

            return 999;
        }
        #endregion
        #endregion
    }
}
