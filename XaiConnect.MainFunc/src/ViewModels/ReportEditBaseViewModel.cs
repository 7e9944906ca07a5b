/*
 * Holds the shared state and actions of a report editing screen: the measurement list, the report
 * and measure dates, the reporter fields, and three image slots. Each slot has a file path, an
 * edit status, a bitmap and a placeholder-text visibility. Init must run first, because it builds
 * the XML, file, message and check libraries that the other methods use, and it clears temp files.
 * GoToPictureEdit passes a slot's path and status to a modal PictureEdit dialog through
 * appInfo.AppKeyInfo and reads them back, and ApplyImageNames and SaveReportImages later turn
 * those statuses into report image names and file copies or deletions. MoveArchive and
 * DeleteReport both need a saved report path and a confirmation, and both end by clearing the
 * report key and the temp files.
 */
#region Using

using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

using PeltaLio.XaiConnect.Common.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;

using PeltaLio.XaiConnect.MainFunc.Class.Library.ApplicationDispatcher;
using PeltaLio.XaiConnect.MainFunc.Class.Views;
#endregion

namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels
{
    public class ReportEditBaseViewModel : BaseViewModel
    {

        #region Protected member

        /// <summary>
        /// Shared application state; GoToPictureEdit and the report actions pass keys and image
        /// data to other screens through its AppKeyInfo.
        /// </summary>
        protected AppInfo appInfo;
        /// <summary>
        /// These four libraries and commonLibrary are set only by Init, so calling a method that
        /// uses them before Init throws NullReferenceException.
        /// </summary>
        protected XmlOperatorLibrary xmlOperatorLibrary;
        protected FileOperatorLibrary fileOperatorLibrary;
        protected CommonXaiConnect.Class.CommonLibrary commonLibrary;
        protected CommonXaiConnect.Class.CheckLibrary checkLib;

        #endregion

        #region ReportEditBaseViewModel Property

        /// <summary>
        /// The loaded report; DeleteReport walks its MeasureKeyInfo.Keys, so it must be set before
        /// that call.
        /// </summary>
        internal ReportInfo Report;

        private ObservableCollection<MeasureRecord> _MeasureRecordse;
        /// <summary>
        /// Init points this view source at the MeasureRecords collection it creates.
        /// </summary>
        private CollectionViewSource _MeasureListViewSource;
        /// <summary>
        /// Path of the saved report; null or empty means the report has not been saved, and
        /// MoveArchive and DeleteReport then show an error and return false.
        /// </summary>
        internal String reportFilePath;

        public CollectionViewSource MeasureListViewSource
        {
            get { return _MeasureListViewSource; }
            set { _MeasureListViewSource = value; }
        }

        /// <summary>
        /// Replacing this collection after Init does not rebind MeasureListViewSource, whose Source
        /// still points at the collection Init created.
        /// </summary>
        public ObservableCollection<MeasureRecord> MeasureRecords
        {
            get { return _MeasureRecordse; }
            set
            {
                _MeasureRecordse = value;
                RaisePropertyChanged("MeasureRecords");
            }
        }

        private String _ReportDate;
        public String ReportDate
        {
            get { return _ReportDate; }
            set
            {
                _ReportDate = value;
                RaisePropertyChanged("ReportDate");
            }
        }

        private String _MeasureDate;
        public String MeasureDate
        {
            get { return _MeasureDate; }
            set
            {
                _MeasureDate = value;
                RaisePropertyChanged("MeasureDate");
            }
        }

        /// <summary>
        /// This setter and those of DivisionName, RapporteurName and EmployeeCode raise no
        /// PropertyChanged, so a value set from code reaches the view only if it is set before the
        /// binding reads it.
        /// </summary>
        private String _CompanyName;
        public String CompanyName
        {
            get { return _CompanyName; }
            set
            {
                _CompanyName = value;
            }
        }

        private String _DivisionName;
        public String DivisionName
        {
            get { return _DivisionName; }
            set
            {
                _DivisionName = value;
            }
        }

        private String _RapporteurName;
        public String RapporteurName
        {
            get { return _RapporteurName; }
            set
            {
                _RapporteurName = value;

            }
        }

        private String _EmployeeCode;
        public String EmployeeCode
        {
            get { return _EmployeeCode; }
            set
            {
                _EmployeeCode = value;

            }
        }

        /// <summary>
        /// Per-slot edit status, copied to and from AppKeyInfo.EditStatus around the PictureEdit
        /// dialog and read by ApplyImageNames and SaveReportImages.
        /// </summary>
        internal CommonEnum.EditStatus EditStatus1;

        internal CommonEnum.EditStatus EditStatus2;

        internal CommonEnum.EditStatus EditStatus3;

        /// <summary>
        /// Per-slot image file path, handed to PictureEdit and replaced by whatever path the dialog
        /// leaves in AppKeyInfo.ImageFile.
        /// </summary>
        internal String ImageFile1;

        internal String ImageFile2;

        internal String ImageFile3;

        private BitmapImage _Bitmap1;
        /// <summary>
        /// Setting the bitmap also drives the slot's placeholder text: null shows it ("Visible")
        /// and any image hides it ("Hidden"). Bitmap2 and Bitmap3 follow the same rule for their
        /// slots.
        /// </summary>
        public BitmapImage Bitmap1
        {
            get { return _Bitmap1; }
            set
            {
                _Bitmap1 = value;
                RaisePropertyChanged("Bitmap1");
                if (_Bitmap1 == null)
                {
                    TextVisibility1 = "Visible";
                }
                else
                {
                    TextVisibility1 = "Hidden";
                }
            }
        }

        private BitmapImage _Bitmap2;
        public BitmapImage Bitmap2
        {
            get { return _Bitmap2; }
            set
            {
                _Bitmap2 = value;
                RaisePropertyChanged("Bitmap2");
                if (_Bitmap2 == null)
                {
                    TextVisibility2 = "Visible";
                }
                else
                {
                    TextVisibility2 = "Hidden";
                }
            }
        }

        private BitmapImage _Bitmap3;
        public BitmapImage Bitmap3
        {
            get { return _Bitmap3; }
            set
            {
                _Bitmap3 = value;
                RaisePropertyChanged("Bitmap3");
                if (_Bitmap3 == null)
                {
                    TextVisibility3 = "Visible";
                }
                else
                {
                    TextVisibility3 = "Hidden";
                }
            }
        }

        private String textVisibility1;
        /// <summary>
        /// Visibility is held as a string, "Visible" or "Hidden", and is set by the Bitmap1 setter
        /// rather than directly by callers.
        /// </summary>
        public String TextVisibility1
        {
            get { return textVisibility1; }
            set
            {
                textVisibility1 = value;
                RaisePropertyChanged("TextVisibility1");
            }
        }

        private String _TextVisibility2;
        public String TextVisibility2
        {
            get { return _TextVisibility2; }
            set
            {
                _TextVisibility2 = value;
                RaisePropertyChanged("TextVisibility2");
            }
        }

        private String _TextVisibility3;
        public String TextVisibility3
        {
            get { return _TextVisibility3; }
            set
            {
                _TextVisibility3 = value;
                RaisePropertyChanged("TextVisibility3");
            }
        }

        private String _MemoText1;
        /// <summary>
        /// Comment1 and Comment2 store into _MemoText1 and _MemoText2; only Comment2 notifies the
        /// view when it changes.
        /// </summary>
        public String Comment1
        {
            get { return _MemoText1; }
            set
            {
                _MemoText1 = value;
            }
        }

        private String _MemoText2;
        public String Comment2
        {
            get { return _MemoText2; }
            set
            {
                _MemoText2 = value;
                RaisePropertyChanged("Comment2");
            }
        }

        #endregion

        #region Constructor and Destractor

        /// <summary>
        /// Takes no setup of its own; Init supplies every dependency.
        /// </summary>
        public ReportEditBaseViewModel()
            : base()
        {
        }

        #endregion

        #region Protected methods

        #region プロジェクト選択画面に関する

        /// <summary>
        /// Must be called once before any other method; owner becomes the parent window of the
        /// messages shown by the common and check libraries.
        /// </summary>
        public void Init(AppInfo appInfo, Window owner)
        {
            this.appInfo = appInfo;

            // 各種ライブラリを作る
            this.xmlOperatorLibrary = new XmlOperatorLibrary(this.appInfo);
            this.fileOperatorLibrary = new FileOperatorLibrary(this.appInfo);
            this.commonLibrary = new CommonXaiConnect.Class.CommonLibrary(this.appInfo, owner, Language.ReportEdit);
            this.checkLib = new CommonXaiConnect.Class.CheckLibrary(this.appInfo, owner);

            //一時ファイルを削除する
            this.fileOperatorLibrary.deleteAllTemp();

            // 初期化
            MeasureRecords = new ObservableCollection<MeasureRecord>();
            // The view source wraps the new MeasureRecords collection so that views can bind
            // through it instead of binding to the collection directly.
            MeasureListViewSource = new CollectionViewSource();
            MeasureListViewSource.Source = MeasureRecords;


        }

        /// <summary>
        /// 画面での報告(最古の計測開始日時)を計算する
        /// </summary>
        internal String GetEarliestMeasureStartDate()
        {
            // 計算
            DateTime? tmpMin = null;
            // A linear scan that keeps the smallest parsed start date. Records whose
            // MeasureStartDate does not parse under FORMAT_DATE_TIME_OUT yield null and are
            // skipped. For start times of 10:00 and 09:30 on the same day plus one unparseable
            // entry, tmpMin ends at 09:30.
            for (int i = 0; i < MeasureRecords.Count; i++)
            {
                DateTime? tmpTart = CommonUtil.ConvertFromStringDateTime(MeasureRecords[i].MeasureStartDate, CommonProcess.CommonProcess.FORMAT_DATE_TIME_OUT);
                if (tmpTart != null)
                {
                    if (tmpMin != null)
                    {
                        // CompareTo greater than zero means the current minimum is later, so the
                        // earlier candidate replaces it; equal times keep the first one found.
                        if ((tmpMin.Value.CompareTo(tmpTart.Value)) > 0)
                        {
                            tmpMin = tmpTart;
                        }
                    }
                    else
                    {
                        tmpMin = tmpTart;
                    }
                }
            }

            // An empty list, or one where no record parses, yields an empty string rather than a
            // date.
            if (tmpMin == null)
            {
                return String.Empty;
            }

            // Output uses the same format as the parsing, so the result reads like the record
            // strings.
            return tmpMin.Value.ToString(CommonProcess.CommonProcess.FORMAT_DATE_TIME_OUT);
        }

        /// <summary>
        ///  アーカイブに移動する
        /// </summary>
        public Boolean MoveArchive()
        {
            if (this.reportFilePath == null || this.reportFilePath.Equals(String.Empty))
            {
                //報告書が保存されていません
                MessageDispInfo info = new MessageDispInfo();
                info.MessageId = CommonEnum.DeteilMessage.E0024;
                commonLibrary.ShowMessage(info);
                return false;
            }

            // アーカイブに移動してもよろしいですか
            MessageDispInfo move = new MessageDispInfo();
            move.MessageId = CommonEnum.DeteilMessage.C0013;
            // Any result other than Ok abandons the move before any file is touched.
            if (commonLibrary.ShowMessage(move) != CommonEnum.FrmResults.Ok)
            {
                return false;
            }

            //現案件のファイル、フォルダをアーカイブに移動する
            fileOperatorLibrary.MoveReportToArchive(this.reportFilePath);

            //移動しました
            MessageDispInfo info2 = new MessageDispInfo();
            info2.MessageId = CommonEnum.DeteilMessage.I0015;
            commonLibrary.ShowMessage(info2);

            //計測情報選択画面へ
            appInfo.AppKeyInfo.ReportKey = null;
            // With the report key cleared and the temp files removed, the next screen starts with
            // no open report.
            fileOperatorLibrary.deleteAllTemp();
            return true;
        }

        /// <summary>
        ///  案件を削除
        /// </summary>
        public Boolean DeleteReport()
        {
            // Same saved-path precondition as MoveArchive, but with its own message id.
            if (this.reportFilePath == null || this.reportFilePath.Equals(String.Empty))
            {
                //報告書が保存されていません
                MessageDispInfo info = new MessageDispInfo();
                info.MessageId = CommonEnum.DeteilMessage.E0025;
                commonLibrary.ShowMessage(info);
                return false;
            }

            // 計測のフォルダを削除しますか？
            MessageDispInfo del = new MessageDispInfo();
            del.MessageId = CommonEnum.DeteilMessage.C0007;
            if (commonLibrary.ShowMessage(del) != CommonEnum.FrmResults.Ok)
            {
                return false;
            }

            // Each measure is moved back to the measure list and its ReportKey cleared before the
            // report folder is deleted, so the measures remain as unassigned entries.
            foreach (KeyInfo key in Report.MeasureKeyInfo.Keys)
            {
                // 計測ファイル、フォルダを計測リストに移動する
                fileOperatorLibrary.MoveMeasureToList(key.Key);
                // 計測情報を更新
                MeasureInfo measure = xmlOperatorLibrary.LoadMeasureInfo(key.Key);
                measure.ReportKey = string.Empty;
                xmlOperatorLibrary.SaveMeasureInfo(measure);
            }

            // 報告書のフォルダを削除する
            fileOperatorLibrary.DeleteReport(this.reportFilePath);

            //フォルダを削除しました
            MessageDispInfo del2 = new MessageDispInfo();
            del2.MessageId = CommonEnum.DeteilMessage.I0005;
            commonLibrary.ShowMessage(del2);

            //計測情報選択画面へ
            appInfo.AppKeyInfo.ReportKey = null;
            // When the report had exactly one measure, that measure becomes the current MeasureKey
            // for the next screen.
            if (Report.MeasureKeyInfo.Keys.Count == 1)
            {
                appInfo.AppKeyInfo.MeasureKey = Report.MeasureKeyInfo.Keys.First().Key;
            }

            // MeasureKeyList may be null here, so it is created before keys are added.
            if (appInfo.AppKeyInfo.MeasureKeyList == null)
            {
                appInfo.AppKeyInfo.MeasureKeyList = new List<string>();
            }

            // Merges the report's measure keys into MeasureKeyList without duplicates: a list
            // holding a, with report keys a and b, ends as a, b.
            foreach (KeyInfo key in Report.MeasureKeyInfo.Keys)
            {
                if (!appInfo.AppKeyInfo.MeasureKeyList.Contains(key.Key))
                {
                    appInfo.AppKeyInfo.MeasureKeyList.Add(key.Key);
                }
            }

            // Temp files are cleared last, after all the message dialogs.
            fileOperatorLibrary.deleteAllTemp();
            return true;
        }

        /// <summary>
        /// 画像サイズの画面に移動する
        /// </summary>
        /// <param name="imageFileNumber"></param>
        public void GoToPictureEdit(int imageFileNumber, Border bdr, DependencyObject page)
        {
            // An orange border is reset to black before the dialog opens; an unknown slot number
            // returns just after this, with nothing else changed.
            if (bdr.BorderBrush == Brushes.Orange)
            {
                bdr.BorderBrush = Brushes.Black;
            }

            // Publishes the chosen slot's path, number and status on AppKeyInfo, which is how
            // PictureEdit receives them.
            switch (imageFileNumber)
            {
                case 1:
                    appInfo.AppKeyInfo.ImageFile = ImageFile1;
                    appInfo.AppKeyInfo.ImageFileNumber = 1;
                    appInfo.AppKeyInfo.EditStatus = EditStatus1;
                    break;
                case 2:
                    appInfo.AppKeyInfo.ImageFile = ImageFile2;
                    appInfo.AppKeyInfo.ImageFileNumber = 2;
                    appInfo.AppKeyInfo.EditStatus = EditStatus2;
                    break;
                case 3:
                    appInfo.AppKeyInfo.ImageFile = ImageFile3;
                    appInfo.AppKeyInfo.ImageFileNumber = 3;
                    appInfo.AppKeyInfo.EditStatus = EditStatus3;
                    break;
                default:
                    return;
            }

            // ShowDialog blocks until the dialog closes, so the reads below see the values it left
            // in AppKeyInfo.
            Window pictureEditWindow = new PictureEdit(appInfo);
            pictureEditWindow.Owner = Window.GetWindow(page);
            pictureEditWindow.ShowDialog();

            // Copies the dialog's results back into the slot and reloads the bitmap from the
            // returned path. EditStatus.Value throws InvalidOperationException if the status is
            // null on return.
            switch (imageFileNumber)
            {
                case 1:
                    this.EditStatus1 = appInfo.AppKeyInfo.EditStatus.Value;
                    this.ImageFile1 = appInfo.AppKeyInfo.ImageFile;
                    this.Bitmap1 = fileOperatorLibrary.getPicture(this.ImageFile1);
                    break;
                case 2:
                    this.EditStatus2 = appInfo.AppKeyInfo.EditStatus.Value;
                    this.ImageFile2 = appInfo.AppKeyInfo.ImageFile;
                    this.Bitmap2 = fileOperatorLibrary.getPicture(this.ImageFile2);
                    break;
                case 3:
                    this.EditStatus3 = appInfo.AppKeyInfo.EditStatus.Value;
                    this.ImageFile3 = appInfo.AppKeyInfo.ImageFile;
                    this.Bitmap3 = fileOperatorLibrary.getPicture(this.ImageFile3);
                    break;
                default:
                    return;
            }
            // Clears the handoff values so that a later dialog does not see this slot's data.
            appInfo.AppKeyInfo.EditStatus = null;
            appInfo.AppKeyInfo.ImageFile = string.Empty;
            appInfo.AppKeyInfo.ImageFileNumber = null;
            // The border ends black whatever colour it had before the dialog.
            bdr.BorderBrush = Brushes.Black;
        }

        /// <summary>
        /// Writes the image names of the report info about to be saved. It uses the same three
        /// statuses that SaveReportImages turns into file copies and deletions, so the names and
        /// the files agree.
        /// </summary>
        internal void ApplyImageNames(ReportInfo newReportInfo)
        {
            // Only FirstEdit, Edit and Delete change an image name; any other status keeps the
            // name the report already had.
            switch (EditStatus1)
            {

                case CommonEnum.EditStatus.FirstEdit:
                case CommonEnum.EditStatus.Edit:
                    newReportInfo.ImageName1 = CommonConst.pictureFileName1;
                    break;
                case CommonEnum.EditStatus.Delete:
                    // A null name marks the slot as having no image.
                    newReportInfo.ImageName1 = null;
                    break;
            }

            switch (EditStatus2)
            {

                case CommonEnum.EditStatus.FirstEdit:
                case CommonEnum.EditStatus.Edit:
                    newReportInfo.ImageName2 = CommonConst.pictureFileName2;
                    break;
                case CommonEnum.EditStatus.Delete:
                    newReportInfo.ImageName2 = null;
                    break;
            }

            switch (EditStatus3)
            {

                case CommonEnum.EditStatus.FirstEdit:
                case CommonEnum.EditStatus.Edit:
                    newReportInfo.ImageName3 = CommonConst.pictureFileName3;
                    break;
                case CommonEnum.EditStatus.Delete:
                    newReportInfo.ImageName3 = null;
                    break;
            }

        }

        /// <summary>
        /// Images marked FirstEdit or Edit are copied from temp into the report under the picture file
        /// name of their slot 1 to 3; images marked Delete are removed from the report; other statuses
        /// leave the files as they are.
        /// </summary>
        internal void SaveReportImages(ReportInfo newReportInfo)
        {
            // The trailing argument is the slot number, 1, 2 or 3, matching the picture file name
            // passed with it.
            switch(EditStatus1) 
            { 

                case CommonEnum.EditStatus.FirstEdit:
                case CommonEnum.EditStatus.Edit:
                    fileOperatorLibrary.CopyReportPictureFromTemp(newReportInfo.ReportKey, CommonConst.pictureFileName1, 1);                  
                    break;
                case CommonEnum.EditStatus.Delete:
                    fileOperatorLibrary.DeleteReportPicture(newReportInfo.ReportKey, CommonConst.pictureFileName1);
                    break;
            }

            switch(EditStatus2) 
            {
                case CommonEnum.EditStatus.FirstEdit:
                case CommonEnum.EditStatus.Edit:
                    fileOperatorLibrary.CopyReportPictureFromTemp(newReportInfo.ReportKey, CommonConst.pictureFileName2, 2);
                    break;
                case CommonEnum.EditStatus.Delete:
                    fileOperatorLibrary.DeleteReportPicture(newReportInfo.ReportKey, CommonConst.pictureFileName2);
                    break;
            }

            switch(EditStatus3) 
            { 
                case CommonEnum.EditStatus.FirstEdit:
                case CommonEnum.EditStatus.Edit:
                    fileOperatorLibrary.CopyReportPictureFromTemp(newReportInfo.ReportKey, CommonConst.pictureFileName3, 3);
                    break;
                case CommonEnum.EditStatus.Delete:
                    fileOperatorLibrary.DeleteReportPicture(newReportInfo.ReportKey, CommonConst.pictureFileName3);
                    break;
            }
        }
        #endregion

        #endregion
    }
}
