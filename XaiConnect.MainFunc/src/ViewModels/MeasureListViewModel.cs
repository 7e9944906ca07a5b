/*
 * Runs a measurement-list screen that can switch between a data grid and a map in a browser
 * control. The constructor takes the page's controls and builds MapHost, whose MeasureRecords
 * collection feeds a CollectionViewSource filtered by feMeasureListFilter. It then applies the
 * default sort, loads the records from XML and exports the map files. The state the methods share
 * is each record's IsSelect flag, the showListData mode flag, the four date-filter flags and the
 * four combo-box selections. FilterMeasureRecord judges every record against the combo boxes and
 * date flags, and it also clears the tick of records it rejects. The edit, send, archive and
 * delete actions gather ticked records or the current record and pass their MeasureKey values
 * through appInfo.AppKeyInfo; after a delete or archive, the list is reloaded, the filters are
 * rebuilt and the map is redrawn, in that order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.MainFunc.Class.Views;
using Xceed.Wpf.Toolkit;
using PeltaLio.XaiConnect.Common.Class;
using App.MeasureCharts;
using static PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition.CommonEnum;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using DialogResult = System.Windows.Forms.DialogResult;

namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels
{
    /// <summary>
    /// 指示計測一覧 ViewModel
    /// </summary>
    public class MeasureListViewModel : BaseViewModel
    {
        #region field

        /// <summary>
        /// アプリケーション情報
        /// </summary>
        protected AppInfo appInfo;

        /// <summary>
        /// XMLオペレータライブラリクラス
        /// </summary>
        protected XmlOperatorLibrary xmlOperatorLibrary;

        /// <summary>
        /// ファイルオペレータライブラリクラス
        /// </summary>
        protected FileOperatorLibrary fileOperatorLibrary;

        /// <summary>
        /// 共通ライブラリクラス
        /// </summary>
        private CommonLibrary g_commonLibrary;

        /// <summary>
        /// データグリッド
        /// </summary>
        private DataGrid g_dataGrid;

        /// <summary>
        /// 地図選択ボタン
        /// </summary>
        private Button g_btnMapSelect;

        /// <summary>
        /// 地図閉じるボタン
        /// </summary>
        private Button g_btnMapHide;

        /// <summary>
        /// 全選択ボタン
        /// </summary>
        private Button g_btnAllSelect;

        /// <summary>
        /// 選択解除ボタン
        /// </summary>
        private Button g_btnAllReset;

        /// <summary>
        /// データフィルターGroupBox
        /// </summary>
        private GroupBox g_grbDataFilter;

        /// <summary>
        /// 矢印キー操作無効化用Grid
        /// </summary>
        private Grid g_grdMaskKeyArrow;

        /// <summary>
        /// MeasureList.xaml WebBrowser 用変数
        /// </summary>
        private WebBrowser g_WebBrowser;

        /// <summary>
        /// 利用者絞り込みコンボボックス
        /// </summary>
        private CheckComboBox g_cmbUser;

        /// <summary>
        /// 検出器名絞り込みコンボボックス
        /// </summary>
        private CheckComboBox g_cmbDataType;

        /// <summary>
        /// データ種別絞り込みコンボボックス
        /// </summary>
        private CheckComboBox g_cmbDataKind;

        /// <summary>
        /// 測定器一連番号絞り込みコンボボックス
        /// </summary>
        private CheckComboBox g_cmbSerialNo;

        /// <summary>
        /// 本日チェック
        /// </summary>
        private bool g_blnToday;

        /// <summary>
        /// 昨日チェック
        /// </summary>
        private bool g_blnYesterday;

        /// <summary>
        /// 今週チェック
        /// </summary>
        private bool g_blnWeek;

        /// <summary>
        /// 1週間以内チェック
        /// </summary>
        private bool g_blnOneWeek;

        /// <summary>
        /// 全てチェック
        /// </summary>
        private bool g_blnAllRecord;

        /// <summary>
        /// 地図ホスト
        /// </summary>
        private MeasureMapHost g_MapHost;

        /// <summary>
        /// URI
        /// </summary>
        private string g_uri;

        #endregion

        #region property

        /// <summary>
        /// 本日チェック
        /// </summary>
        public bool Today
        {
            get { return g_blnToday; }
            set
            {
                g_blnToday = value;
                RaisePropertyChanged(Consts.DATA_FILTER_TODAY);
                // Every change of the check box re-runs the view filter straight away, and Refresh
                // also sets AllRecord back to false, so ticking a date filter turns off the
                // select-all state.
                Refresh();
            }
        }

        /// <summary>
        /// 昨日チェック
        /// </summary>
        public bool Yesterday
        {
            get { return g_blnYesterday; }
            set
            {
                g_blnYesterday = value;
                // Refresh re-runs FilterMeasureRecord with the new flag, so records started
                // yesterday pass or fail at once.
                Refresh();
            }
        }

        /// <summary>
        /// 今週チェック
        /// </summary>
        public bool Week
        {
            get { return g_blnWeek; }
            set
            {
                g_blnWeek = value;
                // The notification goes out before Refresh, so the bound check box shows the new
                // value before the list is refiltered.
                RaisePropertyChanged(Consts.DATA_FILTER_WEEK);
                Refresh();
            }
        }

        /// <summary>
        /// 1週間以内チェック
        /// </summary>
        public bool OneWeek
        {
            get { return g_blnOneWeek; }
            set
            {
                g_blnOneWeek = value;
                // Records that fail the refiltered date test also lose their tick, because
                // FilterMeasureRecord clears IsSelect on rejected records.
                RaisePropertyChanged(Consts.DATA_FILTER_ONE_WEEK);
                Refresh();
            }
        }

        /// <summary>
        /// 全てチェック
        /// </summary>
        public bool AllRecord
        {
            get { return g_blnAllRecord; }
            set
            {
                g_blnAllRecord = value;
                // Unlike the date flags, setting this does not refilter; SelectAll reads it to
                // decide whether to tick or clear every record, and several actions set it to
                // false after narrowing the selection.
                RaisePropertyChanged(Consts.ALL_RECORD);
            }
        }

        /// <summary>
        /// 地図ホスト
        /// </summary>
        public MeasureMapHost MapHost
        {
            get { return g_MapHost; }
            // The constructor creates the host once; every other method dereferences MapHost
            // without a null check, except Refresh.
            private set { g_MapHost = value; }
        }

        /// <summary>
        /// URI
        /// </summary>
        public string Uri
        {
            get { return g_uri; }
            // The path set in the constructor points into the same HTML folder that ExportMapFiles
            // writes to.
            private set { g_uri = value; }
        }

        #endregion

        #region 追加した変数
        /// <summary>
        /// This is true while the grid is shown and false while the map is shown. ChangeDisp flips
        /// it, and SelectAll, DispMapList and GetSelectedRecord each branch on it.
        /// </summary>
        private bool showListData = true;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="appInfo">アプリケーション情報</param>
        /// <param name="owner">親ウインドウ</param>
        /// <param name="page">計測一覧画面</param>
        public MeasureListViewModel(AppInfo appInfo, Window owner, MeasureList page)
        {
            this.appInfo = appInfo;

            // Both libraries get the same appInfo, so file names, folders and key lists stay
            // consistent with the rest of the screen.
            this.xmlOperatorLibrary = new XmlOperatorLibrary(this.appInfo);
            this.fileOperatorLibrary = new FileOperatorLibrary(this.appInfo);
            // All user prompts in this class go through this library's ShowMessage, and callers
            // compare its result with FrmResults.Ok to detect confirmation.
            this.g_commonLibrary = new CommonLibrary(this.appInfo, owner, Consts.FRM_MEASURE_LIST);

            /* 一覧表示の初期値をtrueにする */
            showListData = true;

            /* メンバの初期化 */
            this.g_dataGrid             = page.DataGrid;
            // ChangeDisp later flips the Visibility of these buttons, the group box and the mask
            // grid as one set. FilterMeasureRecord reads the four CheckComboBoxes, so they are
            // assigned before any record is loaded into the filtered view.
            this.g_btnMapSelect         = page.EditButton;
            this.g_btnMapHide           = page.ActionButton;
            this.g_btnAllSelect         = page.SelectAllArchiveButton;
            this.g_btnAllReset          = page.SelectAllButton;
            this.g_grbDataFilter        = page.FilterGroup;
            this.g_grdMaskKeyArrow      = page.MaskGrid;
            this.g_WebBrowser           = page.Browser;
            this.g_cmbUser              = page.FirstComboBox;
            this.g_cmbDataType          = page.SecondComboBox;
            this.g_cmbDataKind          = page.ThirdComboBox;
            this.g_cmbSerialNo          = page.FourthComboBox;
            // The map host carries both the record collection and the marker, line and flag
            // strings that DispMapList rebuilds.
            this.MapHost = new MeasureMapHost();
            this.MapHost.MapSize = (int)MapSize.Normal;
            this.MapHost.MapSelectMode = (int)MapSelectMode.Complex;
            this.MapHost.MeasureRecords = new ObservableCollection<MeasureRecord>();
            // Setting Source creates the View. Sort_Property and Set_Sort_Mark both read that
            // View, so this has to happen before they are called below.
            this.MapHost.MeasureListViewSource = new CollectionViewSource();
            this.MapHost.MeasureListViewSource.Source = this.MapHost.MeasureRecords;
            // From here on, every View.Refresh calls feMeasureListFilter for each record, and the
            // filter also clears IsSelect on records it rejects.
            this.MapHost.MeasureListViewSource.Filter += feMeasureListFilter;

            /* 計測一覧をリストに取得する */
            Sort_Property(Consts.START_DATE, ListSortDirection.Descending);
            // SortMarkTwo is passed as the column of the default start-date sort. Set_Sort_Mark
            // draws its arrow from the direction of the first SortDescription that Sort_Property
            // just set.
            Set_Sort_Mark(page, page.SortMarkTwo);
            // Loading comes after the sort and filter are wired, so the records appear already
            // sorted and filtered.
            GetMeasureList();

            /* 地図用ファイルをディレクトリに出力する */
            MapFileExporter.ExportMapFiles(this.appInfo.TerminalConfigInfo.HtmlFolderPath, Consts.HTML_DOWN_ARROW_IMAGE_NAME);

            // The URI is built from the same folder and file-name constant that were passed to
            // ExportMapFiles one line earlier.
            this.Uri = System.IO.Path.Combine(this.appInfo.TerminalConfigInfo.HtmlFolderPath, Consts.HTML_DOWN_ARROW_IMAGE_NAME);
        }

        /// <summary>
        /// 計測リストから絞り込み条件の利用者名リストを作る
        /// </summary>
        /// <returns>利用者リスト</returns>
        public List<string> GetUserNameList()
        {
            // This reads every record in MeasureRecords, including records hidden by the current
            // filter, so the choice list does not shrink as filters are applied.
            List<String> userNameList = new List<String>();

            //現在のリストの全てのデータについて利用者名リストを取得する
            foreach (var measureRecord in (MapHost.MeasureRecords).ToList())
            {
                // Duplicates are skipped with a linear Contains, so each value appears once. For
                // example, users B, A, B give the list A, B after the sort.
                if (!userNameList.Contains(measureRecord.UserName))
                {
                    userNameList.Add(measureRecord.UserName);
                }
            }

            // The list is sorted with the default string comparer, so the combo box lists names
            // alphabetically and not in record order.
            userNameList.Sort();

            return userNameList;
        }

        /// <summary>
        /// 計測リストから絞り込み条件の検出器名リストを作る
        /// </summary>
        /// <returns>検出器名リスト</returns>
        public List<string> GetDataTypeList()
        {
            // This builds the distinct detector model names in the same way GetUserNameList builds
            // the distinct user names, including hidden records.
            List<String> dataTypeList = new List<String>();

            //現在のリストの全てのデータについて検出器名リストを取得する
            foreach (var measureRecord in (MapHost.MeasureRecords).ToList())
            {
                if (!dataTypeList.Contains(measureRecord.StrDetectorModelName))
                {
                    dataTypeList.Add(measureRecord.StrDetectorModelName);
                }
            }

            // Sorting gives the detector combo box a stable order whatever the record order is.
            dataTypeList.Sort();

            return dataTypeList;
        }

        /// <summary>
        /// 計測リストから絞り込み条件のデータ種別リストを作る
        /// </summary>
        /// <returns>データ種別リスト</returns>
        public List<string> GetDataKindList()
        {
            // This builds the distinct data-kind strings from all loaded records, not only the
            // visible ones.
            List<String> dataKindList = new List<String>();

            //現在のリストの全てのデータについてデータ種別リストを取得する
            foreach (var measureRecord in (MapHost.MeasureRecords).ToList())
            {
                if (!dataKindList.Contains(measureRecord.StrDataKind))
                {
                    dataKindList.Add(measureRecord.StrDataKind);
                }
            }

            // Sorting keeps the data-kind choices in alphabetical order.
            dataKindList.Sort();

            return dataKindList;
        }

        /// <summary>
        /// 計測リストから絞り込み条件の測定器一連番号リストを作る
        /// </summary>
        /// <returns>測定器一連番号リスト</returns>
        public List<string> GetSerialNoList()
        {
            // This builds the distinct serial numbers from all loaded records, not only the
            // visible ones.
            List<String> serialNoList = new List<String>();

            //現在のリストの全てのデータについて測定器一連番号リストを取得する
            foreach (var measureRecord in (MapHost.MeasureRecords).ToList())
            {
                if (!serialNoList.Contains(measureRecord.SerialNo))
                {
                    serialNoList.Add(measureRecord.SerialNo);
                }
            }

            // Serial numbers are sorted as strings, so "10" comes before "9".
            serialNoList.Sort();

            return serialNoList;
        }

        /// <summary>
        /// フィルタを更新する
        /// </summary>
        public void RefreshFilter()
        {
            /* 絞り込み条件項目初期化 */
            this.g_cmbUser.SelectedItemsOverride       = CommonXaiConnectUtil.GetSelectedItemsOverride(this.g_cmbUser, GetUserNameList());
            this.g_cmbDataType.SelectedItemsOverride   = CommonXaiConnectUtil.GetSelectedItemsOverride(this.g_cmbDataType, GetDataTypeList());
            this.g_cmbDataKind.SelectedItemsOverride   = CommonXaiConnectUtil.GetSelectedItemsOverride(this.g_cmbDataKind, GetDataKindList());
            this.g_cmbSerialNo.SelectedItemsOverride   = CommonXaiConnectUtil.GetSelectedItemsOverride(this.g_cmbSerialNo, GetSerialNoList());
            // Each Get…List call rebuilds its list from MeasureRecords, so these are new list
            // instances and not the ones passed to the helper above.
            this.g_cmbUser.ItemsSource                 = GetUserNameList();
            this.g_cmbDataType.ItemsSource             = GetDataTypeList();
            this.g_cmbDataKind.ItemsSource             = GetDataKindList();
            this.g_cmbSerialNo.ItemsSource             = GetSerialNoList();

            // The view is refiltered only after all four combo boxes hold their new items and
            // selections, so no record is judged against a half-updated set.
            Refresh();
        }

        /// <summary>
        /// 測定リストをファイル（XML)より取得する
        /// </summary>
        public void GetMeasureList(bool isSetSelect = false)
        {
            // The collection is emptied first, so any tick a user set by hand is lost; after the
            // reload, ticks come only from the AppKeyInfo keys.
            this.MapHost.MeasureRecords.Clear();

            // The loaded list is sorted with CompareMeasureByStartDateTime before Ids are
            // assigned, so Id follows that order and not the file order.
            List<MeasureInfo> mList = this.xmlOperatorLibrary.LoadMeasureInfoList();
            mList.Sort((d, e) => CommonXaiConnectUtil.CompareMeasureByStartDateTime(d, e));
            bool blnErr = false;
            int index = 0;

            for (int i = 0; i < mList.Count; i++)
            {
                var mRecord = new MeasureRecord(this.appInfo, false);
                // A MeasureRecord is built for each entry, but entries whose DetectorType fails
                // checkDataTypes are skipped before they get an Id or join the list.
                MeasureInfo mInf = mList[i];
                //対象となる検出器種類かをチェックする
                if (!CommonXaiConnectUtil.checkDataTypes(mInf.Profile.DetectorType))
                {
                    // 対象外の検出器の場合は、リストへ追加しない
                    continue;
                }
                //計測レコードを取得する
                MapFileExporter cvt = new MapFileExporter();
                // When loading fails, the record is still numbered and added; only a flag is set,
                // so a single message after the loop covers every failure.
                if (!cvt.TryLoadRecord(mInf, ref mRecord))
                {
                    blnErr = true;
                }
                // Ids count only the records that are kept. For example, with three entries where
                // the second is skipped, the kept two get Id 1 and Id 2.
                mRecord.Id = index + 1;
                index++;
                //計測キーファイルに登録されているかをチェックする（登録されているならチェックボックスにチェック）
                if (this.appInfo.AppKeyInfo.MeasureKeyList != null)
                {
                    // MeasureKeyList takes precedence: when it is non-null, the single MeasureKey
                    // is ignored, and only records whose key is in the list are ticked.
                    if (this.appInfo.AppKeyInfo.MeasureKeyList.Contains(mRecord.MeasureKey))
                    {
                        mRecord.IsSelect = true;
                    }
                }
                else if (!String.IsNullOrEmpty(this.appInfo.AppKeyInfo.MeasureKey))
                {
                    // The single key is used only when no key list exists and the key is
                    // non-empty; at most the matching record or records get ticked.
                    if (this.appInfo.AppKeyInfo.MeasureKey == mRecord.MeasureKey)
                    {
                        mRecord.IsSelect = true;
                    }
                }
                else
                {
                    // When neither a key list nor a key is set, every record is explicitly
                    // unticked.
                    mRecord.IsSelect = false;
                }
                MapHost.MeasureRecords.Add(mRecord);
            }

            if (blnErr)
            {
                // One message is shown for the whole load, however many records failed.
                MessageDispInfo mInf = new MessageDispInfo()
                {
                    MessageId = Consts.MSG_MEASURE_LIST_GPS_NONE,
                };
                this.g_commonLibrary.ShowMessage(mInf);
            }
        }

        /// <summary>
        /// データグリッドを取得する
        /// </summary>
        public void GetDataGrid()
        {
            // GetSelectedRecord returns null unless exactly one record matches the current item or
            // the map's selected key, and in that case nothing toggles.
            MeasureRecord record = this.GetSelectedRecord();
            if (record == null)
            {
                return;
            }
            if (record.IsSelect)
            {
                // Unticking a record means not all records are ticked any more, so AllRecord is
                // cleared as well; ticking leaves AllRecord unchanged.
                record.IsSelect = false;
                this.AllRecord = false;
            }
            else
            {
                record.IsSelect = true;
            }

            // The map is redrawn with isSearch false, so only records failing the filter lose
            // their tick before the marker strings are rebuilt.
            this.DispMapList(false);
        }

        /// <summary>
        /// 全選択する
        /// </summary>
        public void SelectAll()
        {
            // This walks all of MeasureRecords, including records the filter hides. Rejected ones
            // lose their tick again as soon as DispMapList runs the filter below.
            foreach (var measureRecord in this.MapHost.MeasureRecords)
            {
                if (this.AllRecord)
                {
                    // In grid mode every record is ticked. In map mode only records with at least
                    // one marker are ticked; for example, a record with an empty markerList stays
                    // unticked while the map is shown.
                    if (this.showListData || measureRecord.markerList.Count() != 0)
                    {
                        measureRecord.IsSelect = true;
                    }
                    else
                    {
                        //地図表示中、かつ座標のない計測は、選択されないように制限する
                        measureRecord.IsSelect = false;
                    }
                }
                else
                {
                    // With AllRecord false, the same button clears every tick instead.
                    measureRecord.IsSelect = false;
                }
            }

            // The map strings are rebuilt so the drawn markers match the new ticks.
            this.DispMapList(false);
        }

        /// <summary>
        /// 地図表示中は、一覧表示に、一覧表示中は、地図表示に切替える
        /// </summary>
        public void ChangeDisp()
        {
            // The current mode decides the direction of the switch. Both branches invert
            // showListData and then set the same six controls to opposite visibilities.
            if (this.showListData)
            {
                /* 地図表示に切替える処理 */
                this.showListData = !this.showListData;

                // 折りたたみ制御
                this.g_btnMapSelect.Visibility  = Visibility.Hidden;
                // The mask grid is made visible only in map mode, matching its field comment about
                // disabling arrow keys.
                this.g_btnMapHide.Visibility    = Visibility.Visible;
                this.g_btnAllSelect.Visibility  = Visibility.Visible;
                this.g_btnAllReset.Visibility   = Visibility.Hidden;
                this.g_grbDataFilter.Visibility = Visibility.Hidden;
                this.g_grdMaskKeyArrow.Visibility = Visibility.Visible;

                // A record without markers cannot be drawn, so it is unticked when the map opens.
                // Switching back to the grid does not restore those ticks.
                foreach (var measureRecord in this.MapHost.MeasureRecords)
                {
                    //座標のないものは選択を解除する
                    if (measureRecord.markerList.Count() == 0)
                    {
                        measureRecord.IsSelect = false;
                    }
                }

                // Only the switch to the map redraws; returning to the grid leaves MapHost's
                // strings as they were.
                this.DispMapList(false);
            }
            else
            {
                /* 一覧表示に切替える処理 */
                this.showListData = !this.showListData;

                // 折りたたみ制御
                this.g_btnMapSelect.Visibility  = Visibility.Visible;
                // Showing the filter group again in grid mode lets the combo boxes and date flags
                // be changed only while the grid is visible.
                this.g_btnMapHide.Visibility    = Visibility.Hidden;
                this.g_btnAllSelect.Visibility  = Visibility.Hidden;
                this.g_btnAllReset.Visibility   = Visibility.Visible;
                this.g_grbDataFilter.Visibility = Visibility.Visible;
                this.g_grdMaskKeyArrow.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// 地図の計測リストを更新する
        /// </summary>
        public void DispMapList(bool isSearch)
        {
            // Filtering here goes through FilterMeasureRecord, not the view, so it has the same
            // side effect: rejected records lose their tick, and with isSearch true every record
            // loses its tick even when it passes.
            List<MeasureRecord> mList = (from record in this.MapHost.MeasureRecords where this.FilterMeasureRecord(record, isSearch) select record).ToList();

            StringBuilder mkrSb = new StringBuilder();
            StringBuilder lineSb = new StringBuilder();
            StringBuilder alarmLineSb = new StringBuilder();
            StringBuilder flagSb = new StringBuilder();

            MapFileExporter mapCreateUtil = new MapFileExporter();
            // The four builders are passed by position in the order marker, alarm line, line,
            // flag. The strings read back below depend on that order matching BuildGpsOutputs's
            // parameters.
            mapCreateUtil.BuildGpsOutputs(
                new ObservableCollection<MeasureRecord>(mList), 
                mkrSb, 
                alarmLineSb, 
                lineSb, 
                flagSb);
            // All four strings are stored on MapHost even in grid mode, so the map has current
            // data when it is next shown.
            this.MapHost.MakerList = CommonXaiConnectUtil.GetMapDataString(mkrSb);
            this.MapHost.LineList = CommonXaiConnectUtil.GetMapDataString(lineSb);
            this.MapHost.AlarmLineList = CommonXaiConnectUtil.GetMapDataString(alarmLineSb);
            this.MapHost.FlagList = CommonXaiConnectUtil.GetMapDataString(flagSb);

            // Scripts are called only when the browser has a loaded document and the map is
            // showing; otherwise only the strings on MapHost change.
            if (this.g_WebBrowser.Document != null && !this.showListData)
            {
                // A search always forces the reload path by setting BlnListChange, whatever its
                // previous value.
                if (isSearch)
                {
                    this.MapHost.BlnListChange = true;
                }

                if (!this.MapHost.BlnListChange)
                {
                    // When the list has not changed, two scripts are called in sequence, the
                    // second adding markers and polylines from the strings above.
                    this.g_WebBrowser.InvokeScript("reloadkaiyama");
                    this.g_WebBrowser.InvokeScript("addMarkerAndPolyline");
                }
                else
                {
                    // In the changed-list path only this one script runs, and the flag is reset so
                    // the next redraw without a search takes the two-script path.
                    this.g_WebBrowser.InvokeScript("reloadnaiyama");
                    this.MapHost.BlnListChange = false;
                }
            }
        }

        /// <summary>
        /// 編集開始の確認メッセージを表示する
        /// </summary>
        public bool CheckEditStart()
        {
            MessageDispInfo mInf = new MessageDispInfo();
            mInf.MessageId = Consts.MSG_MEASURE_LIST_EDIT_CONF;
            FrmResults ret = this.g_commonLibrary.ShowMessage(mInf);
            // Any result other than FrmResults.Ok, including closing the dialog, counts as a
            // refusal.
            if (ret == FrmResults.Ok)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 選択した計測データのデータタイプを取得する
        /// </summary>
        /// <returns>データタイプ</returns>
        public DataTypes GetDataType()
        {
            // Only ticked records are counted, whether or not the current filter shows them;
            // records of types outside the four cases add to no counter.
            List<MeasureRecord> mRecord = this.GetSelectedRecordList();
            int intType11 = 0;
            int intType4 = 0;
            int intType5 = 0;
            int intType14 = 0;

            foreach (MeasureRecord record in mRecord)
            {
                // The counter names do not match the type names; each counter belongs to the one
                // case that increments it.
                switch (record.DataType)
                {
                    case ((int)DataTypes.Type702):
                        intType11 = intType11 + 1;
                        break;
                    case ((int)DataTypes.Type707):
                        intType4 = intType4 + 1;
                        break;
                    case ((int)DataTypes.Type333):
                        intType5 = intType5 + 1;
                        break;
                    case ((int)DataTypes.Type304):
                        intType14 = intType14 + 1;
                        break;
                }
            }

            //702単独か
            if (intType4 == 0 && intType5 == 0 && intType14 == 0 && intType11 > 0)
            {
                return DataTypes.Type702;
            }
            //707単独か
            if (intType11 == 0 && intType5 == 0 && intType14 == 0 && intType4 > 0)
            {
                return DataTypes.Type707;
            }
            //333単独か
            if (intType11 == 0 && intType4 == 0 && intType14 == 0 && intType5 > 0)
            {
                return DataTypes.Type333;
            }
            //304単独か
            if (intType11 == 0 && intType4 == 0 && intType5 == 0 && intType14 > 0)
            {
                return DataTypes.Type304;
            }

            // The message is reached when nothing is ticked or when types are mixed; in both cases
            // the caller gets Undefined.
            MessageDispInfo mInf = new MessageDispInfo();
            mInf.MessageId = Consts.MSG_MEASURE_LIST_NO_SET_DATA_TYPE;
            this.g_commonLibrary.ShowMessage(mInf);

            return DataTypes.Undefined;
        }

        /// <summary>
        /// checkする計測データ保存(CSV)
        /// </summary>
        public void SaveCsv()
        {
            // One MessageDispInfo is reused for every message in this method, so fields set for
            // one message stay set if a later branch uses it.
            MessageDispInfo mInf = new MessageDispInfo();
            //checkされた計測データを取得する
            List<MeasureRecord> mRecord = this.GetSelectedRecordList();

            // With nothing ticked, the dialog is never opened and no work file is written.
            if (mRecord.Count == 0)
            {
                mInf.MessageId = Consts.MSG_MEASURE_LIST_NO_SET_SAVE_FILE_LIST;
                mInf.BeforeString = Consts.ITEM_MEASURE_LIST_FILE;
                mInf.AfterString = Consts.ITEM_SAVE_PROCESS;
                this.g_commonLibrary.ShowMessage(mInf);
                return;
            }

            //CSV作成処理へ
            String strFileName = this.fileOperatorLibrary.GetMeasureListCsvFileName();
            // The dialog starts in the folder remembered from the last save and suggests the
            // library's generated CSV file name.
            SaveFileDialog dlgCS = new SaveFileDialog();
            FileUtil.SetInitialDirectory(dlgCS, appInfo.PreviousInfo.CsvSaveFolder);
            dlgCS.FileName = strFileName;
            dlgCS.Filter = Consts.FILTER_CSV;

            // Cancelling the dialog returns before the wait cursor is set, so the finally block
            // below is not needed for that path.
            if (dlgCS.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            try
            {
                // The cursor override is global to the application; the finally block restores it
                // even if writing or copying throws.
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                //CSVファイルを作成する
                String csvFilePath = this.fileOperatorLibrary.WriteMeasureListCsv(mRecord.ToArray());

                // The library writes a work file first, and that file is copied to the chosen path
                // with the overwrite argument true. The work file is then deleted and the folder
                // remembered whether or not the copy succeeded.
                bool ret = this.fileOperatorLibrary.CopyFile(csvFilePath, dlgCS.FileName, true);
                if (!ret)
                {
                    mInf.MessageId = Consts.MSG_MEASURE_LIST_CONT_CSV_WRITE_ERR;
                    this.g_commonLibrary.ShowMessage(mInf);

                }
                //最後にワークファイルパスは消してしまう。
                FileUtil.DeleteFile(csvFilePath);

                //SaveCsvFolderを更新・保存する
                appInfo.PreviousInfo.CsvSaveFolder = System.IO.Path.GetDirectoryName(dlgCS.FileName);

                // The success message is shown only after a successful copy; a failed copy has
                // already shown its error above.
                if (ret)
                {
                    mInf.MessageId = Consts.MSG_MEASURE_LIST_CSV_WRITE_OK;
                    mInf.BeforeString = Consts.ITEM_MEASURE_LIST_FILE;
                    mInf.AfterString = Consts.ITEM_SAVE_PROCESS;
                    this.g_commonLibrary.ShowMessage(mInf);
                }
            }
            finally
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// checkする計測データを送信(CSV)
        /// </summary>
        public void SendCsv(MeasureList page)
        {
            //checkされた計測データを取得する
            List<MeasureRecord> mRecord = this.GetSelectedRecordList();

            // With nothing ticked, no confirmation is asked and nothing is written.
            if (mRecord.Count == 0)
            {
                MessageDispInfo mInfErr = new MessageDispInfo();
                mInfErr.MessageId = Consts.MSG_MEASURE_LIST_NO_SET_SEND_LIST;
                this.g_commonLibrary.ShowMessage(mInfErr);
                return;
            }

            MessageDispInfo mInf = new MessageDispInfo();
            mInf.MessageId = Consts.MSG_SEND_CONFIRM;
            if (this.g_commonLibrary.ShowMessage(mInf) == FrmResults.Ok)
            {

                // The ticked keys are put on the shared AppKeyInfo only while the address dialog
                // is open; both lists are cleared right after it closes.
                this.appInfo.AppKeyInfo.MeasureKeyList = mRecord.ConvertAll(m => m.MeasureKey);

                //メールアドレスを選択する画面を開く
                Window selectMailAddress = new SelectMailAddress(this.appInfo);
                selectMailAddress.Owner = Window.GetWindow(page);
                // ShowDialog blocks until the address window closes; its nullable result is
                // checked together with the address list below.
                bool? result = selectMailAddress.ShowDialog();

                //選択したメールアドレスを取得する
                List<string> mailAddressList = this.appInfo.AppKeyInfo.MailAddressList;

                //一応、メールアドレスキーファイルに保存した、キー情報は消してしまう。
                this.appInfo.AppKeyInfo.MailAddressList = null;
                // Both lists are cleared before the result is checked, so a cancelled dialog
                // leaves no keys or addresses behind on AppKeyInfo.
                this.appInfo.AppKeyInfo.MeasureKeyList = null;

                //選択されなかったら終了
                if (result == null || result == false || mailAddressList == null || mailAddressList.Count == 0)
                {
                    // The send stops if the dialog was not accepted or returned no address; in
                    // that case no CSV work file has been created yet.
                    return;
                }

                //CSVファイルを作成する
                String csvFilePath = this.fileOperatorLibrary.WriteMeasureListCsv(mRecord.ToArray());

                // Only one message object is needed because exactly one of the two result messages
                // is shown.
                MessageDispInfo mInfErr = new MessageDispInfo();

                //ページにフォーカスを持って行かないと送信しようとして、ポップアップを
                //2つ出す時があるのでここでフォーカスを持って行く
                ((UIElement)page).Focus();
                // SendMail returns the send date on success and null on failure.
                string strMessage = CommonXaiConnectUtil.SendMail(appInfo, MailKind.MeasureList, mailAddressList, new List<string> { csvFilePath });
                // The work file is deleted right after the send attempt, whether it succeeded or
                // failed.
                FileUtil.DeleteFile(csvFilePath);

                // An empty or null return selects the failure message.
                if (!String.IsNullOrEmpty(strMessage))
                {
                    mInfErr.MessageId = Consts.MSG_MEASURE_LIST_SEND_CSV_OK;
                    this.g_commonLibrary.ShowMessage(mInfErr);
                }
                else
                {
                    mInfErr.MessageId = Consts.MSG_MEASURE_LIST_SEND_CSV_NG;
                    this.g_commonLibrary.ShowMessage(mInfErr);
                }
            }
        }

        /// <summary>
        /// 選択した計測データを、編集対象としてチェックする
        /// </summary>
        public bool CheckSelectRecord()
        {
            //checkされた計測データを取得する
            List<MeasureRecord> mRecord = this.GetSelectedRecordList();
            // The keys come from ticked records and not from the grid's current row, so several
            // records can be handed on at once.
            List<string> mDataList = mRecord.ConvertAll(m => m.MeasureKey);

            // An empty selection shows a message and returns false without touching AppKeyInfo.
            if (mDataList.Count == 0)
            {
                MessageDispInfo mInfErr = new MessageDispInfo();
                mInfErr.MessageId = Consts.MSG_MEASURE_LIST_NO_SELECT_DATA;
                this.g_commonLibrary.ShowMessage(mInfErr);

                return false;
            }
            // The list is set and the single key cleared, so a later GetMeasureList ticks exactly
            // these records, because the list takes precedence there.
            this.appInfo.AppKeyInfo.MeasureKeyList = mDataList;
            this.appInfo.AppKeyInfo.MeasureKey = null;

            return true;
        }

        /// <summary>
        ///選択した計測データを「マージ分割出力702/757」としてチェックする(707のみ)
        /// </summary>
        public bool CheckSelectMeasureJoinSplitExport707()
        {
            //checkされた計測データを取得する
            List<MeasureRecord> mRecordList = (from record in this.MapHost.MeasureRecords where record.IsSelect select record).ToList();

            //計測するキーを取得する
            List<string> mDataList = mRecordList.ConvertAll(m => m.MeasureKey);

            //1つだけ選択されていない時
            if (mDataList.Count != 1)
            {
                // Zero ticks and several ticks both end here, with the same message as the
                // wrong-type case below.
                MessageDispInfo mInfErr = new MessageDispInfo();
                mInfErr.MessageId = Consts.MSG_MEASURE_LIST_EXPORT_702757_NO_DATA_TYPE;
                mInfErr.BeforeString = Consts.ITEM_MEASURE_LIST_FILE;
                mInfErr.AfterString = Consts.ITEM_MERGE_DIVIDE_EXPORT;
                this.g_commonLibrary.ShowMessage(mInfErr);

                return false;
            }

            //707以外が選択されていた時
            if (mRecordList.First().DataType != (int)DataTypes.Type707)
            {
                MessageDispInfo mInfErr = new MessageDispInfo();
                mInfErr.MessageId = Consts.MSG_MEASURE_LIST_EXPORT_702757_NO_DATA_TYPE;
                mInfErr.BeforeString = Consts.ITEM_MEASURE_LIST_FILE;
                mInfErr.AfterString = Consts.ITEM_MERGE_DIVIDE_EXPORT;
                this.g_commonLibrary.ShowMessage(mInfErr);

                return false;
            }

            //対象ファイルを読み込む
            MeasureInfo mInf = this.xmlOperatorLibrary.LoadMeasureInfo(mDataList.First());
            // The type check passed, but the loaded file must also hold at least one 707 data
            // record.
            if (mInf.MData707.DataRecords.Count == 0)
            {
                //707、702がない場合
                MessageDispInfo mInfErr = new MessageDispInfo();
                mInfErr.MessageId = Consts.MSG_MEASURE_LIST_EXPORT_702757_NO_DATA_702757;
                this.g_commonLibrary.ShowMessage(mInfErr);

                return false;
            }

            //GPS情報がない場合
            bool isExistGps = false;
            // The loop stops at the first point with a location. A point counts only when both
            // latitude and longitude are non-zero; for example, 35.0 with longitude 0 is treated
            // as having no GPS.
            for (int i = 0; i < mInf.MData707.DataRecords.Count; i++)
            {
                Data707Detail detail = mInf.MData707.DataRecords[i];
                if (detail.Latitude != 0 && detail.Longitude != 0)
                {
                    isExistGps = true;
                    break;
                }
            }
            if (!isExistGps)
            {
                MessageDispInfo mInfErr = new MessageDispInfo();
                mInfErr.MessageId = Consts.MSG_MEASURE_LIST_EXPORT_702757_NO_DATA_702757;
                this.g_commonLibrary.ShowMessage(mInfErr);

                return false;
            }

            // This is the same hand-over as CheckSelectRecord, with a list of exactly one key.
            this.appInfo.AppKeyInfo.MeasureKeyList = mDataList;
            this.appInfo.AppKeyInfo.MeasureKey = null;

            return true;
        }

        /// <summary>
        /// 選択された計測データ編集画面遷移処理
        /// </summary>
        public bool GoToMeasureEdit()
        {
            //チェックされた計測データを取得する
            MeasureRecord mRecord = this.GetSelectedRecord();

            // In grid mode the record comes from the current row, and in map mode from
            // MapHost.StrSelectKey. Null also covers the case of two records sharing that key.
            if (null == mRecord)
            {
                //選択レコードがない場合
                MessageDispInfo mInfErr = new MessageDispInfo();
                mInfErr.MessageId = Consts.MSG_MEASURE_LIST_NO_SELECT_DATA;
                this.g_commonLibrary.ShowMessage(mInfErr);
                return false;
            }
            else
            {
                String measureKey = mRecord.MeasureKey;

                //選択された計測データのみIsSelectをtrueにする
                foreach (var record in this.MapHost.MeasureRecords)
                {
                    // Ticks are narrowed to the chosen key, so every other record is unticked
                    // before the edit screen opens.
                    if (record.MeasureKey != measureKey)
                    {
                        record.IsSelect = false;
                    }
                    else
                    {
                        record.IsSelect = true;
                    }
                }

                // Narrowing breaks any select-all state; setting AllRecord raises its change
                // notification but does not refilter.
                this.AllRecord = false;
            }

            // Only the single key is set here; MeasureKeyList is left as it was.
            this.appInfo.AppKeyInfo.MeasureKey = mRecord.MeasureKey;

            return true;
        }

        /// <summary>
        /// Archive処理遷移時
        /// </summary>
        public void GoToArchive()
        {
            //選択した計測データを取得する
            List<MeasureRecord> mRecord = this.GetSelectedRecordList();
            // The list is handed over even when nothing is ticked, in which case it is empty.
            List<string> mDataList = mRecord.ConvertAll(m => m.MeasureKey);

            this.appInfo.AppKeyInfo.MeasureKeyList = mDataList;

        }

        /// <summary>
        /// Archiveボタンが呼ばれた時
        /// </summary>
        public void MoveArchive()
        {
            //チェックされた計測データを取得する
            MeasureRecord mRecord = this.GetSelectedRecord();

            // MoveArchive needs exactly one record resolved from the current row or map key;
            // otherwise it shows a warning and returns.
            if (null == mRecord)
            {
                //選択レコードがない場合
                MessageDispInfo mInfErr = new MessageDispInfo();
                mInfErr.MessageId = Consts.MSG_MEASURE_LIST_NO_SELECT_WARN;
                this.g_commonLibrary.ShowMessage(mInfErr);
                return;
            }
            else
            {
                String measureKey = mRecord.MeasureKey;

                //選択された計測データのみIsSelectをtrueにする
                foreach (var record in this.MapHost.MeasureRecords)
                {
                    if (record.MeasureKey != measureKey)
                    {
                        record.IsSelect = false;
                    }
                    else
                    {
                        record.IsSelect = true;
                    }
                }

                this.AllRecord = false;
            }

            MessageDispInfo mInf = new MessageDispInfo();
            mInf.MessageId = Consts.MSG_MEASURE_LIST_ARCHIVE_CONFIRM;
            // Only an Ok result moves the files; any other result ends the method with the
            // narrowed ticks still in place.
            if (this.g_commonLibrary.ShowMessage(mInf) == FrmResults.Ok)
            {

                //ARCHIVEディレクトリへの移動処理を呼ぶ
                this.fileOperatorLibrary.MoveMeasureToArchive(mRecord.MeasureKey);

                //リストを更新する
                GetMeasureList();

                // The list is reloaded first, so the combo boxes are rebuilt from the remaining
                // records before the map is redrawn with the new filter.
                RefreshFilter();

                this.DispMapList(false);

                // The success message is shown after the map is redrawn, once the screen already
                // reflects the archive.
                MessageDispInfo mInfOk = new MessageDispInfo();
                mInfOk.MessageId = Consts.MSG_MEASURE_LIST_CONT_ARCHIVE_OK;
                this.g_commonLibrary.ShowMessage(mInfOk);
            }
        }

        /// <summary>
        /// 選択した計測データを削除する
        /// </summary>
        public void DeleteSelectRecord()
        {
            //チェックされた計測データを取得する
            List<MeasureRecord> mRecord = this.GetSelectedRecordList();
            // Unlike DeleteRecord, this works on every ticked record and not on the current row.
            if (mRecord.Count == 0)
            {
                //選択レコードがない場合
                MessageDispInfo mInfErr = new MessageDispInfo();
                mInfErr.MessageId = AppResources.ResourceKeys.NoDeleteSelectionMessageId();
                this.g_commonLibrary.ShowMessage(mInfErr);
                return;
            }
            else
            {
                MessageDispInfo mInf = new MessageDispInfo();
                mInf.MessageId = Consts.MSG_MEASURE_LIST_DELETE_CONFIRM;
                // One confirmation covers all ticked records; they are then deleted one by one in
                // list order.
                if (this.g_commonLibrary.ShowMessage(mInf) == FrmResults.Ok)
                {
                    foreach (var record in mRecord)
                    {
                        //ファイル関連処理を呼ぶ
                        this.fileOperatorLibrary.DeleteMeasure(record.MeasureKey);
                    }

                    //リストを更新する
                    GetMeasureList();

                    // The same reload, rebuild and redraw order as the archive path keeps the
                    // combo boxes from offering values of deleted records.
                    RefreshFilter();

                    this.DispMapList(false);

                    MessageDispInfo mInfOk = new MessageDispInfo();
                    mInfOk.MessageId = Consts.MSG_MEASURE_LIST_CONT_DELETE_OK;
                    this.g_commonLibrary.ShowMessage(mInfOk);
                }
            }
        }

        /// <summary>
        /// Deleteボタンが呼ばれた時
        /// </summary>
        public void DeleteRecord()
        {
            //チェックされた計測データを取得する
            MeasureRecord mRecord = this.GetSelectedRecord();

            // This is the single-record delete: the current row or map key must resolve to exactly
            // one record.
            if (null == mRecord)
            {
                //選択レコードがない場合
                MessageDispInfo mInfErr = new MessageDispInfo();
                mInfErr.MessageId = AppResources.ResourceKeys.NoDeleteSelectionMessageId();
                this.g_commonLibrary.ShowMessage(mInfErr);
                return;
            }
            else
            {
                String measureKey = mRecord.MeasureKey;

                //選択された計測データのみIsSelectをtrueにする
                foreach (var record in this.MapHost.MeasureRecords)
                {
                    if (record.MeasureKey != measureKey)
                    {
                        record.IsSelect = false;
                    }
                    else
                    {
                        record.IsSelect = true;
                    }
                }

                this.AllRecord = false;
            }

            MessageDispInfo mInf = new MessageDispInfo();
            mInf.MessageId = Consts.MSG_MEASURE_LIST_DELETE_CONFIRM;
            if (this.g_commonLibrary.ShowMessage(mInf) == FrmResults.Ok)
            {
                //ファイル関連処理を呼ぶ
                this.fileOperatorLibrary.DeleteMeasure(mRecord.MeasureKey);

                //リストを更新する
                GetMeasureList();

                // Rebuilding the filters after the reload drops combo-box values that only the
                // deleted record had.
                RefreshFilter();

                this.DispMapList(false);

                MessageDispInfo mInfOk = new MessageDispInfo();
                mInfOk.MessageId = Consts.MSG_MEASURE_LIST_CONT_DELETE_OK;
                this.g_commonLibrary.ShowMessage(mInfOk);
            }
        }

        /// <summary>
        /// 検索フィルター  各フィールドが対象データを含むならIncludeにマーク
        /// </summary>
        /// <param name="sender">ソースデータオブジェクト</param>
        /// <param name="e">フィルターイベントデータ</param>
        private void feMeasureListFilter(object sender, FilterEventArgs e)
        {
            // The view calls this for each item on every refresh; the accepted flag is the result
            // of FilterMeasureRecord with isAll false.
            var measureRecord = e.Item as MeasureRecord;
            if (FilterMeasureRecord(measureRecord))
            {
                e.Accepted = true;
            }
            else
            {
                e.Accepted = false;
            }
        }

        /// <summary>
        /// フィルターを通過するか否か
        /// </summary>
        /// <param name="record">計測記録</param>
        /// <param name="isAll">検索時</param>
        /// <returns>通過するか否か</returns>
        private bool FilterMeasureRecord(MeasureRecord record, bool isAll = false)
        {
            //--------コンボボックスでフィルター処理
            bool passFilter = false;
            //まず該当コードからフィルター
            if (this.g_cmbUser.SelectedItems.Contains(record.UserName) &&
                this.g_cmbDataType.SelectedItems.Contains(record.StrDetectorModelName) &&
                this.g_cmbDataKind.SelectedItems.Contains(record.StrDataKind) &&
                this.g_cmbSerialNo.SelectedItems.Contains(record.SerialNo))
            {
                // A record passes only if its user, detector, data kind and serial number are each
                // selected in their combo box. A combo box with nothing selected therefore rejects
                // every record.
                passFilter = true;
            }
            //--------本日以下が選択されていたら、日付フィルター処理
            bool passDateFilter = false;
            if (passFilter)
            {
                // The ticked date flags are combined with OR; when none is ticked, every record
                // that passed the combo boxes passes the date test.
                if (!this.Today && !this.Yesterday && !this.Week && !this.OneWeek)
                {
                    //本日以下が選択にまだなっていない時
                    passDateFilter = true;
                }
                else
                {
                    //計測記録の開始日時を日付として比較する
                    //相対開始日時を用意する
                    DateTime todayBegin = DateTime.Now.Date;
                    // All bounds are midnight values taken from the local clock, and each range
                    // below is closed at its start and open at its end.
                    DateTime yesterdayBegin = todayBegin.AddDays(-1);
                    DateTime thisWeekBegin = CommonUtil.StartDayOfThisWeek(todayBegin);
                    // One day is added to what EndDayOfThisWeek returns so the end bound can be
                    // exclusive while still covering the whole last day.
                    DateTime thisWeekEnd = CommonUtil.EndDayOfThisWeek(todayBegin).AddDays(1);
                    // The range is from today minus 7 up to and including today. For
                    // example, if today is the 10th, the 3rd to the 10th pass.
                    DateTime beforeOneWeekBegin = todayBegin.AddDays(-7);
                    DateTime todayEnd = todayBegin.AddDays(1);
                    //計測記録の計測開始日時を取り出す
                    DateTime? startDate = CommonUtil.ConvertFromStringDateTime(record.MeasureStartDate, Consts.DATETIME_FORMAT_V);
                    // A start date that cannot be parsed fails whenever any date flag is ticked.
                    if (startDate != null)
                    {
                        // Only the date part is compared. For example, if today is the 10th, a
                        // record started on the 9th at 23:59 passes Yesterday but not Today.
                        DateTime recordStartDate = ((DateTime)startDate).Date;

                        //相対開始日時と比較する
                        if (this.Today && recordStartDate.CompareTo(todayBegin) == 0)
                        {
                            //本日が選択されている
                            passDateFilter = true;
                        }
                        if (this.Yesterday && recordStartDate.CompareTo(yesterdayBegin) == 0)
                        {
                            //昨日が選択されている
                            passDateFilter = true;
                        }
                        if (this.Week && recordStartDate.CompareTo(thisWeekBegin) >= 0 && recordStartDate.CompareTo(thisWeekEnd) < 0)
                        {
                            //今週が選択されている
                            passDateFilter = true;
                        }
                        if (this.OneWeek && recordStartDate.CompareTo(beforeOneWeekBegin) >= 0 && recordStartDate.CompareTo(todayEnd) < 0)
                        {
                            //1週間以内が選択されている
                            passDateFilter = true;
                        }
                    }
                    else
                    {
                        passDateFilter = false;
                    }
                }
            }
            //検索時、またはフィルターを通過しない場合は選択を解除する
            if ((!isAll && !passDateFilter) | isAll)
            {
                // The condition reduces to isAll or not passing. A search therefore unticks every
                // record, even one for which this method returns true.
                record.IsSelect = false;
            }

            // The result can be true only if the combo-box test passed as well, because the date
            // test runs only inside that branch.
            return passDateFilter;
        }

        /// <summary>
        /// 表示内容を更新する
        /// </summary>
        public void Refresh()
        {
            // Each link is checked because a date-flag setter calls this and would otherwise
            // dereference a missing host, source or view.
            if (this.MapHost != null && this.MapHost.MeasureListViewSource != null && this.MapHost.MeasureListViewSource.View != null)
            {
                this.MapHost.MeasureListViewSource.View.Refresh();
            }
            // Every refresh resets the select-all state, so after refiltering AllRecord is false
            // until the next select-all.
            this.AllRecord = false;
        }

        /// <summary>
        /// リスト要素のソート方式
        /// </summary>
        /// <param name="sortProperty">ソート対象プロパティ</param>
        /// <param name="defDirection">ソート方式(昇順or降順)</param>
        public void Sort_Property(String sortProperty, ListSortDirection defDirection = ListSortDirection.Ascending)
        {
            /* ビュー： リスト要素アクセス用オブジェクト */
            CollectionView view = this.MapHost.MeasureListViewSource.View as CollectionView;
            // FirstOrDefault on the struct collection gives a default SortDescription when no sort
            // is set yet, and that default is passed on as the current sort.
            SortDescription selSortDescrtiption = view.SortDescriptions.FirstOrDefault();

            /* 第２ソートキー  .. 必ずこれを付ける   */
            //  - 完全にソートがダブった時の順番指定 --
            String[] scndKeys =
            {
                sortProperty,
                Consts.START_DATE,
                Consts.MEASURE_KEY,
                Consts.MEASURE_END_MILLISECOND,
                Consts.SERIAL_NO,
                Consts.DETECTOR_MODEL_NAME
            };
            // The requested property comes first, followed by fixed tie-breakers, so rows that tie
            // on it still keep a stable order; when the requested property is START_DATE, it
            // appears twice.
            CommonWpfUtil.SortView(view, selSortDescrtiption, scndKeys, defDirection, ListSortDirection.Ascending);
        }

        /// <summary>
        /// ソートマーク
        /// </summary>
        /// <param name="page">計測一覧画面</param>
        /// <param name="arrow">列ヘッダーの矢印(Path)</param>
        public void Set_Sort_Mark(MeasureList page, Path arrow)
        {
            /* ビュー： リスト要素アクセス用オブジェクト */
            CollectionView view = this.MapHost.MeasureListViewSource.View as CollectionView;
            // Only the first SortDescription matters here, which is the primary key that
            // Sort_Property placed first.
            SortDescription selSortDescrtiption = view.SortDescriptions.FirstOrDefault();

            /* セットされた列だけ変形を変える */
            if (selSortDescrtiption.Direction == ListSortDirection.Ascending)
            {
                // Ascending selects SORT_ARROW_GEO_LOW; a default SortDescription also reports
                // Ascending, so that geometry is also used when no sort is set.
                arrow.Data = Geometry.Parse(Consts.SORT_ARROW_GEO_LOW);
            }
            else
            {
                arrow.Data = Geometry.Parse(Consts.SORT_ARROW_GEO_UP);
            }

            /* ソートマーク索引コレクション */
            List<Path> cols = new List<Path>();
            // These are six column-header marks; the arrow passed in is expected to be one of
            // them.
            cols.Add(page.SortMarkOne);
            cols.Add(page.SortMarkTwo);
            cols.Add(page.SortMarkThree);
            cols.Add(page.SortMarkFour);
            cols.Add(page.SortMarkFive);
            cols.Add(page.SortMarkSix);

            /* 変形をクリアする */
            foreach (var col in cols)
            {
                // Every other mark is cleared, so at most one header shows an arrow; if the arrow
                // is none of the six, all six are cleared.
                if (col == arrow) continue;

                col.Data = null;
            }

        }

        /// <summary>
        /// Itemを絞り込む
        /// </summary>
        /// <returns>記録Item</returns>
        private MeasureRecord GetSelectedRecord()
        {
            List<MeasureRecord> mRecord = new List<MeasureRecord>();
            // In map mode the match is against the key the map reports in StrSelectKey, not
            // against the grid's current row.
            if (!this.showListData)
            {
                //地図表示の時
                mRecord = (from record in this.MapHost.MeasureRecords where this.FilterGetKey(record) select record).ToList();
            }
            else
            {
                // With no current row in the grid there is nothing to match, so the method returns
                // null before querying.
                if (this.g_dataGrid.CurrentItem == null)
                {
                    return null;
                }
                // This is an exact runtime-type check, so any object that is not exactly
                // MeasureRecord yields null and FilterGetCheckKey can cast safely.
                if (this.g_dataGrid.CurrentItem.GetType() != typeof(MeasureRecord))
                {
                    return null;
                }

                //一覧表示の時
                mRecord = (from record in this.MapHost.MeasureRecords where this.FilterGetCheckKey(record) select record).ToList();
            }

            // Exactly one match is required. Zero matches, or two records sharing the key, return
            // null, which callers treat as no selection.
            if (mRecord.Count == 1)
            {
                return mRecord.First();
            }

            return null;
        }

        /// <summary>
        /// Itemを絞り込む
        /// </summary>
        /// <returns>記録Items</returns>
        private List<MeasureRecord> GetSelectedRecordList()
        {
            // This reads every loaded record, not only visible ones; records the filter rejected
            // have already been unticked by FilterMeasureRecord.
            return (from record in this.MapHost.MeasureRecords where record.IsSelect select record).ToList();
        }

        /// <summary>
        /// フィルタ演算子
        /// </summary>
        /// <param name="record">記録Item</param>
        /// <returns>一致するか否か</returns>
        private bool FilterGetKey(MeasureRecord record)
        {
            // This compares keys with ordinal string equality; a null StrSelectKey matches only
            // records whose key is also null.
            return (record.MeasureKey == MapHost.StrSelectKey);
        }

        /// <summary>
        /// フィルタ演算子
        /// </summary>
        /// <param name="record">記録Item</param>
        /// <returns>一致するか否か</returns>
        private bool FilterGetCheckKey(MeasureRecord record)
        {
            // The cast relies on GetSelectedRecord having confirmed that CurrentItem is non-null
            // and exactly a MeasureRecord.
            return (record.MeasureKey == ((MeasureRecord)this.g_dataGrid.CurrentItem).MeasureKey);
        }

    }
}
