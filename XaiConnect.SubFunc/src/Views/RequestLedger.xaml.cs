/*
 * Collects a ledger request (request mode, year-month, report-type filter, mail address, district
 * code and approval key), writes it to a local file and uploads that file by FTP. On Loaded it
 * creates the view model, checks the default radio buttons and fills the text boxes from the
 * stored AdminInfo. The create button validates the input, builds a RequestLedgerInfo, saves it
 * under a timestamped name, updates the user list in the environment settings and then uploads.
 * Leaving the mail box looks up a stored approval key for that address, and closing stores the
 * inputs as AdminInfo before navigating back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using PeltaLio.XaiConnect.SubFunc.Class.ViewModels;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;

namespace PeltaLio.XaiConnect.SubFunc.Class.Views
{
    /// <summary>
    /// 請求台帳画面項目設定クラス
    /// </summary>
    public partial class RequestLedger : BasePage
    {
        #region メンバー変数

        /// <summary>
        /// 請求台帳画面ViewModel
        /// </summary>
        RequestLedgerViewModel requestLedgerViewModel;

        /// <summary>
        /// メッセージ表示情報
        /// </summary>
        MessageDispInfo messageDispInfo;

        #endregion

        #region プロパティ

        /// <summary>
        /// 請求台帳画面ViewModelプロパティ
        /// </summary>
        public RequestLedgerViewModel viewModel
        {
            get { return requestLedgerViewModel; }
            set { requestLedgerViewModel = value; }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// 請求台帳クラスコンストラクタ
        /// </summary>
        /// <param name="pAppInfo">アプリケーション情報</param>
        public RequestLedger(AppInfo pAppInfo)
        {
            // The catch builds its own CommonLibrary from pAppInfo, and Window.GetWindow may still
            // return null because the page is not yet in a window.
            try
            {
                //アプリケーション情報
                this.appInfo = pAppInfo;

                InitializeComponent();

                //タイトル部バインド
                this.Label1.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(DragMove);

                // The view model needs the host window, so its creation waits until Loaded.
                this.Loaded += new RoutedEventHandler(RequestLedger_Loaded);
            }
            catch (Exception ex)
            {
                CommonLibrary common = new CommonLibrary(pAppInfo, Window.GetWindow(this), Resource1.s038);
                common.ExecException(ex, Resource1.s038);
            }
        }

        #endregion

        #region イベント

        /// <summary>
        /// 請求台帳クラス　ロードイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void RequestLedger_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // ViewModelの生成
                viewModel = new RequestLedgerViewModel(appInfo, Window.GetWindow(this));

                //バインド
                this.DataContext = viewModel;

                //メッセージ表示情報の生成
                messageDispInfo = new MessageDispInfo();

                // 選択初期化
                this.rbMonthly.IsChecked = true;
                // Setting IsChecked raises Checked when the value changes. For rbMonthly that runs
                // rbMonthly_Checked, which enables the year-month combo box and the filter
                // buttons.
                this.rbSummaryInvoice.IsChecked = true;

                //入力内容初期化
                InitInput();

            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Resource1.s038);
            }
        }

        /// <summary>
        /// 請求台帳クラス　登録情報（請求元情報）メール名　LostFocusイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void TxtRltMailAddr_LostFocus(object sender, RoutedEventArgs e)
        {
            // Each time focus leaves the box, the approval key box is reset and refilled from the
            // user list, so any key the user typed is overwritten.
            SetApprovalKeyFromUserInfo();
        }

        /// <summary>
        /// 請求台帳クラス　条件選択項目（依頼）　Checkedイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void RbReq_Checked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 請求台帳クラス　条件選択項目（依頼）　Uncheckedイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void RbReq_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 請求台帳クラス　条件選択項目（月付）　Checkedイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void rbMonthly_Checked(object sender, RoutedEventArgs e)
        {
            cmbYearMonth.IsEnabled = true;
            // The year-month choice and the report-type filters are only editable in monthly mode.
            EnableFilter(true);
        }

        /// <summary>
        /// 請求台帳クラス　条件選択項目（月付）　Uncheckedイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void rbMonthly_Unchecked(object sender, RoutedEventArgs e)
        {
            cmbYearMonth.IsEnabled = false;
            // Disabling the filter buttons does not clear their IsChecked, so
            // CreateRequestLedgerInfo still sends the last chosen FilterType in the other modes.
            EnableFilter(false);
        }

        /// <summary>
        /// 請求台帳クラス　出力ボタン　クリックイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void Btn_Create_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // 日付取得
                DateTime currentDate = DateTime.Now;

                // 入力内容チェック
                if (InputCheck() == false)
                {
                    // A failed check stops before anything is written, saved or uploaded.
                    return;
                }

                // 依頼情報を生成
                RequestLedgerInfo requestLedgerInfo = CreateRequestLedgerInfo(currentDate);

                // 依頼連絡情報作成とローカルへの保存
                string localFileName = Resource1.s050 + currentDate.ToString(Resource1.s049);
                // The file name comes from a resource prefix plus the click-time timestamp. The
                // monthly date adjustment happens inside CreateRequestLedgerInfo on its own copy,
                // so it does not change this name.
                xmlOperatorLibrary.SaveRequestLedgerInfo(requestLedgerInfo, localFileName);

                //ローカルへの保存終了後、ユーザー情報の承認キーを更新する。
                ModifyApprovalKeyFromUserInfo();

                // サーバへのデータ送信
                string serverFolderName = CommonConst.requestLedgerUploadServerPath;
                // The upload runs after the local save and the key update. A failed upload leaves
                // the local file and the saved user list in place and only changes which message
                // is shown.
                if (CommonXaiConnectUtil.UploadFtp(appInfo, serverFolderName, localFileName) == false)
                {
                    messageDispInfo.MessageId = Resource1.s052;
                    commonLibrary.ShowMessage(messageDispInfo);
                }
                else
                {
                    messageDispInfo.MessageId = Resource1.s053;
                    commonLibrary.ShowMessage(messageDispInfo);
                }
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Resource1.s038);
            }
        }

        /// <summary>
        /// 請求台帳クラス　閉じるボタン　クリックイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void Btn_Close_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //入力値を保持
                SaveInput();

                // 前回入力情報をファイルに保存
                xmlOperatorLibrary.SavePreviousInfo(appInfo.PreviousInfo);
                
                // 前画面に戻る
                NavigationService nav = this.NavigationService;
                // Without back history the throw is caught, reported and followed by Shutdown. The
                // inputs have already been saved by then.
                if (nav.CanGoBack)
                {
                    nav.GoBack();
                }
                else
                {
                    throw new Exception(Resource1.s001);
                }
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Resource1.s039);
                this.Shutdown();
            }

        }
        #endregion

        #region プライベートメソッド

        /// <summary>
        /// 帳票種別条件フィルター有効無効設定
        /// </summary>
        /// <param name="isEnable">有効無効</param>
        private void EnableFilter(bool isEnable)
        {
            // Toggles all six report-type buttons together, without changing which of them is
            // checked.
            this.rbSummaryAll.IsEnabled = isEnable;
            this.rbSummaryInvoice.IsEnabled = isEnable;
            this.rbSummaryDedicate.IsEnabled = isEnable;
            this.rbDetailAll.IsEnabled = isEnable;
            this.rbDetailInvoice.IsEnabled = isEnable;
            this.rbDetailDedicate.IsEnabled = isEnable;
        }

        /// <summary>
        /// 請求台帳依頼情報生成
        /// </summary>
        /// <param name="currentDate">現在日付</param>
        /// <returns>請求台帳依頼情報</returns>
        private RequestLedgerInfo CreateRequestLedgerInfo(DateTime currentDate)
        {
            // RequestFrom is always set to the same fixed value. Every other field is read from
            // the controls when this is called.
            RequestLedgerInfo requestLedgerInfo = new RequestLedgerInfo();

            // 依頼元
            requestLedgerInfo.RequestFrom = 3;

            // 依頼種別
            if (this.rbAll.IsChecked == true)
            {
                // RequestType is 1, 2 or 3 according to the first checked button among rbAll,
                // rbReq and rbMonthly, and it is not assigned here if none of them is checked.
                requestLedgerInfo.RequestType = 1;
            }
            else if (this.rbReq.IsChecked == true)
            {
                requestLedgerInfo.RequestType = 2;
            }
            else if (this.rbMonthly.IsChecked == true)
            {
                requestLedgerInfo.RequestType = 3;

                // 選択年月の1日を対象日付とする
                int year = int.Parse(viewModel.SelectedYearMonth.Substring(0, 4));
                // SelectedYearMonth is read as four year digits followed by two month digits. A
                // shorter or non-numeric value makes Substring or int.Parse throw, which ends in
                // Btn_Create_Click's catch.
                int month = int.Parse(viewModel.SelectedYearMonth.Substring(4, 2));
                // The first day of the chosen month at midnight replaces the parameter. DateTime
                // is a value type, so only this method's copy changes, and the caller's file name
                // still uses the click time.
                currentDate = new DateTime(year, month, 1, 0, 0, 0);
            }

            // 日付
            requestLedgerInfo.Date = currentDate.ToString(Resource1.s056);

            // メールアドレス
            requestLedgerInfo.MailAddress = this.TxtRltMailAddr.Text;

            // ディストリクトコード
            requestLedgerInfo.DistinctCode = this.TxtDistinctCode.Text.Trim();

            // 帳票種別
            if (this.rbSummaryAll.IsChecked == true)
            {
                // The tens digit follows the button group (1 for the rbSummary buttons, 2 for the
                // rbDetail buttons) and the units digit follows the kind (1 All, 2 Invoice, 3
                // Dedicate). For example, rbDetailInvoice gives 22.
                requestLedgerInfo.FilterType = 11;
            }
            else if (this.rbSummaryInvoice.IsChecked == true)
            {
                requestLedgerInfo.FilterType = 12;
            }
            else if (this.rbSummaryDedicate.IsChecked == true)
            {
                requestLedgerInfo.FilterType = 13;
            }
            else if (this.rbDetailAll.IsChecked == true)
            {
                requestLedgerInfo.FilterType = 21;
            }
            else if (this.rbDetailInvoice.IsChecked == true)
            {
                requestLedgerInfo.FilterType = 22;
            }
            else if (this.rbDetailDedicate.IsChecked == true)
            {
                requestLedgerInfo.FilterType = 23;
            }

            // 承認キー
            requestLedgerInfo.ApprovalKey = this.TxtApprovalKey.Text;

            // The mail address and approval key are sent untrimmed, while the district code is
            // trimmed.
            return requestLedgerInfo;
        }

        /// <summary>
        /// 前回入力内容反映処理
        /// </summary>
        private void InitInput()
        {
            // 前回入力内容反映
            AdminInfo adminInfo = appInfo.PreviousInfo.AdminInfo;
            // With no stored AdminInfo, or an empty stored value, the text boxes keep their markup
            // defaults. The key is set directly here, so no user-list lookup runs.
            if (adminInfo != null)
            {
                // メールアドレス
                if (!string.IsNullOrEmpty(adminInfo.MailAddress))
                {
                    this.TxtRltMailAddr.Text = adminInfo.MailAddress;
                }

                // ディストリクトコード
                if (!string.IsNullOrEmpty(adminInfo.DistinctCode))
                {
                    this.TxtDistinctCode.Text = adminInfo.DistinctCode;
                }

                // 承認キー
                if (!string.IsNullOrEmpty(adminInfo.ApprovalKey))
                {
                    this.TxtApprovalKey.Text = adminInfo.ApprovalKey;
                }
            }
        }

        /// <summary>
        /// 入力値保存処理
        /// </summary>
        private void SaveInput()
        {
            // 入力値保持
            if (appInfo.PreviousInfo.AdminInfo == null)
            {
                // AdminInfo is created on the first save, so InitInput finds it on later loads.
                appInfo.PreviousInfo.AdminInfo = new AdminInfo();
            }
            // The same AdminInfo object held in PreviousInfo is changed in place.
            AdminInfo adminInfo = appInfo.PreviousInfo.AdminInfo;
            // メールアドレス
            adminInfo.MailAddress = this.TxtRltMailAddr.Text;

            // ディストリクトコード
            adminInfo.DistinctCode = this.TxtDistinctCode.Text.Trim();

            // 承認キー
            adminInfo.ApprovalKey = this.TxtApprovalKey.Text;

            //前回入力値保持ファイル保存
            xmlOperatorLibrary.SavePreviousInfo(appInfo.PreviousInfo);
        }

        /// <summary>
        /// ユーザー情報（承認キー）反映処理
        /// </summary>
        private void SetApprovalKeyFromUserInfo()
        {
            // 登録しているユーザーを読み込み、入力欄に自動反映
            string mailAddress = this.TxtRltMailAddr.Text;
            // 承認キーを初期化
            this.TxtApprovalKey.Text = Resource1.s045;

            // The loop does not stop at a match, so when several users share the address the last
            // one's key is shown. With no match the reset value stays.
            for (int index = 0; index < appInfo.EnvSettingInfo.Users.Count; index += 1)
            {
                // 同じメールアドレスのユーザーがいれば、承認キーを抽出
                UserInfo user = appInfo.EnvSettingInfo.Users[index];
                // Equals compares the text exactly and case-sensitively, with no trimming of the
                // typed address.
                if (user.MailAddress.Equals(mailAddress))
                {
                    this.TxtApprovalKey.Text = user.ApprovalKey;
                }
            }
        }

        /// <summary>
        /// ユーザー情報（承認キー）変更処理
        /// </summary>
        private void ModifyApprovalKeyFromUserInfo()
        {
            // 入力中のメールアドレスを取得
            string mailAddress = this.TxtRltMailAddr.Text;

            bool isRegistered = false;
            // Every user whose address matches gets the current key, including an empty key,
            // because the loop does not break.
            for (int envindex = 0; envindex < appInfo.EnvSettingInfo.Users.Count; envindex += 1)
            {
                // 同じメールアドレスのユーザーがいれば、承認キーを選択
                UserInfo user = appInfo.EnvSettingInfo.Users[envindex];
                if (user.MailAddress.Equals(mailAddress))
                {
                    // 同じメールアドレスのユーザーがいれば、承認キーを変更(有効文字列入力もしくは空文字列にした場合に反映)
                    user.ApprovalKey = this.TxtApprovalKey.Text;
                    isRegistered = true;
                }
            }
            // Only when no user matched is a new entry added, so repeating a request with the same
            // address updates that entry instead of adding another.
            if (!isRegistered)
            {
                // 未登録の場合は新たにユーザーを追加
                UserInfo user = new UserInfo();
                user.MailAddress = mailAddress;
                user.ApprovalKey = this.TxtApprovalKey.Text;
                // The whole settings object is then written out, so the new or changed key is
                // stored even if the upload that follows fails.
                appInfo.EnvSettingInfo.Users.Add(user);
            }
            // 変更したユーザー一覧を環境設定情報に保存する
            xmlOperatorLibrary.SaveEnvSettingInfo(appInfo.EnvSettingInfo);
        }

        /// <summary>
        /// 入力チェック
        /// </summary>
        /// <returns>入力チェック結果</returns>
        private bool InputCheck()
        {
            // The checks run in order and stop at the first failure, so only one field is rejected
            // per click.
            CheckLibrary checkLibrary = new CheckLibrary(appInfo, Window.GetWindow(this));

            // ディストリクトコード

            if ((this.TxtDistinctCode.Text.Trim().Length > 0)
             && checkLibrary.CheckHalfString(Resource1.s046, this.TxtDistinctCode.Text, 3, 3, true) == false)
            {
                // The district code is checked only when it is non-blank after trimming, yet the
                // untrimmed text is what gets checked. A blank code passes and is sent as an empty
                // string.
                return false;
            }
            // メールアドレス
            if (checkLibrary.CheckHalfString(Resource1.s047, this.TxtRltMailAddr.Text, 1, 255, false) == false)
            {
                // The mail address is always checked, whether or not a district code was given.
                return false;
            }

            // 承認キー
            if (checkLibrary.CheckHalfString(Resource1.s048, this.TxtApprovalKey.Text, 0, 6, true) == false)
            {
                // The approval key is always checked as well, before true is returned for the
                // whole form.
                return false;
            }

            return true;
        }


        #endregion
    }
}
