/*
 * A view model that holds the inputs for a ledger request: an administrator mail address, two keys
 * and a year-month choice. Its properties are plain get/set with no change notification, so values
 * changed in code after binding are not pushed to the view. The constructor builds a CommonLibrary
 * tied to the owner window and fills YearMonth with twelve months, ending with the current one,
 * which it selects.
 */
namespace PeltaLio.XaiConnect.SubFunc.Class.ViewModels {
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
    using PeltaLio.XaiConnect.SubFunc.Class.Info;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;

    public class RequestLedgerViewModel : BaseViewModel {

        // 管理者メールアドレス
        string adminMailAddress;
        // 申請端末識別キー
        string discriminationKey;
        // 申請承認用キー
        string approvalKey;

        // 年月プルダウン選択値
        List<ComboItemInfo> yearMonth;
        // 年月選択値
        string selectedYearMonth;
        // アプリケーション情報
        protected AppInfo appInfo;

        private CommonLibrary commonLib;

        /// <summary>
        /// 管理者メールアドレス
        /// </summary>
        public string AdminMailAddress {
            get {
                return this.adminMailAddress;
            }
            set {
                this.adminMailAddress = value;
            }
        }

        /// <summary>
        /// 申請端末識別キー
        /// </summary>
        public string DiscriminationKey {
            get {
                return this.discriminationKey;
            }
            set {
                this.discriminationKey = value;
            }
        }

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
        /// 端末情報アップロード画面用コンストラクタ
        /// </summary>
        /// <param name="appInfo"></param>
        /// <param name="owner">オーナーウィンドウ</param>
        public RequestLedgerViewModel(AppInfo appInfo, Window owner) {
            this.appInfo = appInfo;
            this.commonLib = new CommonLibrary(this.appInfo, owner, string.Empty);

            //コンボボックス設定（年月)
            this.YearMonth = new List<ComboItemInfo>();
            // Now is read once, so the items and the default selection agree even when the clock
            // crosses a month boundary.
            var now = DateTime.Now;
            // With i running 0 to 11, the current month comes first and the list goes back eleven
            // months. If now is in March, the items run from March back to April of the previous
            // year. AddMonths clamps day overflow, which does not affect the yyyyMM key.
            for (int i = 0; i < 12; i++) {
                var ym = now.AddMonths(-i);
                // The key is the six-digit yyyyMM form, and the display text drops the month's
                // leading zero.
                this.YearMonth.Add(new ComboItemInfo(ym.ToString("yyyyMM"), ym.ToString("yyyy年M月")));
            }
            // The default selection equals the key of the first item.
            this.SelectedYearMonth = now.ToString("yyyyMM");
        }
    }
}
