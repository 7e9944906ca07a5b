/*
 * Backs an archive measurement list page: archived measurement entries are loaded from XML, turned
 * into MeasureRecord objects, and shown through a CollectionViewSource that four check-combo
 * filters (user, detector model, data kind, serial number) narrow down. Each record's IsSelect
 * flag drives a map, built from the GPS output of the last selected record and shown in a
 * WebBrowser, or replaced by a label when that record has no drawable data. Moving, single
 * deletion and age-based bulk deletion all change files first, then reload the list, rebuild the
 * filters and redraw the map, in that order. The constructor wires the page controls that every
 * later method reads, so it must run before anything else.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Xceed.Wpf.Toolkit;
using PeltaLio.XaiConnect.Common.Class;
using PeltaLio.XaiConnect.Common.Class.EnumExtention;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using App.MeasureCharts;

namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels
{
    public class ArchiveMeasureListViewModel : BaseViewModel
    {
        #region フィールド
        // AppInfo
        protected AppInfo appInfo;
        // XmlOberator
        protected XmlOperatorLibrary xmlOperatorLibrary;
        // FileOperator
        protected FileOperatorLibrary fileOperatorLibrary;
        // Share
        private CommonLibrary common;
        /// <summary>
        /// Full, unfiltered list rebuilt from XML; the view source only ever receives filtered
        /// snapshots of it after the first Refresh.
        /// </summary>
        private ObservableCollection<MeasureRecord> measureRecords;
        private CollectionViewSource measureListViewSource;
        /// <summary>
        /// The four age flags are only read by DeleteConditionRecord, where the longest period that
        /// is set decides the cutoff date.
        /// </summary>
        private bool threeMonthsAgo;
        private bool halfAYearAgo;
        private bool aYearAgo;
        private bool threeYearsAgo;
        /// <summary>
        /// Page controls captured once in the constructor; the methods below dereference them
        /// without null checks.
        /// </summary>
        private DataGrid measureRecordsDataGrid;
        private WebBrowser mapWeb;
        private Label mapLabel;
        private CheckComboBox cbUser;
        private CheckComboBox cbType;
        private CheckComboBox cbKind;
        private CheckComboBox cbSerial;
        private BaseMapHost mapHost;
        private string mapId;
        private string uri;
        #endregion

        #region プロパティ
        /// <summary>
        /// 測定リストビューへのバインド用のソース
        /// </summary>
        public CollectionViewSource MeasureListViewSource
        {
            // Plain setter with no change notification, unlike MeasureRecords and MapId.
            get { return measureListViewSource; }
            set { measureListViewSource = value; }
        }

        /// <summary>
        /// 測定リスト（XMLファイルに保存されたデータリスト）
        /// </summary>
        public ObservableCollection<MeasureRecord> MeasureRecords
        {
            get { return measureRecords; }
            set
            {
                // Replacing the collection does not reassign MeasureListViewSource.Source, so the
                // view keeps whatever it was last given.
                measureRecords = value;
                this.RaisePropertyChanged("MeasureRecords");
            }
        }
        /// <summary>
        /// ３か月前
        /// </summary>
        public bool ThreeMonthsAgo
        {
            get { return threeMonthsAgo; }
            set { threeMonthsAgo = value; }
        }
        /// <summary>
        /// ６か月前
        /// </summary>
        public bool HalfAYearAgo
        {
            get { return halfAYearAgo; }
            set { halfAYearAgo = value; }
        }
        /// <summary>
        /// １年前
        /// </summary>
        public bool AYearAgo
        {
            get { return aYearAgo; }
            set { aYearAgo = value; }
        }
        /// <summary>
        /// ３年前
        /// </summary>
        public bool ThreeYearsAgo
        {
            get { return threeYearsAgo; }
            set { threeYearsAgo = value; }
        }
        /// <summary>
        /// 地図ホスト
        /// </summary>
        public BaseMapHost MapHost
        {
            // Assigned only in the constructor; map refreshes mutate this same instance rather
            // than replacing it.
            get { return mapHost; }
            private set { mapHost = value; }
        }
        /// <summary>
        /// 地図ID
        /// </summary>
        public string MapId
        {
            get { return mapId; }
            set
            {
                // Raises a notification so bindings to the map ID update whenever
                // CreateSelectedListMap recomputes it.
                mapId = value;
                this.RaisePropertyChanged("MapId");
            }
        }
        /// <summary>
        /// Folder path combined with the map type text, set once in the constructor to where
        /// ExportMapFiles writes the map files.
        /// </summary>
        public string Uri
        {
            get { return uri; }
            private set { uri = value; }
        }
        #endregion

        #region 初期化
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ArchiveMeasureListViewModel(AppInfo appInfo, Window owner, Views.ArchiveMeasureList page)
        {
            //基準となる情報を登録する
            this.appInfo = appInfo;
            //xml
            this.xmlOperatorLibrary = new XmlOperatorLibrary(this.appInfo);
            //File
            this.fileOperatorLibrary = new FileOperatorLibrary(this.appInfo);
            //共通
            this.common = new CommonLibrary(this.appInfo, owner, CommonMessageData.ViewModel_AbnormalMessageInfo);

            //ページControls設定
            this.measureRecordsDataGrid = page.measureGrid;
            // The combos are taken by position: first is user, second detector model, third data
            // kind, fourth serial number, matching the four Get*List methods.
            this.mapWeb = page.mapBrowser;
            this.mapLabel = page.browserLabel;
            this.cbUser = page.firstCheckCombo;
            this.cbType = page.secondCheckCombo;
            this.cbKind = page.thirdCheckCombo;
            this.cbSerial = page.fourthCheckCombo;

            //地図ホスト作成
            this.MapHost = new BaseMapHost();
            this.MapHost.MapSize = 0;  //地図サイズ設定
            this.MapHost.MapSelectMode = 0;

            //リストの初期化
            this.MeasureRecords = new ObservableCollection<MeasureRecord>();
            this.MeasureListViewSource = new CollectionViewSource();
            this.MeasureListViewSource.Source = this.MeasureRecords;

            //ユーザ名・測定種類フィルタの初期化
            this.RefreshMeasuerList(false);

            //地図作成
            MapFileExporter.ExportMapFiles(this.appInfo.TerminalConfigInfo.HtmlFolderPath, CommonEnum.MapType.ArchiveMeasureList.ToText());

            //URI
            this.Uri = System.IO.Path.Combine(this.appInfo.TerminalConfigInfo.HtmlFolderPath, CommonEnum.MapType.ArchiveMeasureList.ToText());

            //地図制御
            this.mapWeb.Visibility = Visibility.Hidden;
            this.mapLabel.Visibility = Visibility.Hidden;
        }
        #endregion

        #region バインド用メソッド

        /// <summary>
        /// ユーザ名一覧を取得する
        /// </summary>
        /// <returns></returns>
        public List<string> GetUserNameList()
        {
            // Distinct values are collected with List.Contains, which makes the scan quadratic in
            // the record count; for example users B, A, B give [A, B] after sorting.
            List<string> userNameList = new List<string>();

            //測定記録リストからユーザ情報を取得
            foreach (MeasureRecord rec in this.MeasureRecords.ToList())
            {
                //リストに入っていないユーザ名ならば追加する
                if (!userNameList.Contains(rec.UserName))
                {
                    userNameList.Add(rec.UserName);
                }
            }

            // Default string sort, so the combo lists its values in sorted order no matter how the
            // records are ordered.
            userNameList.Sort();

            return userNameList;
        }

        /// <summary>
        /// プロファイルタイプ一覧を取得する
        /// </summary>
        /// <returns></returns>
        public List<string> GetDataTypeList()
        {
            // Same distinct-then-sort pattern as GetUserNameList, keyed on the detector model
            // name.
            List<string> typeNameList = new List<string>();

            //測定記録リストから型式情報を取得
            foreach (MeasureRecord rec in this.MeasureRecords.ToList())
            {
                //リストに入っていない型式ならば追加する
                if (!typeNameList.Contains(rec.StrDetectorModelName))
                {
                    typeNameList.Add(rec.StrDetectorModelName);
                }
            }

            typeNameList.Sort();

            return typeNameList;
        }
        /// <summary>
        /// 測定種類一覧を取得する
        /// </summary>
        /// <returns></returns>
        public List<string> GetDataKindList()
        {
            // Same pattern again, keyed on the data kind text.
            List<string> typeNameList = new List<string>();

            //測定記録リストから測定種類を取得
            foreach (MeasureRecord rec in this.MeasureRecords.ToList())
            {
                //リストに入っていない測定種類ならば追加する
                if (!typeNameList.Contains(rec.StrDataKind))
                {
                    typeNameList.Add(rec.StrDataKind);
                }
            }

            typeNameList.Sort();

            return typeNameList;
        }


        /// <summary>
        /// シリアルNoリストを取得する
        /// </summary>
        public List<string> GetSerialNoList()
        {
            // Same pattern keyed on serial number; the result feeds the fourth combo.
            List<string> SerialList = new List<string>();

            //測定記録リストからシリアルNoを取得
            foreach (MeasureRecord rec in this.MeasureRecords.ToList())
            {
                //リストに入っていないシリアルNoならば追加する
                if (!SerialList.Contains(rec.SerialNo))
                {
                    SerialList.Add(rec.SerialNo);
                }
            }

            SerialList.Sort();

            return SerialList;
        }

        /// <summary>
        /// フィルタを更新する
        /// </summary>
        public void RefreshFilter()
        {
            //checkCombo選択項目リスト
            this.cbUser.SelectedItemsOverride = CommonXaiConnectUtil.GetSelectedItemsOverride(cbUser, this.GetUserNameList());
            this.cbType.SelectedItemsOverride = CommonXaiConnectUtil.GetSelectedItemsOverride(cbType, this.GetDataTypeList());
            this.cbKind.SelectedItemsOverride = CommonXaiConnectUtil.GetSelectedItemsOverride(cbKind, this.GetDataKindList());
            this.cbSerial.SelectedItemsOverride = CommonXaiConnectUtil.GetSelectedItemsOverride(cbSerial, this.GetSerialNoList());

            //source変更
            this.cbUser.ItemsSource = this.GetUserNameList().ToList();
            // Each Get*List method runs a second time here, rebuilding the value lists rather than
            // reusing the ones passed above.
            this.cbType.ItemsSource = this.GetDataTypeList().ToList();
            this.cbKind.ItemsSource = this.GetDataKindList().ToList();
            this.cbSerial.ItemsSource = this.GetSerialNoList().ToList();

            // Applies the new combo selections to the view and redraws the map.
            this.Refresh();
        }
        /// <summary>
        /// 測定記録リストを取得する
        /// </summary>
        private void RefreshMeasuerList(bool isChangeList)
        {
            // Clearing first means every record is rebuilt and IDs are renumbered on every reload.
            this.MeasureRecords.Clear();

            //XPathで指定したXmlElementだけを取得
            List<MeasureInfo> measureInfoDatabase = this.xmlOperatorLibrary.LoadArchiveMeasureInfoList();
            // Orders entries by start date and time through the shared comparer, and this order
            // decides both the IDs and which selected record counts as last.
            measureInfoDatabase.Sort(delegate (MeasureInfo p, MeasureInfo g) { return CommonXaiConnectUtil.CompareMeasureByStartDateTime(p, g); });

            // A single flag gathers every load failure so the user sees at most one warning per
            // reload.
            bool logConfirmed = false;
            // IDs run from 1 over the kept records only; with entries A (kept), B (skipped by
            // type), C (kept), A gets 1 and C gets 2.
            int id = 0;

            for (int i = 0; i < measureInfoDatabase.Count; i++)
            {
                MeasureRecord record = new MeasureRecord(appInfo, false);
                MeasureInfo info = measureInfoDatabase[i];

                // Entries whose detector type fails the type check are left out of the list
                // entirely and use up no ID.
                if (!CommonXaiConnectUtil.checkDataTypes(info.Profile.DetectorType))
                {
                    continue;
                }

                MapFileExporter helper = new MapFileExporter();
                // The record is filled through ref; even when loading fails it is still numbered
                // and added, and only the warning flag is set.
                if (!helper.TryLoadRecord(info, ref record))
                {
                    //ログの異常性判定
                    logConfirmed = true;
                }

                //ID設定
                record.Id = id + 1;
                id = id + 1;

                //リストに格納
                this.MeasureRecords.Add(record);
            }

            //更新
            if (isChangeList)
                this.Refresh();

            //ログ中に不整合が生じている場合、通知する
            if (logConfirmed)
            {
                // The alarm message is shown once, after the whole list has been built.
                MessageDispInfo msgDispInfo =
                    new MessageDispInfo()
                    { 
                        MessageId = CommonMessageData.Alarm_Measure
                    };

                this.common.ShowMessage(msgDispInfo);
            }
        }

        /// <summary>
        /// With true, the current DataGrid row's IsSelect is toggled; with false, as Refresh calls
        /// it, only the map is redrawn.
        /// </summary>
        public void GetDataGrid(bool isChangeSelect)
        {
            //選択行あらば、MeasureRecordに代入
            MeasureRecord measureRecord = GetSelectRecord();

            // No row or an ambiguous row leaves the selection flags unchanged, but the map below
            // is still rebuilt.
            if (measureRecord != null)
            {
                //MapClickEvent
                if (isChangeSelect)
                {
                    if (measureRecord.IsSelect)
                    {
                        measureRecord.IsSelect = false;
                    }
                    else
                    {
                        measureRecord.IsSelect = true;
                    }
                }
            }

            //SelectedListMapMarke表示
            this.CreateSelectedListMap();
        }

        /// <summary>
        /// 測定記録リストにあるデータをもとに、地図を作成する
        /// </summary>
        private void CreateSelectedListMap()
        {
            // Centre and zoom are reset on every rebuild, before any marker data is set.
            this.MapHost.CenterLon = 0;
            this.MapHost.CenterLat = 0;
            this.MapHost.Zoom = 0;

            // Every record flagged IsSelect counts, whether or not the current filter shows it in
            // the grid.
            List<MeasureRecord> MapList = GetMapListRecords();

            if (MapList.Count > 0)
            {
                // Only the last selected record in list order, which is sorted by start time, is
                // drawn even when several are selected.
                var key = MapList.Last().MeasureKey;
                // The key comes from a record in MeasureRecords, so First always finds a match
                // here.
                var record = this.MeasureRecords.Where(n => n.MeasureKey == key).First();
                // ID 3, for example, gives the MapIdPre text followed by "3"; an ID of 0 gives an
                // empty map ID, but RefreshMeasuerList numbers records from 1.
                this.MapId = (record.Id != 0 ? CommonEnum.ControlInfoType.MapIdPre.ToText() + record.Id.ToString() : string.Empty);

                StringBuilder locationData = new StringBuilder();
                StringBuilder lineBinData = new StringBuilder();
                StringBuilder alarmLineData = new StringBuilder();
                StringBuilder flagData = new StringBuilder();

                var helper = new MapFileExporter();
                // The single chosen record is wrapped in a new collection because the builder
                // works on a collection of records.
                helper.BuildGpsOutputs(
                     new ObservableCollection<MeasureRecord> { record }, locationData,
                     alarmLineData, lineBinData, flagData);

                this.MapHost.MakerList = CommonXaiConnectUtil.GetMapDataString(locationData);
                this.MapHost.LineList = CommonXaiConnectUtil.GetMapDataString(lineBinData);
                this.MapHost.AlarmLineList = CommonXaiConnectUtil.GetMapDataString(alarmLineData);
                this.MapHost.FlagList = CommonXaiConnectUtil.GetMapDataString(flagData);

                // 地図表示
                if (this.MapHost.MakerList.Length == 0 &&
                    this.MapHost.LineList.Length == 0 &&
                    this.MapHost.AlarmLineList.Length == 0)
                {
                    // The label stands in for the map when the selected record yields no markers
                    // or lines.
                    this.mapWeb.Visibility = Visibility.Hidden;
                    this.mapLabel.Visibility = Visibility.Visible;
                }
                else
                {
                    this.mapWeb.Visibility = Visibility.Visible;
                    this.mapLabel.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                // With nothing selected, all map data and the ID are cleared, and both the map and
                // the label are hidden.
                this.MapHost.LineList = string.Empty;
                this.MapHost.MakerList = string.Empty;
                this.MapHost.AlarmLineList = string.Empty;
                this.MapHost.FlagList = string.Empty;
                this.MapId = string.Empty;

                this.mapWeb.Visibility = Visibility.Hidden;
                this.mapLabel.Visibility = Visibility.Hidden;
            }

            // 地図更新
            if (this.mapWeb.Document != null)
            {
                this.mapWeb.Refresh();
            }
        }

        /// <summary>
        /// 選択中項目を他のフォルダに保存する
        /// </summary>
        public void MoveList()
        {
            //選択行のMeasureKey取得
            MeasureRecord record = GetSelectRecord();
            // GetSelectRecord gives null when there is no current row or when the row's key is not
            // matched exactly once.
            if (record == null)
            {
                MessageDispInfo msgDispInfo =
                new MessageDispInfo()
                {
                    MessageId = CommonMessageData.vsnot_selected
                };
                this.common.ShowMessage(msgDispInfo);
                return;
            }

            string measureKey = record.MeasureKey;

            //地図更新
            foreach (var ele in this.MeasureRecords)
            {
                if (ele.MeasureKey != measureKey)
                {
                    ele.IsSelect = false;
                }
                else
                {
                    ele.IsSelect = true;
                }
            }

            CreateSelectedListMap();

            //測定記録データ(=MeasureInfo)をXMLから取得
            MeasureInfo info = this.xmlOperatorLibrary.LoadArchiveMeasureInfo(measureKey);

            // 失敗
            if (info == null)
            {
                MessageDispInfo msgDispInfo =
                new MessageDispInfo()
                {
                    MessageId = CommonMessageData.ViewModel_AbnormalMessageInfo
                };
                this.common.ShowMessage(msgDispInfo);

                return;
            }

            //帳票ファイルが作成済みの場合には移動不可
            if (!string.IsNullOrEmpty(info.ReportKey))
            {
                MessageDispInfo msgDispInfo =
                new MessageDispInfo()
                {

                    MessageId = CommonMessageData.vsimpossibleMove
                };
                this.common.ShowMessage(msgDispInfo);

                return;
            }
            else
            {
                MessageDispInfo msgDispInfo =
                new MessageDispInfo()

                {
                    MessageId = CommonMessageData.vsreportMoveConfirmed
                };
                //使用者の確認ダイアログを表示する
                if (this.common.ShowMessage(msgDispInfo) == CommonEnum.FrmResults.Ok)
                {
                    //フォルダ移動
                    this.fileOperatorLibrary.MoveMeasureToList(measureKey);

                    // 測定記録リストをチェックして再作成
                    this.RefreshMeasuerList(true);

                    //フィルタ更新
                    RefreshFilter();

                    //地図更新
                    CreateSelectedListMap();

                    MessageDispInfo msgDispInfo2 =
                    new MessageDispInfo()
                    {
                        MessageId = CommonMessageData.Complete_Move
                    };

                    this.common.ShowMessage(msgDispInfo2);
                }
            }
        }

        /// <summary>
        /// 選択レコード削除(単独)
        /// </summary>
        public void DeleteSelectRecord()
        {
            // Works from the IsSelect flags rather than the current grid row, so several records
            // can be deleted at once.
            List<MeasureRecord> MapList = GetMapListRecords();
            //何も選択されていなければ
            if (MapList.Count == 0)
            {
                MessageDispInfo msgDispInfo =
                new MessageDispInfo()
                {
                    MessageId = CommonMessageData.vsnot_selected_Delete
                };
                //使用者にメッセージを表示する
                this.common.ShowMessage(msgDispInfo);
                return;
            }

            //選択記録の測定記録データが帳票書き込み済みかチェック
            bool isConfirmed = false;

            // A single selected entry with a report key blocks the whole deletion; entries whose
            // XML cannot be loaded do not block it.
            foreach (var data in MapList)
            {
                MeasureInfo info = this.xmlOperatorLibrary.LoadArchiveMeasureInfo(data.MeasureKey);
                if (info != null && !string.IsNullOrEmpty(info.ReportKey))
                {
                    // XMLから帳票ファイルが作成されている場合
                    isConfirmed = true;
                    break;
                }
            }

            if (isConfirmed)
            {
                //帳票ファイルが作成されている場合
                MessageDispInfo msgDispInfo =
                 new MessageDispInfo()
                 {
                     MessageId = CommonMessageData.Alarm_DeleteReport
                 };
                //使用者にメッセージを表示する
                this.common.ShowMessage(msgDispInfo);
            }
            else
            {
                MessageDispInfo msgDispInfo =
                new MessageDispInfo()
                {

                    MessageId = CommonMessageData.vscheck_Delete
                };
                //使用者の確認ダイアログを表示する
                if (this.common.ShowMessage(msgDispInfo) == CommonEnum.FrmResults.Ok)
                {
                    //まとめて削除
                    foreach (var data in MapList)
                    {
                        this.fileOperatorLibrary.DeleteArchiveMeasure(data.MeasureKey);
                    }

                    // 測定記録リストをチェックして再作成
                    this.RefreshMeasuerList(true);

                    //フィルタ更新
                    RefreshFilter();

                    //地図更新
                    CreateSelectedListMap();

                    MessageDispInfo msgDispInfo2 =
                    new MessageDispInfo()
                    {
                        MessageId = CommonMessageData.Complete_Delete
                    };

                    this.common.ShowMessage(msgDispInfo2);
                }
            }
        }
        /// <summary>
        /// 一括削除
        /// </summary>
        public void DeleteConditionRecord()
        {
            //削除対象チェック
            if (this.ThreeMonthsAgo == false && this.HalfAYearAgo == false && this.AYearAgo == false && this.ThreeYearsAgo == false)
            {
                MessageDispInfo msgDispInfo =
                new MessageDispInfo()
                {
                    MessageId = CommonMessageData.vsjudge_Delete
                };

                //使用者にメッセージを表示する
                this.common.ShowMessage(msgDispInfo);
                return;
            }

            MessageDispInfo msgDispInfo2 =
            new MessageDispInfo()
            {
                MessageId = CommonMessageData.vscheck_Delete
            };
            //使用者に確認ダイアログを表示する
            if (this.common.ShowMessage(msgDispInfo2) == CommonEnum.FrmResults.Ok)
            {
                //選択肢例外判定
                DateTime sysdate = DateTime.Now.Date;

                // The longest period set wins: with both HalfAYearAgo and ThreeMonthsAgo set, the
                // cutoff is six months back.
                if (this.ThreeYearsAgo == true)
                {
                    sysdate = sysdate.AddYears(-3);
                }
                else
                {
                    if (this.AYearAgo == true)
                    {
                        sysdate = sysdate.AddYears(-1);
                    }
                    else
                    {
                        if (this.HalfAYearAgo == true)
                        {
                            sysdate = sysdate.AddMonths(-6);
                        }
                        else
                        {
                            // 3か月前
                            sysdate = sysdate.AddMonths(-3);
                        }
                    }
                }

                //日付が判定されたリスト
                List<MeasureRecord> deleteList = this.MeasureRecords.Where(n => ArchiveMeasureListViewModel.ConditionLineCheink(n, sysdate)).ToList();

                //レコードがないときは一旦処理を停止。ユーザーに選択肢が無いことを知らせる。
                if (deleteList.Count == 0)
                {
                    MessageDispInfo msgDispInfo =
                    new MessageDispInfo()
                    {
                        MessageId = CommonMessageData.Complete_VailidDelete
                    };

                    //使用者にメッセージを表示する
                    this.common.ShowMessage(msgDispInfo);

                    return;
                }

                //まとめて削除
                foreach (var data in deleteList)
                {
                    // The report key is checked again from XML; entries that fail to load or that
                    // have a report key are skipped without any message.
                    MeasureInfo info = this.xmlOperatorLibrary.LoadArchiveMeasureInfo(data.MeasureKey);
                    if (info != null && string.IsNullOrEmpty(info.ReportKey))
                    {
                        // XMLから帳票ファイルが作成されていない場合
                        this.fileOperatorLibrary.DeleteArchiveMeasure(data.MeasureKey);
                    }
                }

                // 測定記録リストをチェックして再作成
                this.RefreshMeasuerList(true);

                //フィルタ更新
                RefreshFilter();

                //地図更新
                CreateSelectedListMap();

                MessageDispInfo msgDispInfo3 =
                new MessageDispInfo()
                {
                    MessageId = CommonMessageData.Complete_Delete

                };
                this.common.ShowMessage(msgDispInfo3);

            }

        }

        /// <summary>
        /// 条件一致判定リスト(関数)
        /// </summary>
        /// <param name="Record"></param>
        /// <param name="today"></param>
        /// <returns></returns>
        private static bool ConditionLineCheink(MeasureRecord Record, DateTime today)
        {
            //測定開始日取得
            DateTime? Day = CommonUtil.ConvertFromStringDateTime(Record.MeasureStartDate, CommonFormatter.FormatString_DateTime0);

            // A start date that cannot be parsed never matches, so such records are never
            // bulk-deleted.
            if (Day != null)
            {
                DateTime Date = (DateTime)Day;
                // The time is dropped so that a record started at any hour on the cutoff day
                // compares as equal.
                Date = Date.Date;

                // Inclusive comparison: a record started exactly on the cutoff day is deleted, and
                // any record whose own ReportKey is set is kept.
                if (Date.CompareTo(today) <= 0 && string.IsNullOrEmpty(Record.ReportKey))
                {
                    //日付が基準日付以前の時
                    return true;
                }

                return false;
            }
            return false;
        }



        #endregion

        #region プライベートメソッド

        /// <summary>
        /// アクティブな測定記録のMeasureKey取得
        /// </summary>
        /// <returns></returns>
        private MeasureRecord GetSelectRecord()
        {
            // The type check also guards the cast in InSelectedItem, which is only reached after
            // this test passes.
            if (this.measureRecordsDataGrid.CurrentItem == null ||
               this.measureRecordsDataGrid.CurrentItem.GetType() != typeof(MeasureRecord))
            {
                return null;
            }

            // Matching is by MeasureKey over the full list; duplicate keys give more than one
            // match, and the method then returns null.
            List<MeasureRecord> SelectRecord = this.MeasureRecords.Where(n => InSelectedItem(n)).ToList();

            if (SelectRecord.Count == 1)
            {
                return SelectRecord.First();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// マーカー描画用
        /// </summary>
        /// <returns></returns>
        private List<MeasureRecord> GetMapListRecords()
        {
            // Selection lives on the records themselves, so it survives filtering but not a
            // reload, which creates new record objects.
            return this.MeasureRecords.Where(n => n.IsSelect == true).ToList();
        }

        private bool UserCheckIsSelectItem(MeasureRecord record)
        {
            //フィルタリングされたリスト
            bool isIncludeList = false;

            // A record must appear in the selections of all four combos; an empty selection in any
            // one combo hides every record.
            if (this.cbUser.SelectedItems.Contains(record.UserName) &&
                this.cbType.SelectedItems.Contains(record.StrDetectorModelName) &&
                this.cbKind.SelectedItems.Contains(record.StrDataKind) &&
                this.cbSerial.SelectedItems.Contains(record.SerialNo))
            {
                //フィルタリングされたリストに含まれているもの
                isIncludeList = true;
            }

            bool isSelectedItemFlg = false;

            if (isIncludeList)
            {
                //リストに含まれている場合は、選択状態。フィルターはかかっていない。
                isSelectedItemFlg = true;
            }

            if (isSelectedItemFlg == false)
            {
                //リストに含まれていないのであれば、選択解除する。
                record.IsSelect = false;
            }

            //リストに含まれていればtrue
            return isSelectedItemFlg;
        }
        #endregion

        #region パブリックメソッド

        /// <summary>
        /// リストをリフレッシュする
        /// </summary>
        public void Refresh()
        {
            // Does nothing until the view source has a view.
            if (this.MeasureListViewSource != null && this.MeasureListViewSource.View != null)
            {
                // Source becomes a List copy, so later changes to MeasureRecords do not show until
                // Refresh runs again.
                this.MeasureListViewSource.Source = this.MeasureRecords.Where(n => InHitFilter(n)).ToList();
                this.GetDataGrid(false);
            }
        }

        /// <summary>
        /// dataGridで選択された要素と同じMeasureKeyか判定する
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        private bool InSelectedItem(MeasureRecord record)
        {
            // Assumes CurrentItem is a MeasureRecord, which GetSelectRecord checks before calling
            // this.
            return (record.MeasureKey == ((MeasureRecord)this.measureRecordsDataGrid.CurrentItem).MeasureKey);
        }

        /// <summary>
        /// フィルタ検索後のデータレコード(UserName, DataType, DataKind, SerialNo)
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        private bool InHitFilter(MeasureRecord record)
        {
            // The filter check also clears IsSelect on records it hides.
            return this.UserCheckIsSelectItem(record);
        }
        #endregion
    }
}
