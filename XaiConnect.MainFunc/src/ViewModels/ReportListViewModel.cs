/*
 * Loads report records from XML storage, shows them through a filtered and sorted
 * CollectionViewSource, and runs the report actions on the selected rows: save PDF, send by mail,
 * archive, delete and edit. CheckFilter combines the two check-combo selections (reporter, data
 * type), an optional period on report or measure date, and an unsent-PDF option. Each record
 * carries its own IsSelect flag, and AllRecord mirrors the select-all box. The period and unsent
 * setters call Refresh, which re-runs the filter and clears every selection. appInfo.AppKeyInfo is
 * shared state: it passes report keys and mail addresses to other screens, and GetReportList reads
 * it back to restore selections after each reload.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.Common.Class;
using PeltaLio.XaiConnect.MainFunc.Class.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Xceed.Wpf.Toolkit;
using LC = PeltaLio.XaiConnect.MainFunc.Class.LocalizeCommon;
using WF = System.Windows.Forms;

namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels
{
    public class ReportListViewModel : BaseViewModel
    {
        protected AppInfo appInfo;
        protected XmlOperatorLibrary xmlOperatorLibrary;
        protected FileOperatorLibrary fileOperatorLibrary;
        private CommonLibrary commonLibrary;

        /// <summary>
        /// Grid from the page; only its CurrentItem is read, to find the row that edit, archive,
        /// delete and toggle act on.
        /// </summary>
        private DataGrid L_DataGrd;
        /// <summary>
        /// Data type combo; CheckFilter requires a record's StrDetectorModelName to be among its
        /// SelectedItems.
        /// </summary>
        private CheckComboBox L_CmbFltDataType;
        /// <summary>
        /// Reporter combo; CheckFilter requires a record's RapporteurName to be among its
        /// SelectedItems.
        /// </summary>
        private CheckComboBox L_CmbFltReporter;

        /// <summary>
        /// CheckFilter reads only TrgReportDate: when it is true the period filter uses ReportDate,
        /// otherwise MeasureDate.
        /// </summary>
        private bool _trgReportDate;
        private bool _trgMeasureDate;
        private bool _today;
        private bool _yesterday;
        private bool _week;
        private bool _oneWeek;
        private bool _noSendPdfOnly;
        private bool _allRecord;

        /// <summary>
        /// GetReportList clears and refills this same instance, so the view source bound to it in
        /// the constructor keeps seeing every reload.
        /// </summary>
        private ObservableCollection<ReportRecord> _reportRecords;
        /// <summary>
        /// Filtered, sorted view over ReportRecords; its Filter event runs CheckFilter for each
        /// record.
        /// </summary>
        public CollectionViewSource ReportListViewSource { get; set; }

        public ObservableCollection<ReportRecord> ReportRecords
        {
            get
            {
                return this._reportRecords;
            }
            set
            {
                this._reportRecords = value;
                this.RaisePropertyChanged(LC.ReportRecords);
            }
        }

        public bool TrgReportDate
        {
            get
            {
                return this._trgReportDate;
            }
            set
            {
                this._trgReportDate = value;
                this.RaisePropertyChanged(LC.TrgReportDate);
                // The constructor sets this before the view source and collection exist, which is
                // why Refresh checks both for null.
                this.Refresh();
            }
        }

        public bool TrgMeasureDate
        {
            get
            {
                return this._trgMeasureDate;
            }
            set
            {
                this._trgMeasureDate = value;
                this.RaisePropertyChanged(LC.TrgMeasureDate);
                this.Refresh();
            }
        }

        public bool Today
        {
            get
            {
                return this._today;
            }
            set
            {
                this._today = value;
                this.RaisePropertyChanged(LC.Today);
                this.Refresh();
            }
        }

        public bool Yesterday
        {
            get
            {
                return this._yesterday;
            }
            set
            {
                this._yesterday = value;
                // Changing any period flag re-filters at once and, through Refresh, drops every
                // current selection.
                this.Refresh();
            }
        }

        public bool Week
        {
            get
            {
                return this._week;
            }
            set
            {
                this._week = value;
                this.RaisePropertyChanged(LC.Week);
                this.Refresh();
            }
        }

        public bool OneWeek
        {
            get
            {
                return this._oneWeek;
            }
            set
            {
                this._oneWeek = value;
                this.RaisePropertyChanged(LC.OneWeek);
                this.Refresh();
            }
        }

        public bool NoSendPdfOnly
        {
            get
            {
                return this._noSendPdfOnly;
            }
            set
            {
                this._noSendPdfOnly = value;
                this.RaisePropertyChanged(LC.NoSendPdfOnly);
                this.Refresh();
            }
        }

        /// <summary>
        /// Read by SelectAll; unlike the filter flags, setting it does not call Refresh, so
        /// clearing it keeps the other rows' selections.
        /// </summary>
        public bool AllRecord
        {
            get
            {
                return this._allRecord;
            }
            set
            {
                this._allRecord = value;
                this.RaisePropertyChanged(LC.AllRecord);
            }
        }

        /// <summary>
        /// The order matters here. The date-target flags are set while the view source is still
        /// null, which Refresh tolerates. The view source must exist and have its Source assigned
        /// before Sort_Property and Set_Sort_Mark read its View. The list is loaded last, into the
        /// sorted, filtered collection.
        /// </summary>
        public ReportListViewModel(AppInfo appInfo, Window owner, ReportList page)
        {
            this.appInfo = appInfo;
            this.xmlOperatorLibrary = new XmlOperatorLibrary(this.appInfo);
            this.fileOperatorLibrary = new FileOperatorLibrary(this.appInfo);
            this.commonLibrary = new CommonLibrary(this.appInfo, owner, LC.ClassName);

            this.TrgReportDate = true;
            this.TrgMeasureDate = false;

            this.L_DataGrd = page.ReportDataGrid;
            this.L_CmbFltDataType = page.FirstCheckComboBox;
            this.L_CmbFltReporter = page.SecondCheckComboBox;

            this.ReportRecords = new ObservableCollection<ReportRecord>();
            ReportListViewSource = new CollectionViewSource();
            ReportListViewSource.Source = ReportRecords;
            ReportListViewSource.Filter += ReportListViewSource_Filter;

            // Starts with ReportDate descending; SortMarkTwo is the arrow shown for that column.
            this.Sort_Property("ReportDate", ListSortDirection.Descending);
            this.Set_Sort_Mark(page, page.SortMarkTwo);
            this.GetReportList();
        }

        /// <summary>
        /// Builds the distinct reporter names, sorted. For example, records by "B", "A", "B" give
        /// ["A", "B"]. It works over a snapshot taken with ToList.
        /// </summary>
        public List<string> GetReporterList()
        {
            List<string> reporterList = new List<string>();
            foreach (ReportRecord record in ReportRecords.ToList())
            {
                if(!reporterList.Contains(record.RapporteurName))
                {
                    reporterList.Add(record.RapporteurName);
                }
            }
            reporterList.Sort();

            return reporterList;
        }
        /// <summary>
        /// Builds the distinct data type labels, sorted. These are the StrDetectorModelName values
        /// built in GetReportList, so a mixed report's label with its MixedType suffix is a
        /// separate entry.
        /// </summary>
        public List<string> GetDataTypeList()
        {
            List<string> dataTypeList = new List<string>();
            foreach (ReportRecord record in ReportRecords.ToList())
            {
                if(!dataTypeList.Contains(record.StrDetectorModelName))
                {
                    dataTypeList.Add(record.StrDetectorModelName);
                }
            }
            dataTypeList.Sort();

            return dataTypeList;
        }

        /// <summary>
        /// Rebuilds both combos after the set of records changes, for example after archive or
        /// delete. CheckFilter accepts a record only when both combos' SelectedItems hold its
        /// values, so the selections set here decide which rows stay visible after the final
        /// Refresh.
        /// </summary>
        public void RefreshFilter()
        {
            this.L_CmbFltReporter.SelectedItemsOverride = CommonXaiConnectUtil.GetSelectedItemsOverride(this.L_CmbFltReporter, this.GetReporterList());
            this.L_CmbFltDataType.SelectedItemsOverride = CommonXaiConnectUtil.GetSelectedItemsOverride(this.L_CmbFltDataType, this.GetDataTypeList());

            this.L_CmbFltReporter.ItemsSource = this.GetReporterList();
            this.L_CmbFltDataType.ItemsSource = this.GetDataTypeList();

            this.Refresh();
        }

        /// <summary>
        /// Rebuilds every record from storage. Records are ordered by CompareReportByStartDateTime,
        /// and Id is the 1-based position in that order. For each report, the measure infos behind
        /// its keys are loaded to collect the detector types and models and a display label. The
        /// earlier IsSelect state is not kept; it is restored only from AppKeyInfo.
        /// </summary>
        public void GetReportList()
        {
            ReportRecords.Clear();

            List<ReportInfo> reportInfoList = xmlOperatorLibrary.LoadReportInfoList();
            reportInfoList.Sort(CommonXaiConnectUtil.CompareReportByStartDateTime);

            // Set when any report references a measure that cannot be loaded. Only one message is
            // shown after the loop, however many reports are affected.
            bool isEmptyFile = false;
            for (int i = 0; i < reportInfoList.Count; i++)
            {
                ReportRecord record = new ReportRecord(appInfo);
                ReportInfo reportInfo = reportInfoList[i];
                record.Id = i + 1;
                record.ReportKey = reportInfo.ReportKey;
                record.ReportDate = reportInfo.ReportDate;
                record.MeasureDate = reportInfo.MeasurementStartDate;
                record.RapporteurName = reportInfo.RapporteurName;
                record.ImageFile1 = reportInfo.ImageName1;
                record.ImageFile2 = reportInfo.ImageName2;
                record.ImageFile3 = reportInfo.ImageName3;
                record.Comment1 = reportInfo.ReportComment1;
                record.Comment2 = reportInfo.ReportComment2;
                record.SendPdfDate = reportInfo.SendPdfDate;
                record.ReturnStatus = reportInfo.ReturnStatus;

                record.DetectorTypeList = new List<int>();
                record.DetectorModelList = new List<string>();
                record.MeasureKeyList = new List<string>();

                // A missing measure is logged and ends the scan for this report only. The record
                // is still added, with the keys and models read before the failure.
                foreach (KeyInfo keyInfo in reportInfo.MeasureKeyInfo.Keys)
                {
                    MeasureInfo measureInfo = xmlOperatorLibrary.LoadArchiveMeasureInfo(keyInfo.Key);
                    if(measureInfo == null)
                    {
                        OutputLogInfo outputLogInfo = new OutputLogInfo();
                        outputLogInfo.DebugString = LC.LoadArchiveMeasureInfoError + keyInfo.Key;
                        commonLibrary.OutputDebugLog(outputLogInfo);
                        isEmptyFile = true;
                        break;
                    }
                    record.MeasureKeyList.Add(measureInfo.MeasureKey);
                    // DetectorTypeList and DetectorModelList are kept parallel, with one entry per
                    // distinct model. For example, measures with models X, X, Y give [X, Y].
                    if (!record.DetectorModelList.Contains(measureInfo.Profile.DetectorModel))
                    {
                        record.DetectorTypeList.Add(measureInfo.Profile.DetectorType);
                        record.DetectorModelList.Add(measureInfo.Profile.DetectorModel);

                        // Only the first distinct model names the record; later models just mark
                        // it as mixed below.
                        if (string.IsNullOrEmpty(record.StrDetectorModelName))
                        {
                            string detectorModelName = measureInfo.Profile.DetectorModelName;
                            
                            // For type 702, a gas kind string derived from the model is appended
                            // to the name.
                            if(measureInfo.Profile.DetectorType == (int)CommonEnum.DataTypes.Type702)
                            {
                                detectorModelName += CommonXaiConnectUtil.getStrGasKind702(measureInfo.Profile.DetectorModel);
                            }
                            record.StrDetectorModelName += detectorModelName;
                        }
                    }
                }
                // For example, models [X, Y] give X's model name followed by LC.MixedType.
                if (record.DetectorModelList.Count > 1)
                {
                    record.StrDetectorModelName += LC.MixedType;
                }

                // A non-null key list from another screen takes priority over the single
                // ReportKey. Records not in the list are left as ReportRecord created them.
                if(appInfo.AppKeyInfo.ReportKeyList != null)
                {
                    if(appInfo.AppKeyInfo.ReportKeyList.Contains(record.ReportKey))
                    {
                        record.IsSelect = true;
                    }
                }
                else if (!string.IsNullOrEmpty(appInfo.AppKeyInfo.ReportKey) &&
                    record.ReportKey == appInfo.AppKeyInfo.ReportKey)
                {
                    record.IsSelect = true;
                }
                else
                {
                    record.IsSelect = false;
                }
                this.ReportRecords.Add(record);
            }

            if(isEmptyFile)
            {
                MessageDispInfo messageDisp = new MessageDispInfo();
                messageDisp.MessageId = LC.MeasureMissing;
                this.commonLibrary.ShowMessage(messageDisp);
            }
        }

        /// <summary>
        /// Toggles the current grid row. Unticking a row also clears AllRecord, so the select-all
        /// box no longer claims every row. Ticking never sets it back.
        /// </summary>
        public void GetDataGrid()
        {
            ReportRecord record = getReportRecordSelect(this.L_DataGrd);
            if (record == null) { return; }

            if (record.IsSelect)
            {
                record.IsSelect = false;
                AllRecord = false;
            }
            else
            {
                record.IsSelect = true;
            }
        }

        /// <summary>
        /// Applies AllRecord to every record in ReportRecords, not only the rows the filter
        /// currently shows.
        /// </summary>
        public void SelectAll()
        {
            foreach (ReportRecord rRecord in ReportRecords)
            {
                if (AllRecord)
                {
                    rRecord.IsSelect = true;
                }
                else
                {
                    rRecord.IsSelect = false;
                }
            }
        }

        /// <summary>
        /// Save Report PDF
        /// </summary>
        public void SavePdf()
        {
            // This is reused for each copy error and for the final success message.
            MessageDispInfo messageDisp = new MessageDispInfo();
            bool isSuccess = true;

            try
            {
                List<ReportRecord> rRecordSelectList = this.GetSelectRecordList();
                // Works on the IsSelect rows, not on the grid's current row.
                if (rRecordSelectList.Count == 0)
                {
                    MessageDispInfo message = new MessageDispInfo();
                    message.MessageId = LC.PdfNoSelect;
                    this.commonLibrary.ShowMessage(message);
                    return;
                }

                // A single report gets a file dialog prefilled with "<ReportKey>.pdf". Several
                // reports get a folder dialog, and each file is written there under its own key.
                if (rRecordSelectList.Count == 1)
                {
                    string reportKey = rRecordSelectList[0].ReportKey;
                    WF.SaveFileDialog saveFile = new WF.SaveFileDialog();
                    FileUtil.SetInitialDirectory(saveFile, appInfo.PreviousInfo.ReportSaveFolder);
                    saveFile.FileName = reportKey + ".pdf";
                    saveFile.Filter = "*.pdf|*.pdf";
                    if (saveFile.ShowDialog() != WF.DialogResult.OK) { return; }

                    // The wait cursor is set only after the dialog closes with OK. The finally
                    // block clears it on every exit, including the early returns.
                    Mouse.OverrideCursor = Cursors.Wait;

                    isSuccess = this.fileOperatorLibrary.CopyFile(this.fileOperatorLibrary.getReportPdfFilePath(reportKey), saveFile.FileName, true);
                    if (!isSuccess)
                    {
                        messageDisp.MessageId = LC.PdfCopyError;
                        this.commonLibrary.ShowMessage(messageDisp);
                    }
                    // The folder is remembered even when the copy failed, so the next dialog opens
                    // there.
                    appInfo.PreviousInfo.ReportSaveFolder = System.IO.Path.GetDirectoryName(saveFile.FileName);
                }
                else
                {
                    WF.FolderBrowserDialog folderDlg = new WF.FolderBrowserDialog();
                    folderDlg.SelectedPath =  appInfo.PreviousInfo.ReportSaveFolder;
                    if (folderDlg.ShowDialog() != WF.DialogResult.OK) { return; }

                    Mouse.OverrideCursor = Cursors.Wait;

                    List<string> reportKeyList = rRecordSelectList.ConvertAll(x => x.ReportKey);
                    foreach (string reportKey in reportKeyList)
                    {
                        // For example, folder C:\Out and key K1 give C:\Out\K1.pdf. A failed copy
                        // shows an error, and the remaining reports are still copied.
                        string savePath = folderDlg.SelectedPath + "\\" + reportKey + ".pdf";
                        if (!this.fileOperatorLibrary.CopyFile(this.fileOperatorLibrary.getReportPdfFilePath(reportKey), savePath, true))
                        {
                            messageDisp.MessageId = LC.PdfCopyError;
                            this.commonLibrary.ShowMessage(messageDisp);
                            isSuccess = false;
                        }
                    }
                    appInfo.PreviousInfo.ReportSaveFolder = folderDlg.SelectedPath;
                }
                // The list is reloaded before the result message. The reload rebuilds every
                // record, so the earlier row selections are replaced by those restored from
                // AppKeyInfo.
                this.GetReportList();

                // The success message appears only if no copy failed. Failures have already been
                // reported one by one.
                if (isSuccess)
                {
                    messageDisp.MessageId = LC.PdfSaved;
                    this.commonLibrary.ShowMessage(messageDisp);
                }
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Go to E-mail address selection screen
        /// </summary>
        public void SendPDF(ReportList page)
        {
            MessageDispInfo message = new MessageDispInfo();

            List<ReportRecord> rRecordSelectList = this.GetSelectRecordList();
            if (rRecordSelectList.Count == 0)
            {
                MessageDispInfo messageDisp = new MessageDispInfo();
                messageDisp.MessageId = LC.MailNoSelect;
                this.commonLibrary.ShowMessage(messageDisp);
                return;
            }

            MessageDispInfo messageDispSend = new MessageDispInfo();
            messageDispSend.MessageId = LC.MailConfirm;
            if (this.commonLibrary.ShowMessage(messageDispSend) != CommonEnum.FrmResults.Ok) { return; }

            List<string> reportKeyList = rRecordSelectList.ConvertAll(x => x.ReportKey);
            // The keys are handed to SelectMailAddress through appInfo, which the window receives.
            appInfo.AppKeyInfo.ReportKeyList = reportKeyList;

            Window mailWindow = new SelectMailAddress(appInfo);
            mailWindow.Owner = Window.GetWindow(page);
            bool? ret = mailWindow.ShowDialog();
            // The chosen addresses are read back, and both shared lists are reset to null.
            // Otherwise GetReportList would keep using the stale ReportKeyList to restore
            // selections.
            List<string> sendMailAdressList = appInfo.AppKeyInfo.MailAddressList;
            appInfo.AppKeyInfo.MailAddressList = null;
            appInfo.AppKeyInfo.ReportKeyList = null;
            // Nothing is sent if the dialog was cancelled or no address was chosen.
            if (!ret.HasValue || !ret.Value || 
                sendMailAdressList == null || sendMailAdressList.Count == 0)
            { return; }

            List<string> filePathList = new List<string>();
            foreach (string reportKey in reportKeyList)
            {
                filePathList.Add(fileOperatorLibrary.getReportPdfFilePath(reportKey));
            }

            // A non-empty returned string counts as success, and that string is stored as each
            // report's SendPdfDate.
            string sendDate = CommonXaiConnectUtil.SendMail(appInfo, CommonEnum.MailKind.Report, sendMailAdressList, filePathList);
            if(!string.IsNullOrEmpty(sendDate))
            {
                // Each sent report is stamped with the send date, saved, and moved to the archive
                // before the list is reloaded.
                foreach (string reportKey in reportKeyList)
                {
                    ReportInfo reportInfo = xmlOperatorLibrary.LoadReportInfo(reportKey);
                    reportInfo.SendPdfDate = sendDate;
                    xmlOperatorLibrary.SaveReportInfo(reportInfo);
                    this.fileOperatorLibrary.MoveReportToArchive(reportKey);
                }
                this.GetReportList();

                message.MessageId = LC.MailSent;
                this.commonLibrary.ShowMessage(message);
            }
            else
            {
                message.MessageId = LC.SendMailError;
                this.commonLibrary.ShowMessage(message);
            }
        }

        /// <summary>
        /// Move to the archive after report selection
        /// </summary>
        public void GoToArchive()
        {
            // Shares the selected keys through AppKeyInfo. With none selected, this stores an
            // empty list rather than null.
            List<ReportRecord> rRecordSelectList = this.GetSelectRecordList();
            appInfo.AppKeyInfo.ReportKeyList = rRecordSelectList.ConvertAll(x => x.ReportKey);
        }

        /// <summary>
        /// Checks the IsSelect flags, not the grid's current row.
        /// </summary>
        public bool CheckSelectRecord()
        {
            if (this.ReportRecords.Where(u => u.IsSelect).ToList().Count == 0)
            {
                MessageDispInfo messageDisp = new MessageDispInfo();
                messageDisp.MessageId = LC.EditNoSelect;
                this.commonLibrary.ShowMessage(messageDisp);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Move to report edit screen after report selection
        /// </summary>
        public bool GoToReportEdit()
        {
            ReportRecord selectRecord = this.getReportRecordSelect(this.L_DataGrd);
            string selectReportKey;

            if (selectRecord == null)
            {
                MessageDispInfo messageDisp = new MessageDispInfo();
                messageDisp.MessageId = LC.EditNoSelect;
                this.commonLibrary.ShowMessage(messageDisp);
                return false;
            }
            else
            {
                selectReportKey = selectRecord.ReportKey;
            }

            foreach (ReportRecord record in ReportRecords)
            {
                if (record.ReportKey != selectReportKey)
                {
                    record.IsSelect = false;
                }
                else
                {
                    record.IsSelect = true;
                }
            }
            this.AllRecord = false;

            appInfo.AppKeyInfo.ReportKey = selectReportKey;

            return true;
        }

        /// <summary>
        /// Returns the first detector type of the current row. It needs a current row whose record
        /// has at least one loaded measure: getReportRecordSelect returns null without a current
        /// row, and DetectorTypeList is empty when no measure was read.
        /// </summary>
        public CommonEnum.DataTypes GetDataType()
        {
            ReportRecord selectRecord = this.getReportRecordSelect(this.L_DataGrd);
            return (CommonEnum.DataTypes)selectRecord.DetectorTypeList[0];
        }

        /// <summary>
        /// The current row becomes the only selection before the confirmation, so the prompt refers
        /// to one visible row.
        /// </summary>
        public void MoveArchive()
        {
            ReportRecord selectRecord = this.getReportRecordSelect(this.L_DataGrd);
            string selectReportKey;

            if (selectRecord == null)
            {
                MessageDispInfo messageDisp = new MessageDispInfo();
                messageDisp.MessageId = LC.ArchiveNoSelect;
                this.commonLibrary.ShowMessage(messageDisp);
                return;
            }
            else
            {
                selectReportKey = selectRecord.ReportKey;
            }

            foreach (ReportRecord record in ReportRecords)
            {
                if (record.ReportKey != selectReportKey)
                {
                    record.IsSelect = false;
                }
                else
                {
                    record.IsSelect = true;
                }
            }
            this.AllRecord = false;

            MessageDispInfo messageDispMove = new MessageDispInfo();
            messageDispMove.MessageId = LC.ArchiveConfirm;
            if (this.commonLibrary.ShowMessage(messageDispMove) != CommonEnum.FrmResults.Ok) { return; }

            this.fileOperatorLibrary.MoveReportToArchive(selectReportKey);
            this.GetReportList();
            // The archived report may have held the last use of a reporter or data type, so the
            // combo lists are rebuilt after the reload.
            this.RefreshFilter();

            MessageDispInfo messageDispDone = new MessageDispInfo();
            messageDispDone.MessageId = LC.Archived;
            this.commonLibrary.ShowMessage(messageDispDone);
        }

        /// <summary>
        /// After confirmation, each measure of the current row is moved back to the measure list
        /// and has its ReportKey cleared. Only then is the report itself deleted and the list and
        /// filters rebuilt.
        /// </summary>
        public void DeleteRecord()
        {
            ReportRecord selectRecord = this.getReportRecordSelect(this.L_DataGrd);
            string selectReportKey;

            if (selectRecord == null)
            {
                MessageDispInfo messageDisp = new MessageDispInfo();
                messageDisp.MessageId = LC.DeleteNoSelect;
                this.commonLibrary.ShowMessage(messageDisp);
                return;
            }
            else
            {
                selectReportKey = selectRecord.ReportKey;
            }

            foreach (ReportRecord record in ReportRecords)
            {
                if (record.ReportKey != selectReportKey)
                {
                    record.IsSelect = false;
                }
                else
                {
                    record.IsSelect = true;
                }
            }
            this.AllRecord = false;

            MessageDispInfo messageDispDelete = new MessageDispInfo();
            messageDispDelete.MessageId = LC.DeleteConfirm;
            if (this.commonLibrary.ShowMessage(messageDispDelete) != CommonEnum.FrmResults.Ok) { return; }

            // Uses the keys collected in GetReportList, which stop at the first measure that
            // failed to load.
            foreach (string measKey in selectRecord.MeasureKeyList)
            {
                this.fileOperatorLibrary.MoveMeasureToList(measKey);
                MeasureInfo meas = xmlOperatorLibrary.LoadMeasureInfo(measKey);
                meas.ReportKey = string.Empty;
                xmlOperatorLibrary.SaveMeasureInfo(meas);
            }

            this.fileOperatorLibrary.DeleteReport(selectReportKey);
            this.GetReportList();
            this.RefreshFilter();

            MessageDispInfo messageDispDone = new MessageDispInfo();
            messageDispDone.MessageId = LC.Deleted;
            this.commonLibrary.ShowMessage(messageDispDone);
        }

        #region filter

        /// <summary>
        /// Accepts or rejects each record for the view using CheckFilter.
        /// </summary>
        private void ReportListViewSource_Filter(object sender, FilterEventArgs e)
        {
            ReportRecord item = e.Item as ReportRecord;
            if (this.CheckFilter(item))
            {
                e.Accepted = true;
            }
            else
            {
                e.Accepted = false;
            }
        }

        /// <summary>
        /// Three stages run in turn, and each applies only if the previous one passed. The first
        /// needs both combo selections to contain the record's values, so an empty selection in
        /// either combo hides every row. The second is the period check, and the third optionally
        /// keeps only reports with no SendPdfDate.
        /// </summary>
        private bool CheckFilter(ReportRecord record)
        {
            bool bln_ret = false;
            if (this.L_CmbFltReporter.SelectedItems.Contains(record.RapporteurName) &&
                this.L_CmbFltDataType.SelectedItems.Contains(record.StrDetectorModelName))
            {
                bln_ret = true;
            }

             // Period filter
             bool bln_ret_day = false;
            if (bln_ret)
            {
                // With no period ticked, every date passes. Otherwise the ticked periods are ORed:
                // matching any one is enough.
                if (!this.Today && !this.Yesterday && !this.Week && !this.OneWeek)
                {
                    bln_ret_day = true;
                }
                else
                {
                    DateTime Datetime_Today = DateTime.Now.Date;
                    // For example, if today is the 10th, Yesterday matches only the 9th.
                    DateTime Datetime_Yesterday = Datetime_Today.AddDays(-1);
                    DateTime Datetime_StartWeek = CommonUtil.StartDayOfThisWeek(Datetime_Today);
                    // The end is moved one day past the week's last day, so the half-open test
                    // below includes that last day.
                    DateTime Datetime_EndWeek = CommonUtil.EndDayOfThisWeek(Datetime_Today).AddDays(1);
                    // OneWeek covers the seven days before today and today itself. For example,
                    // with today the 10th it accepts dates from the 3rd through the 10th.
                    DateTime Datetime_OneWeekAge = Datetime_Today.AddDays(-7);
                    DateTime Datetime_Limit = Datetime_Today.AddDays(1);

                    DateTime? Datetime_Illustration = null;
                    if (this.TrgReportDate)
                    {
                        Datetime_Illustration = CommonUtil.ConvertFromStringDateTime(record.ReportDate, LC.DateFormat);
                    }
                    else
                    {
                        Datetime_Illustration = CommonUtil.ConvertFromStringDateTime(record.MeasureDate, LC.DateFormat);
                    }

                    // A date that cannot be parsed fails every period, so the row is hidden
                    // whenever a period is ticked.
                    if (Datetime_Illustration != null)
                    {
                        DateTime DateOnly_Illustration = Datetime_Illustration.Value.Date;
                        if (this.Today && DateOnly_Illustration.CompareTo(Datetime_Today) == 0)
                        {
                            bln_ret_day = true;
                        }
                        if (this.Yesterday && DateOnly_Illustration.CompareTo(Datetime_Yesterday) == 0)
                        {
                            bln_ret_day = true;
                        }
                        if (this.Week && DateOnly_Illustration.CompareTo(Datetime_StartWeek) >= 0 &&
                            DateOnly_Illustration.CompareTo(Datetime_EndWeek) < 0)
                        {
                            bln_ret_day = true;
                        }
                        if (this.OneWeek && DateOnly_Illustration.CompareTo(Datetime_OneWeekAge) >= 0 &&
                            DateOnly_Illustration.CompareTo(Datetime_Limit) < 0)
                        {
                            bln_ret_day = true;
                        }
                    }
                    else
                    {
                        bln_ret_day = false;
                    }
                }
            }

            bool bln_ret_tmp = false;
            if (bln_ret_day)
            {
                if (this.NoSendPdfOnly)
                {
                    if(string.IsNullOrEmpty(record.SendPdfDate))
                    {
                        bln_ret_tmp = true;
                    }
                }
                else
                {
                    bln_ret_tmp = true;
                }
            }

            // Rejected rows are unticked, so a row hidden by the filter cannot stay selected when
            // the filter re-runs.
            if (!bln_ret_tmp) { record.IsSelect = false; }
            return bln_ret_tmp;
        }

        /// <summary>
        /// Re-runs the filter, then clears every selection and AllRecord. Every filter change
        /// therefore starts with nothing selected.
        /// </summary>
        public void Refresh()
        {
            if (ReportListViewSource != null)
            {
                if (ReportListViewSource.View != null)
                {
                    ReportListViewSource.View.Refresh();
                }
            }
            if (ReportRecords != null)
            {
                foreach (ReportRecord rRecord in ReportRecords)
                {
                    rRecord.IsSelect = false;
                }
            }
            this.AllRecord = false;
        }

        #endregion

        #region Sort

        /// <summary>
        /// The requested property is put first in the list of column names passed to
        /// CommonWpfUtil.SortView, together with the view's current first sort description.
        /// </summary>
        public void Sort_Property(string sortProperty, ListSortDirection defDirection = ListSortDirection.Ascending)
        {
            var view = ReportListViewSource.View as CollectionView;
            var sort_old = view.SortDescriptions.FirstOrDefault();
            string[] def_property = { sortProperty, "ReportDate", "RapporteurName", "MeasureDate", "StrDetectorModelName" };
            CommonWpfUtil.SortView(view, sort_old, def_property, defDirection, ListSortDirection.Ascending);
        }

        /// <summary>
        /// Shows the direction of the view's first sort description on the given arrow and blanks
        /// the other four. With no sort description, FirstOrDefault yields a default whose
        /// Direction is Ascending, so the up arrow is shown.
        /// </summary>
        public void Set_Sort_Mark(ReportList page, Path arrow)
        {
            CollectionView view = ReportListViewSource.View as CollectionView;
            var sort_new = view.SortDescriptions.FirstOrDefault();
            if (sort_new.Direction == ListSortDirection.Ascending)
            {
                arrow.Data = Geometry.Parse(LC.ArrowUpData);
            }
            else
            {
                arrow.Data = Geometry.Parse(LC.ArrowDownData);
            }

            var arrows = new List<Path>();
            arrows.Add(page.SortMarkOne);
            arrows.Add(page.SortMarkTwo);
            arrows.Add(page.SortMarkThree);
            arrows.Add(page.SortMarkFour);
            arrows.Add(page.SortMarkFive);
            foreach (Path a in arrows)
            {
                if (a != arrow)
                {
                    a.Data = null;
                }
            }
        }

        #endregion

        #region private

        /// <summary>
        /// Returns the record for the grid's current row, looked up again by ReportKey in
        /// ReportRecords. It returns null when no row is current, when the current item is not a
        /// ReportRecord, or when the key matches zero records or more than one.
        /// </summary>
        private ReportRecord getReportRecordSelect(DataGrid dataGrd)
        {
            List<ReportRecord> selRecordList = new List<ReportRecord>();
            if (dataGrd.CurrentItem == null || dataGrd.CurrentItem.GetType() != typeof(ReportRecord))
            {
                return null;
            }

            selRecordList = this.ReportRecords.Where(item => check_Key(item)).ToList();
            if (selRecordList.Count == 1)
            {
                return selRecordList.First();
            }
            return null;
        }

        /// <summary>
        /// Returns the ticked records in ReportRecords order, which is the load order from
        /// GetReportList, not the grid's sort order.
        /// </summary>
        private List<ReportRecord> GetSelectRecordList()
        {
            return this.ReportRecords.Where(item => item.IsSelect == true).ToList();
        }

        /// <summary>
        /// Casts CurrentItem directly, so it is only valid after getReportRecordSelect has checked
        /// that item's type.
        /// </summary>
        private bool check_Key(ReportRecord rr)
        {
            return rr.ReportKey == ((ReportRecord)L_DataGrd.CurrentItem).ReportKey;
        }

        #endregion
    }
}
