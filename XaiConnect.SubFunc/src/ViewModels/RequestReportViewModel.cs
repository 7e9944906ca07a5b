/*
 * A view model that stamps monthly-report PDFs with profile details. CreatePdf lets the user pick
 * PDF files. For each file it takes a profile key from the file name, loads that profile through
 * ResolveReportMonthlyInfo, writes a layout XML from MakeData beside the PDF, and passes all three
 * to PdfOperatorLibrary. Files without a profile are counted and reported, and afterwards the
 * selected stamp is saved as the previous choice. The constructor fills twelve year-month items
 * and the stamp combo from stored settings. CheckInputData validates a profile's mail address and
 * an approval key.
 */
namespace PeltaLio.XaiConnect.SubFunc.Class.ViewModels {
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.Format;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
    using PeltaLio.XaiConnect.Common.Class;
    using PeltaLio.XaiConnect.SubFunc.Class.Info;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Input;

    public class RequestReportViewModel : BaseViewModel {


        // 申請承認用キー
        string approvalKey;

        // 年月プルダウン選択値
        List<ComboItemInfo> yearMonth;
        // 年月選択値
        string selectedYearMonth;
        // スタンププルダウン選択値
        List<ComboItemInfo> stamps;
        // スタンプ選択値
        string selectedStamp;
        // アプリケーション情報
        protected AppInfo appInfo;

        private CommonLibrary commonLib;
        /// <summary>
        /// Used only by CheckInputData for the approval-key check.
        /// </summary>
        protected CheckLibrary checkLib;

        private MessageDispInfo msgDispInfo;



        /// <summary>
        /// 申請承認用キー
        /// </summary>
        public string ApprovalKey {
            get {
                return this.approvalKey;
            }
            set {
                this.approvalKey = value;
            }
        }

        /// <summary>
        /// 年月プルダウン選択値
        /// </summary>
        public List<ComboItemInfo> YearMonth {
            get {
                return this.yearMonth;
            }
            set {
                this.yearMonth = value;
            }
        }

        /// <summary>
        /// プルダウン選択値
        /// </summary>
        public string SelectedYearMonth {
            get {
                return this.selectedYearMonth;
            }
            set {
                this.selectedYearMonth = value;
            }
        }

        /// <summary>
        /// スタンププルダウン選択値
        /// </summary>
        public List<ComboItemInfo> Stamps {
            get {
                return this.stamps;
            }
            set {
                this.stamps = value;
            }
        }

        /// <summary>
        /// プルダウン選択値
        /// </summary>
        public string SelectedStamp {
            get {
                return this.selectedStamp;
            }
            set {
                this.selectedStamp = value;
            }
        }

        /// <summary>
        /// 管理者提出用画面用コンストラクタ
        /// </summary>
        /// <param name="appInfo"></param>
        /// <param name="owner">オーナーウィンドウ</param>
        public RequestReportViewModel(AppInfo appInfo, Window owner) {
            this.appInfo = appInfo;
            this.commonLib = new CommonLibrary(this.appInfo, owner, string.Empty);
            this.checkLib = new CheckLibrary(this.appInfo, owner);
            //メッセージダイアログ用のVMを初期化
            this.msgDispInfo = new MessageDispInfo();

            //コンボボックス設定（年月)
            this.YearMonth = new List<ComboItemInfo>();
            var now = DateTime.Now;
            for (int i = 0; i < 12; i++) {
                var ym = now.AddMonths(-i);
                this.YearMonth.Add(new ComboItemInfo(ym.ToString("yyyyMM"), ym.ToString("yyyy年M月")));
            }
            this.SelectedYearMonth = now.ToString("yyyyMM");

            //コンボボックス設定（スタンプ）
            this.Stamps = new List<ComboItemInfo>();
            // Fills this.Stamps from the stored stamps and takes its return value as the
            // selection, passing the previously remembered stamp name.
            this.SelectedStamp = CommonXaiConnectUtil.initStampCombo(
                appInfo.EnvSettingInfo.Stamps, this.Stamps, appInfo.PreviousInfo.SelectedStamp);
        }

        /// <summary>
        /// 管理者報告書PDF作成
        /// </summary>
        public void CreatePdf() {

            // A fresh holder is used here instead of the msgDispInfo field, so Before/AfterString
            // set below do not linger in the field.
            var msgDispInfo = new MessageDispInfo();
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Multiselect = true;
            dlg.Filter = "PDFファイル|*.pdf";
            // If the user cancels, the method returns before the cursor changes, and nothing is
            // written or remembered.
            if (dlg.ShowDialog() != DialogResult.OK) {
                return;
            }

            try {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                var cnt = 0;
                foreach (var file in dlg.FileNames) {
                    Console.WriteLine(file);
                    var name = System.IO.Path.GetFileName(file);
                    // The name must end in ".pdf" (case-sensitive) and be longer than 30
                    // characters. One bad name stops the whole batch, while files already handled
                    // keep their output and the stamp is not remembered.
                    if (name.EndsWith(".pdf") == false || name.Length <= 30) {
                        msgDispInfo.MessageId = Constants.Msg_ArgumentIncorrect;
                        this.commonLib.ShowMessage(msgDispInfo);
                        return;
                    }
                    // The length check ensures at least 31 characters, so Substring(10) always
                    // leaves at least 21. That remainder goes to CommonXaiConnectUtil.TrimRight
                    // with 20, and the result names the profile folder.
                    var profileKey = CommonXaiConnectUtil.TrimRight(name.Substring(10), 20);
                    var profileIn = "Profile_" + profileKey;
                    // Replace acts on every ".pdf" in the full path, folders included, not just
                    // the extension.
                    var pdfOut = file.Replace(".pdf", "_処理用.xml");
                    // A missing profile skips only this file and adds one to cnt; processing goes
                    // on with the next file.
                    var repInfo = this.ResolveReportMonthlyInfo(profileIn);
                    if (repInfo == null) { // プロフィール情報が見つからない
                        ++cnt;
                        continue;
                    }
                    var pdfData = this.MakeData();
                    // The layout XML is written next to the PDF before the PDF is built, because
                    // the PDF step reads it from that path.
                    FileUtil.SaveXml(pdfOut, typeof(PdfReportMonthly), pdfData);
                    new PeltaLio.XaiConnect.CommonXaiConnect.Class.PdfOperatorLibrary(appInfo)
                        .CreateReportMonthlyPdf(repInfo, file, pdfOut);
                }
                // After the loop, the skip count is shown once as the message's AfterString.
                if (cnt > 0) { // プロフィール情報が見つからなかった
                    msgDispInfo.MessageId = Constants.Msg_ProfileNotFound;
                    msgDispInfo.BeforeString = "処理対象ファイル";
                    msgDispInfo.AfterString = cnt.ToString();
                    this.commonLib.ShowMessage(msgDispInfo);
                }

                //実行したスタンプを記憶
                appInfo.PreviousInfo.SelectedStamp = SelectedStamp;

                // This runs even when every file was skipped, so the stamp is remembered whenever
                // the batch finished without a bad name.
                var dataLib = new XmlOperatorLibrary(appInfo);
                dataLib.SavePreviousInfo(appInfo.PreviousInfo);

                msgDispInfo.MessageId = Constants.Msg_FinishCreate;
                this.commonLib.ShowMessage(msgDispInfo);
            } finally {
                // The cursor is reset even when saving or PDF creation throws; the exception still
                // propagates to the caller.
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// 管理者報告書データ
        /// </summary>
        /// <param name="profileIn">プロフィール情報のパス</param>
        /// <returns></returns>
        private ReportMonthlyInfo ResolveReportMonthlyInfo(string profileIn) {
            // A profile that cannot be loaded returns null, which CreatePdf counts as not found.
            var profile = new XmlOperatorLibrary(appInfo).LoadProfileInfo(profileIn);
            if (profile == null) {
                return null;
            }
            // Labels are fixed text. The company and division are cut to 16 characters, the name
            // to 9 and the mail address to 38; the employee code is not cut.
            var repInfo = new ReportMonthlyInfo() {
                CompanyNameLabel = "会　社　名 :",
                CompanyName = ToTrimLength(profile.UserInfo1, 16),
                DivisionNameLabel = "所　属　名 :",
                DivisionName = ToTrimLength(profile.UserInfo2, 16),
                EmployeeNameLabel = "氏　　　名 :",
                EmployeeName = ToTrimLength(profile.UserInfo3, 9),
                EmployeeCode = profile.UserInfo4,
                MailAddressLabel = "メールドレス :",
                MailAddress = ToTrimLength(profile.UserMailAddress, 38),
                SelectedStamp = SelectedStamp,
            };
            return repInfo;
        }

        /// <summary>
        /// 指定文字数で切って返す。
        /// </summary>
        /// <param name="str">入力元の文字列</param>
        /// <param name="length">切り出す文字数</param>
        /// <returns>切り出した文字列</returns>
        private string ToTrimLength(string str, int length) {
            // Cuts by character count, not bytes. For example, an 18-character company name with
            // length 16 keeps its first 16. A null str throws NullReferenceException.
            if (str.Length > length) {
                return str.Substring(0, length);
            }
            return str;
        }

        /// <summary>
        /// PDF用データ作成
        /// </summary>
        private PdfReportMonthly MakeData() {
            // Fixed layout with two rows: the second argument of PdfTypeText is shared by each row
            // (732, then 712), and the first sets the column. Labels sit at 24 and 298 and values
            // at 98 and 364, with the employee code at 202 on the second row.
            var line1 = 732;
            var line2 = 712;
            var pdfData = new PdfReportMonthly();
            pdfData.CompanyNameLabel      = new PdfTypeText(24,  line1);
            pdfData.CompanyName           = new PdfTypeText(98,  line1);
            pdfData.DivisionNameLabel     = new PdfTypeText(298, line1);
            pdfData.DivisionName          = new PdfTypeText(364, line1);
            pdfData.EmployeeNameLabel     = new PdfTypeText(24,  line2);
            pdfData.EmployeeName          = new PdfTypeText(98,  line2);
            pdfData.EmployeeCode          = new PdfTypeText(202, line2);
            pdfData.MailAddressLabel      = new PdfTypeText(298, line2);
            // Only the mail-address label is given font size 9; the other texts keep whatever
            // PdfTypeText sets by default.
            pdfData.MailAddressLabel.FontSize = 9;
            pdfData.MailAddress           = new PdfTypeText(364, line2);
            return pdfData;
        }

        /// <summary>
        /// 全入力項目のチェック
        /// </summary>
        /// <param name="selectedProfileInfo"></param>
        /// <param name="approvalKeyText"></param>
        /// <returns></returns>
        public bool CheckInputData(ProfileInfo selectedProfileInfo, string approvalKeyText) {

            //メールアドレスの必須チェック
            if (selectedProfileInfo.UserMailAddress.Length == 0) {
                // An empty mail address shows this message and stops before the key check; a null
                // address throws at Length.
                this.msgDispInfo.MessageId = Constants.Msg_DetectorMailAddwressIncorrect;
                this.commonLib.ShowMessage(this.msgDispInfo);
                return false;
            }


            //申請承認用キーの必須チェック
            if (this.checkLib.CheckHalfString("申請承認用キー", approvalKeyText, 0, 6, true) == false) {
                return false;
            }

            return true;
        }
    }
}
