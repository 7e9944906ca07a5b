/*
 * A view model that keeps the shared AppInfo and a message-dialog holder. IsControlEnabled starts
 * true and raises PropertyChanged on every assignment, so all controls bound to it switch between
 * enabled and disabled at once.
 */
namespace PeltaLio.XaiConnect.SubFunc.Class.ViewModels {
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
    using System.Windows;

    public class SettingViewModel : BaseViewModel {
        protected AppInfo appInfo;

        //メッセージダイアログ用ViewModel
        private MessageDispInfo msgDispInfo;

        // コントロールの表示FLAG
        public bool IsControlEnabled {
            get { return this.isEnabled; }
            set { this.isEnabled = value; this.RaisePropertyChanged("IsControlEnabled"); }
        }
        /// <summary>
        /// The backing field starts true, so bound controls are enabled until code sets
        /// IsControlEnabled to false.
        /// </summary>
        private bool isEnabled = true;

        // --------------------------------
        // Initialize 初期化

        /// <summary>
        ///  コンストラクタ
        /// </summary>
        public SettingViewModel(AppInfo appInfo) {
            this.appInfo = appInfo;
            this.msgDispInfo = new MessageDispInfo();
        }



    }
}
