/*
 * A WPF page for requesting an inspection report: the user picks a profile in the viewUser grid, a
 * report type (initial, recovery or monthly) and a gas-sensor filter option, then sends the
 * request. On Loaded it creates the view model, sets the default radio choices and fills the grid
 * from the profile list read by xmlOperatorLibrary. Choosing a profile looks up its approval key
 * by mail address in appInfo.EnvSettingInfo.Users and holds the matched or newly made UserInfo in
 * currentUserInfo. The output button checks the input through the view model, writes the typed key
 * back to the settings file, builds a RequestReportInfo, saves it as XML and uploads it by FTP.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.SubFunc.Class.ViewModels;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Collections.ObjectModel;

namespace PeltaLio.XaiConnect.SubFunc.Class.Views
{
    /// <summary>
    /// 点検報告書作成画面
    /// </summary>
    public partial class RequestReport : BasePage
    {
        /// <summary>
        /// 点検報告書作成画面のビューモデル
        /// </summary>
        public RequestReportViewModel viewModel { get; set; }

        /// <summary>
        /// DataGridコレクション
        /// </summary>
        ObservableCollection<ProfileInfo> profiles;

        /// <summary>
        /// メッセージ表示情報
        /// </summary>
        MessageDispInfo messageDispInfo;

        /// <summary>
        /// ユーザー情報
        /// </summary>
        UserInfo currentUserInfo;

        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="pAppInfo">アプリケーション情報</param>
        public RequestReport(AppInfo pAppInfo)
        {
            try
            {
                // appInfo is assigned before InitializeComponent so that anything run during
                // component setup already sees the application info.
                appInfo = pAppInfo;

                InitializeComponent();

                // マウスダウン時の操作を設定する。
                titleBar.MouseLeftButtonDown += new MouseButtonEventHandler(DragMove);

                // Building the view model needs the host window, and Window.GetWindow only finds
                // it once the page is in a window, so that work waits for Loaded.
                this.Loaded += RequestReport_Loaded;
            }
            catch (Exception ex)
            {
                // Uses its own CommonLibrary built from pAppInfo instead of the page's
                // commonLibrary; the window passed may be null this early.
                new CommonLibrary(pAppInfo, Window.GetWindow(this), Constants.Str_Empty).ExecException(ex, Constants.Str_Empty);
            }
        }

        /// <summary>
        /// ページ初期化
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティングイベント引数</param>
        private void RequestReport_Loaded(object sender, RoutedEventArgs e)
        {
            // The defaults are set before setUserInfo, so the filter choice is 12 and the type is
            // monthly unless the user changes them.
            try
            {
                // ビューモデルのインスタンスを生成し、表示データの初期化を行う
                this.viewModel = new RequestReportViewModel(appInfo, Window.GetWindow(this));

                // 点検報告書作成画面のデータコンテキスト（表示データ）にビューモデルを指定
                this.DataContext = viewModel;

                // 種別（ラジオボタン）のデフォルト値を"月報"にセット
                radioMonReport.IsChecked = true;

                // ガスセンサのフィルターの配置状態（ラジオボタン）のデフォルト値を"配管上の好感度&B切のみ"にセット
                radiFilterNomalOn.IsChecked = true;

                // メッセージダイアログフォームのインスタンス生成
                messageDispInfo = new MessageDispInfo();

                // ユーザー一覧情報を読み込んでユーザー一覧を表示
                setUserInfo();
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.Str_Empty);
            }
        }

        /// <summary>
        /// 選択したユーザーIDで承認パスワードを初期表示
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティングイベント引数</param>
        private void radioUser_Checked(object sender, RoutedEventArgs e)
        {
            // Reads the grid's SelectedItem rather than the sender; with no selection the approval
            // key box and currentUserInfo are left unchanged.
            try
            {
                // ユーザー一覧画面の選択行を特定
                ProfileInfo profileInfo = (ProfileInfo)viewUser.SelectedItem;

                // 承認キーラベル設定
                if (profileInfo != null)
                {
                    // Besides filling the key box, this replaces currentUserInfo, which
                    // updateApprovalKey later writes to and saves.
                    setApprovalKeyToTB(profileInfo.UserMailAddress);
                }
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.Str_Empty);
            }
        }

        /// <summary>
        /// 復旧点報告書選択時=フィルター種別ラジオボタン（disable）
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティングイベント引数</param>
        private void radioRstReport_Checked(object sender, RoutedEventArgs e)
        {
            // Only IsEnabled changes; whichever filter radio was checked stays checked, so
            // createRequestReport still sends its code for a recovery report.
            SetFilterGroup(false);
        }
        /// <summary>
        /// 復旧点報告書選択解除時=フィルター種別ラジオボタン（enable）
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティングイベント引数</param>
        private void radioRstReport_Unchecked(object sender, RoutedEventArgs e)
        {
            SetFilterGroup(true);
        }

        /// <summary>
        /// 年月選択コンボボックス=選択可能
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティングイベント引数</param>
        private void radioMonReport_Checked(object sender, RoutedEventArgs e)
        {
            // The year-month combo is usable only while the monthly type is chosen, since only
            // that type reads SelectedYearMonth.
            comboMonthList.IsEnabled = true;
        }
        /// <summary>
        /// 年月選択コンボボックス=選択不可
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティングイベント引数</param>
        private void radioMonReport_Unchecked(object sender, RoutedEventArgs e)
        {
            comboMonthList.IsEnabled = false;
        }

        /// <summary>
        /// 報告書要求・PDF出力ボタンクリック
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティングイベント引数</param>
        private void btnOutputPDF_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //一覧からユーザーIDが選択されているか確認
                if (viewUser.SelectedIndex == -1)
                {
                    // Stops before profiles is indexed, because SelectedIndex -1 would be out of
                    // range; this also covers an empty or never-loaded list.
                    messageDispInfo.MessageId = Constants.Msg_MU_0011;
                    commonLibrary.ShowMessage(messageDispInfo);
                    return;
                }

                // 入力内容チェック
                if (viewModel.CheckInputData(profiles[viewUser.SelectedIndex], tbApprovalKey.Text) == false)
                {
                    // Returning here means nothing is saved or uploaded, and the stored approval
                    // key is left unchanged.
                    return;
                }

                // 承認キー保存
                updateApprovalKey();

                // 点検報告書要求ファイルを作成
                // 点検報告書要求情報からxml形式の点検報告書要求ファイルを作成する。
                DateTime currentdate = DateTime.Now;
                // One timestamp serves both the file name and, for non-monthly types, the Date
                // field, so the two always agree.
                RequestReportInfo requestReportInfo = createRequestReport(currentdate);
                string fileName = requestReportInfo.GasDetectorSerialNo + "_" + currentdate.ToString("yyyyMMdd_HHmmss");
                // The file name is the detector serial, an underscore and the timestamp to the
                // second, so two requests for the same serial within one second get the same name.
                xmlOperatorLibrary.SaveRequestReportInfo(requestReportInfo, fileName);

                // ファイルアップロード
                string remotepath = CommonConst.requestReportUploadServerPath;
                // The same fileName is used for upload; the key was already saved above, so it
                // stays saved even when the upload fails and Msg_XT_0013 is shown.
                if (!CommonXaiConnectUtil.UploadFtp(appInfo, remotepath, fileName))
                {
                    messageDispInfo.MessageId = Constants.Msg_XT_0013;
                    commonLibrary.ShowMessage(messageDispInfo);
                }
                else
                {
                    messageDispInfo.MessageId = Constants.Msg_XT_0014;
                    commonLibrary.ShowMessage(messageDispInfo);
                }
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.Str_Empty);
            }
        }

        /// <summary>
        /// PDF作成ボタンクリック
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティングイベント引数</param>
        private void btnCreatePDF_Click(object sender, RoutedEventArgs e)
        {
            // Delegates wholly to the view model; no grid selection or radio state from this page
            // is passed in.
            viewModel.CreatePdf();
        }

        /// <summary>
        /// 中止ボタンクリック
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティングイベント引数</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any exception in this block, including one from a null NavigationService, ends
                // in the catch, which reports Msg_XT_0025 and shuts down.
                NavigationService nav = this.NavigationService;

                if (nav.CanGoBack)
                {
                    nav.GoBack();
                }
                else
                {
                    // With no back entry, throwing routes the case into the same
                    // report-and-shutdown path as a real failure.
                    throw new Exception(Constants.Msg_XT_0008);
                }
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.Msg_XT_0025);
                Shutdown();
            }
        }

        /// <summary>
        /// 点検報告書要求情報よりフィルター種別ラジオボタンを活性・非活性する
        /// </summary>
        /// <param name="isempty">フィルターグループ選択可否</param>
        private void SetFilterGroup(bool isempty)
        {
            // true enables all six filter radios and false disables them; their checked state is
            // not touched.
            radiFilterAllOn.IsEnabled = isempty;
            radiFilterNomalOn.IsEnabled = isempty;
            radiFilterAbnomalOn.IsEnabled = isempty;
            radiFilterAllOff.IsEnabled = isempty;
            radiFilterNomalOff.IsEnabled = isempty;
            radiFilterAbnomalOff.IsEnabled = isempty;
        }

        /// <summary>
        /// ユーザー一覧情報操作
        /// </summary>
        private void setUserInfo()
        {
            // ユーザー一覧情報取り出し
            System.Collections.Generic.List<ProfileInfo> profileInfos = xmlOperatorLibrary.LoadProfileInfoList();
            // On a null list the grid stays unbound and profiles stays null; currentUserInfo keeps
            // whatever it held.
            if (profileInfos == null)
            {
                return;
            }

            // 点検報告書作成画面の画面内のユーザー一覧（DataGrid）に表示するユーザー情報のリストを生成
            profiles = new ObservableCollection<ProfileInfo>(profileInfos);

            // ユーザー一覧画面の表示項目を設定
            CommonStyles.setRgistComPortGridStyle(viewUser, true);
            // Set after the shared grid style is applied, so column resizing ends up enabled
            // whatever that style sets.
            viewUser.CanUserResizeColumns = true;

            // ユーザー一覧画面に一覧情報を上記で生成したリストに設定
            viewUser.DataContext = profiles;

            // ユーザー一覧画面の選択行設定
            if (profiles.Count > 0)
            {
                // Selects the first row and loads its key directly, so the key box and
                // currentUserInfo match the row shown as selected.
                viewUser.SelectedIndex = 0;

                // 承認キーラベル設定
                setApprovalKeyToTB(profiles[0].UserMailAddress);

            }
            else
            {
                // An empty list leaves no current user; the output button's SelectedIndex check
                // stops before currentUserInfo is used.
                currentUserInfo = null;
            }
        }

        /// <summary>
        /// 点検報告書要求ファイル作成
        /// 入力項目を、点検報告書要求リストへ詰め込む
        /// </summary>
        /// <param name="currentDate">現在時間</param>
        /// <returns>点検要求報告書リスト</returns>
        private RequestReportInfo createRequestReport(DateTime currentDate)
        {
            // 点検報告書要求リストのインスタンスを生成
            RequestReportInfo requestReportInfo = new RequestReportInfo();

            // ユーザー一覧より選択したデータを取得
            ProfileInfo profileInfo = profiles[viewUser.SelectedIndex];

            // 点検報告書要求リスト格納処理
            requestReportInfo.RequestFrom = 2;
            // RequestFrom is always 2; the serial comes from the profile picked in the grid.
            requestReportInfo.GasDetectorSerialNo = profileInfo.DetectorSN;
            // Type codes are 1 initial, 2 recovery, 3 monthly; if no type radio is checked,
            // RequestType keeps its default.
            if (radioInitReport.IsChecked == true)      // 種別：初回報告書
            {
                requestReportInfo.RequestType = 1;
            }
            else if (radioRstReport.IsChecked == true)  // 種別：復旧点報告書
            {
                requestReportInfo.RequestType = 2;
            }
            else if (radioMonReport.IsChecked == true)  // 種別：月報
            {
                requestReportInfo.RequestType = 3;

                // SelectedYearMonth is read as four year digits then two month digits; a month
                // part "07" makes Date end in "0701", the first of that month.
                int year = int.Parse(viewModel.SelectedYearMonth.Substring(0, 4));
                int month = int.Parse(viewModel.SelectedYearMonth.Substring(4, 2));
                currentDate = new DateTime(year, month, 1, 0, 0, 0);
            }
            // For initial and recovery reports this is today's date taken from the click-time
            // timestamp.
            requestReportInfo.Date = currentDate.ToString("yyyyMMdd");
            requestReportInfo.MailAddress = profileInfo.UserMailAddress;
            // Filter codes: tens digit 1 for the On group and 2 for the Off group; units digit 1
            // All, 2 Nomal, 3 Abnomal, so radiFilterAbnomalOff gives 23.
            if (radiFilterAllOn.IsChecked == true)
            {
                requestReportInfo.FilterType = 11;
            }
            else if (radiFilterNomalOn.IsChecked == true)
            {
                requestReportInfo.FilterType = 12;
            }
            else if (radiFilterAbnomalOn.IsChecked == true)
            {
                requestReportInfo.FilterType = 13;
            }
            else if (radiFilterAllOff.IsChecked == true)
            {
                requestReportInfo.FilterType = 21;
            }
            else if (radiFilterNomalOff.IsChecked == true)
            {
                requestReportInfo.FilterType = 22;
            }
            else if (radiFilterAbnomalOff.IsChecked == true)
            {
                requestReportInfo.FilterType = 23;
            }
            // The same text that updateApprovalKey already stored in the settings.
            requestReportInfo.ApprovalKey = tbApprovalKey.Text;

            return requestReportInfo;
        }

        /// <summary>
        /// 点検報告書作成画面の画面内の承認キー（TextBox）に承認キーを表示
        /// </summary>
        /// <param name="user_id">ユーザーID</param>
        private void setApprovalKeyToTB(string user_id)
        {
            // 画面の承認キーフィールドの初期値設定
            tbApprovalKey.Text = Constants.Str_Empty;

            // AppInfo.EnvSettingInfo.Usersリスト内からmailで検索し、対象が存在する場合は
            // 対象するUserInfo内のApprovalKeyを画面の承認キーフィールドに設定
            foreach (UserInfo info in appInfo.EnvSettingInfo.Users)
            {
                // string.Equals here is an exact, case-sensitive match; the first matching entry
                // wins and ends the search.
                if (info.MailAddress.Equals(user_id))
                {
                    tbApprovalKey.Text = info.ApprovalKey;
                    currentUserInfo = info;
                    return;
                }
            }

            // AppInfo.EnvSettingInfo.Usersリスト内からmailで検索し、対象が存在しない場合はUserInfoを新規作成
            // 画面の承認キーフィールドには空を表示
            UserInfo userInfo = new UserInfo();
            // The new UserInfo is not added to Users yet; updateApprovalKey adds it only when a
            // request is sent.
            userInfo.MailAddress = user_id;
            currentUserInfo = userInfo;
        }

        /// <summary>
        /// 点検報告書作成画面の画面内の承認キー更新
        /// </summary>
        private void updateApprovalKey()
        {
            // 画面の承認キーを選択中のユーザー情報に設定
            currentUserInfo.ApprovalKey = tbApprovalKey.Text;
            // The loop does not stop at a match, so every entry with this mail address gets the
            // new key.
            bool isUpdate = false;

            // AppInfo.EnvSettingInfo.Usersリスト内からmailで検索し、対象が存在する場合はリスト内の承認キーを更新
            // 対象が存在しない場合は新規にユーザー情報を指定して一覧情報へ追加
            for (int i = 0; i < appInfo.EnvSettingInfo.Users.Count; i++)
            {
                UserInfo userInfo = appInfo.EnvSettingInfo.Users[i];
                if (userInfo.MailAddress.Equals(currentUserInfo.MailAddress))
                {
                    // When currentUserInfo is this same list entry, as set by setApprovalKeyToTB,
                    // this assignment writes the value to itself.
                    userInfo.ApprovalKey = currentUserInfo.ApprovalKey;
                    isUpdate = true;
                }
            }
            if (isUpdate == false)
            {
                // Adds the UserInfo made by setApprovalKeyToTB, so a profile with no stored key
                // gets one saved on its first request.
                appInfo.EnvSettingInfo.Users.Add(currentUserInfo);
            }

            // 変更したユーザー一覧を環境設定情報に保存する
            xmlOperatorLibrary.SaveEnvSettingInfo(appInfo.EnvSettingInfo);
        }
    }
}
