/*
 * Backs the archive list page: it reads archived reports and their measurements through the XML
 * library, turns each report into a ReportRecord row, and shows them in the grid through a
 * CollectionViewSource. The two check combo boxes filter that source by reporter and by detector
 * model summary, and the map area shows the picture of the last checked row. The page can move one
 * report back to the normal list, delete checked reports, or delete reports older than a chosen
 * age. ArchiveRecords is the master list behind all of this, and the view source only holds a
 * filtered copy of it. After any change on disk, the list is reloaded and then RefreshFilter runs,
 * in that order, so that the combo box items and the filter are rebuilt from the new records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Collections.ObjectModel;
using PeltaLio.XaiConnect.MainFunc.Class.Views;
using System.Windows.Data;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;
using PeltaLio.XaiConnect.MainFunc.Class.Common;
using PeltaLio.XaiConnect.Common.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;

namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels
{
    /// <summary>
    /// アーカイブ一覧ページViewModel
    /// </summary>
    public class ArchiveListViewModel : BaseViewModel
    {
        /// <summary>
        /// AppInfo
        /// </summary>
        protected AppInfo appInfo;
        /// <summary>
        /// XML操作ライブラリ
        /// </summary>
        protected XmlOperatorLibrary xmlOperatorLibrary;

        /// <summary>
        /// ファイル操作ライブラリ
        /// </summary>
        protected FileOperatorLibrary fileOperatorLibrary;

        /// <summary>
        /// 共通ライブラリ
        /// </summary>
        private CommonLibrary commonLibrary;

        /// <summary>
        /// ヘッダーデータグリッド
        /// </summary>
        private DataGrid headerDataGrid;

        /// <summary>
        /// 型式コンボボックス
        /// </summary>
        private CheckComboBox comboBoxDataType;

        /// <summary>
        /// 届出者コンボボックス
        /// </summary>
        private CheckComboBox comboBoxReporter;

        /// <summary>
        /// マップラベル(届出に対するマップ画像がない場合に表示)
        /// </summary>
        private Label labMap;

        /// <summary>
        /// マップ画像
        /// </summary>
        private Image imgMap;

        /// <summary>
        /// アーカイブ測定記録一覧ソース
        /// </summary>
        private CollectionViewSource archiveListViewSource;
        /// <summary>
        /// After the first Refresh, Source holds a new filtered List instead of ArchiveRecords
        /// itself, so later changes to ArchiveRecords only show up once Refresh runs again.
        /// </summary>
        public CollectionViewSource ArchiveListViewSource
        {
            get { return archiveListViewSource; }
            set { archiveListViewSource = value; }
        }

        /// <summary>
        /// アーカイブ記録リスト
        /// </summary>
        private ObservableCollection<ReportRecord> archiveRecords;
        /// <summary>
        /// Holds every archived record, whatever the filter. LoadArchiveReportInfoList clears and
        /// refills this same instance, so the setter and its change notification only fire when a
        /// new collection is assigned.
        /// </summary>
        public ObservableCollection<ReportRecord> ArchiveRecords
        {
            get
            {
                return archiveRecords;
            }
            set
            {
                archiveRecords = value;
                RaisePropertyChanged(nameof(ArchiveRecords));
            }
        }

        /// <summary>
        /// 削除条件が「3か月以上前」の場合はtrue
        /// </summary>
        private bool threeMonthsAgo;
        /// <summary>
        /// The four age flags raise no change notification. DeleteConditionRecord reads them with
        /// the precedence three years, then one year, then six months, then three months.
        /// </summary>
        public bool ThreeMonthsAgo
        {
            get
            {
                return threeMonthsAgo;
            }
            set
            {
                threeMonthsAgo = value;
            }
        }

        /// <summary>
        /// 削除条件が「6か月以上前」の場合はtrue
        /// </summary>
        private bool halfAYearAgo;
        public bool HalfAYearAgo
        {
            get
            {
                return halfAYearAgo;
            }
            set
            {
                halfAYearAgo = value;
            }
        }

        /// <summary>
        /// 削除条件が「1年以上前」の場合はtrue
        /// </summary>
        private bool aYearAgo;
        public bool AYearAgo
        {
            get
            {
                return aYearAgo;
            }
            set
            {
                aYearAgo = value;
            }
        }

        /// <summary>
        /// 削除条件が「3年以上前」の場合はtrue
        /// </summary>
        private bool threeYearsAgo;
        public bool ThreeYearsAgo
        {
            get
            {
                return threeYearsAgo;
            }
            set
            {
                threeYearsAgo = value;
            }
        }

        /// <summary>
        /// マップ画像
        /// </summary>
        private BitmapImage mapImage;
        /// <summary>
        /// Stays null when no row is checked or the checked report has no map picture.
        /// </summary>
        public BitmapImage MapImage
        {
            get
            {
                return mapImage;
            }
            set
            {
                mapImage = value;
                RaisePropertyChanged(nameof(MapImage));
            }
        }

        /// <summary>
        /// マップid
        /// </summary>
        private string mapId;
        /// <summary>
        /// Either empty or DISP_MAPID followed by the record's Id.
        /// </summary>
        public string MapId
        {
            get
            {
                return mapId;
            }
            set
            {
                mapId = value;
                RaisePropertyChanged(nameof(MapId));
            }
        }

        /// <summary>
        /// コンストラクター
        /// </summary>
        public ArchiveListViewModel(AppInfo appInfo, Window owner, ArchiveList page)
        {
            this.appInfo = appInfo;

            // Both libraries share the same AppInfo; the XML library reads report and measure
            // data, and the file library moves, deletes and loads pictures.
            this.xmlOperatorLibrary = new XmlOperatorLibrary(this.appInfo);

            this.fileOperatorLibrary = new FileOperatorLibrary(this.appInfo);

            commonLibrary = new CommonLibrary(this.appInfo, owner, GetType().Name);

            // The view model sets visibility and combo box items on these page controls directly,
            // so the page must have created them before this constructor runs.
            headerDataGrid = page.ArchiveDataGrid;
            comboBoxDataType = page.FirstCheckComboBox;
            comboBoxReporter = page.SecondCheckComboBox;
            labMap = page.SummaryLabel;
            imgMap = page.ArchiveImage;

            //アーカイブ一覧リスト初期化
            ArchiveRecords = new ObservableCollection<ReportRecord>();

            //対象記録リスト
            ArchiveListViewSource = new CollectionViewSource();
            // At first the source is the observable collection itself. The load that follows
            // passes false, so no Refresh runs during construction and the combo boxes stay empty
            // until RefreshFilter is called.
            ArchiveListViewSource.Source = ArchiveRecords;

            //記録一覧を表示するために、記録リストを取得
            LoadArchiveReportInfoList(false);
        }

        /// <summary>
        /// 届出者リストの取得
        /// </summary>
        /// <returns></returns>
        public List<string> GetReporterList()
        {
            // Collects distinct reporter names in first-seen order and then sorts them with the
            // default string comparer; for example, rows B, A, B give [A, B].
            List<string> ret_rapporteurNames = new List<string>();
            
            foreach (ReportRecord report in ArchiveRecords.ToList())
            {
                if (!ret_rapporteurNames.Contains(report.RapporteurName))
                {
                    ret_rapporteurNames.Add(report.RapporteurName);
                }
            }
            ret_rapporteurNames.Sort();
            return ret_rapporteurNames;
        }

        /// <summary>
        /// データ型式リストの取得
        /// </summary>
        /// <returns></returns>
        public List<string> GetDataTypeList()
        {
            // Uses the summary text, not the raw model list, so a record shown as a model plus the
            // and-so-on mark appears as its own entry, apart from the plain model name.
            List<string> ret_DetectorModelNames = new List<string>();

            foreach (ReportRecord report in ArchiveRecords.ToList())
            {
                if (!ret_DetectorModelNames.Contains(report.StrDetectorModelName))
                {
                    ret_DetectorModelNames.Add(report.StrDetectorModelName);
                }
            }
            ret_DetectorModelNames.Sort();
            return ret_DetectorModelNames;
        }

        /// <summary>
        /// フィルターの更新処理
        /// </summary>
        public void RefreshFilter()
        {
            // The override for each combo box is computed from the box's current state and the new
            // item list before ItemsSource is replaced. Refresh then filters using those
            // selections.
            comboBoxReporter.SelectedItemsOverride = CommonXaiConnectUtil.GetSelectedItemsOverride(comboBoxReporter, GetReporterList());
            comboBoxDataType.SelectedItemsOverride = CommonXaiConnectUtil.GetSelectedItemsOverride(comboBoxDataType, GetDataTypeList());

            comboBoxReporter.ItemsSource = GetReporterList();
            comboBoxDataType.ItemsSource = GetDataTypeList();

            this.Refresh();
        }

        /// <summary>
        /// 記録一覧を表示するために、記録リストを取得
        /// </summary>
        /// <param name="isRefresh">記録リストの取得後、一覧の表示を行う場合はtrue</param>
        private void LoadArchiveReportInfoList(bool isRefresh)
        {
            // Clearing first means Ids are reassigned from 1 on every reload.
            ArchiveRecords.Clear();

            //リストのリフレッシュをする前にアーカイブ記録リストからレポート一覧を取得
            List<ReportInfo> reportList = xmlOperatorLibrary.LoadArchiveReportInfoList();

            // Ids are given after this sort, so Id matches sorted position: the third report after
            // sorting gets Id 3, and the map label shows DISP_MAPID followed by "3".
            reportList.Sort((r1, r2) => CommonXaiConnectUtil.CompareReportByStartDateTime(r1, r2));
            
            // Set when any measurement cannot be loaded. A single message is shown after the whole
            // loop, however many measurements failed.
            bool isCheck = false;
            for (int i = 0; i < reportList.Count; i++)
            {
                ReportRecord archiveRecord = new ReportRecord(appInfo);
                ReportInfo report = reportList[i];
                archiveRecord.Id = i + 1;
                archiveRecord.ReportKey = report.ReportKey;
                archiveRecord.ReportDate = report.ReportDate;
                archiveRecord.MeasureDate = report.MeasurementStartDate;
                archiveRecord.RapporteurName = report.RapporteurName;
                archiveRecord.Comment1 = report.ReportComment1;
                archiveRecord.Comment2 = report.ReportComment2;
                archiveRecord.SendPdfDate = report.SendPdfDate;
                archiveRecord.ReturnStatus = report.ReturnStatus;

                // 型式情報列挙
                archiveRecord.DetectorTypeList = new List<int>();
                archiveRecord.DetectorModelList = new List<string>();
                archiveRecord.MeasureKeyList = new List<string>();
                
                // Each key is loaded from the archive. The key list is filled with the
                // measurements that loaded, and the model lists hold one entry per distinct
                // DetectorModel.
                foreach (KeyInfo key in report.MeasureKeyInfo.Keys)
                {
                    MeasureInfo measure = xmlOperatorLibrary.LoadArchiveMeasureInfo(key.Key);
                    // A missing measurement stops this report's inner loop, but the record is
                    // still added with the keys gathered so far, so later deletion only removes
                    // those measurements.
                    if (measure == null)
                    {
                        isCheck = true;
                        break;
                    }

                    archiveRecord.MeasureKeyList.Add(measure.MeasureKey);

                    // 測定記録に紐付く型式毎に取得
                    if (!archiveRecord.DetectorModelList.Contains(measure.Profile.DetectorModel))
                    {
                        archiveRecord.DetectorTypeList.Add(measure.Profile.DetectorType);
                        archiveRecord.DetectorModelList.Add(measure.Profile.DetectorModel);
                        // Only the first distinct model names the record. For Type702 the gas kind
                        // text from the model is appended to that name.
                        if (string.IsNullOrEmpty(archiveRecord.StrDetectorModelName))
                        {
                            string detectorModelName = measure.Profile.DetectorModelName;
                            if(measure.Profile.DetectorType == (int)CommonEnum.DataTypes.Type702)
                            {
                                detectorModelName += CommonXaiConnectUtil.getStrGasKind702(measure.Profile.DetectorModel);
                            }
                            archiveRecord.StrDetectorModelName += detectorModelName;
                        }
                    }
                }

                // With more than one distinct model, the mark is appended; for example, models A,
                // A, B give two distinct models, so the text becomes A's name plus the mark.
                if (archiveRecord.DetectorModelList.Count > 1)
                {
                    archiveRecord.StrDetectorModelName += AppConst.CHARACTER_STRING_MARK_AND_SO_ON;
                }

                ArchiveRecords.Add(archiveRecord);

            }
            // Refresh runs before the error message, so the grid already shows the reloaded list
            // while the dialog is open.
            if (isRefresh)
            {
                //記録一覧の更新
                Refresh();
            }
            if (isCheck)
            {
                MessageDispInfo errorMessageDispInfo = new MessageDispInfo();
                errorMessageDispInfo.MessageId = AppConstMessage.MESSAGE_MSG025023;
                commonLibrary.ShowMessage(errorMessageDispInfo);
            }
        }

        /// <summary>
        /// ファイル情報一覧の取得
        /// </summary>
        /// <param name="isChangeSelect">選択状態を切り替えたい場合、trueを指定する。</param>
        public void GetDataGrid(bool isChangeSelect)
        {
            //ViewModelのアーカイブ記録リストから選択中の記録を抜粋
            ReportRecord selectedArchiveRecord = GetSelectArchiveRecord();

            //選択及び選択解除を切り替える場合
            if (selectedArchiveRecord != null && isChangeSelect)
            {
                // Flips the check box of the grid's current row, only when the caller asks for a
                // toggle.
                if (selectedArchiveRecord.IsSelect == true)
                {
                    //チェック状態を切り替えたい場合、選択しているアーカイブ記録のチェック状態を切り替える。
                    selectedArchiveRecord.IsSelect = false;
                }
                else
                {
                    //チェック状態を切り替えたい場合、選択しているアーカイブ記録のチェック状態を切り替える。
                    selectedArchiveRecord.IsSelect = true;
                }
            }

            //チェックしているレコードを取得
            List<ReportRecord> checkedArchiveRecords = GetCheckedArchiveRecordList();

            //1件以上チェックしていた場合
            if (checkedArchiveRecords.Count > 0)
            {
                // The map comes from the last checked record in ArchiveRecords order, that is, the
                // sorted load order, not the order in which rows were clicked.
                string reportKey = checkedArchiveRecords.Last().ReportKey;
                MapImage = fileOperatorLibrary.getReportMapPicture(reportKey);

                //マップ画像が存在しない場合
                if (MapImage == null)
                {
                    // When there is no picture, the image is hidden and the label that says so is
                    // shown instead.
                    imgMap.Visibility = Visibility.Hidden;
                    labMap.Visibility = Visibility.Visible;
                }
                else
                {
                    imgMap.Visibility = Visibility.Visible;
                    labMap.Visibility = Visibility.Hidden;
                }

                // The key was taken from ArchiveRecords, so First finds a match.
                ReportRecord record = ArchiveRecords.Where((x) => x.ReportKey == reportKey).First();
                // Ids given by loading start at 1, so the empty branch is only taken for a record
                // whose Id is 0.
                MapId = record.Id == 0 ? string.Empty : AppConstDisp.DISP_MAPID + record.Id.ToString();
            }
            //未チェックの場合
            else
            {
                // With nothing checked, the map is cleared and the empty image stays visible while
                // the label is hidden.
                MapImage = null;
                MapId = string.Empty;
                imgMap.Visibility = Visibility.Visible;
                labMap.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// アーカイブへ移動する処理(移動ボタンの押下処理)クリックイベント
        /// </summary>
        public void MoveList()
        {
            //選択しているアーカイブ記録の取得
            ReportRecord selectArchiveRecord = GetSelectArchiveRecord();
            // With no current row, a message is shown and nothing is moved.
            if (selectArchiveRecord == null)
            {
                MessageDispInfo messageDispInfo = new MessageDispInfo();
                messageDispInfo.MessageId = AppConstMessage.MESSAGE_MSG025011;
                commonLibrary.ShowMessage(messageDispInfo);
                return;
            }
            string reportKey = selectArchiveRecord.ReportKey;

            // Only the current row is left checked, and all others are unchecked. This happens
            // before the confirmation, so the checks change even if the user declines.
            foreach (var item in ArchiveRecords)
            {
                //選択中のアーカイブ行はチェック状態にし、他の行はチェックを入れない
                if (item.ReportKey != reportKey)
                {
                    item.IsSelect = false;
                    continue;
                }
                item.IsSelect = true;
            }

            MessageDispInfo messageDispInfo2 = new MessageDispInfo();
            messageDispInfo2.MessageId = AppConstMessage.MESSAGE_MSG025001;
            // The move only goes ahead when the dialog returns Ok.
            CommonEnum.FrmResults result = commonLibrary.ShowMessage(messageDispInfo2);

            //YesNoメッセージを表示して、OKボタンを押下された場合
            if (result == CommonEnum.FrmResults.Ok)
            {
                //アーカイブフォルダから測定レコードの一覧へ移動する
                fileOperatorLibrary.MoveReportToList(reportKey);

                // After the files are moved, the report info is read again by key and saved with
                // ReturnStatus set to 1.
                ReportInfo reportInfo = xmlOperatorLibrary.LoadReportInfo(reportKey);
                reportInfo.ReturnStatus = 1;
                xmlOperatorLibrary.SaveReportInfo(reportInfo);

                //記録リストを取得
                LoadArchiveReportInfoList(true);

                //フィルター更新処理
                RefreshFilter();

                //移動後に移動ボタンを押下した場合、空のマップ要素を送る
                MapImage = null;
                // Map values are cleared after RefreshFilter, and with it Refresh and GetDataGrid,
                // so the map ends up empty whatever GetDataGrid set.
                MapId = string.Empty;

                //メッセージダイアログ
                MessageDispInfo messageDispInfo3 = new MessageDispInfo();
                messageDispInfo3.MessageId = AppConstMessage.MESSAGE_MSG025002;
                commonLibrary.ShowMessage(messageDispInfo3);
            }

        }

        /// <summary>
        /// アーカイブ履歴削除ボタンクリックイベント
        /// チェックボックスにチェックが入っている場合履歴を削除する(情報・アーカイブ画面アーカイブ履歴)
        /// </summary>
        public void DeleteSelectRecord()
        {
            //チェックしているレコードを取得
            List<ReportRecord> checkedArchiveRecords = GetCheckedArchiveRecordList();

            // With no checked rows, a message is shown and nothing is deleted.
            if (checkedArchiveRecords.Count == 0)
            {
                MessageDispInfo messageDispInfo = new MessageDispInfo();
                messageDispInfo.MessageId = AppConstMessage.MESSAGE_MSG025010;
                commonLibrary.ShowMessage(messageDispInfo);
                return;
            }

            MessageDispInfo messageDispInfo2 = new MessageDispInfo();
            messageDispInfo2.MessageId = AppConstMessage.MESSAGE_MSG025003;
            CommonEnum.FrmResults result = commonLibrary.ShowMessage(messageDispInfo2);

            //YesNoメッセージを表示して、OKボタンを押下された場合
            if (result == CommonEnum.FrmResults.Ok)
            {
                // For each checked report, its measurement files are deleted first, then the
                // report itself. Only keys in MeasureKeyList are deleted, which may be fewer than
                // the report references if loading stopped early.
                foreach (ReportRecord checkedArchiveRecord in checkedArchiveRecords)
                {
                    foreach (string key in checkedArchiveRecord.MeasureKeyList)
                    {
                        fileOperatorLibrary.DeleteArchiveMeasure(key);
                    }
                    fileOperatorLibrary.DeleteArchiveReport(checkedArchiveRecord.ReportKey);
                }

                //記録リストを取得
                LoadArchiveReportInfoList(true);

                //フィルター更新処理
                RefreshFilter();

                // Cleared after the reload and filter refresh, so the map is left empty after a
                // delete.
                MapImage = null;
                MapId = string.Empty;

                //メッセージダイアログ
                MessageDispInfo messageDispInfo3 = new MessageDispInfo();
                messageDispInfo3.MessageId = AppConstMessage.MESSAGE_MSG025004;
                commonLibrary.ShowMessage(messageDispInfo3);
            }
        }

        /// <summary>
        /// アーカイブ日時期限削除ボタンクリックイベント
        /// ラジオボタンで選択した期限よりも依然の日付をもつものを削除する
        /// </summary>
        public void DeleteConditionRecord()
        {
            // The delete needs one age option to be chosen; otherwise a message is shown and
            // nothing happens.
            if (!ThreeMonthsAgo && !HalfAYearAgo && !AYearAgo && !ThreeYearsAgo)
            {
                MessageDispInfo messageDispInfo = new MessageDispInfo();
                messageDispInfo.MessageId = AppConstMessage.MESSAGE_MSG025012;
                commonLibrary.ShowMessage(messageDispInfo);
                return;
            }

            MessageDispInfo messageDispInfo2 = new MessageDispInfo();
            messageDispInfo2.MessageId = AppConstMessage.MESSAGE_MSG025005;
            CommonEnum.FrmResults result = commonLibrary.ShowMessage(messageDispInfo2);

            //YesNoメッセージを表示して、OKボタンを押下された場合
            if (result == CommonEnum.FrmResults.Ok)
            {
                // The cutoff starts at today's midnight. AddMonths clamps to the end of a month,
                // so from a 31st, going back three months may land on the 30th.
                DateTime deleteDate = DateTime.Now.Date;
                if (ThreeYearsAgo)
                {
                    deleteDate = deleteDate.AddYears(-3);
                }
                else if (AYearAgo)
                {
                    deleteDate = deleteDate.AddYears(-1);
                }
                else if (HalfAYearAgo)
                {
                    deleteDate = deleteDate.AddMonths(-6);
                }
                else
                {
                    deleteDate = deleteDate.AddMonths(-3);
                }
                // Matches all archived records, including rows hidden by the filter. Records whose
                // report date cannot be parsed are never matched.
                List<ReportRecord> deleteArchiveRecords = ArchiveRecords.Where((record) => IsBeforeDate(record, deleteDate)).ToList();

                // When no record is older than the cutoff, a message is shown and nothing is
                // deleted.
                if (deleteArchiveRecords.Count == 0)
                {
                    MessageDispInfo messageDispInfo3 = new MessageDispInfo();
                    messageDispInfo3.MessageId = AppConstMessage.MESSAGE_MSG025009;
                    commonLibrary.ShowMessage(messageDispInfo3);
                    return;
                }

                // Same order as the checked-record delete: measurements first, then the report.
                foreach (ReportRecord deleteArchiveRecord in deleteArchiveRecords)
                {
                    foreach (string key in deleteArchiveRecord.MeasureKeyList)
                    {
                        fileOperatorLibrary.DeleteArchiveMeasure(key);
                    }
                    fileOperatorLibrary.DeleteArchiveReport(deleteArchiveRecord.ReportKey);
                }

                //記録リストを取得
                LoadArchiveReportInfoList(true);

                //フィルター更新処理
                RefreshFilter();

                MapImage = null;
                MapId = string.Empty;

                //メッセージダイアログ
                MessageDispInfo messageDispInfo4 = new MessageDispInfo();
                messageDispInfo4.MessageId = AppConstMessage.MESSAGE_MSG025004;
                commonLibrary.ShowMessage(messageDispInfo4);
            }

        }

        /// <summary>
        /// DateTime型の判定
        /// record型のReportDateのDateがpreRecord以前である場合true
        /// </summary>
        /// <returns></returns>
        private static bool IsBeforeDate(ReportRecord record, DateTime preRecord)
        {
            //届出年月日を取得
            DateTime? reportDate = CommonUtil.ConvertFromStringDateTime(record.ReportDate, AppConst.StringFormat.STR_DATETIME_YYYYMMDD);

            // An unparseable or empty report date counts as not old, so that record is kept.
            if (!reportDate.HasValue)
            {
                return false;
            }
            // The report date is parsed with the YYYYMMDD format. Because both sides are compared
            // at midnight, a report dated exactly on the cutoff day counts as old and is deleted.
            return reportDate.Value.Date.CompareTo(preRecord) <= 0;
        }

        /// <summary>
        /// 選択しているアーカイブ記録を取得する
        /// データグリッドの現在行と一致するアーカイブ記録を返す
        /// </summary>
        /// <returns>選択中のアーカイブ記録</returns>
        private ReportRecord GetSelectArchiveRecord()
        {
            List<ReportRecord> selectedArchiveRecords = new List<ReportRecord>();
            // Returns null when the grid has no current item or the item's exact type is not
            // ReportRecord, for example a placeholder row.
            if (headerDataGrid.CurrentItem == null || headerDataGrid.CurrentItem.GetType() != typeof(ReportRecord))
            {
                return null;
            }
            
            // Matches by ReportKey rather than by reference, so the record returned is the
            // instance held in ArchiveRecords.
            selectedArchiveRecords = ArchiveRecords.Where((record) =>
                                record.ReportKey == ((ReportRecord)headerDataGrid.CurrentItem).ReportKey).ToList();

            // Zero matches, or duplicate keys giving more than one match, both return null.
            if ( selectedArchiveRecords.Count == 1 )
            {
                return selectedArchiveRecords.First();
            }
            return null;
        }

        /// <summary>
        /// チェックしているアーカイブ記録を取得する
        /// </summary>
        /// <returns>チェックしているアーカイブ記録リスト</returns>
        private List<ReportRecord> GetCheckedArchiveRecordList()
        {
            // Checked records come back in ArchiveRecords order. Refresh unchecks rows that fail
            // the filter, so after a Refresh this list only holds visible rows.
            return ArchiveRecords.Where(record => record.IsSelect).ToList();
        }

        /// <summary>
        /// フィルター検索
        /// </summary>
        /// <param name="record">アーカイブ記録</param>
        private bool FilterSearch(ReportRecord record)
        {
            // A row passes only when its reporter and its model summary are both selected in their
            // combo boxes. If either box has nothing selected, every row is hidden.
            bool isReturn = false;

            //届出者と型式がフィルターでチェックされた条件に合致しているかを判定
            if (comboBoxReporter.SelectedItems.Contains(record.RapporteurName) &&
                comboBoxDataType.SelectedItems.Contains(record.StrDetectorModelName))
            {
                isReturn = true;
            }

            //フィルター検索に合致しているかどうか判定
            bool isHit = false;
            if (isReturn)
            {
                isHit = true;
            }
            // Rows that fail the filter are also unchecked, so hidden rows never feed the map or a
            // delete of checked records.
            if (!isHit)
            {
                record.IsSelect = false;
            }
            return isHit;
        }

        /// <summary>
        /// 一覧更新
        /// 検索ボタンクリックイベント、フィルター更新処理から呼ばれる
        /// 絞り込み条件に入っていないrecordは除外し、viewSourceに格納し直す
        /// GetDataGridで最後にチェックした記録の記録番号を取得しマップを表示する
        /// </summary>
        public void Refresh()
        {
            // Does nothing before the view source and its view exist.
            if (ArchiveListViewSource != null && ArchiveListViewSource.View != null)
            {
                // Each call builds a new filtered List, which is why every change to
                // ArchiveRecords needs another Refresh to show.
                ArchiveListViewSource.Source = ArchiveRecords.Where(record => FilterSearch(record)).ToList();
                // Passing false updates the map for the new checked set without toggling the
                // current row.
                GetDataGrid(false);
            }
        }
    }
}
