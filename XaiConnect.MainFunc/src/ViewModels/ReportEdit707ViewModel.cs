/*
 * Drives the screen for making a type-707 measurement report. It loads either a saved report or a
 * new set of measurement keys into MeasureRecords and the header fields, and it feeds two embedded
 * map pages through an input BaseMapHost and an output BaseMapHost. It then saves the report XML,
 * a map image, the pictures and a PDF, and afterwards copies the PDF to a chosen file, mails it,
 * or only saves it. reportFilePath (empty for a new report) and Report (the last loaded or saved
 * snapshot) are shared by every step: saveReportInfo compares against Report to move measurements
 * into or out of the archive, and ContainsEditTime compares against it to detect edits. SavePdf,
 * SendPdf and SaveReport each call movePdf to write the temporary map image before saveReportInfo
 * copies it, and they delete that image on cancel or failure.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.CSharp.RuntimeBinder;
using App.MeasureCharts;
using PeltaLio.XaiConnect.Common.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.MainFunc.Class.Views;
using PeltaLio.XaiConnect.SubFunc.Class.Info;

namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels
{
    /// <summary>
    /// 測定結果報告書生成(707型)画面ビューモデル
    /// </summary>
    public class ReportEdit707ViewModel : ReportEditBaseViewModel
    {
        #region プロパティ
        /// <summary>
        /// GPS表示オプション
        /// </summary>
        private ViewGpsOptionInfo _viewGpsInfo = null;

        /// <summary>
        /// マップ表示用GPS表示オプション
        /// </summary>
        private ViewGpsOptionInfo _viewMapGpsInfo = null;
        
        /// <summary>
        /// 画面インスタンス
        /// </summary>
        private ReportEdit707 _page = null;
        
        /// <summary>
        /// 入力用マップオブジェクト
        /// </summary>
        private WebBrowser _webBrowserInput = null;
        
        /// <summary>
        /// 出力用マップオブジェクト
        /// </summary>
        private WebBrowser _webBrowserOutput = null;
        
        /// <summary>
        /// マップが使用できないラベル
        /// </summary>
        private Label _labelMapNotAvailable = null;
        
        /// <summary>
        /// 測定結果リストビュー
        /// </summary>
        private DataGrid _dataGridMeasureRecords = null;
        
        /// <summary>
        /// 記事テキストボックスオブジェクト
        /// </summary>
        private TextBox _textBoxComment2 = null;

        /// <summary>
        /// マップ情報(入力用)
        /// </summary>
        public ViewGpsOptionInfo viewGpsInfo
        {
            // The screen reads and replaces this object. init swaps in a clone of the report's
            // stored options, and saveReportInfo stores a clone of whatever it holds at save time,
            // whether or not RedrawMap has already applied it to the drawn map.
            get { return _viewGpsInfo; }
            set { _viewGpsInfo = value; }
        }

        /// <summary>
        /// ベースマップオブジェクト(入力用)
        /// </summary>
        private BaseMapHost _mapHost = null;

        /// <summary>
        /// ベースマップオブジェクト(入力用)
        /// </summary>
        public BaseMapHost MapHost
        {
            // The input host is created in the constructor before init runs, because init writes
            // the saved center, zoom and HTML zoom into it.
            get { return _mapHost; }
            private set { _mapHost = value; }
        }

        /// <summary>
        /// ベースマップオブジェクト(出力用)
        /// </summary>
        private BaseMapHost _mapHostOutput = null;

        /// <summary>
        /// ベースマップオブジェクト(出力用)
        /// </summary>
        public BaseMapHost  MapHostOutput
        {
            // The output host is not filled on its own: MapLoad and RedrawOutputMap pass it to
            // MapHost.Clone so that it receives the input host's map data.
            get { return _mapHostOutput; }
            private set { _mapHostOutput = value; }
        }

        /// <summary>
        /// URL(入力用)
        /// </summary>
        private String _uri = String.Empty;

        /// <summary>
        /// URL(入力用)
        /// </summary>
        public String Uri
        {
            // This is the exported report map page inside HtmlFolderPath. It is set in the
            // constructor only after MapFileExporter.ExportMapFiles has written the page files.
            get { return _uri; }
            private set { _uri = value; }
        }
        
        /// <summary>
        /// URL(出力用)
        /// </summary>
        private String _uriOutput = String.Empty;

        /// <summary>
        /// URL(出力用)
        /// </summary>
        public String UriOutput
        {
            // Built the same way as Uri, but from the output map HTML file name.
            get { return _uriOutput; }
            private set { _uriOutput = value; }
        }

        /// <summary>
        /// 局印コンボリスト
        /// </summary>
        private List<ComboItemInfo> _stamps = null;

        /// <summary>
        /// 局印コンボリスト
        /// </summary>
        public List<ComboItemInfo> Stamps
        {
            // The constructor fills this through CommonXaiConnectUtil.initStampCombo from the
            // stamps in the environment settings.
            get { return _stamps; }
            set { _stamps = value; }
        }

        /// <summary>
        /// 選択局印キー
        /// </summary>
        private String _selectedStamp = null;

        /// <summary>
        /// 選択局印キー
        /// </summary>
        public String SelectedStamp
        {
            // saveReportInfo writes this into the report, and SavePdf remembers it in
            // PreviousInfo. init replaces the constructor's first value with the report's own
            // stamp.
            get { return _selectedStamp; }
            set { _selectedStamp = value; }
        }

        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="appInfo">アプリケーション情報</param>
        /// <param name="owner">親画面</param>
        /// <param name="Page">子画面</param>
        public ReportEdit707ViewModel(AppInfo appInfo, Window owner, ReportEdit707 page)
        {
            // 初期化
            this.Init(appInfo, owner);

            // ベースマップオブジェクト(入力用)を生成
            MapHost = new BaseMapHost();
            // The input and output hosts get different MapSize and MapSelectMode values. Only the
            // input host is subscribed to PropertyChanged below, so map changes always arrive
            // through it.
            MapHost.MapSize = 1;
            MapHost.MapSelectMode = 3;
            
            // ベースマップオブジェクト(出力用)を生成
            MapHostOutput = new BaseMapHost();
            // The output host is created before init and MapLoad, because MapLoad ends by passing
            // it to MapHost.Clone.
            MapHostOutput.MapSize = 2;
            MapHostOutput.MapSelectMode = 0;

            // ベースマップオブジェクトのプロパティ変化
            MapHost.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(MapHost_PropertyChanged);

            // GPS表示オプション情報生成
            viewGpsInfo = new ViewGpsOptionInfo();
                    
            // 画面オブジェクトを保存
            _page = page;
            // The page controls must be stored before init and MapLoad run, since MapLoad reads
            // the input browser's visibility and saveReportInfo reads the second comment text box.
            _dataGridMeasureRecords = page.recordDataGrid;
            _webBrowserInput = page.mapBrowser;
            _webBrowserOutput = page.previewBrowser;
            _labelMapNotAvailable = page.statusLabel;
            _textBoxComment2 = page.extraTextBox;
                
            // レポートキーが未設定
            Boolean isReportKeyNone = false;
            // An empty report key means a new report. reportFilePath starts empty, and
            // isReportKeyNone remembers that fact because init overwrites reportFilePath.
            if (String.IsNullOrEmpty(appInfo.AppKeyInfo.ReportKey))
            {
                // An empty path is the signal that init, saveReportInfo and the save commands use
                // to treat the report as new.
                this.reportFilePath = String.Empty;
                isReportKeyNone = true;
            }
            else
            {
                // レポートキーを保存
                this.reportFilePath = appInfo.AppKeyInfo.ReportKey;
            }

            // 局印リストを生成、読込
            Stamps = new List<ComboItemInfo>();
            // This call fills Stamps as well as returning a selection. init later replaces
            // SelectedStamp with the report's stamp, which for a new report is
            // PreviousInfo.SelectedStamp.
            SelectedStamp = CommonXaiConnectUtil.initStampCombo(appInfo.EnvSettingInfo.Stamps, Stamps, appInfo.PreviousInfo.SelectedStamp);
            
            // 初期化処理
            List<String> alarmKeyList;
            // init needs MapHost and reportFilePath to be ready. It fills MeasureRecords and
            // Report, and it returns the popup keys that MapLoad installs below.
            this.init(out alarmKeyList);

            // レポートキー、再表示キーが未設定の場合、ヘッダー情報に最新のデータをセット
            if (isReportKeyNone && MeasureRecords.Count > 0)
            {
                // 測定情報取得
                MeasureInfo measureInfo = xmlOperatorLibrary.LoadMeasureInfo(MeasureRecords[0].MeasureKey);
                // ヘッダー情報にセット
                CompanyName = measureInfo.Profile.UserInfo1;
                // This runs only for a new report with at least one record. The first record's
                // profile supplies the four header fields and replaces the values init copied from
                // the fresh ReportInfo.
                DivisionName = measureInfo.Profile.UserInfo2;
                RapporteurName = measureInfo.Profile.UserInfo3;
                EmployeeCode = measureInfo.Profile.UserInfo4;
            }
            
            // マップHTMLファイルを出力する
            MapFileExporter.ExportMapFiles(appInfo.TerminalConfigInfo.HtmlFolderPath, CommonAppUtil.getReportMapHtmlFileName());
                
            // URLを生成
            Uri = Path.Combine(appInfo.TerminalConfigInfo.HtmlFolderPath, CommonAppUtil.getReportMapHtmlFileName());
            // Both pages sit in HtmlFolderPath, so ExportMapFiles must run first for the browsers
            // to find them.
            UriOutput = Path.Combine(appInfo.TerminalConfigInfo.HtmlFolderPath, CommonAppUtil.getReportMapOutputHtmlFileName());
                
            // マップ表示
            this.MapLoad(alarmKeyList);
        }
        #endregion

        #region メソッド

        #region マップ表示用プロパティチェンジイベント
        /// <summary>
        /// マップ表示用プロパティが変化したときの処理(非同期でマップの状態を反映させるため)
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void MapHost_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // 送信元オブジェクト
            BaseMapHost mapHost = (BaseMapHost)sender;

            // イベント処理
            String eventName = e.PropertyName;

            // マップ描画処理
            if (eventName == CommonAppUtil.getBaseMapHostMapRedrawEvent())
            {
                // Only the input host is subscribed, so a redraw notification from the input map
                // is passed on to the output map. RedrawOutputMap ignores it until the output page
                // has a document.
                this.RedrawOutputMap();
            }
        }
        #endregion

        #region 初期化処理
        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="alarmKeyListParam">警報キーリスト</param>
        private void init(out List<String> alarmKeyListParam)
        {
            // コンボのリスト(地名警報を追加するため、再度ReportKeyを判断する必要がある)
            List<String> alarmKeyList = new List<String>();
            // A new report hands back an empty popup list, and a reopened one hands back the list
            // stored with it. Either way MapLoad receives the value returned through this
            // parameter.
            alarmKeyListParam = new List<String>();
            
            // レポートキー、再表示キーを判断
            ReportInfo reportInfo;
            // 新規の場合
            if (String.IsNullOrEmpty(this.reportFilePath))
            {
                // レポート情報を取得
                reportInfo = new ReportInfo();
                // A new report starts with an empty key list, so every record loaded later counts
                // as added in ContainsAdd and is moved to the archive by saveReportInfo.
                reportInfo.MeasureKeyInfo = new MeasureKeyInfo();
                reportInfo.MeasureKeyInfo.Keys = new List<KeyInfo>();

                // 現在の局印キーをセット
                reportInfo.SelectedStamp = appInfo.PreviousInfo.SelectedStamp;

                // 測定キーが指定されている場合
                if (!String.IsNullOrEmpty(appInfo.AppKeyInfo.MeasureKey))
                {
                    // A single MeasureKey takes precedence. MeasureKeyList is used only when
                    // MeasureKey is empty.
                    alarmKeyList.Add(appInfo.AppKeyInfo.MeasureKey);
                }
                // 複数測定キーが指定されている場合
                else if (appInfo.AppKeyInfo.MeasureKeyList != null)
                {
                    // This keeps a reference to the application's own list, not a copy.
                    // saveReportInfo later removes saved keys from that same list.
                    alarmKeyList = appInfo.AppKeyInfo.MeasureKeyList;
                }
            }
            // 再表示の場合
            else
            {
                // レポート情報を取得
                reportInfo = xmlOperatorLibrary.LoadReportInfo(this.reportFilePath);
                // A reopened report takes its measurement keys from the saved KeyInfo entries, in
                // their stored order.
                alarmKeyList = reportInfo.MeasureKeyInfo.Keys.ConvertAll(keyInfo => keyInfo.Key);
                // The stored popup key list is returned to the constructor and ends up in
                // MapHost.PopupList through MapLoad.
                alarmKeyListParam = reportInfo.PopupKeyList;
            }

            // レポート情報を保存
            this.Report = reportInfo;

            // ヘッダー項目の初期化
            this.reportFilePath = reportInfo.ReportKey;
            // The header fields come straight from reportInfo. reportFilePath was just reset to
            // reportInfo.ReportKey, and for a new report MeasureDate is replaced after the loop.
            this.ReportDate = reportInfo.ReportDate;
            this.MeasureDate = reportInfo.MeasurementStartDate;
            this.CompanyName = reportInfo.CompanyName;
            this.DivisionName = reportInfo.DivisionName;
            this.RapporteurName = reportInfo.RapporteurName;
            this.EmployeeCode = reportInfo.EmployeeCode;
            this.Comment1 = reportInfo.ReportComment1;
            this.Comment2 = reportInfo.ReportComment2;

            // コンボの初期値を設定
            this.SelectedStamp = reportInfo.SelectedStamp;

            // 画像パスの初期化
            this.ImageFile1 = fileOperatorLibrary.getReportPictureFilePath(this.reportFilePath, this.Report.ImageName1);
            // The picture paths and bitmaps are looked up from the report key and the stored image
            // names. For a new report this uses the key and names of the fresh ReportInfo.
            this.ImageFile2 = fileOperatorLibrary.getReportPictureFilePath(this.reportFilePath, this.Report.ImageName2);
            this.ImageFile3 = fileOperatorLibrary.getReportPictureFilePath(this.reportFilePath, this.Report.ImageName3);
            this.Bitmap1 = fileOperatorLibrary.getReportPicture(this.reportFilePath, this.Report.ImageName1);
            this.Bitmap2 = fileOperatorLibrary.getReportPicture(this.reportFilePath, this.Report.ImageName2);
            this.Bitmap3 = fileOperatorLibrary.getReportPicture(this.reportFilePath, this.Report.ImageName3);

            // 編集状態の初期化
            this.EditStatus1 = CommonEnum.EditStatus.None;
            // Every image edit state is reset, so ContainsEditTime reports no picture change right
            // after loading.
            this.EditStatus2 = CommonEnum.EditStatus.None;
            this.EditStatus3 = CommonEnum.EditStatus.None;

            // マップの初期化
            MapHost.CenterLat = reportInfo.CenterLat;
            // The saved view is restored into the input host so that ContainsEditTime can later
            // compare MapHost against Report.
            MapHost.CenterLon = reportInfo.CenterLon;
            MapHost.Zoom = reportInfo.MapZoom;
            MapHost.HtmlZoom = reportInfo.HtmlZoom;
            // Two separate clones are kept. viewGpsInfo is what the screen edits and saves, and
            // _viewMapGpsInfo is what the map is drawn from, so edits show on the map only after
            // RedrawMap or RedrawMapFlag.
            viewGpsInfo = (ViewGpsOptionInfo)reportInfo.ViewGpsInfo.Clone();
            this._viewMapGpsInfo = (ViewGpsOptionInfo)viewGpsInfo.Clone();

            // This flag lets the sort warning show once after the loop, however many keys fail.
            Boolean isNoData = false;
            // Counts only the records that were actually added, so the No column stays
            // consecutive.
            Int32 no = 0;
            // 測定キーのループ
            foreach (String measureKey in alarmKeyList)
            {
                // The branch uses reportFilePath as reset from reportInfo.ReportKey: with no key
                // the measurement is read from the list folder, and with a key it is read from the
                // archive, where saveReportInfo placed it.
                MeasureInfo measureInfo;
                if (String.IsNullOrEmpty(this.reportFilePath))
                {
                    // 測定情報を取得
                    measureInfo = xmlOperatorLibrary.LoadMeasureInfo(measureKey);
                }
                else
                {
                    // 測定情報を取得(アーカイブ)
                    measureInfo = xmlOperatorLibrary.LoadArchiveMeasureInfo(measureKey);
                }
                
                // 測定結果リストを生成
                MeasureRecord measureRecord = new MeasureRecord(this.appInfo, true);
                // 検知器種別対象の場合
                if (CommonXaiConnectUtil.checkDataTypes(measureInfo.Profile.DetectorType))
                {                        
                    // 測定情報から測定結果リストにセット
                    MapFileExporter measureRecordLibrary = new MapFileExporter();
                    // A false result marks the key for the warning, but the record is still added
                    // below.
                    if (!measureRecordLibrary.PopulateRecord(measureInfo, ref measureRecord, true, alarmKeyListParam))
                    {
                        // 時系列列チェックに引っ掛かったキーがあった場合
                        isNoData = true;
                    }

                    // No列の初期化
                    measureRecord.Id = no + 1;
                    // For example, with keys A, B and C where B's detector type fails
                    // checkDataTypes, B is skipped, A gets 1 and C gets 2.
                    no++;
                    MeasureRecords.Add(measureRecord);
                }
            }

            // 測定日の初期化
            if (String.IsNullOrEmpty(this.reportFilePath))
            {
                // For a new report the measurement date is the earliest start date found among the
                // loaded records, through the base class.
                this.MeasureDate = base.GetEarliestMeasureStartDate();
            }

            // 時系列列欠落検知と測定キーがある場合の警告表示
            if (isNoData)
            {
                // A single warning covers every key whose time-series check failed in
                // PopulateRecord.
                MessageDispInfo messageDispInfo = new MessageDispInfo();
                messageDispInfo.MessageId = CommonString.XAP10090707_ERROR_WRM_MEASURERECORD_SORT;
                this.commonLibrary.ShowMessage(messageDispInfo);
            }
        }
        #endregion

        #region マップ表示処理
        /// <summary>
        /// マップ表示処理
        /// </summary>
        /// <param name="alarmKeyList">測定キーリスト</param>
        private void MapLoad(List<String> alarmKeyList)
        {
            // AppendGpsEntries fills these four builders, which are then turned into the host's
            // marker, track line, alarm line and flag strings.
            StringBuilder makerList = new StringBuilder();
            StringBuilder lineList = new StringBuilder();
            StringBuilder alarmLineList = new StringBuilder();
            StringBuilder flagList = new StringBuilder();

            // This method rebuilds all map data from MeasureRecords and _viewMapGpsInfo on every
            // call, so callers change those first and then call it.
            MapFileExporter measurecordLibrary = new MapFileExporter();

            // ベースマップのポップアップリストの初期化
            if (alarmKeyList != null)
            {
                // Callers that pass null (the redraw methods and ReleaseMeasure) keep the popup
                // list already on MapHost.
                MapHost.PopupList = alarmKeyList;
            }

            // マップが表示されていない場合は処理終了
            if (_webBrowserInput.Visibility != Visibility.Visible)
            {
                // Nothing is rebuilt or copied to the output host while the input map is not
                // visible. Because nothing in this class sets it visible again, a map hidden below
                // stays unchanged for the rest of the screen's life.
                return;
            }

            // マップ用の線道データを生成
            measurecordLibrary.AppendGpsEntries(MeasureRecords, _viewMapGpsInfo, MapHost.PopupList, makerList, alarmLineList, lineList, flagList);

            // リストの変換(マーカー、軌跡線、警報線、点フラグ)
            MapHost.MakerList = CommonXaiConnectUtil.GetMapDataString(makerList);
            // Every list goes through GetMapDataString, and the emptiness test below relies on the
            // lengths of these results.
            MapHost.LineList = CommonXaiConnectUtil.GetMapDataString(lineList);
            MapHost.AlarmLineList = CommonXaiConnectUtil.GetMapDataString(alarmLineList);
            MapHost.FlagList = CommonXaiConnectUtil.GetMapDataString(flagList);

            // The flag list is not part of this test. For example, a report whose center and zoom
            // are all 0 and whose records gave no markers, lines or alarm lines is treated as a
            // map error.
            if (MapHost.CenterLon == 0 
                && MapHost.CenterLat == 0 
                && MapHost.Zoom == 0
                && MapHost.MakerList.Length == 0 
                && MapHost.LineList.Length == 0 
                && MapHost.AlarmLineList.Length == 0)
            {
                // 経緯度とズームが未設定かつ測定結果リストが無い場合は、マップエラーが表示されているとする
                _webBrowserInput.Visibility = Visibility.Hidden;
                // Both browsers are hidden together and the label is shown. After this, movePdf
                // takes the screen capture path, and MapLoad returns early from then on.
                _webBrowserOutput.Visibility = Visibility.Hidden;
                _labelMapNotAvailable.Visibility = Visibility.Visible;
            }

            // ベースマップオブジェクトのコピー(入力など)
            MapHost.Clone(MapHostOutput);
        }
        #endregion

        #region レポート保存処理(共通)
        /// <summary>
        /// レポート情報をファイルとして保存し、PDFを作成する
        /// </summary>
        /// <param name="outputReportKey">出力する測定結果キー</param>
        /// <returns>保存したレポート情報(入力チェックエラー時はnull)</returns>
        private ReportInfo saveReportInfo(String outputReportKey)
        {
            // 入力チェック
            if (checkLib.CheckText(CommonString.XAP10080707_ITEM_COMPANYNAME, CompanyName, CommonConst.InputLimitLength30, false) == CommonEnum.CheckResults.Err)
            {
                // Each check returns before anything is read or written, so a failed check leaves
                // files, Report and MeasureRecords untouched. The callers see null and delete the
                // temporary map image.
                return null;
            }
            // The length limits come from CommonConst: 30 for the company name, 25 for the
            // reporter, 60 for the division and 5 for the employee code, each checked with the
            // same false flag.
            if (checkLib.CheckText(CommonString.XAP10080707_ITEM_RAPPORTEURNAME, RapporteurName, CommonConst.InputLimitLength25, false) == CommonEnum.CheckResults.Err)
            {
                return null;
            }
            if (checkLib.CheckText(CommonString.XAP10080707_ITEM_DIVISIONNAME, DivisionName, CommonConst.InputLimitLength60, false) == CommonEnum.CheckResults.Err)
            {
                return null;
            }
            if (checkLib.CheckText(CommonString.XAP10080707_ITEM_EMPLOYEECODE, EmployeeCode, CommonConst.InputLimitLength5, false) == CommonEnum.CheckResults.Err)
            {
                return null;
            }
            // The first comment is limited to 400 by a literal rather than a CommonConst value.
            if (checkLib.CheckText(CommonString.XAP10080707_ITEM_COMMENT1, Comment1, 400, false) == CommonEnum.CheckResults.Err)
            {
                return null;
            }
            // The comment typed on the screen (Comment1) is also checked on its text box, at most
            // 10 lines of 40 characters.
            if (checkLib.CheckTextLineCount(CommonString.XAP10080707_ITEM_COMMENT2, _textBoxComment2, 10, 40) == CommonEnum.CheckResults.Err)
            {
                // This last check works on the text box itself rather than a property, limiting it
                // to 10 lines of 40 characters.
                return null;
            }

            // レポート情報を取得
            ReportInfo reportInfo;
            if (String.IsNullOrEmpty(this.reportFilePath))
            {
                // A new report is keyed by the temporary key the caller built and starts from the
                // previously used stamp. Fields that are not set below keep their ReportInfo
                // defaults.
                reportInfo = new ReportInfo();
                reportInfo.ReportKey = outputReportKey;
                reportInfo.SelectedStamp = appInfo.PreviousInfo.SelectedStamp;
            }
            else
            {
                // An existing report is reloaded from its file, so fields this method does not
                // overwrite, such as SendPdfDate, keep their stored values.
                reportInfo = xmlOperatorLibrary.LoadReportInfo(this.reportFilePath);
            }

            // マップ状態を再取得
            if (_webBrowserInput.Visibility == Visibility.Visible)
            {
                // The map page is asked for its status while it is visible, before MapHost's
                // center and zoom are read below.
                _webBrowserInput.InvokeScript(CommonAppUtil.getReportMapHtmlGetMapStatus());
            }

            // マップ情報をセット
            reportInfo.CenterLat = MapHost.CenterLat;
            // The map state comes from MapHost, so when the map is hidden the values loaded by
            // init are saved again.
            reportInfo.CenterLon = MapHost.CenterLon;
            reportInfo.MapZoom = MapHost.Zoom;
            reportInfo.HtmlZoom = MapHost.HtmlZoom;
            // A clone is stored so that later screen edits to viewGpsInfo do not change the saved
            // report object.
            reportInfo.ViewGpsInfo = (ViewGpsOptionInfo)viewGpsInfo.Clone();

            // ヘッダー情報をセット
            reportInfo.ReportDate = DateTime.Now.ToString(CommonString.DATE_TIME_FORMAT);
            // ReportDate was stamped with the current time just above, on every save.
            reportInfo.CompanyName = CompanyName;
            reportInfo.RapporteurName = RapporteurName;
            reportInfo.DivisionName = DivisionName;
            reportInfo.EmployeeCode = EmployeeCode;
            reportInfo.ReportComment1 = Comment1;
            reportInfo.ReportComment2 = Comment2;
            // The stamp saved is the screen's current selection, which replaces the previous-stamp
            // value set for new reports above.
            reportInfo.SelectedStamp = SelectedStamp;

            // 画像名をセット
            base.ApplyImageNames(reportInfo);

            // 測定キー、測定期間、累計距離を集計
            DateTime? startDate = null;
            // For example, records starting at 10:00 and 09:30 and ending at 11:00 and 12:15 give
            // 09:30 to 12:15.
            DateTime? endDate = null;
            Int32 totalMileage = 0;
            List<KeyInfo> keys = new List<KeyInfo>();
            // Records are walked in their current order, so the saved key Ids follow the grid
            // order after any removals.
            for (Int32 index = 0; index < MeasureRecords.Count; index++)
            {
                MeasureRecord measureRecord = MeasureRecords[index];
                KeyInfo keyInfo = new KeyInfo();
                // Ids run from 1 in list order, independent of the records' own No values.
                keyInfo.Id = index + 1;
                keyInfo.Key = measureRecord.MeasureKey;
                keys.Add(keyInfo);

                // 最も古い測定開始日時
                DateTime? recordStart = CommonUtil.ConvertFromStringDateTime(measureRecord.MeasureStartDate, CommonString.DATE_TIME_FORMAT);
                // A start date that cannot be parsed is skipped instead of failing the save.
                if (recordStart.HasValue)
                {
                    // A CompareTo result above zero means the kept date is later, so the earlier
                    // record start replaces it.
                    if (!startDate.HasValue || startDate.Value.CompareTo(recordStart.Value) > 0)
                    {
                        startDate = recordStart;
                    }
                }

                // 最も新しい測定終了日時
                DateTime? recordEnd = CommonUtil.ConvertFromStringDateTime(measureRecord.MeasureEndDate, CommonString.DATE_TIME_FORMAT);
                if (recordEnd.HasValue)
                {
                    // A result below zero means the kept end is earlier, so the later record end
                    // replaces it.
                    if (!endDate.HasValue || endDate.Value.CompareTo(recordEnd.Value) < 0)
                    {
                        endDate = recordEnd;
                    }
                }

                // Cumulative mileage is summed as Int32 over every record, including records whose
                // dates did not parse.
                totalMileage += measureRecord.CumulativeMileage;
            }
            reportInfo.TotalMileage = totalMileage;
            // When no record had a date that parsed, the start or end is saved as an empty string.
            reportInfo.MeasurementStartDate = startDate.HasValue ? startDate.Value.ToString(CommonString.DATE_TIME_FORMAT) : String.Empty;
            reportInfo.MeasurementEndDate = endDate.HasValue ? endDate.Value.ToString(CommonString.DATE_TIME_FORMAT) : String.Empty;
            reportInfo.MeasureKeyInfo = new MeasureKeyInfo();
            reportInfo.MeasureKeyInfo.Keys = keys;
            // The popup list saved is the host's current list, so init returns it when the report
            // is reopened.
            reportInfo.PopupKeyList = MapHost.PopupList;

            // 追加した測定結果をアーカイブへ移動し、レポートキーをセット
            foreach (KeyInfo keyInfo in reportInfo.MeasureKeyInfo.Keys)
            {
                // The previous snapshot in Report decides what is new, so this must run before
                // Report is replaced further down. Only keys missing from it are moved into the
                // archive.
                if (this.Report.MeasureKeyInfo.Keys.Where(h => h.Key == keyInfo.Key).Count() == 0)
                {
                    fileOperatorLibrary.MoveMeasureToArchive(keyInfo.Key);
                }
                // Every key in the saved report, old or new, has its archive copy stamped with
                // this report's key.
                MeasureInfo measureInfo = xmlOperatorLibrary.LoadArchiveMeasureInfo(keyInfo.Key);
                measureInfo.ReportKey = reportInfo.ReportKey;
                xmlOperatorLibrary.SaveArchiveMeasureInfo(measureInfo);
            }

            // 削除した測定結果をリストへ戻し、レポートキーをクリア
            foreach (KeyInfo keyInfo in this.Report.MeasureKeyInfo.Keys)
            {
                // Keys in the previous snapshot that are no longer in the report were removed
                // through ReleaseMeasure.
                if (reportInfo.MeasureKeyInfo.Keys.Where(h => h.Key == keyInfo.Key).Count() == 0)
                {
                    // The measurement is moved back to the list folder first, so that
                    // LoadMeasureInfo reads it from there and clears its report key.
                    fileOperatorLibrary.MoveMeasureToList(keyInfo.Key);
                    MeasureInfo measureInfo = xmlOperatorLibrary.LoadMeasureInfo(keyInfo.Key);
                    measureInfo.ReportKey = String.Empty;
                    xmlOperatorLibrary.SaveMeasureInfo(measureInfo);
                }
            }

            // レポート情報、マップ画像、画像を保存
            xmlOperatorLibrary.SaveReportInfo(reportInfo);
            // The map image comes from the temporary file that movePdf wrote before this call.
            fileOperatorLibrary.CopyMapPictureFromTemp(outputReportKey);
            // The pictures are saved before CreatePdf, which works from this reportInfo.
            base.SaveReportImages(reportInfo);

            // PDF作成
            new PdfOperatorLibrary(appInfo).CreatePdf(reportInfo);

            // 保存した内容で画面情報を更新
            this.Report = reportInfo;
            // From here on reportFilePath is non-empty, so later saves reload this file and
            // overwrite it instead of building a new key.
            this.reportFilePath = reportInfo.ReportKey;
            this.ReportDate = reportInfo.ReportDate;
            this.ImageFile1 = fileOperatorLibrary.getReportPictureFilePath(this.reportFilePath, this.Report.ImageName1);
            this.ImageFile2 = fileOperatorLibrary.getReportPictureFilePath(this.reportFilePath, this.Report.ImageName2);
            this.ImageFile3 = fileOperatorLibrary.getReportPictureFilePath(this.reportFilePath, this.Report.ImageName3);
            this.Bitmap1 = fileOperatorLibrary.getReportPicture(this.reportFilePath, this.Report.ImageName1);
            this.Bitmap2 = fileOperatorLibrary.getReportPicture(this.reportFilePath, this.Report.ImageName2);
            this.Bitmap3 = fileOperatorLibrary.getReportPicture(this.reportFilePath, this.Report.ImageName3);
            // Picture edit states are reset to match the just-saved pictures, so ContainsEditTime
            // compares against a clean state.
            this.EditStatus1 = CommonEnum.EditStatus.None;
            this.EditStatus2 = CommonEnum.EditStatus.None;
            this.EditStatus3 = CommonEnum.EditStatus.None;

            // 保存した測定キーをアプリケーションキーから除く
            if (!String.IsNullOrEmpty(appInfo.AppKeyInfo.MeasureKey))
            {
                // For example, MeasureKey A with list {A, B} leaves {B} and clears MeasureKey.
                if (appInfo.AppKeyInfo.MeasureKeyList != null && appInfo.AppKeyInfo.MeasureKeyList.Contains(appInfo.AppKeyInfo.MeasureKey))
                {
                    appInfo.AppKeyInfo.MeasureKeyList.Remove(appInfo.AppKeyInfo.MeasureKey);
                }
                appInfo.AppKeyInfo.MeasureKey = null;
            }
            else if (appInfo.AppKeyInfo.MeasureKeyList != null)
            {
                // Each key now in the report is removed from the list, for example {A, B, C} with
                // a report of A and C leaves {B}.
                foreach (KeyInfo keyInfo in this.Report.MeasureKeyInfo.Keys)
                {
                    if (appInfo.AppKeyInfo.MeasureKeyList.Contains(keyInfo.Key))
                    {
                        appInfo.AppKeyInfo.MeasureKeyList.Remove(keyInfo.Key);
                    }
                }
                appInfo.AppKeyInfo.MeasureKey = null;
            }

            // A non-null result tells the callers that validation passed and that the XML, images
            // and PDF were written.
            return reportInfo;
        }
        #endregion

        #region マップ画像一時ファイル処理
        /// <summary>
        /// マップ画像を一時ファイルとして保存
        /// </summary>
        /// <param name="outputReportKey">出力する測定結果キー</param>
        private void movePdf(String outputReportKey)
        {
            // The temporary folder is created first so that either capture path has a place to
            // write the image.
            FileUtil.CreateFolder(appInfo.TerminalConfigInfo.TempFolderPath);
            // The image always goes to one fixed temporary path, which saveReportInfo copies and
            // deletePdf removes.
            String imagePath = fileOperatorLibrary.getReportMapImageTempFilePath();

            // マップが表示されている場合はHTMLから画像を作成
            if (_webBrowserInput.Visibility == Visibility.Visible)
            {
                // The separator comes from plain string concatenation rather than Path.Combine, so
                // it must come from the folder path or the constant.
                String htmlPath = appInfo.TerminalConfigInfo.HtmlFolderPath + CommonString.XAP10080707_MAP_CAPTURE_HTML;
                // The output browser's current HTML is saved to a file and rendered again from
                // that file, so the image matches what the output map is showing.
                this.SaveBrowserHtml(_webBrowserOutput, htmlPath);
                this.CaptureUrlToFile(htmlPath, imagePath);
                // The screen capture below is reached only when the input map is hidden.
                return;
            }

            // 画面から画像を作成
            this.CaptureScreenToFile(_webBrowserOutput, imagePath);
        }

        /// <summary>
        /// ブラウザに表示しているHTMLをファイルに保存
        /// </summary>
        /// <param name="browser">ブラウザ</param>
        /// <param name="filePath">保存先パス</param>
        private void SaveBrowserHtml(WebBrowser browser, String filePath)
        {
            // The document is read through late binding because WebBrowser.Document is typed as
            // object here.
            object document = browser.Document;
            // The two member names come from constants and are read one after the other, first on
            // the document and then on the element it returns.
            object element = this.GetDynamicMember(document, CommonString.XAP10080707_DOCUMENT_ELEMENT_MEMBER);
            object html = this.GetDynamicMember(element, CommonString.XAP10080707_DOCUMENT_HTML_MEMBER);

            // The call site binds, at run time, a static method of File whose name is held in a
            // constant, with a string path, a late-bound content value and an Encoding. The static
            // flag marks the first argument as the type itself.
            CallSite<Action<CallSite, Type, String, object, Encoding>> writeSite = CallSite<Action<CallSite, Type, String, object, Encoding>>.Create(
                Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(
                    CSharpBinderFlags.ResultDiscarded,
                    CommonString.XAP10080707_FILE_WRITE_METHOD,
                    null,
                    typeof(ReportEdit707ViewModel),
                    new CSharpArgumentInfo[]
                    {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsStaticType, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                    }));
            // The HTML is written as UTF-8. A new call site is built on each call rather than
            // cached.
            writeSite.Target(writeSite, typeof(File), filePath, html, Encoding.UTF8);
        }

        /// <summary>
        /// オブジェクトのメンバーを動的に取得
        /// </summary>
        /// <param name="target">対象オブジェクト</param>
        /// <param name="memberName">メンバー名</param>
        /// <returns>メンバーの値</returns>
        private object GetDynamicMember(object target, String memberName)
        {
            // This is the C# runtime binder's form of a dynamic member read. If the member does
            // not exist, the binder throws a RuntimeBinderException.
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Microsoft.CSharp.RuntimeBinder.Binder.GetMember(
                    CSharpBinderFlags.None,
                    memberName,
                    typeof(ReportEdit707ViewModel),
                    new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            // The result is whatever the member returns at run time, so the caller in
            // SaveBrowserHtml can chain another lookup on it.
            return site.Target(site, target);
        }

        /// <summary>
        /// URLの画面を画像ファイルとして保存
        /// </summary>
        /// <param name="url">URL</param>
        /// <param name="imagePath">保存先パス</param>
        private void CaptureUrlToFile(String url, String imagePath)
        {
            // When the capture returns null, no image file is written at all.
            Bitmap bitmap = SiteCaptureSharp.CaptureManager.getBitmapFromUrl(url);
            if (bitmap != null)
            {
                // The image is saved as PNG at the same temporary path that the screen capture
                // path uses.
                bitmap.Save(imagePath, ImageFormat.Png);
            }
        }

        /// <summary>
        /// ブラウザの表示領域を画面から画像ファイルとして保存
        /// </summary>
        /// <param name="browser">ブラウザ</param>
        /// <param name="imagePath">保存先パス</param>
        private void CaptureScreenToFile(WebBrowser browser, String imagePath)
        {
            // The bounds are in the browser's own coordinates, and PointToScreen turns their
            // top-left corner into screen coordinates.
            Rect bounds = VisualTreeHelper.GetDescendantBounds(browser);
            System.Windows.Point screenPoint = browser.PointToScreen(bounds.TopLeft);
            // The casts truncate, so a corner at 120.8 becomes 120 and a width of 640.6 becomes
            // 640 pixels.
            System.Drawing.Point point = new System.Drawing.Point((Int32)screenPoint.X, (Int32)screenPoint.Y);
            Bitmap bitmap = new Bitmap((Int32)bounds.Width, (Int32)bounds.Height);
            // CopyFromScreen copies whatever pixels are on screen in that rectangle, so anything
            // covering the browser at that moment ends up in the image.
            Graphics.FromImage(bitmap).CopyFromScreen(point.X, point.Y, 0, 0, new System.Drawing.Size((Int32)bounds.Width, (Int32)bounds.Height));
            bitmap.Save(imagePath, ImageFormat.Png);
        }

        /// <summary>
        /// マップ画像一時ファイルを削除
        /// </summary>
        /// <param name="outputReportKey">出力する測定結果キー</param>
        private void deletePdf(String outputReportKey)
        {
            // This removes only the temporary map image written by movePdf. The key argument does
            // not change the path.
            FileUtil.DeleteFile(fileOperatorLibrary.getReportMapImageTempFilePath());
        }
        #endregion

        #region マップ再表示処理
        /// <summary>
        /// マップ再表示処理
        /// </summary>
        public void RedrawMap()
        {
            // Unlike RedrawMapFlag, this copies every GPS option into the drawing copy before the
            // map is rebuilt.
            _viewMapGpsInfo = (ViewGpsOptionInfo)viewGpsInfo.Clone();
            this.MapLoad(null);
            _webBrowserInput.InvokeScript(CommonAppUtil.getReportMapHtmlGetMapStatus());
            // The status is requested before the view options are applied to the input page.
            _webBrowserInput.InvokeScript(CommonAppUtil.getReportMapHtmlViewOption());
        }

        /// <summary>
        /// マップ旗再描画処理
        /// </summary>
        public void RedrawMapFlag()
        {
            // 最大時速、最大歩行のみを変更しているため
            _viewMapGpsInfo.IsValidMaxWalkingFlag = viewGpsInfo.IsValidMaxWalkingFlag;
            
            // マップが表示されていない場合は処理終了
            if (_webBrowserInput.Document == null)
            {
                // Only the max-walking flag was copied into the drawing copy above, so other
                // pending option edits stay unapplied until RedrawMap. Without a loaded document
                // there is nothing to redraw.
                return;
            }

            // The call passes null, so the existing popup list on MapHost is kept.
            this.MapLoad(null);
            _webBrowserInput.InvokeScript(CommonAppUtil.getReportMapHtmlGetMapStatus());
            _webBrowserInput.InvokeScript(CommonAppUtil.getReportMapHtmlViewOption());
            // 出力用マップの旗も合わせる
            this.RedrawOutputMap();
        }

        /// <summary>
        /// 出力用マップ再描画処理
        /// </summary>
        private void RedrawOutputMap()
        {
            // 出力用マップが表示されていない場合は処理終了
            if (_webBrowserOutput.Document == null)
            {
                // The output page may not have loaded yet, so a redraw request before then is
                // dropped.
                return;
            }

            // MapLoad already ends with a Clone when the map is visible. The Clone below still
            // runs when MapLoad returned early.
            this.MapLoad(null);
            MapHost.Clone(MapHostOutput);
            _webBrowserOutput.InvokeScript(CommonAppUtil.getReportMapHtmlViewOption());
            // The view options are applied before the output page is told to redraw.
            _webBrowserOutput.InvokeScript(CommonAppUtil.getReportMapHtmlRedrawOutput());
        }
        #endregion

        #region PDF保存処理
        /// <summary>
        /// PDF保存処理
        /// </summary>
        public void SavePdf()
        {
            // メッセージ情報生成
            MessageDispInfo messageDispInfo = new MessageDispInfo();
            // ret stays false unless the PDF copy succeeds, and the success message below depends
            // on it.
            Boolean ret = false;

            // 出力する測定結果キー
            String outputReportKey = reportFilePath;
            // 新規の場合
            if (String.IsNullOrEmpty(reportFilePath))
            {
                // 仮作成時の測定結果キーを用いる
                outputReportKey = CommonString.XAP10080707_TEXT_REPORTKEY_PREFIX + DateTime.Now.ToString(CommonString.DB_DATE_FULL_FORMAT);
            }

            // マップ画像を一時ファイルとして保存
            this.movePdf(outputReportKey);
                
            // 保存ファイルダイアログのインスタンス生成
            System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
            // 保存先のフォルダを設定
            FileUtil.SetInitialDirectory(dialog, appInfo.PreviousInfo.ReportSaveFolder);
            // The suggested file name is the report key, or for a new report the prefix plus a
            // timestamp key, followed by the PDF extension constant.
            dialog.FileName = outputReportKey + CommonString.XAP10060707_REPORT_PDF_EXP;
            dialog.Filter = CommonString.XAP10080707_REPORT_PDF_EXP_FILTER;
            // The map image already exists at this point, so every exit path other than a
            // successful save deletes it.
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // The wait cursor is cleared in the finally block on every path, including the
                    // early return after a validation failure.
                    System.Windows.Input.Mouse.OverrideCursor = Cursors.Wait;
                    
                    // レポート保存、PDF作成処理
                    if (this.saveReportInfo(outputReportKey) == null)
                    {
                        // 保存失敗の場合は、マップ画像一時ファイルを削除して終了
                        this.deletePdf(outputReportKey);
                        // Returning here skips the folder and stamp bookkeeping below, but the
                        // finally block still runs.
                        return;
                    }
                    
                    // PDFファイル名の修正
                    ret = fileOperatorLibrary.CopyFile(fileOperatorLibrary.getReportPdfFilePath(outputReportKey), dialog.FileName, true);
                    // The PDF is created under the report key's path and then copied to the file
                    // name chosen in the dialog.
                    if (!ret)
                    {
                        // ファイルコピーに失敗時の文言をセット
                        messageDispInfo.MessageId = CommonString.XAP10080707_ERROR_WRM_01;
                        commonLibrary.ShowMessage(messageDispInfo);
                    }
                }
                catch (Exception)
                {
                    // PDF作成中に例外が発生した場合、マップ画像一時ファイルを削除して例外スロー
                    this.deletePdf(outputReportKey);
                    // The exception is thrown again after the temporary map image is removed, so
                    // the caller still sees the failure.
                    throw;
                }
                finally
                {
                    System.Windows.Input.Mouse.OverrideCursor = null;
                }
                
                // 保存先フォルダパスを保存(画面を閉じる時に設定ファイルに保存する)
                appInfo.PreviousInfo.ReportSaveFolder = Path.GetDirectoryName(dialog.FileName);
                // These values are kept even when the copy failed, because the report itself was
                // already saved.
                appInfo.PreviousInfo.SelectedStamp = this.SelectedStamp;
                if (ret)
                {
                    // 成功時の文言をセット
                    messageDispInfo.MessageId = CommonString.XAP10080707_INFO_SIR;
                    commonLibrary.ShowMessage(messageDispInfo);
                }
            }
            // 保存ファイルダイアログ―キャンセルの場合は、マップ画像一時ファイルを削除して終了
            else
            {
                // A cancelled dialog saves nothing, so only the temporary image is removed.
                this.deletePdf(outputReportKey);
            }
        }
        #endregion

        #region PDF送信処理

        /// <summary>
        /// PDF送信処理
        /// </summary>
        /// <returns>true(送信成功時) / false(失敗時)</returns>
        public Boolean SendPdf()
        {
            // The same temporary key rule as SavePdf applies, and a new key is generated from the
            // current time on each call.
            MessageDispInfo messageDispInfo = new MessageDispInfo();

            // 出力する測定結果キー
            String outputReportKey = reportFilePath;
            // 新規の場合
            if (String.IsNullOrEmpty(reportFilePath))
            {
                // 仮作成時の測定結果キーを用いる
                outputReportKey = CommonString.XAP10080707_TEXT_REPORTKEY_PREFIX + DateTime.Now.ToString(CommonString.DB_DATE_FULL_FORMAT);
            }

            // マップ画像を一時ファイルとして保存
            this.movePdf(outputReportKey);

            // 上書き保存確認
            Boolean isReSave = false;
            MessageDispInfo dispInfo = new MessageDispInfo();
            // A new report must be saved before it can be sent, so declining ends the command.
            if (String.IsNullOrEmpty(reportFilePath))
            {
                dispInfo.MessageId = CommonString.XAP10080707_INFO_QUESTION;
                if (commonLibrary.ShowMessage(dispInfo) == CommonEnum.FrmResults.Ok)
                {
                    isReSave = true;
                }
                else
                {
                    // 処理終了
                    this.deletePdf(outputReportKey);
                    return false;
                }
            }
            else if (this.ContainsEditTime())
            {
                // For an edited report, Ok saves first, and Cancel falls through and sends the
                // stored Report as it is. Any other answer ends the command.
                dispInfo.MessageId = CommonString.XAP10080707_INFO_DEF_END_SNDALL;
                CommonEnum.FrmResults frmResult = commonLibrary.ShowMessage(dispInfo);
                if (frmResult == CommonEnum.FrmResults.Ok)
                {
                    isReSave = true;
                }
                else if (frmResult != CommonEnum.FrmResults.Cancel)
                {
                    // 処理終了
                    this.deletePdf(outputReportKey);
                    return false;
                }
            }
            else
            {
                // An unedited report is sent as stored once the user confirms, without saving it
                // again.
                dispInfo.MessageId = CommonString.XAP10080707_ERROR_QUEST_SNDALL;
                if (commonLibrary.ShowMessage(dispInfo) != CommonEnum.FrmResults.Ok)
                {
                    // 処理終了
                    this.deletePdf(outputReportKey);
                    return false;
                }
            }

            try
            {
                ReportInfo outputReportInfo = null;
                // isReSave is set only by the Ok answers above, so only those paths write the
                // report again before sending.
                if (isReSave)
                {
                    // レポート情報をファイルとして保存
                    outputReportInfo = this.saveReportInfo(outputReportKey);

                    // 保存が失敗したら処理終了
                    if (outputReportInfo == null)
                    {
                        // 処理終了
                        this.deletePdf(outputReportKey);
                        // A validation failure shows its own message in the check and ends here.
                        return false;
                    }
                }
                else
                {
                    // 編集時間を含まない場合は、レポート送信
                    outputReportInfo = this.Report;
                }

                // 現在の測定結果キーを格納
                appInfo.AppKeyInfo.ReportKeyList = new List<String>() { this.reportFilePath };

                // メールアドレス選択画面を開く
                Window selectMailAddress = new SelectMailAddress(appInfo);
                // SelectMailAddress reads ReportKeyList from appInfo. For a new report that key is
                // the one saveReportInfo just set in reportFilePath.
                selectMailAddress.Owner = Window.GetWindow(_page);
                Boolean? result = selectMailAddress.ShowDialog();
                
                // 選択したメールアドレスリストを取得(メールアドレスリストはクリア)
                List<String> mailAddressList = appInfo.AppKeyInfo.MailAddressList;
                // The selected addresses are passed back through appInfo, so both shared fields
                // are cleared right after reading them.
                appInfo.AppKeyInfo.MailAddressList = null;
                appInfo.AppKeyInfo.ReportKeyList = null;

                // 送信対象の測定結果がキャンセルされた場合は、マップ画像一時ファイル削除 false
                if (result == null || (Boolean)result == false || mailAddressList == null || mailAddressList.Count == 0)
                {
                    // 処理終了
                    this.deletePdf(outputReportKey);
                    // A closed window, a false result or an empty or null address list all count
                    // as a cancel.
                    return false;
                }

                // PDFパスを取得
                String filePath = fileOperatorLibrary.getReportPdfFilePath(outputReportKey);

                // The attachment is the PDF created under the report key, not the file a user may
                // have copied in SavePdf.
                List<String> attachmentList = new List<String>() { filePath };
                String ret = CommonXaiConnectUtil.SendMail(appInfo, CommonEnum.MailKind.Report, mailAddressList, attachmentList);
                // An empty string from SendMail means failure. Otherwise the returned text is
                // stored as the send date.
                if (String.IsNullOrEmpty(ret))
                {
                    // 処理終了
                    this.deletePdf(outputReportKey);
                    
                    // 送信失敗
                    messageDispInfo.MessageId = CommonString.XAP10080707_ERROR_SND;
                    commonLibrary.ShowMessage(messageDispInfo);
                    return false;
                }

                // 送信日付をセットして保存
                outputReportInfo.SendPdfDate = ret;
                // The send date is saved before the report is moved to the archive.
                xmlOperatorLibrary.SaveReportInfo(outputReportInfo);

                // レポートをアーカイブ
                fileOperatorLibrary.MoveReportToArchive(this.reportFilePath);

                // 画像一時ファイルの消去処理(一括)
                fileOperatorLibrary.DeleteAllTempPicture();
            }
            catch (Exception)
            {
                // 処理終了
                this.deletePdf(outputReportKey);
                // The temporary image is removed and the exception is thrown again, whichever step
                // failed after the confirmation.
                throw;
            }

            // 送信成功
            messageDispInfo.MessageId = CommonString.W_AP120;
            commonLibrary.ShowMessage(messageDispInfo);
            
            // アプリケーション文書キーをクリア(参照用)
            appInfo.AppKeyInfo.ReportKey = null;
            // The application report key is cleared, and true tells the caller the report was
            // sent.
            return true;
        }
        #endregion

        #region レポート保存処理
        /// <summary>
        /// レポート保存処理
        /// </summary>
        public void SaveReport()
        {
            // 出力する測定結果キー
            String outputReportKey = reportFilePath;
            // 新規の場合
            if (String.IsNullOrEmpty(reportFilePath))
            {
                // 仮作成時の測定結果キーを用いる
                outputReportKey = CommonString.XAP10080707_TEXT_REPORTKEY_PREFIX + DateTime.Now.ToString(CommonString.DB_DATE_FULL_FORMAT);
            }

            // マップ画像を一時ファイルとして保存
            this.movePdf(outputReportKey);

            MessageDispInfo dispInfo = new MessageDispInfo();
            // The interim save asks for confirmation after the map image has already been written,
            // so declining deletes it.
            dispInfo.MessageId = CommonString.XAP10080707_ERROR_INTERIM_SAVE;
            // 許可された場合
            if (commonLibrary.ShowMessage(dispInfo) == CommonEnum.FrmResults.Ok)
            {
                try
                {
                    // レポート情報をファイルとして保存
                    if (this.saveReportInfo(outputReportKey) == null)
                    {
                        // 処理終了
                        this.deletePdf(outputReportKey);
                        // A null result means a check failed and has already shown its message.
                        return;
                    }
                }
                catch (Exception)
                {
                    // 処理終了
                    this.deletePdf(outputReportKey);
                    throw;
                }

                // 仮保存成功文言表示
                MessageDispInfo completeDisp = new MessageDispInfo();
                completeDisp.MessageId = CommonString.XAP10080707_INFO_INTERIM_SAVE;
                // Success is reported only after saveReportInfo has written the XML, the images
                // and the PDF.
                this.commonLibrary.ShowMessage(completeDisp);
            }
            else
            {
                // 処理終了
                this.deletePdf(outputReportKey);
                return;
            }
        }
        #endregion

        #region 次画面移動処理
        /// <summary>
        /// 次画面移動処理
        /// </summary>
        /// <returns>true/false</returns>
        public Boolean GoToBack()
        {
            // 編集したデータがある場合
            if (this.ContainsEditTime())
            {
                // 破棄確認
                MessageDispInfo dispInfo = new MessageDispInfo();
                // Leaving with edits asks for confirmation, and accepting discards all temporary
                // files.
                dispInfo.MessageId = CommonString.XAP10080707_ERROR_WRM_ABN;
                if (commonLibrary.ShowMessage(dispInfo) == CommonEnum.FrmResults.Ok)
                {                    
                    // 一時ファイルをクリアする
                    fileOperatorLibrary.deleteAllTemp();
                    return true;
                }
                return false;
            }
            // With no edits the screen is left without clearing the temporary files.
            return true;
        }
        #endregion

        #region 一行削除処理
        /// <summary>
        /// 一行削除処理
        /// </summary>
        public void ReleaseMeasure()
        {
            // 測定結果が1件のみの場合
            if (MeasureRecords.Count == 1)
            {
                // 削除不可メッセージ
                MessageDispInfo messageDispInfo = new MessageDispInfo();
                // The last remaining measurement cannot be removed, so a report always keeps at
                // least one record.
                messageDispInfo.MessageId = CommonString.XAP10080707_ERROR_WRM_DELPORTAL;
                commonLibrary.ShowMessage(messageDispInfo);
                return;
            }

            // 削除確認メッセージ
            MessageDispInfo dispInfo = new MessageDispInfo();
            dispInfo.MessageId = CommonString.XAP10080707_INFO_QUESTION_DEL;
            if (commonLibrary.ShowMessage(dispInfo) == CommonEnum.FrmResults.Ok)
            {
                // 削除対象のリストの行情報を取得
                if (_dataGridMeasureRecords.CurrentItem == null || _dataGridMeasureRecords.CurrentItem.GetType() != typeof(MeasureRecord))
                {
                    // The current grid item must be exactly a MeasureRecord, so a subclass or a
                    // placeholder row does nothing.
                    return;
                }
                // 削除対象のレポート測定キー
                String measureKey = ((MeasureRecord)_dataGridMeasureRecords.CurrentItem).MeasureKey;

                // 削除対象の測定結果を取得
                MeasureRecord targetRecord = MeasureRecords.Where(h => h.MeasureKey == measureKey).First();

                // 削除対象の測定結果を削除
                MeasureRecords.Remove(targetRecord);

                // マップが表示されている場合
                if (_webBrowserInput.Visibility == Visibility.Visible)
                {
                    // マップを再表示
                    this.MapLoad(null);
                    _webBrowserInput.InvokeScript(CommonAppUtil.getReportMapHtmlViewOption());
                }
                
                // 測定日の初期化
                this.MeasureDate = GetEarliestMeasureStartDate();

                // 削除完了メッセージ
                MessageDispInfo messageInfo = new MessageDispInfo();
                // Only the screen list changes here. Moving the measurement back out of the
                // archive happens in saveReportInfo, by comparing against Report.
                messageInfo.MessageId = CommonString.XAP10080707_INFO_DEL;
                commonLibrary.ShowMessage(messageInfo);
            }
        }
        #endregion

        #region 編集時間保持判定
        /// <summary>
        /// 編集時間を持っているか
        /// </summary>
        /// <returns>true/false</returns>
        private Boolean ContainsEditTime()
        {
            // With no Report loaded, nothing counts as edited.
            Boolean isEdit = false;
            if (this.Report != null)
            {
                // For example, a saved report of A and B edited to A and C gives one added record
                // (C) and one removed key (B).
                Int32 addRecordCount = MeasureRecords.Where(ContainsAdd).Count();
                Int32 notListRecordCount = this.Report.MeasureKeyInfo.Keys.Where(ContainsNotList).Count();

                // マップ状態を再取得
                if (_webBrowserInput.Visibility == Visibility.Visible)
                {
                    // The map status is refreshed first so that the center and zoom compared below
                    // are current. The stamp and the GPS options are not part of this comparison.
                    _webBrowserInput.InvokeScript(CommonAppUtil.getReportMapHtmlGetMapStatus());
                }
                
                // 編集項目あり判定
                if (this.CompanyName != this.Report.CompanyName ||
                    this.RapporteurName != this.Report.RapporteurName ||
                    this.DivisionName != this.Report.DivisionName ||
                    this.EmployeeCode != this.Report.EmployeeCode ||
                    this.Comment1 != this.Report.ReportComment1 ||
                    this.Comment2 != this.Report.ReportComment2 ||
                    addRecordCount > 0 ||
                    notListRecordCount > 0 ||
                    this.EditStatus1 != CommonEnum.EditStatus.None ||
                    this.EditStatus2 != CommonEnum.EditStatus.None ||
                    this.EditStatus3 != CommonEnum.EditStatus.None ||
                    this.Report.CenterLat != MapHost.CenterLat ||
                    this.Report.CenterLon != MapHost.CenterLon ||
                    this.Report.MapZoom != MapHost.Zoom ||
                    this.Report.HtmlZoom != MapHost.HtmlZoom
                    )
                {
                    // Any single difference is enough, and SendPdf and GoToBack then ask the user
                    // before continuing.
                    isEdit = true;
                }
            }
            return isEdit;
        }

        /// <summary>
        /// 保存に追加した測定結果かを判定
        /// </summary>
        /// <param name="measureRecord">測定結果クラス</param>
        /// <returns>true(追加した測定結果) / false(保存した測定結果)</returns>
        private Boolean ContainsAdd(MeasureRecord measureRecord)
        {
            // This is a linear scan of the saved keys for each record. It is true when the
            // record's key is absent from Report.
            return this.Report.MeasureKeyInfo.Keys.Where(h => h.Key == measureRecord.MeasureKey).Count() == 0;
        }

        /// <summary>
        /// キーリストに含まれていない測定結果かを判定
        /// </summary>
        /// <param name="keyInfo">キー情報</param>
        /// <returns>true(キーリストに含まれていない測定結果)</returns>
        private Boolean ContainsNotList(KeyInfo keyInfo)
        {
            // This is the mirror of ContainsAdd. It is true when a saved key no longer matches any
            // record on screen.
            return MeasureRecords.Where(h => h.MeasureKey == keyInfo.Key).Count() == 0;
        }
        #endregion

        #endregion
    }
}
