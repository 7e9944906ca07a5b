/*
 * Carries one progress text for binding: each assignment to Message raises PropertyChanged, so a
 * bound view shows the new text as soon as it is set.
 */
namespace PeltaLio.XaiConnect.SubFunc.Class.ViewModels {
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
    using System.Windows;

    public class ProgressWindowViewModel : BaseViewModel {
        protected AppInfo appInfo;

        /// <summary>
        /// 進捗状況メッセージ
        /// </summary>
        private string message;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="pAppInfo"></param>
        public ProgressWindowViewModel(AppInfo pAppInfo) {
            this.appInfo = pAppInfo;
        }

        /// <summary>
        /// Message
        /// </summary>
        public string Message {
            get {
                return message;
            }

            set {
                message = value;
                // The string must match the property name exactly, or bound controls will not
                // refresh.
                RaisePropertyChanged("Message");
            }
        }
    }

}
