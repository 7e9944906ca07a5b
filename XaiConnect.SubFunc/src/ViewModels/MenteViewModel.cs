/*
 * A view model that keeps the shared AppInfo and a message-dialog holder. Its one bindable value,
 * IsControlEnabled, starts true and raises PropertyChanged on every set, so controls bound to it
 * can be enabled or disabled together.
 */
namespace PeltaLio.XaiConnect.SubFunc.Class.ViewModels {
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
    using System.Windows;

    public class MenteViewModel : BaseViewModel{
        protected AppInfo appInfo;

        //メッセージダイアログ用ViewModel
        private MessageDispInfo msgDispInfo;

        // コントロールの表示FLAG
        public bool IsControlEnabled {
            get { return this.isEnabled; }
            set { this.isEnabled = value; this.RaisePropertyChanged("IsControlEnabled"); }
        }
        private bool isEnabled = true;

        // --------------------------------
        // Initialize 初期化

        /// <summary>
        ///  コンストラクタ
        /// </summary>
        public MenteViewModel(AppInfo appInfo) {
            this.appInfo = appInfo;
            this.msgDispInfo = new MessageDispInfo();
        }



    }
}
