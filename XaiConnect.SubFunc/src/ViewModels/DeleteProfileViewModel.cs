namespace PeltaLio.XaiConnect.SubFunc.Class.ViewModels {
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Input;

    public class DeleteProfileViewModel : BaseViewModel {
        protected AppInfo appInfo;

        //共通ライブラリ
        private CommonLibrary commonLib;

        //メッセージダイアログ用ViewModel
        private MessageDispInfo msgDispInfo;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="appInfo"></param>
        /// <param name="owner">オーナーウィンドウ</param>
        public DeleteProfileViewModel(AppInfo appInfo, Window owner) {
            this.appInfo = appInfo;
            this.commonLib = new CommonLibrary(this.appInfo, owner, string.Empty);

            this.msgDispInfo = new MessageDispInfo();
        }

        /// <summary>
        /// 端末情報削除
        /// </summary>
        /// <param name="selectedProfileInfo"></param>
        public void DeleteLocalDetectorInfo(ProfileInfo selectedProfileInfo) {
            // XmlOperatorLibrary.SaveProfileInfo keeps each profile in its own folder
            // (profile\Profile_<key>); TrimEnd strips trailing blanks from the key. The recursive
            // delete removes all contents and throws if the folder is missing.
            Directory.Delete(appInfo.TerminalConfigInfo.UseDataFolderPath + "\\" +
                             CommonConst.profileFolderName + "\\Profile_" +
                             selectedProfileInfo.ProfileKey.TrimEnd(), true);
        }

        /// <summary>
        /// サーバ上の端末側アップロードデータを削除
        /// </summary>
        /// <param name="selectedProfileInfo"></param>
        /// <returns></returns>
        public bool DeleteServerDetectorInfo(ProfileInfo selectedProfileInfo) {
            // Starts true, but it is always overwritten by the upload result before being
            // returned.
            var returnFlg = true;

            try {
                // Shows the wait cursor for the length of the blocking upload; finally resets it
                // even when the call throws.
                Mouse.OverrideCursor = Cursors.Wait;

                //台帳削除
                returnFlg = CommonXaiConnectUtil.UploadLedger(appInfo, selectedProfileInfo, CommonEnum.EditType.Delete);

                //成否チェック
                if (returnFlg != true) {
                    // Any result but true shows the ledger-delete failure, and the caller still
                    // gets false back.
                    this.msgDispInfo.MessageId = Constants.Msg_MasterMente;
                    this.commonLib.ShowMessage(msgDispInfo);
                }
            } finally {
                Mouse.OverrideCursor = null;
            }
            return returnFlg;
        }
    }
}
