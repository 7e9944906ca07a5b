/*
 * Holds the state for a top-level view: a flag for whether controls are enabled and a message
 * text. Each setter stores its value and then calls the base class's RaisePropertyChanged with a
 * string from StringTable. The constructor keeps the given AppInfo for subclasses and creates a
 * MessageDispInfo of its own.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using Resources;

namespace PeltaLio.XaiConnect.XaiConnect.Class.ViewModels
{
    public class TopViewModel : BaseViewModel
    {
        protected AppInfo appInfo;

        private MessageDispInfo messageDispInfo;

        public bool IsControlEnabled
        {
            get => isControlEnabled;
            set
            {
                isControlEnabled = value;
                RaisePropertyChanged(StringTable.GetText28());
            }
        }

        public string MessageText
        {
            get => messageText;
            set
            {
                messageText = value;
                RaisePropertyChanged(StringTable.GetText29());
            }
        }

        private bool isControlEnabled = true;

        /// <summary>
        /// GetText10 decodes a slice of zero bytes, so the message starts out as an empty string.
        /// </summary>
        private string messageText = StringTable.GetText10();

        public TopViewModel(AppInfo appInfo)
        {
            this.appInfo = appInfo;
            messageDispInfo = new MessageDispInfo();
        }
    }
}
