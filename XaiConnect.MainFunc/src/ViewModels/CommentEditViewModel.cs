/*
 * Backs the comment edit page. The constructor copies the current AppKeyInfo comment into both
 * PreComment and the bindable Comment, and edits then change only Comment. The shared AppKeyInfo
 * is written only by SaveComment or by GoToBack. SaveComment validates before copying Comment
 * back. GoToBack asks for confirmation when Comment differs from the copy and, if confirmed, puts
 * the copy back.
 */
using System.Windows;
using System.Windows.Controls;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.MainFunc.Class.Views;
using PeltaLio.XaiConnect.MainFunc.Properties;

namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels {

    /// <summary>
    /// コメント編集画面 ViewModelクラス
    /// </summary>
    public class CommentEditViewModel : BaseViewModel {

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommentEditViewModel(AppInfo appInfo, Window owner, CommentEdit page) {
            this.appInfo = appInfo;

            commonLib = new CommonLibrary(this.appInfo, owner, nameof(CommentEdit));
            this.checkLib = new CheckLibrary(appInfo, owner);

            // The page's text box is kept because the line-count check in SaveComment is given the
            // control itself, not the Comment string.
            this.txtComment = page.CommentTextBox;
            // PreComment stays fixed for the life of this instance and is the baseline that
            // GoToBack compares against and restores.
            this.PreComment = appInfo.AppKeyInfo.Comment;
            this.Comment = appInfo.AppKeyInfo.Comment;
        }

        #endregion

        #region プライベート変数 / プロパティ

        private CommonLibrary commonLib;
        protected AppInfo appInfo;
        protected FileOperatorLibrary fileOperatorLibrary;
        protected XmlOperatorLibrary xmlOperatorLibrary;

        protected CheckLibrary checkLib;

        /// <summary>
        /// コメント入力テキストボックス
        /// </summary>
        private TextBox txtComment;

        private string comment;

        #endregion プライベート変数 / プロパティ
        /// <summary>
        /// 前ユーザコメント
        /// </summary>
        public string PreComment { get; set; }

        /// <summary>
        /// ユーザコメント
        /// </summary>
        public string Comment {
            get {
                return comment;
            }
            // Setting Comment only raises change notification; AppKeyInfo.Comment is not updated
            // until SaveComment succeeds.
            set {
                comment = value;
                RaisePropertyChanged(nameof(Comment));
            }
        }

        /// <summary>
        /// コメント情報を保存する
        /// </summary>
        public bool SaveComment() {
            // Check
            if (checkLib.CheckText(Resources.SD1004014_Item1, Comment, 1600, false) == CommonEnum.CheckResults.Err) {
                return false;
            }
            // Runs only when the 1600-character text check has passed; a failure at either step
            // returns false and leaves AppKeyInfo.Comment as it was.
            if (checkLib.CheckTextLineCount(Resources.SD1004014_Item1, txtComment, 40, 40) == CommonEnum.CheckResults.Err) {
                return false;
            }
            appInfo.AppKeyInfo.Comment = Comment;
            return true;
        }
        /// <summary>
        /// 戻るボタン実行
        /// </summary>
        public bool GoToBack() {
            bool isCheck = false;
            if (this.Comment != PreComment) {
                isCheck = true;
            }

            if (isCheck) {
                var disMsgInfo = new MessageDispInfo {
                    MessageId = Resources.SD1004014_Msg1
                };
                if (commonLib.ShowMessage(disMsgInfo) == CommonEnum.FrmResults.Ok) {

                    // Confirmed: AppKeyInfo.Comment gets the original text back. This also undoes
                    // an earlier successful SaveComment on this instance, since Comment still
                    // differs from PreComment then.
                    appInfo.AppKeyInfo.Comment = PreComment;
                    return true;
                } else {
                    // Cancelled: false is returned and AppKeyInfo is not touched.
                    return false;
                }
            }
            // Comment unchanged: no prompt is shown and AppKeyInfo is not written.
            return true;
        }
    }
}
