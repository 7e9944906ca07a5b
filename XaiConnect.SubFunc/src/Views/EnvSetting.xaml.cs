/*
 * Environment settings page that shows two read-data mode choices as radio button pairs and a
 * stamp name list managed through EnvSettingViewModel. The view model is created in the Loaded
 * handler, which also checks the radio buttons from appInfo.EnvSettingInfo; the save button copies
 * the radio choices back and writes EnvSettingInfo to XML. Add, edit and delete each act through
 * the view model and then save the whole EnvSettingInfo at once. Add and edit first pass
 * CheckInput, and edit and delete first require a selected stamp. Messages mostly reuse the
 * messageDispInfo field, with MessageId set before each ShowMessage call.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.SubFunc.Class.ViewModels;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace PeltaLio.XaiConnect.SubFunc.Class.Views
{
    /// <summary>
    /// EnvSetting.xaml の相互作用ロジック
    /// </summary>
    public partial class EnvSetting : BasePage
    {
        #region プロパティ
        #region フィールド
        /// <summary>
        /// スタンプKeyValue ViewModel
        /// </summary>
        public EnvSettingViewModel viewModel { set; get; }

        /// <summary>
        /// メッセージ表示情報
        /// </summary>
        private MessageDispInfo messageDispInfo;
        #endregion
        #endregion

        #region メソッド
        #region EnvSetting(コンストラクタ)
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="pAppInfo">アプリケーション情報クラス</param>
        public EnvSetting(AppInfo pAppInfo)
        {
            // Only the shared message holder and the event handlers are set up here; the view
            // model is created later in Window_Loaded.
            try
            {
                //アプリ情報
                this.appInfo = pAppInfo;

                this.messageDispInfo = new MessageDispInfo();
                this.InitializeComponent();

                this.label_TitleBar.MouseLeftButtonDown += this.DragMove;
                //画面表示時
                this.Loaded += this.Window_Loaded;
            }
            catch (Exception ex)
            {
                // Uses the pAppInfo parameter directly, so the error can be reported even if the
                // assignment to appInfo was not reached.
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
                //viewModel
                this.viewModel = new EnvSettingViewModel(this.appInfo);
                // Loaded can fire again when the page is shown again, and each time a new view
                // model built from appInfo replaces the DataContext.
                this.DataContext = this.viewModel;

                //データ読取回数
                if ((this.appInfo.EnvSettingInfo.ReadDataDelMode == (int)CommonEnum.ReadDataDelModes.AutoDel))
                {
                    // Only the two known mode values check a radio button, and any other stored
                    // value leaves both buttons as the XAML sets them.
                    this.radioButton_readData1.IsChecked = true;
                }
                else if ((this.appInfo.EnvSettingInfo.ReadDataDelMode == (int)CommonEnum.ReadDataDelModes.CheckUser))
                {
                    this.radioButton_readData2.IsChecked = true;
                }

                //試験中コメント表示
                if ((this.appInfo.EnvSettingInfo.ReadDataDelMode2 == (int)CommonEnum.ReadDataDelModes.AutoDel))
                {
                    // The comment display uses a second mode field, ReadDataDelMode2, with the
                    // same two enum values.
                    this.radioButton_testComment1.IsChecked = true;
                }
                else if ((this.appInfo.EnvSettingInfo.ReadDataDelMode2 == (int)CommonEnum.ReadDataDelModes.CheckUser))
                {
                    this.radioButton_testComment2.IsChecked = true;
                }
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }
        #endregion
        #region Click_SetFuncConfig
        /// <summary>
        /// 保存ボタン押下処理
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントハンドラ</param>
        private void Click_SetFuncConfig(object sender, RoutedEventArgs e)
        {
            //データ読取回数
            if ((this.radioButton_readData1.IsChecked == true))
            {
                // When neither radio button of a pair is checked, the stored mode keeps its
                // previous value.
                this.appInfo.EnvSettingInfo.ReadDataDelMode = (int)CommonEnum.ReadDataDelModes.AutoDel;
            }
            else if ((this.radioButton_readData2.IsChecked == true))
            {
                this.appInfo.EnvSettingInfo.ReadDataDelMode = (int)CommonEnum.ReadDataDelModes.CheckUser;
            }

            //試験中コメント表示
            if ((this.radioButton_testComment1.IsChecked == true))
            {
                this.appInfo.EnvSettingInfo.ReadDataDelMode2 = (int)CommonEnum.ReadDataDelModes.AutoDel;
            }
            else if ((this.radioButton_testComment2.IsChecked == true))
            {
                this.appInfo.EnvSettingInfo.ReadDataDelMode2 = (int)CommonEnum.ReadDataDelModes.CheckUser;
            }

            //環境設定情報を保存する。
            var xmlOperator = new XmlOperatorLibrary(this.appInfo);
            // The whole EnvSettingInfo object is written, not just the two modes.
            xmlOperator.SaveEnvSettingInfo(this.appInfo.EnvSettingInfo);

            //情報メッセージ
            var messageDispInfo = new MessageDispInfo();
            // A local MessageDispInfo is used here instead of the shared field.
            messageDispInfo.MessageId = MasterInformation.MESSAGE_CHANGE_COMPLETE;
            this.commonLibrary.ShowMessage(messageDispInfo);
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
            try
            {
                //ナビゲーションサービス
                var navigationService = this.NavigationService;

                // With no back history an exception is thrown into the catch, which reports it and
                // shuts the application down; unlike the COM port page, no validation runs before
                // leaving.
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
        #region SelectionChanged_ContentList
        /// <summary>
        /// 配置文字リスト変更処理
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントハンドラ</param>
        private void SelectionChanged_ContentList(object sender, SelectionChangedEventArgs e)
        {
            // Runs when the stamp list selection changes, and any error from the view model is
            // reported here instead of propagating.
            try
            {
                //スタンプKeyValue画面の値変更
                this.viewModel.ChangeStamp();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }
        #endregion
        #region Click_Add
        /// <summary>
        /// 追加ボタン押下処理
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントハンドラ</param>
        private void Click_Add(object sender, RoutedEventArgs e)
        {
            try
            {
                // false selects the add case of the duplicate check, while Click_Edit passes true.
                if (!this.CheckInput(false))
                {
                    return;
                }

                //スタンプKeyValue画面の値追加
                this.viewModel.AddStamp();

                //環境設定情報を保存する。
                var xmlOperator = new XmlOperatorLibrary(this.appInfo);
                // Saves straight after the view model change, so each added stamp is written to
                // XML at once.
                xmlOperator.SaveEnvSettingInfo(this.appInfo.EnvSettingInfo);

                //情報メッセージ
                this.messageDispInfo.MessageId = MasterInformation.MESSAGE_ADD_COMPLETE;

                //メッセージ表示
                this.commonLibrary.ShowMessage(this.messageDispInfo);
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }
        #endregion
        #region Click_Edit
        /// <summary>
        /// 変更ボタン押下処理
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントハンドラ</param>
        private void Click_Edit(object sender, RoutedEventArgs e)
        {
            try
            {
                //リスト未選択時
                if (string.IsNullOrEmpty(this.viewModel.SelectedStamp))
                {
                    // Edit needs a selected stamp, and an empty or null SelectedStamp shows an
                    // error and changes nothing.
                    this.messageDispInfo.MessageId = MasterInformation.MESSAGE_SELECT_STAMP_LIST_ERROR;

                    this.commonLibrary.ShowMessage(this.messageDispInfo);

                    return;
                }

                // true selects the edit case of the duplicate check.
                if (!this.CheckInput(true))
                {
                    return;
                }

                //選択リストの値を変更
                this.viewModel.EditStamp();

                //環境設定情報を保存する。
                var xmlOperator = new XmlOperatorLibrary(this.appInfo);
                // Saved immediately after EditStamp, the same way as in Click_Add.
                xmlOperator.SaveEnvSettingInfo(this.appInfo.EnvSettingInfo);

                //情報メッセージ
                this.messageDispInfo.MessageId = MasterInformation.MESSAGE_CHANGE_COMPLETE;

                //メッセージ表示
                this.commonLibrary.ShowMessage(this.messageDispInfo);
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }
        #endregion
        #region CheckInput
        /// <summary>
        /// 入力チェック
        /// </summary>
        /// <param name="checkType">チェックタイプ</param>
        /// <returns>チェック結果</returns>
        private bool CheckInput(bool checkType)
        {
            //配置文字未入力チェック
            if (string.IsNullOrEmpty(this.viewModel.StampName))
            {
                // Checks run in order and stop at the first failure: empty name, duplicate,
                // allowed characters, then length; empty and bad-character names share one message
                // id.
                this.messageDispInfo.MessageId = MasterInformation.MESSAGE_INPUT_STAMP_NAME_ERROR;
                this.commonLibrary.ShowMessage(this.messageDispInfo);

                return false;
            }

            //重複チェック
            if (!this.viewModel.CheckSameStampName(checkType))
            {
                // The duplicate check receives the checkType flag from the caller: false for add
                // and true for edit.
                this.messageDispInfo.MessageId = MasterInformation.MESSAGE_SAME_STAMP_NAME_ERROR;
                this.commonLibrary.ShowMessage(this.messageDispInfo);

                return false;
            }

            //入力チェック
            //半角チェック※使用可能な文字
            if (!this.viewModel.CheckFullString(this.viewModel.StampName, 16))
            {
                this.messageDispInfo.MessageId = MasterInformation.MESSAGE_INPUT_STAMP_NAME_ERROR;
                this.commonLibrary.ShowMessage(this.messageDispInfo);

                return false;
            }

            //文字数(MaxLength)
            if (!this.viewModel.CheckStampLength())
            {
                // Length is checked last, after the characters are accepted, and it has its own
                // message id.
                this.messageDispInfo.MessageId = MasterInformation.MESSAGE_OVER_HH_STAMP_ERROR;
                this.commonLibrary.ShowMessage(this.messageDispInfo);

                return false;
            }

            // Returning true lets the caller change the view model and save.
            return true;
        }
        #endregion
        #region Click_Del
        /// <summary>
        /// 削除ボタン押下処理
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントハンドラ</param>
        private void Click_Del(object sender, RoutedEventArgs e)
        {
            try
            {
                //リスト未選択時
                if (string.IsNullOrEmpty(this.viewModel.SelectedStamp))
                {
                    // Delete also needs a selected stamp, and it uses its own message id when none
                    // is selected.
                    this.messageDispInfo.MessageId = MasterInformation.MESSAGE_SELECT_STAMP_LIST_DELETE_ERROR;

                    this.commonLibrary.ShowMessage(this.messageDispInfo);

                    return;
                }

                // Deletion goes ahead only when the confirmation returns FrmResults.Ok, and any
                // other answer leaves the list and the file unchanged.
                this.messageDispInfo.MessageId = MasterInformation.MESSAGE_CONFIRM_DELETE_STAMP;

                //確認メッセージ表示
                if (this.commonLibrary.ShowMessage(this.messageDispInfo) == CommonEnum.FrmResults.Ok)
                {
                    //選択リストの値を削除
                    this.viewModel.DelStamp();

                    //環境設定情報を保存する。
                    var xmlOperator = new XmlOperatorLibrary(this.appInfo);
                    // The settings are saved only inside the confirmed branch, after DelStamp.
                    xmlOperator.SaveEnvSettingInfo(this.appInfo.EnvSettingInfo);

                    //情報メッセージ
                    this.messageDispInfo.MessageId = MasterInformation.MESSAGE_DELETE_COMPLETE;

                    //メッセージ表示
                    this.commonLibrary.ShowMessage(this.messageDispInfo);
                }
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }
        #endregion
        #endregion
    }
}
