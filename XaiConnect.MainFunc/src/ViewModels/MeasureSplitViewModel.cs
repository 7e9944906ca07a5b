/*
 * Drives a screen that splits one measurement record in two at a point picked on a map or in a
 * grid. The constructor loads the record for the first measurement key and keeps only the detail
 * points that have both coordinates. It exports the map HTML and builds three line strings that
 * MapHost holds for the browser script. Picking a point on the map raises MapHost's
 * PropertyChanged, which finds the matching row, selects it in the grid, stores it as the split
 * point and redraws; SetDataGrid sets the split point from the grid side. SplitMeasure checks the
 * choice and asks for confirmation, then Split saves the shortened original and a new record that
 * starts at the split point.
 */
using App.MeasureCharts;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.MainFunc.Class.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using Path = System.IO.Path;
using Window = System.Windows.Window;

namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels
{
    /// <summary>measureSplitのViewModel </summary>
    public class MeasureSplitViewModel : BaseViewModel
    {
        /// <summary>アプリケーション情報</summary>
        protected AppInfo appInfo;

        /// <summary>XMLライブラリ呼出</summary>
        protected XmlOperatorLibrary xmlOperatorLibrary;

        /// <summary>ファイル出力</summary>
        protected FileOperatorLibrary fileOperatorLibrary;

        /// <summary>Commonライブラリ呼出</summary>
        private CommonLibrary commonLibrary;

        /// <summary>BrowserControl</summary>
        private WebBrowser browserControl;

        /// <summary>データグリッド</summary>
        private BaseDataGrid dataGrid;

        /// <summary>707の地図表示情報</summary>
        private MeasureMapHost mapHost;

        /// <summary>全Uri</summary>
        private string uri;

        /// <summary>707詳細情報</summary>
        private Data707Detail m707Detail;

        /// <summary>対象707情報</summary>
        private MeasureInfo m707Target;

        /// <summary>707詳細情報リスト</summary>
        private ObservableCollection<Data707Detail> d707List;

        #region プロパティ

        /// <summary>
        ///     地図表示情報を取得設定します。
        /// </summary>
        /// <value>地図表示情報</value>
	    public MeasureMapHost MapHost
        {
            get { return this.mapHost; }
            private set { this.mapHost = value; }
        }

        /// <summary>
        ///     全Uriを取得設定します。
        /// </summary>
        /// <value>全Uri</value>
	    public string Uri
        {
            get { return this.uri; }
            private set { this.uri = value; }
        }

        /// <summary>
        ///     対象計測情報を取得設定します。
        /// </summary>
        /// <value>対象計測情報</value>
	    public MeasureInfo M707Target
        {
            get { return this.m707Target; }
            private set { this.m707Target = value; }
        }

        /// <summary>
        ///     対象の707詳細情報リストを取得設定します。
        /// </summary>
        /// <value>対象の707詳細情報リスト</value>
	    public ObservableCollection<Data707Detail> D707List
        {
            get { return this.d707List; }
            private set { this.d707List = value; }
        }

        #endregion

        /// <summary>measureSplitのViewModelのインスタンスを
        /// 初期化する新しいインスタンスを生成します。 </summary>
        /// <param name="appInfo">アプリケーション情報</param>
        /// <param name="owner">親ウィンドウ</param>
        /// <param name="page">measureSplitPage</param>
        public MeasureSplitViewModel(AppInfo appInfo, Window owner, MeasureSplit page)
        {
            // ------プロパティ設定------

            // アプリケーション情報
            this.appInfo = appInfo;

            // XMLライブラリをインスタンス化
            this.xmlOperatorLibrary = new XmlOperatorLibrary(this.appInfo);

            // ファイルライブラリをインスタンス化
            this.fileOperatorLibrary = new FileOperatorLibrary(this.appInfo);

            // 共通ライブラリのインスタンスを作成
            this.commonLibrary = new CommonLibrary(appInfo, owner, AppResources.ResourceKeys.MeasureSplitLogName());

            // BrowserControlを設定
            this.browserControl = page.mapBrowser;
            // SelectMapItem sets this grid's SelectedIndex to a D707List position, so the grid
            // rows are expected to follow D707List order.
            this.dataGrid = page.measureDataGrid;

            // ------プロパティ設定終了------

            // プロパティを初期化
            this.MapHost = new MeasureMapHost();

            // イベントを追加
            this.MapHost.PropertyChanged += this.MapHost_PropertyChanged;

            // 現在の計測情報、計測Keyを取得
            this.GetMeasureInfo();

            // 計測情報から707詳細情報リストを取得
            this.GetDetailList();

            // HTMLフォルダに、対象地図のファイルをコピー
            MapFileExporter.ExportMapFiles(this.appInfo.TerminalConfigInfo.HtmlFolderPath,
                AppResources.ResourceKeys.MapReferenceHtmlFileName());
            // Points at the same folder and file name used by the export above, so the browser
            // loads the copied map page.
            this.Uri = Path.Combine(this.appInfo.TerminalConfigInfo.HtmlFolderPath,
                AppResources.ResourceKeys.MapReferenceHtmlFileName());

            // オリジナル線情報リスト、仮架線情報リスト、分割後の架線情報リストを取得し画面に表示
            this.DispMapList();
        }

        /// <summary>現在の計測情報、計測Keyを取得</summary>
        private void GetMeasureInfo()
        {
            // The loop ends on its first pass either way, so only the first key in MeasureKeyList
            // is loaded. The list needs at least one key, because GetDetailList reads M707Target
            // straight after.
            foreach (string key in this.appInfo.AppKeyInfo.MeasureKeyList)
            {
                // プロパティを更新
                this.M707Target = this.xmlOperatorLibrary.LoadMeasureInfo(key);

                // 終了時刻があったら
                if (string.IsNullOrEmpty(this.M707Target.MData707.EndDateTime) == false)
                {
                    // A stored end time is kept as it is.
                    break;
                }

                // 終了時刻を計算
                this.M707Target.MData707.EndDateTime = CommonXaiConnectUtil
                    .GetEndDateTime(this.M707Target.MData707);
                // An empty end time is computed from the loaded record. GetNewMData707 later needs
                // EndDateTime to hold at least ten characters for its date part.
                break;
            }
        }

        /// <summary>707詳細情報リストを取得</summary>
        public void GetDetailList()
        {
            // プロパティを更新
            this.D707List =
                new ObservableCollection<Data707Detail>(this.M707Target.MData707.DataRecords);

            // 緯度、経度が割り当てられていない707詳細情報を削除
            for (int i = this.D707List.Count - 1; i >= 0; i--)
            {
                // Walking backwards means a removal only shifts items already checked. A point
                // with either coordinate exactly 0 is dropped. For example, Ids 1..5 where Id 3
                // has Latitude 0 leave Ids 1, 2, 4 and 5 at positions 0..3, so positions and Ids
                // no longer match.
                if (this.D707List[i].Longitude == 0 || this.D707List[i].Latitude == 0)
                {
                    this.D707List.Remove(this.D707List[i]);
                }
            }
        }

        /// <summary>オリジナル線情報リスト、仮架線情報リスト、分割後の架線情報リストを取得し画面に表示</summary>
        public void DispMapList()
        {
            // オリジナル線情報リスト
            StringBuilder sbMapListOriginal = new StringBuilder();

            // 仮架線情報リスト
            StringBuilder sbMapListNotFix = new StringBuilder();

            // 分割後の架線情報リスト
            StringBuilder sbMapListSplit = new StringBuilder();

            // オリジナル線情報リスト、仮架線情報リスト、分割後の架線情報リストを取得
            this.GetOrgDefConnectList(this.M707Target, this.m707Detail, this.D707List, sbMapListOriginal,
                sbMapListNotFix, sbMapListSplit);

            // プロパティを更新
            this.MapHost.OrgLineList = CommonXaiConnectUtil.GetMapDataString(sbMapListOriginal);
            // DefLineList gets the part from the split point to the last point. The three
            // properties are filled before the script call below.
            this.MapHost.DefLineList = CommonXaiConnectUtil.GetMapDataString(sbMapListNotFix);
            // ConnectLineList gets the single pair that joins the two parts.
            this.MapHost.ConnectLineList = CommonXaiConnectUtil.GetMapDataString(sbMapListSplit);

            // BrowserControlにドキュメントが割り当てられていたら
            if (this.browserControl.Document != null)
            {
                // オリジナル線情報、仮架線情報リスト、分割後の架線情報リストをHTML上に表示します
                this.browserControl.InvokeScript(AppResources.ResourceKeys.InitializeTipMapScript());
            }
        }

        /// <summary>地図を再描画</summary>
        public void RedrawMap()
        {
            // オリジナル線情報、仮架線情報リスト、分割後の架線情報リスト、選択している架線情報をHTML上に表示を解除します
            this.browserControl.InvokeScript(AppResources.ResourceKeys.ClearTipMapScript());

            // オリジナル線情報リスト、仮架線情報リスト、分割後の架線情報リストを取得し画面に表示
            this.DispMapList();
        }

        /// <summary>地図表示情報のプロパティ変更イベント</summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">プロパティ変更イベントデータ</param>
        private void MapHost_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The cast holds because this handler is only attached to MapHost in the constructor.
            MeasureMapHost cMapHost = (MeasureMapHost)sender;
            string propertyName = e.PropertyName;
            // Only a change of the selection key leads to a reselect and redraw; any other
            // property change MapHost reports is ignored.
            if (propertyName == AppResources.ResourceKeys.SelectKeyPropertyName())
            {
                this.SelectMapItem(cMapHost.StrSelectKey);
            }
        }

        /// <summary>
        ///     マップ情報に対してDataGridを選択します。
        /// </summary>
        /// <param name="strMapKey">地図情報キー</param>
        private void SelectMapItem(string strMapKey)
        {
            // Clearing first means a key with no match leaves no split point and no grid row
            // selected, and the redraw then shows the line without a split.
            this.m707Detail = null;
            this.dataGrid.UnselectAll();
            for (int i = 0; i < this.D707List.Count; i++)
            {
                // Ids are compared as text because the map node keys are written from
                // Id.ToString() in GetOriginalConnect.
                if (this.D707List[i].Id.ToString().Equals(strMapKey))
                {
                    this.m707Detail = this.D707List[i];
                    // i is a position in the filtered D707List, which can differ from the record's
                    // Id.
                    this.dataGrid.SelectedIndex = i;
                    break;
                }
            }

            // Makes the grid apply the new selection before the map is redrawn.
            this.dataGrid.UpdateLayout();

            // 地図を再描画
            this.RedrawMap();
        }

        /// <summary>707詳細情報のプロパティ</summary>
        /// <param name="detail707"></param>
        public void SetDataGrid(Data707Detail detail707)
        {
            // Stores the split point chosen from the grid without redrawing; a null value makes
            // SplitMeasure refuse the split.
            this.m707Detail = detail707;
        }

        /// <summary>対象の計測情報を2つに分割します。</summary>
        /// <returns>ture|false</returns>
        public bool SplitMeasure()
        {
            // One message object is reused for every message here; only MessageId changes.
            MessageDispInfo messageInfo = new MessageDispInfo();

            // 架線情報が選択されていなかったら
            if (this.m707Detail == null)
            {
                // 1つ以上の架線情報を選択してください。
                messageInfo.MessageId = AppResources.ResourceKeys.NoSelectionMessageId();

                // 共通メッセージ表示
                this.commonLibrary.ShowMessage(messageInfo);
                return false;
            }

            // Compares against the first record of the full DataRecords, not the filtered list.
            // With ascending Ids, splitting there would leave GetSplitMeasure with no records for
            // the original.
            if (this.m707Detail.Id == this.M707Target.MData707.DataRecords.First().Id)
            {
                // 一番初めの地点にてそのデータが測定されたため、分割できません。
                messageInfo.MessageId = AppResources.ResourceKeys.FirstPointSplitMessageId();

                // 共通メッセージ表示
                this.commonLibrary.ShowMessage(messageInfo);
                return false;
            }

            // 計測情報を分割しますか？
            messageInfo.MessageId = AppResources.ResourceKeys.SplitConfirmMessageId();
            // Any result other than Ok cancels the split and returns false, with nothing changed
            // or saved.
            if (this.commonLibrary.ShowMessage(messageInfo) != CommonEnum.FrmResults.Ok)
            {
                return false;
            }

            // 選択した架線情報を披露に、707情報を分割
            this.Split();

            // 計測情報を分割しました。
            messageInfo.MessageId = AppResources.ResourceKeys.SplitCompletedMessageId();

            // 共通メッセージ表示
            this.commonLibrary.ShowMessage(messageInfo);
            // true only after Split has written both records.
            return true;
        }

        /// <summary>選択した架線情報を披露に、対象の計測情報を2つに分割します。</summary>
        private void Split()
        {
            // 分割した707計測情報を作成する
            MeasureInfo cSplitMeasure = new MeasureInfo();
            // Must run before M707Target.MData707 is replaced below. The shortened data holds no
            // records with Id at or above the split Id, so GetNewMData707 would find no first
            // record to read.
            cSplitMeasure.MData707 = this.GetNewMData707(this.M707Target.MData707, this.m707Detail.Id);
            // The new key joins the head text, the detector serial, the separator and the new
            // Data707 Key, which comes from the new start time.
            cSplitMeasure.MeasureKey =
                AppResources.ResourceKeys.MeasureKeyHead() + this.M707Target.Profile.DetectorSN + AppResources.ResourceKeys.MeasureKeyBorder() +
                cSplitMeasure.MData707.Key;
            cSplitMeasure.DataKind = this.M707Target.DataKind;
            // The profile is cloned so the two records do not share one profile object; each is
            // saved with its own record below.
            cSplitMeasure.Profile = (ProfileInfo)this.M707Target.Profile.Clone();

            // 対象の計測情報を実際に分割
            this.M707Target.MData707 = this.GetSplitMeasure(this.M707Target.MData707, this.m707Detail.Id);

            // 計測情報、プロファイル情報を更新
            // 対象の計測情報
            this.xmlOperatorLibrary.SaveMeasureInfo(this.M707Target);
            // The original record and its profile are saved first, then the new record and its
            // profile.
            this.xmlOperatorLibrary.SaveProfileInfo(this.M707Target.Profile);

            // 分割した707計測情報
            this.xmlOperatorLibrary.SaveMeasureInfo(cSplitMeasure);
            this.xmlOperatorLibrary.SaveProfileInfo(cSplitMeasure.Profile);
        }

        /// <summary>分割した707計測情報を取得する</summary>
        /// <param name="cData707">707データ</param>
        /// <param name="intId">架線情報</param>
        /// <returns>707計測情報</returns>
        private Data707 GetNewMData707(Data707 cData707, int intId)
        {
            // 分割した707計測情報を作成する
            Data707 cSplitMeasure = cData707.CopyBase();
            // The lists are replaced so the new record holds only the copied records, and DataDisp
            // starts empty before SetShowData runs.
            cSplitMeasure.DataRecords = new List<Data707Detail>();
            cSplitMeasure.DataDisp = new List<Data707Disp>();
            // Kept records are renumbered from 1. For example, Ids 1..10 split at Id 4 become Ids
            // 1..7 here.
            int Id = 1;
            for (int i = 0; i < cData707.DataRecords.Count; i++)
            {
                // Records are chosen by Id, not by position, and the selected point itself goes
                // into the new record.
                if (cData707.DataRecords[i].Id >= intId)
                {
                    Data707Detail cData707Detail = (Data707Detail)cData707.DataRecords[i].Clone();
                    cData707Detail.Id = Id;
                    Id++;
                    cSplitMeasure.DataRecords.Add(cData707Detail);
                }
            }

            // 対象の計測情報から日付部分を取得
            string strDate = cData707.StartDateTime.Substring(0, 10);
            // Only the date part, the first ten characters of the source's end time, is passed on
            // to the start time calculation.
            string strDatetime = cData707.EndDateTime.Substring(0, 10);

            // 開始地点時刻を計算
            string strAlertTimeFront = cSplitMeasure.DataRecords[0].AlertTime;
            // The first and last AlertTime of the new records go to GetStartDateTime together with
            // that date. DataRecords is not empty, because the selected record always passes the
            // filter.
            string strAlertTimeBack = cSplitMeasure.DataRecords[cSplitMeasure.DataRecords.Count - 1].AlertTime;

            // 開始時刻を計算
            cSplitMeasure.StartDateTime =
                CommonXaiConnectUtil.GetStartDateTime(strDatetime, strAlertTimeFront, strAlertTimeBack);
            // DateTime.Parse throws if the computed start text cannot be parsed, so the key
            // depends on GetStartDateTime returning a valid date string.
            cSplitMeasure.Key = (DateTime.Parse(cSplitMeasure.StartDateTime).ToString(AppResources.ResourceKeys.KeyDateFormat()));

            // 終了地点時刻を計算
            cSplitMeasure.EndDateTime = CommonXaiConnectUtil.GetEndDateTime(cSplitMeasure);

            // 累計走行距離及び印刷用データのリストを初期化
            cSplitMeasure.CumulativeMileage = 0;

            // 印刷用データリストを計算
            CommonXaiConnectUtil.SetShowData(ref cSplitMeasure);

            // 707情報を返却
            return cSplitMeasure;
        }

        /// <summary>選択した架線情報で対象の計測情報を分割する</summary>
        /// <param name="cData707">707データ</param>
        /// <param name="intId">架線情報</param>
        /// <returns>707計測情報</returns>
        private Data707 GetSplitMeasure(Data707 cData707, int intId)
        {
            // 分割した707計測情報を作成する
            Data707 cSplitMeasure = cData707.CopyBase();
            // A fresh record list receives the points before the split.
            cSplitMeasure.DataRecords = new List<Data707Detail>();
            cSplitMeasure.DataDisp = new List<Data707Disp>();
            int Id = 1;
            for (int i = 0; i < cData707.DataRecords.Count; i++)
            {
                // Keeps the records before the split point, renumbered from 1. For example, Ids
                // 1..10 split at Id 4 keep Ids 1..3.
                if (cData707.DataRecords[i].Id < intId)
                {
                    Data707Detail cData707Detail = (Data707Detail)cData707.DataRecords[i].Clone();
                    cData707Detail.Id = Id;
                    Id++;
                    cSplitMeasure.DataRecords.Add(cData707Detail);
                }
            }

            // 計測情報を更新
            cSplitMeasure.Key = cData707.Key;
            // The original keeps its Key and StartDateTime; only its end time is recomputed from
            // the remaining records.
            cSplitMeasure.StartDateTime = cData707.StartDateTime;
            cSplitMeasure.EndDateTime = CommonXaiConnectUtil.GetEndDateTime(cSplitMeasure);

            // 累計走行距離
            cSplitMeasure.CumulativeMileage = 0;

            // 印刷用データリストを計算
            CommonXaiConnectUtil.SetShowData(ref cSplitMeasure);

            // 707データを返却
            return cSplitMeasure;
        }

        /// <summary>オリジナル線情報リスト、仮架線情報リスト、分割後の架線情報リストを取得する</summary>
        /// <param name="cMeasure">707データ</param>
        /// <param name="cData707Detail">707詳細情報</param>
        /// <param name="cD707List">707詳細情報リスト</param>
        /// <param name="sbMapListOriginal">オリジナル線情報リストバッファ</param>
        /// <param name="sbMapListNotFix">仮架線情報リストバッファ</param>
        /// <param name="sbMapListSplit">分割後の架線情報リストバッファ</param>
        private void GetOrgDefConnectList(MeasureInfo cMeasure, Data707Detail cData707Detail,
            ObservableCollection<Data707Detail> cD707List, StringBuilder sbMapListOriginal,
            StringBuilder sbMapListNotFix, StringBuilder sbMapListSplit)
        {
            // 対象のfirstIndex
            int firstIndex = 0;

            // 対象のlastIndex
            int lastIndex = cD707List.Count - 1;

            // 分割後の架線情報リストのIndex
            int beginIndex = cD707List.Count - 1;
            // These are the defaults when nothing is selected. With 6 points, the first list
            // covers 0..5, and the second and third are both just point 5.
            int endIndex = cD707List.Count - 1;

            // With no split point the defaults stand, so the whole line is drawn as the first
            // list.
            if (cData707Detail != null)
            {
                // 選択した地理情報データを解析
                for (int i = 1; i < cD707List.Count; i++)
                {
                    // The search starts at index 1, so a selection at position 0 never matches and
                    // the defaults are kept.
                    if (cD707List[i].Id != cData707Detail.Id)
                    {
                        continue;
                    }

                    // 分割後の計測情報の最後の地理情報のindex
                    lastIndex = i - 1;

                    // 分割後の架線情報リストの開始地点のindex
                    beginIndex = i;
                    // With 6 points and the selection at index 3, the ranges become 0..2, 3..5 and
                    // the joining pair 2..3.
                    break;
                }
            }

            // Builds the part before the selection.
            this.GetOriginalConnect(cD707List, firstIndex, lastIndex, sbMapListOriginal);

            // Builds the part from the selection to the end.
            this.GetOriginalConnect(cD707List, beginIndex, endIndex, sbMapListNotFix);

            // Builds the pair that joins the last point before the selection to the selected
            // point.
            this.GetOriginalConnect(cD707List, lastIndex, beginIndex, sbMapListSplit);
        }

        /// <summary>線情報リストを取得</summary>
        /// <param name="cD707List">707詳細情報リスト</param>
        /// <param name="firstIndex">開始地点index</param>
        /// <param name="lastIndex">終了地点index</param>
        /// <param name="sbMapList">線情報リストバッファ</param>
        private void GetOriginalConnect(ObservableCollection<Data707Detail> cD707List,
            int firstIndex, int lastIndex, StringBuilder sbMapList)
        {
            // 終了地点indexが範囲外
            if (lastIndex >= cD707List.Count || firstIndex < 0)
            {
                // Out-of-range ranges add nothing. For example, an empty list gives beginIndex -1,
                // and a start after the end simply skips the loop below.
                return;
            }

            // 対象の緯度経度に1つしかない
            if (firstIndex == lastIndex)
            {
                // A one-point range adds a single node tagged with its own Id and the
                // original-line script.
                Data707Detail cData707Detail01 = cD707List[firstIndex];
                string strData707Detail01 = cData707Detail01.Id.ToString();
                sbMapList.Append(AppResources.ResourceKeys.NodeBegin());
                sbMapList.AppendFormat(AppResources.ResourceKeys.NodeMapData(), cData707Detail01.Longitude,
                    cData707Detail01.Latitude, strData707Detail01, AppResources.ResourceKeys.DispOrgMapScript());
                sbMapList.Append(AppResources.ResourceKeys.NodeEnd());
                return;
            }

            // 対象のindex
            int intIndex = 0;

            // 線情報
            for (int i = firstIndex; i < lastIndex; i++)
            {
                // Each neighbouring pair adds two nodes. Indices 0..2 give the pairs (0,1) and
                // (1,2), so four nodes.
                Data707Detail cData707Detail01 = cD707List[i];
                Data707Detail cData707Detail02 = cD707List[i + 1];
                // Both nodes of a pair carry the second point's Id, so clicking either end of a
                // segment selects the point at its far end.
                string strData707Detail01 = cData707Detail02.Id.ToString();

                // A border goes before every pair except the first, and another between the two
                // nodes of a pair. This gives N0, N1, N1, N2 all separated by borders.
                if (intIndex != 0)
                {
                    sbMapList.Append(AppResources.ResourceKeys.DataBorder());
                }

                intIndex++;

                // The first node of the pair uses the original-line script.
                sbMapList.Append(AppResources.ResourceKeys.NodeBegin());
                sbMapList.AppendFormat(AppResources.ResourceKeys.NodeMapData(), cData707Detail01.Longitude,
                    cData707Detail01.Latitude, strData707Detail01, AppResources.ResourceKeys.DispOrgMapScript());
                sbMapList.Append(AppResources.ResourceKeys.NodeEnd());

                sbMapList.Append(AppResources.ResourceKeys.DataBorder());

                sbMapList.Append(AppResources.ResourceKeys.NodeBegin());
                // The second node uses the no-display script with the same Id tag.
                sbMapList.AppendFormat(AppResources.ResourceKeys.NodeMapData(), cData707Detail02.Longitude,
                    cData707Detail02.Latitude, strData707Detail01, AppResources.ResourceKeys.DispNoDispMapScript());
                sbMapList.Append(AppResources.ResourceKeys.NodeEnd());
            }
        }
    }
}
