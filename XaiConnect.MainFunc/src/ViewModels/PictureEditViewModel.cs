/*
 * View model for a picture editing screen, built around one working copy of an image held in the
 * terminal's temp folder. The constructor copies the image file recorded in appInfo, keyed by
 * kouji_no, into that folder and loads it. SelectPicture swaps in a different file, DeletePicture
 * removes the working copy, and ExportPicture copies it out to a path the user picks.
 * DispImageFile, Bitmap and editStatus are the shared state these steps update. GoToBack then
 * hands the file name and status back through appInfo, so it must run after the last edit for the
 * caller to see the result.
 */
using Microsoft.Win32;
using PeltaLio.XaiConnect.Common.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;



namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels
{
    /// <summary>
    ///     画像編集処理画面のメイン処理ビュー。
    /// </summary>
    public class PictureEditViewModel : BaseViewModel
    {
        /// <summary>
        ///     アプリケーション情報
        /// </summary>
        #region "*** アプリケーション情報***"
        protected AppInfo appInfo;
        #endregion

        /// <summary>
        ///     ファイル操作共通ライブラリ。
        /// </summary>
        #region "*** ファイル操作共通処理 ***"

        protected FileOperatorLibrary fileOperatorLibrary;

        #endregion

        /// <summary>
        ///     XML操作ライブラリ。
        /// </summary>
        #region "*** XML操作ライブラリ ***"
        protected XmlOperatorLibrary xmlOperatorLibrary;
        #endregion

        /// <summary>
        /// Shows every message on this screen; its ShowMessage result is only read for the delete
        /// confirmation.
        /// </summary>
        CommonLibrary commonLibrary;                    // 共通処理ライブラリ
        /// <summary>
        /// Read once in the constructor from ImageFileNumber.Value; passed to every temp copy call
        /// and used as the default export file name.
        /// </summary>
        private int kouji_no;                           // 工事番号
        private string dispImageFile;                   // 処理対象画像ファイル
        /// <summary>
        /// Working copy of the status from appInfo; SelectPicture and DeletePicture change it, and
        /// it is only written back in GoToBack.
        /// </summary>
        private CommonEnum.EditStatus editStatus;       // 編集モード
        private BitmapImage bitmap;                     // 画像データ
        /// <summary>
        /// Only ever assigned through the Bitmap setter, which picks one of two resource values
        /// depending on whether an image is loaded.
        /// </summary>
        private string textVisibility;                  // テキスト表示フラグ

        /// <summary>
        ///     表示画像ファイル。
        /// </summary>
        public string DispImageFile
        {
            // Path of the temp copy, or empty after a delete; unlike Bitmap, changing it raises no
            // change notification.
            get { return this.dispImageFile; }
            set { this.dispImageFile = value; }
        }

        /// <summary>
        ///     画像データ。
        /// </summary>
        public BitmapImage Bitmap
        {
            get { return this.bitmap; }
            set
            {
                bitmap = value;
                // The Bitmap change is raised before TextVisibility changes, so the text
                // visibility always follows the image: null picks the without-picture value.
                this.RaisePropertyChanged(AppResources.ResourceKeys.BitmapPropertyName());
                if (bitmap == null)
                {
                    this.TextVisibility = AppResources.ResourceKeys.TextVisibilityWithoutPicture();
                }
                else
                {
                    this.TextVisibility = AppResources.ResourceKeys.TextVisibilityWithPicture();
                }
            }
        }
        
        /// <summary>
        ///     テキスト表示フラグ
        /// </summary>
        public string TextVisibility
        {
            get { return this.textVisibility; }
            set
            {
                textVisibility = value;
                this.RaisePropertyChanged(AppResources.ResourceKeys.TextVisibilityPropertyName());
            }
        }

        /// <summary>
        /// 画像編集処理画面のメイン処理ビューモデルクラスのコンストラクタ。
        /// </summary>
        /// <param name="appInfo">アプリケーション情報。</param>
        /// <param name="owner">親ウィンドウ。</param>
        public PictureEditViewModel(AppInfo appInfo, Window owner)
        {
            // アプリケーション単位の情報クラス
            this.appInfo = appInfo;

            // ファイル操作共通処理
            fileOperatorLibrary = new FileOperatorLibrary(this.appInfo);

            // XML操作ライブラリ
            this.xmlOperatorLibrary = new XmlOperatorLibrary(this.appInfo);

            // 共通処理ライブラリ
            this.commonLibrary = new CommonLibrary(this.appInfo, owner, AppResources.ResourceKeys.EmptyText());

            // 工事番号
            this.kouji_no = this.appInfo.AppKeyInfo.ImageFileNumber.Value;

            // 編集モード。
            this.editStatus = this.appInfo.AppKeyInfo.EditStatus.Value;

            // The temp folder is created before the copy below, which writes into it.
            FileUtil.CreateFolder(this.appInfo.TerminalConfigInfo.TempFolderPath);

            // 工事番号に該当する画像ファイルをテンポラリフォルダにコピーする。
            string newFilename = fileOperatorLibrary.CopyPictureToTemp(this.appInfo.AppKeyInfo.ImageFile,
                kouji_no);

            // テンポラリフォルダにコピーした画像ファイル。
            DispImageFile = newFilename;

            // ディスクから画像ファイルを取得する。
            Bitmap = this.GetPicture();
        }

        /// <summary>
        ///     ディスクから画像ファイルを取得する。
        /// </summary>
        /// <returns>画像データ。</returns>
        private BitmapImage GetPicture()
        {
            // With no file to read this returns null, which through the Bitmap setter switches the
            // screen to the without-picture text.
            if (fileOperatorLibrary == null || string.IsNullOrEmpty(DispImageFile))
            {
                return null;
            }

            return fileOperatorLibrary.getPicture(this.DispImageFile);
        }

        /// <summary>
        ///     画像ファイルをディスクに保存する。
        /// </summary>
        private void SavePicture()
        {
            // Does nothing after a delete has emptied DispImageFile.
            if (fileOperatorLibrary == null || string.IsNullOrEmpty(DispImageFile))
            {
                return;
            }

            fileOperatorLibrary.savePicture(this.DispImageFile);
        }

        /// <summary>
        ///     画像選択ボタン押下時の処理。
        /// </summary>
        public void SelectPicture()
        {
            // The dialog starts in the folder last picked from, which this method updates after a
            // successful pick.
            OpenFileDialog openfileDialog = new OpenFileDialog();
            openfileDialog.Title = AppResources.ResourceKeys.PictureSelectDialogTitle();

            FileUtil.SetInitialDirectory(openfileDialog, this.appInfo.PreviousInfo.PicSaveFolder);

            openfileDialog.DefaultExt = AppResources.ResourceKeys.PictureExtension();
            openfileDialog.Filter = AppResources.ResourceKeys.PictureFileFilter();
            // With AddExtension off, the chosen name is kept exactly as given, so the extension
            // check below sees what the user picked.
            openfileDialog.AddExtension = false;;

            if (openfileDialog.ShowDialog() == true)
            {
                string filename = openfileDialog.FileName;

                // The picked extension is lowercased before an ordinal Equals against the two
                // resource extensions; on a mismatch a message is shown and nothing else changes.
                string strExtension = Path.GetExtension(openfileDialog.FileName).ToLower();
                if (!strExtension.Equals(AppResources.ResourceKeys.PictureExtension()) && !strExtension.Equals(AppResources.ResourceKeys.PictureExtensionJpeg()))
                {
                    MessageDispInfo messageDispInfo = new MessageDispInfo();
                    messageDispInfo.MessageId = AppResources.ResourceKeys.InvalidPictureExtensionMessageId();
                    this.commonLibrary.ShowMessage(messageDispInfo);
                    return;
                }

                // ファイルの場所からテンポラリフォルダにコピーする。
                DispImageFile = fileOperatorLibrary.CopyPictureToTemp(filename, kouji_no);

                // 画像ファイルを保存する。
                this.SavePicture();

                // 前回作業フォルダー設定。
                this.appInfo.PreviousInfo.PicSaveFolder = System.IO.Path.GetDirectoryName(openfileDialog.FileName);

                // Reloaded from the new temp copy, so the displayed image matches what SavePicture
                // just wrote.
                Bitmap = this.GetPicture();

                // The status only moves forward here: None becomes FirstEdit, and every other status,
                // including FirstEdit itself, becomes Edit. The caller reads the result through
                // GoToBack, so any new status value needs a branch here.
                if (this.editStatus == CommonEnum.EditStatus.None)
                {
                    this.editStatus = CommonEnum.EditStatus.FirstEdit;
                }
                else
                {
                    this.editStatus = CommonEnum.EditStatus.Edit;
                }
            }
        }

        /// <summary>
        ///     画像削除ボタン押下時の処理。
        /// </summary>
        public void DeletePicture()
        {
            // With nothing loaded, a message is shown and the file, image and status stay as they
            // are.
            if (Bitmap == null)
            {
                MessageDispInfo messageDispInfo1 = new MessageDispInfo();
                messageDispInfo1.MessageId = AppResources.ResourceKeys.NoPictureToDeleteMessageId();
                this.commonLibrary.ShowMessage(messageDispInfo1);
                return;
            }

            MessageDispInfo messageDispInfo = new MessageDispInfo();
            messageDispInfo.MessageId = AppResources.ResourceKeys.PictureDeleteConfirmMessageId();
            // Only an Ok result deletes; any other answer leaves the file, image and status
            // untouched.
            CommonEnum.FrmResults results = this.commonLibrary.ShowMessage(messageDispInfo);
            if (results == CommonEnum.FrmResults.Ok)
            {
                // テンポラリの画像ファイル削除。
                FileUtil.DeleteFile(DispImageFile);
                // Clearing Bitmap flips the text to the without-picture value, and an empty
                // DispImageFile turns GetPicture and SavePicture into no-ops and makes GoToBack
                // report an empty file name.
                Bitmap = null;
                DispImageFile = string.Empty;
                // Deleting reverses a pick made in this session: FirstEdit returns to None, and every
                // other status becomes Delete.
                if (this.editStatus == CommonEnum.EditStatus.FirstEdit)
                {
                    this.editStatus = CommonEnum.EditStatus.None;
                }
                else
                {
                    this.editStatus = CommonEnum.EditStatus.Delete;
                }

                // This message is shown only after the file is removed and the status is updated.
                MessageDispInfo messageDispInfo2 = new MessageDispInfo();
                messageDispInfo2.MessageId = AppResources.ResourceKeys.PictureDeletedMessageId();
                this.commonLibrary.ShowMessage(messageDispInfo2);
            }
        }

        /// <summary>
        ///     画像出力ボタン押下時の処理。
        /// </summary>
        public void ExportPicture()
        {
            // Exporting needs a loaded image; otherwise only a message is shown.
            if (Bitmap == null)
            {
                MessageDispInfo messageDispInfo = new MessageDispInfo();
                messageDispInfo.MessageId = AppResources.ResourceKeys.NoPictureToExportMessageId();
                this.commonLibrary.ShowMessage(messageDispInfo);
            }
            else
            {
                SaveFileDialog savefileDialog = new SaveFileDialog();
                savefileDialog.Title = AppResources.ResourceKeys.PictureExportDialogTitle();

                // Unlike SelectPicture, the export dialog always starts in the application's base
                // directory.
                FileUtil.SetInitialDirectory(savefileDialog, AppDomain.CurrentDomain.BaseDirectory);

                // The default name joins kouji_no and the picture extension resource, so a
                // kouji_no of 123 with an extension of ".png" gives "123.png".
                savefileDialog.FileName = kouji_no + AppResources.ResourceKeys.PictureExtension();
                savefileDialog.Filter = AppResources.ResourceKeys.PictureFileFilter();
                savefileDialog.AddExtension = true;
                // The target need not exist yet, and choosing an existing file asks before
                // overwriting.
                savefileDialog.CheckFileExists = false;
                savefileDialog.OverwritePrompt = true;

                if (savefileDialog.ShowDialog() == true)
                {
                    string filename = savefileDialog.FileName;

                    string strExtension = Path.GetExtension(savefileDialog.FileName).ToLower();
                    // Same extension check as in SelectPicture; an unsupported extension shows a
                    // message and nothing is copied.
                    if (!strExtension.Equals(AppResources.ResourceKeys.PictureExtension()) && !strExtension.Equals(AppResources.ResourceKeys.PictureExtensionJpeg()))
                    {
                        MessageDispInfo messageDispInfo = new MessageDispInfo();
                        messageDispInfo.MessageId = AppResources.ResourceKeys.InvalidPictureExtensionMessageId();
                        this.commonLibrary.ShowMessage(messageDispInfo);
                        return;
                    }

                    // テンポラリ保存されている画像ファイルを指定されたファイルにコピーする。
                    fileOperatorLibrary.CopyPictureFromTemp(filename, kouji_no);
                }
            }
        }

        /// <summary>
        ///     戻るボタン押下時の処理。
        /// </summary>
        public void GoToBack()
        {
            // アプリケーション情報クラスに、処理されたファイル名を設定する。
            this.appInfo.AppKeyInfo.ImageFile = DispImageFile;

            // 編集モードをアプリケーション情報クラスに設定する。
            this.appInfo.AppKeyInfo.EditStatus = editStatus;
        }
    }
}
