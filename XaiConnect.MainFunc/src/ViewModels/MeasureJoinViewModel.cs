/*
 * Drives a screen for joining one measurement with another recorded before or after it. The
 * constructor loads the target measurement, fills two candidate lists (earlier and later
 * recordings), writes the map HTML and draws the lines. One selected candidate is shared by both
 * grids and the map: a click on the map or a grid sets it, and the map is redrawn around it.
 * JoinMeasure confirms with the user, merges the target and the selection, saves the result and
 * deletes the candidate's file, then refreshes the lists. The constructor's order matters because
 * the search and the drawing both read the target and the lists.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.MainFunc.Class.Views;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using static PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition.CommonEnum;
using App.MeasureCharts;


namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels
{

    /// <summary>
    /// 計測データ結合画面コントロールビューモデルクラス
    /// </summary>
    public class MeasureJoinViewModel : BaseViewModel
    {
        #region "メンバー変数"
        protected AppInfo appInfo;
        protected XmlOperatorLibrary xmlOperatorLibrary = null;
        protected FileOperatorLibrary fileOperatorLibrary = null;
        private CommonLibrary commonLibrary = null;
        private WebBrowser wbMap = null;
        /// <summary>
        /// Grid bound to the earlier-candidate list; its row indexes match M707ListSt, which is how
        /// SetDGWithLocus selects rows.
        /// </summary>
        private BaseDataGrid dgMeasureSt;  // 先行計測用DataGrid
        private BaseDataGrid dgMeasureEd;  // 後行計測用DataGrid
        private MeasureMapHost mapHost;  // 地図情報

        private string uri;             // 地図画像

        /// <summary>
        /// The single selected candidate for both grids; null means nothing is selected, and it is
        /// cleared when a refresh no longer contains it.
        /// </summary>
        private MeasureInfo selectedMeasureInfo = null;       // 選択利用明細
        private MeasureInfo m707Target;   // 対象707データ
        private ObservableCollection<MeasureInfo> m707ListSt;      // 結合候補一覧(先行)
        private ObservableCollection<MeasureInfo> m707ListEd;      // 結合候補一覧(後行)
        /// <summary>
        /// Starts at 0, so the constructor's first search keeps at most one candidate per list; 1
        /// to 10 turns on the distance limit.
        /// </summary>
        private int m_SearchDistance;  // 距離検索境界値
        #endregion


        #region "プロパティ"
        /// <summary>
        /// 地図情報
        /// </summary>
        public MeasureMapHost MapHost
        {
            get { return mapHost; }
            private set { mapHost = value; }
        }

        /// <summary>
        /// 地図表示用HTMLのパス
        /// </summary>
        public string Uri
        {
            get { return uri; }
            private set { uri = value; }
        }

        /// <summary>
        /// 対象707データ
        /// </summary>
        public MeasureInfo M707Target
        {
            get { return m707Target; }
            private set { m707Target = value; }
        }

        /// <summary>
        /// 結合対象候補一覧
        /// 先行データ
        /// </summary>
        public ObservableCollection<MeasureInfo> M707ListSt
        {
            get { return m707ListSt; }
            private set { m707ListSt = value; }
        }

        /// <summary>
        /// 結合対象候補一覧
        /// 後行データ
        /// </summary>
        public ObservableCollection<MeasureInfo> M707ListEd
        {
            get { return m707ListEd; }
            private set { m707ListEd = value; }
        }

        /// <summary>
        /// 検索距離
        /// </summary>
        public int SearchDistance { get => m_SearchDistance; set => m_SearchDistance = value; }
        #endregion

        #region "コンストラクタ・デストラクタ"
        /// <summary>
        /// 計測データ結合画面表示処理
        /// </summary>
        /// <param name="appInfo">アプリケーション情報</param>
        /// <param name="owner">親ウィンドウ</param>
        /// <param name="page">計測データ結合画面</param>
        public MeasureJoinViewModel(AppInfo appInfo, System.Windows.Window owner, MeasureJoin page)
        {
            //＊＊＊　初期設定　＊＊＊＊
            //アプリケーション情報
            this.appInfo = appInfo;

            //ライブラリ操作
            xmlOperatorLibrary = new XmlOperatorLibrary(appInfo);

            //ライブラリ操作
            fileOperatorLibrary = new FileOperatorLibrary(appInfo);

            //共通機能
            commonLibrary = new CommonLibrary(appInfo, owner, ComConst.SAVDATA.TargetMeasure707);

            //地図情報
            wbMap = page.mapBrowser;

            // editDataGrid shows the earlier candidates and selectDataGrid the later ones.
            dgMeasureSt = page.editDataGrid;
            dgMeasureEd = page.selectDataGrid;

            // 地図情報初期化
            MapHost = new MeasureMapHost();
            // Map clicks come back through this PropertyChanged handler and select the matching
            // grid row.
            MapHost.PropertyChanged += MapHost_PropertyChanged;

            // 対象計測データ
            GetMeasureList();

            //データバインディング
            M707ListSt = new ObservableCollection<MeasureInfo>();
            // Both lists must exist before SearchJoinMeasureList, which clears and refills them in
            // place so the bindings keep the same collection objects.
            M707ListEd = new ObservableCollection<MeasureInfo>();

            //結合対象一覧を取得
            this.SearchJoinMeasureList();

            //地図表示用ファイルを出力
            MapFileExporter.ExportMapFiles(this.appInfo.TerminalConfigInfo.HtmlFolderPath, CommonConstants.LineInfoHtml);

            //地図画像
            Uri = Path.Combine(this.appInfo.TerminalConfigInfo.HtmlFolderPath, CommonConstants.LineInfoHtml);

            // 地図表示
            DispMapList();
        }
        #endregion

        #region "メソッド"
        /// <summary>
        /// 対象計測データ
        /// </summary>
        public void GetMeasureList(bool isSetSelect = false)
        {
            // Only the first key is ever used, because both paths through the loop end in break;
            // with an empty key list M707Target is not set.
            foreach(string key in appInfo.AppKeyInfo.MeasureKeyList)
            {
                M707Target = xmlOperatorLibrary.LoadMeasureInfo(key);
                // A stored end time is kept as it is; only a missing one is computed from the
                // data.
                if(!string.IsNullOrEmpty(M707Target.MData707.EndDateTime))
                    break;

                // 計測終了日時がない場合は算出する
                M707Target.MData707.EndDateTime = CommonXaiConnectUtil.GetEndDateTime(M707Target.MData707);
                break;
            }

        }

        /// <summary>
        /// 地図情報を表示
        /// </summary>
        public void DispMapList()
        {
            // Map strings stay empty when their source is null or has no usable coordinates.
            StringBuilder orgList = new StringBuilder();
            StringBuilder defList = new StringBuilder();
            StringBuilder measureList = new StringBuilder();
            StringBuilder connectList = new StringBuilder();

            // ライン作成
            //   [0]OriginalLine, [1]DefLine, [2]MeasureLine 
            GetMapDataString(M707Target, selectedMeasureInfo, M707ListSt, M707ListEd, orgList, defList, measureList, connectList);

            //　ラインを登録
            MapHost.OrgLineList = CommonXaiConnectUtil.GetMapDataString(orgList);
            MapHost.DefLineList = CommonXaiConnectUtil.GetMapDataString(defList);
            MapHost.MeasureLineList = CommonXaiConnectUtil.GetMapDataString(measureList);
            MapHost.ConnectLineList = CommonXaiConnectUtil.GetMapDataString(connectList);
            // The init script is sent only once the browser has loaded a document; before that,
            // MapHost already holds the new lines.
            if (wbMap.Document != null)
            {
                // Presumably the page script reads the line strings set on MapHost just above, so
                // they have to be assigned first.
                wbMap.InvokeScript(CommonConstants.InitializeTipMapScript);
            }
        }

        /// <summary>
        /// 地図データを再描画
        /// </summary>
        public void RedrawMap()
        {
            //地図上のルート線を削除
            wbMap.InvokeScript(CommonConstants.ClearTipMapScript);

            //地図を再表示
            DispMapList();
        }

        /// <summary>
        /// 地図情報変更イベント処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MapHost_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //クリックした地図情報のMeasureKeyで該当行を色付けする
            MeasureMapHost sendClass = (MeasureMapHost)sender;
            // Other MapHost property changes, such as the line lists set in DispMapList, are
            // ignored.
            string propertyName = e.PropertyName;
            if (propertyName == CommonConstants.SelectKeyPropertyName)
            {
                SetDGWithLocus(sendClass.StrSelectKey);
            }
        }

        /// <summary>
        /// DataGridにも行に色付をする
        /// </summary>
        /// <param name="strSelectKey"></param>
        private void SetDGWithLocus(string strSelectKey)
        {
            // Cleared first so that a key found in neither list leaves no selection, no selected
            // row and a map without a selection line.
            selectedMeasureInfo = null;

            dgMeasureSt.UnselectAll();
            dgMeasureEd.UnselectAll();

            // The earlier list is searched first; the first matching key wins and the later list
            // is only checked when nothing matched.
            for (int nLoop = 0; nLoop < M707ListSt.Count; nLoop++)
            {
                if (M707ListSt[nLoop].MeasureKey.Equals(strSelectKey))
                {
                    selectedMeasureInfo = M707ListSt[nLoop];
                    dgMeasureSt.SelectedIndex = nLoop;
                    break;
                }
            }
            if (selectedMeasureInfo == null)
            {
                for (int nLoop = 0; nLoop < M707ListEd.Count; nLoop++)
                {
                    if (M707ListEd[nLoop].MeasureKey.Equals(strSelectKey))
                    {
                        selectedMeasureInfo = M707ListEd[nLoop];
                        dgMeasureEd.SelectedIndex = nLoop;
                        break;
                    }
                }
            }

            // The grids are refreshed so the new SelectedIndex shows before the map is redrawn.
            dgMeasureSt.UpdateLayout();
            dgMeasureEd.UpdateLayout();

            // 曲線データの再描画を行う
            RedrawMap();
        }

        /// <summary>
        /// 選択された計測データを設定
        /// </summary>
        /// <param name="measure">
        /// 利用明細データ
        /// </param>
        public void SetDataGridSt(MeasureInfo measure)
        {
            // Sets the same field as SetDataGridEd; a pick in either grid replaces the other
            // grid's selection.
            selectedMeasureInfo = measure;
        }

        /// <summary>
        /// 選択された計測データを設定
        /// </summary>
        /// <param name="measure">
        /// 利用明細データ
        /// </param>
        public void SetDataGridEd(MeasureInfo measure)
        {
            selectedMeasureInfo = measure;
        }

        /// <summary>
        /// 結合候補一覧を更新する
        /// </summary>
        public void SearchJoinMeasureList()
        {
            // The earlier list is filled before the later one; each call clears and reloads its
            // own list.
            SearchJoinMeasureList(M707ListSt, m_SearchDistance, true);
            SearchJoinMeasureList(M707ListEd, m_SearchDistance, false);
            // A selection that is in neither refreshed list is dropped, so JoinMeasure cannot join
            // a candidate that is no longer offered.
            if((selectedMeasureInfo != null)
            && (!M707ListSt.Contains(selectedMeasureInfo))
            && (!M707ListEd.Contains(selectedMeasureInfo)))
            {
                selectedMeasureInfo = null;
            }
        }

        /// <summary>
        /// 結合候補を取得
        /// </summary>
        /// <param name="measureList">
        /// 結合候補一覧
        /// </param>
        /// <param name="nMaxDistance">
        /// 距離検索境界値
        /// </param>
        /// <param name="bCandidatesSt">
        /// 前計測データの結合候補を指定する場合は True 
        /// 後計測データの結合候補を指定する場合は False 
        /// </param>
        private void SearchJoinMeasureList(ObservableCollection<MeasureInfo> measureList, int nMaxDistance, bool bCandidatesSt)
        {
            // 結合先候補指定データ
            Data707 data707 = M707Target.MData707;

            //リスト配備
            measureList.Clear();

            //計測データ一覧を取得
            List<MeasureInfo> m707List = xmlOperatorLibrary.LoadMeasureInfoList(data707.Key);

            // 開始日時でソートする
            if(bCandidatesSt)
                m707List.Sort((a, b) => CommonXaiConnectUtil.CompareMeasureByStartDateTime(a, b));
            else
                m707List.Sort((a, b) => CommonXaiConnectUtil.CompareMeasureByStartDateTime(b, a));

            // A record is kept only if it passes, in order, these checks: not the target itself,
            // has data, has an end time and records, has at least one usable coordinate, fits in
            // time, matches settings, and fits in distance.
            for (int i = 0; i < m707List.Count; i++)
            {
                Data707 src = m707List[i].MData707;

                //対象データ以外で、終了日時があり明細があるデータを処理
                if(!M707Target.MeasureKey.Equals(m707List[i].MeasureKey)
                && src != null
                && !string.IsNullOrEmpty(src.EndDateTime)
                && src.DataRecords.Count > 0)
                {
                    // A record counts as located only when both latitude and longitude are
                    // non-zero; one zero is treated as no position.
                    bool bIsTerget = false;
                    for (int j = 0; j < src.DataRecords.Count; j++)
                    {
                        Data707Detail detail = src.DataRecords[j];
                        if((detail.Latitude != 0) && (detail.Longitude != 0))
                        {
                            bIsTerget = true;
                            break;
                        }
                    }

                    // 位置情報が取れていない場合は対象外
                    if(!bIsTerget)
                        continue;

                    // 計測データの開始時刻と終了時刻が条件に該当するものを結合対象とする
                    if(bCandidatesSt) {
                        // An earlier candidate must end no later than the target starts; ending at
                        // the same moment passes. Both strings are read with DateTime.Parse, so an
                        // unreadable value throws.
                        if(DateTime.Parse(data707.StartDateTime) < DateTime.Parse(src.EndDateTime)) {
                            // この場合は結合候補ではない
                            continue;
                        }
                    }
                    else
                    {
                        // A later candidate must start no earlier than the target ends; starting
                        // at the same moment passes.
                        if(DateTime.Parse(data707.EndDateTime) > DateTime.Parse(src.StartDateTime)) {
                            // この場合は結合候補ではない
                            continue;
                        }
                    }

                    // 各項目が同じデータを比較
                    bool bIsSame = (data707.LoggingIntervalMonitoring == src.LoggingIntervalMonitoring);
                    // Candidates need the same logging intervals and the same last bump-test and
                    // calibration results and dates as the target.
                    bIsSame &= (data707.LoggingIntervalAlarm == src.LoggingIntervalAlarm);
                    bIsSame &= (data707.FinalBumpTestResult == src.FinalBumpTestResult);
                    bIsSame &= (data707.FinalBumpTestDate == src.FinalBumpTestDate);
                    bIsSame &= (data707.FinalProofreadingResult == src.FinalProofreadingResult);
                    bIsSame &= (data707.FinalProofreadingDate == src.FinalProofreadingDate);
                    if(bIsSame)
                    {
                        // 計測指定のデータが入っていれば
                        if(nMaxDistance > 0 && nMaxDistance < 11)
                        {
                            // 間隔指定データを数値に置き換え
                            int nDist = nMaxDistance * 50;

                            // 結合した距離との関係nMaxDistaceよりも大きければ対象外
                            double dblDistStatusEnd = CommonXaiConnectUtil.CalcDistance(data707.DataRecords[0].Longitude, data707.DataRecords[0].Latitude, src.DataRecords[src.DataRecords.Count - 1].Longitude, src.DataRecords[src.DataRecords.Count - 1].Latitude);
                            // Both gaps are measured from first and last records as they stand,
                            // even if those records have zero coordinates. The target needs at
                            // least one record, or indexing [0] throws.
                            double dblDistEndStatus = CommonXaiConnectUtil.CalcDistance(data707.DataRecords[data707.DataRecords.Count - 1].Longitude, data707.DataRecords[data707.DataRecords.Count - 1].Latitude, src.DataRecords[0].Longitude, src.DataRecords[0].Latitude);
                            if(bCandidatesSt)
                            {
                                // Earlier candidate: gap from its last point to the target's first
                                // point. Example: SearchDistance 3 gives a limit of 150, so a gap
                                // of 151.2 is rejected and 149.9 is kept.
                                if(nDist < dblDistStatusEnd)    continue;
                            }
                            else
                            {
                                // Later candidate: gap from the target's last point to its first
                                // point, with the same limit.
                                if(nDist < dblDistEndStatus)    continue;
                            }
                        }

                        // 条件に該当するデータを登録する
                        measureList.Add(m707List[i]);

                        //単発検索は１件まで表示
                        if(nMaxDistance == 0)
                            return;
                    }
                }

            }
        }

        /// <summary>
        /// 結合登録を実施
        /// </summary>
        public bool JoinMeasure()
        {
            // 結合先が選択されているかチェック
            MessageDispInfo msgDispInfo = new MessageDispInfo();
            // Nothing is selected either before the first pick or after a refresh dropped the
            // selection; the user is told and nothing changes.
            if(selectedMeasureInfo == null)
            {
                // 計測結合対象を選択して下さい。
                msgDispInfo.MessageId = CommonConstants.NoSelectionMessageId;
                commonLibrary.ShowMessage(msgDispInfo);
                return false;
            }

            // 結合するか確認する
            msgDispInfo.MessageId = CommonConstants.JoinConfirmMessageId;
            // Anything but Ok, including a cancel, leaves the data untouched.
            if(commonLibrary.ShowMessage(msgDispInfo) != FrmResults.Ok)
            {
                //戻る場合
                return false;
            }

            // 計測データを結合
            Join707Data(M707Target, selectedMeasureInfo);

            // 結合候補を更新
            SearchJoinMeasureList();

            // 計測結合が完了
            msgDispInfo.MessageId = CommonConstants.JoinCompletedMessageId;
            commonLibrary.ShowMessage(msgDispInfo);

            // True is returned only after the merge and save have run.
            return true;
        }

        /// <summary>
        /// 707データを結合する
        /// </summary>
        /// <param name="target"></param>
        /// <param name="select"></param>
        private void Join707Data(MeasureInfo target, MeasureInfo select)
        {
            // The smaller numeric key is treated as the earlier recording, and long.Parse throws
            // on a non-numeric key. Example: target 200 and selection 150 go into
            // JoinMeasureInfo(select, target), so the selection's records come first and key 150
            // goes into target.MData707.
            if(long.Parse(target.MData707.Key) < long.Parse(select.MData707.Key))
            {
                //先行のデータに格納
                target.MData707 = JoinMeasureInfo(target, select);
            }
            else
            {
                //後行のデータに格納
                target.MData707 = JoinMeasureInfo(select, target);
            }

            // The merged data is always saved under the target MeasureInfo, whichever recording
            // came first; only the selection's file is deleted.
            xmlOperatorLibrary.SaveMeasureInfo(target);
            xmlOperatorLibrary.SaveProfileInfo(target.Profile);

            //結合候補ファイルを消す
            fileOperatorLibrary.DeleteMeasure(select.MeasureKey);

            // Set here so the following SearchJoinMeasureList and map drawing use the merged data.
            M707Target = target;

            // キーの入れ替えがあるかもしれないので MeasureKeyList も修正する
            if(this.appInfo.AppKeyInfo.MeasureKeyList != null)
            {
                // The deleted selection's key is replaced by the target's key only when it was in
                // the list, so the list does not keep a key whose file is gone.
                if(this.appInfo.AppKeyInfo.MeasureKeyList.Contains(select.MeasureKey))
                {
                    this.appInfo.AppKeyInfo.MeasureKeyList.Remove(select.MeasureKey);
                    this.appInfo.AppKeyInfo.MeasureKeyList.Add(target.MeasureKey);
                }
            }

            // The target's key becomes the current key for the rest of the application.
            this.appInfo.AppKeyInfo.MeasureKey = target.MeasureKey;
        }

        /// <summary>
        /// 707データを結合
        /// </summary>
        /// <param name="m707StData">先行データ</param>
        /// <param name="m707EdData">後続データ</param>
        private Data707 JoinMeasureInfo(MeasureInfo m707StData, MeasureInfo m707EdData)
        {
            // 基本情報をコピー
            Data707 json = m707StData.MData707.CopyBase();

            // Fresh lists, so nothing from the copied base records or display rows goes into the
            // merged result.
            json.DataRecords = new List<Data707Detail>();
            json.DataDisp = new List<Data707Disp>();

            // 明細データ登録
            int nId = 1;
            for(int i = 0 ; i < m707StData.MData707.DataRecords.Count ; i++)
            {
                // Records are cloned and renumbered, leaving both sources unchanged. Example: 3
                // earlier records and 2 later ones get Ids 1 to 5 in time order.
                Data707Detail detail = (Data707Detail)m707StData.MData707.DataRecords[i].Clone();
                detail.Id = nId;
                ++nId;
                json.DataRecords.Add(detail);
            }

            for(int i = 0 ; i < m707EdData.MData707.DataRecords.Count ; i++)
            {
                Data707Detail detail = (Data707Detail)m707EdData.MData707.DataRecords[i].Clone();
                detail.Id = nId;
                ++nId;
                json.DataRecords.Add(detail);
            }

            //Key入替
            json.Key = m707StData.MData707.Key;
            // Key and start come from the earlier recording; the end time is worked out again from
            // the merged records, not taken from either source.
            json.StartDateTime = m707StData.MData707.StartDateTime;
            json.EndDateTime = CommonXaiConnectUtil.GetEndDateTime(json);

            //計測距離を加算
            json.CumulativeMileage = m707StData.MData707.CumulativeMileage + m707EdData.MData707.CumulativeMileage;

            //画面表示用データ作成
            CommonXaiConnectUtil.SetShowData(ref json);

            // The display rows are rebuilt by SetShowData before the merged data is returned.
            return json;
        }

        /// <summary>
        /// 地図情報を取得
        /// </summary>
        /// <param name="m707Target"></param>
        /// <param name="m707Select"></param>
        /// <param name="m707ListSt"></param>
        /// <param name="m707ListEd"></param>
        /// <param name="strbOriginalList"></param>
        /// <param name="strbDefList"></param>
        /// <param name="strbMeasureList"></param>
        /// <param name="strbCntList"></param>
        private void GetMapDataString(MeasureInfo m707Target, MeasureInfo m707Select, ObservableCollection<MeasureInfo> m707ListSt, ObservableCollection<MeasureInfo> m707ListEd, StringBuilder strbOriginalList, StringBuilder strbDefList, StringBuilder strbMeasureList, StringBuilder strbCntList)
        {
            //点数を取得
            int nCnt = 0;

            //計測対象データの地図情報を作る
            GetMapDataString(m707Target, strbOriginalList);

            //選択欄の地図情報を作る
            GetMapDataString(m707Select, strbDefList);

            //結合候補の地図情報を作る
            if(m707ListSt != null)
            {
                // Both candidate lists write into one builder with one shared counter, so the
                // separators run on across both loops.
                for(int nLoop = 0 ; nLoop < m707ListSt.Count ; nLoop++)
                {
                    GetMapDataString(m707ListSt[nLoop], strbMeasureList, ref nCnt);
                }
            }

            if(m707ListEd != null)
            {
                for(int nLoop = 0 ; nLoop < m707ListEd.Count ; nLoop++)
                {
                    GetMapDataString(m707ListEd[nLoop], strbMeasureList, ref nCnt);
                }
            }
           
            // The preview join line is drawn under a fixed key and only when a candidate is
            // selected; otherwise the connect string stays empty.
            MeasureInfo mergeInfo = new MeasureInfo();
            mergeInfo.MeasureKey = CommonConstants.JoinLineKey;
            // The start times are compared as strings, and the earlier string is passed first to
            // GetMapDataJoin.
            if(m707Select != null)
            {
                //現在計測中と選択行の地図を結合した仮データを作る
                if(String.Compare(m707Target.MData707.StartDateTime, m707Select.MData707.StartDateTime) < 0)
                    mergeInfo.MData707 = GetMapDataJoin(m707Target, m707Select);
                else
                    mergeInfo.MData707 = GetMapDataJoin(m707Select, m707Target);

                // Draws the short joining segment: the last usable point of the earlier recording
                // to the first usable point of the later one.
                GetMapDataString(mergeInfo, strbCntList);
            }
        }

        /// <summary>
        /// 地図情報を取得(1データのみ)
        /// </summary>
        /// <param name="addInfo"></param>
        /// <param name="strb"></param>
        private void GetMapDataString(MeasureInfo addInfo, StringBuilder strb)
        {
            // A fresh counter per call, so each single-source string starts without a separator.
            int cnt = 0;
            GetMapDataString(addInfo, strb, ref cnt);
        }

        private void GetMapDataString(MeasureInfo addInfo, StringBuilder strb, ref int cnt)
        {
            // A null source, such as no selection, adds nothing to the builder.
            if(addInfo == null)
                return;

            // Each record with both coordinates non-zero becomes one node; the rest are skipped
            // silently.
            for(int j = 0 ; j < addInfo.MData707.DataRecords.Count ; j++)
            {
                Data707Detail data = addInfo.MData707.DataRecords[j];
                if((data.Longitude != 0) && (data.Latitude != 0))
                {
                    // The separator goes between nodes, never before the first; cnt carries that
                    // state across calls that share a builder.
                    if(cnt != 0)
                        strb.Append(CommonConstants.DataBorder);

                    cnt++;

                    strb.Append(CommonConstants.NodeBegin);
                    // The number is the record's 1-based position, not a count of drawn nodes.
                    // Example: if only records 1 and 3 have coordinates, nodes 1 and 3 are
                    // written.
                    strb.AppendFormat(CommonConstants.NodeMapData, data.Longitude, data.Latitude, addInfo.MeasureKey, (j + 1).ToString());
                    strb.Append(CommonConstants.NodeEnd);
                }
            }
        }

        /// <summary>
        /// 選択をされた結合候補とターゲットの結合予定地を定義
        /// </summary>
        /// <param name="targetMData707">計測中のMeasureInfo</param>
        /// <param name="selectedMData707">選択されたMeasureInfo</param>
        /// <returns></returns>
        private Data707 GetMapDataJoin(MeasureInfo targetMData707, MeasureInfo selectedMData707)
        {
            // The result holds only records and has between zero and two entries, depending on how
            // many usable points were found.
            Data707 data = new Data707();

            data.DataRecords = new List<Data707Detail>();

            // Searched backwards to find the last located point of the earlier recording.
            for(int j = targetMData707.MData707.DataRecords.Count - 1 ; j >= 0 ; j--)
            {
                Data707Detail tmp = targetMData707.MData707.DataRecords[j];
                if((tmp.Longitude != 0) && (tmp.Latitude != 0))
                {
                    // The record object itself is added, not a clone, so this preview shares its
                    // entries with the source data.
                    data.DataRecords.Add(tmp);
                    break;
                }
            }

            // Searched forwards to find the first located point of the later recording.
            for(int j = 0 ; j < selectedMData707.MData707.DataRecords.Count ; j++)
            {
                Data707Detail tmp = selectedMData707.MData707.DataRecords[j];
                if((tmp.Longitude != 0) && (tmp.Latitude != 0))
                {
                    data.DataRecords.Add(tmp);
                    break;
                }
            }

            return data;
        }
        #endregion

    }

}
