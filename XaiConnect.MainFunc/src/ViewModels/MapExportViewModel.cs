/*
 * Shows the first stored measurement on an embedded web-browser map and exports its detail records
 * as KML or GPX files. The constructor builds the map host and loads the record list through
 * GetMeasureList. It then writes the map HTML files and passes marker and line strings to the page
 * through DispMapList. GetMeasureList also stores the loaded measurement in M707Target, which the
 * KML point and alarm documents read; the track, route and GPX builders instead reload the
 * measurement by the first record's key. Both exports write a temporary file, copy it to the path
 * picked in a save dialog through ExportMeasureFile, then delete the temporary file, and every
 * coordinate list first passes through CreateLatLon, which fills zero coordinates from other
 * records.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using App.MeasureCharts;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.Common.Class;
using PeltaLio.XaiConnect.MainFunc.Class.Views;
using SharpKml.Base;
using SharpKml.Dom;
using SharpKml.Engine;
using Point = SharpKml.Dom.Point;
using Style = SharpKml.Dom.Style;
using Vector = SharpKml.Base.Vector;

namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels
{
    /// <summary>
    /// 地図エクスポート用ViewModel クラス
    /// </summary>
    public class MapExportViewModel : BaseViewModel
    {
        /// <summary>
        /// このアプリケーションの基本情報クラス
        /// </summary>
        protected AppInfo appInfo;

        /// <summary>
        /// XML処理クラス
        /// </summary>
        protected XmlOperatorLibrary xmlOperatorLibrary;

        /// <summary>
        /// ファイル処理クラス
        /// </summary>
        protected FileOperatorLibrary fileOperatorLibrary;

        /// <summary>
        /// 共通処理クラス
        /// </summary>
        private CommonLibrary commonLibrary;

        /// <summary>
        /// Webブラウザコントロール
        /// </summary>
        private WebBrowser wbMap;

        /// <summary>
        /// 地図ホスト用オブジェクト
        /// </summary>
        private MeasureMapHost mapHost;
        /// <summary>
        /// 地図ホスト用オブジェクトを取得（privateセット）
        /// </summary>
        public MeasureMapHost MapHost
        {
            // Created in the constructor; its MeasureRecords collection is cleared and refilled by
            // GetMeasureList and read by every export path through First().
            get { return this.mapHost; }
            private set { this.mapHost = value; }
        }

        /// <summary>
        /// URI文字列
        /// </summary>
        private String uri;
        /// <summary>
        /// URI文字列を取得（privateセット）
        /// </summary>
        public String Uri
        {
            // Local path of the map HTML file, built from the same folder and file name that the
            // constructor passes to MapFileExporter.ExportMapFiles.
            get { return this.uri; }
            private set { this.uri = value; }
        }

        /// <summary>
        /// 計測データ
        /// </summary>
        private MeasureInfo data707Target;
        /// <summary>
        /// 計測データを取得（privateセット）
        /// </summary>
        public MeasureInfo M707Target
        {
            // Set in GetMeasureList to the measurement loaded for the first key; when the key list
            // is empty it keeps its earlier value, which is null before any load.
            get { return this.data707Target; }
            private set { this.data707Target = value; }
        }

        /// <summary>
        /// MapExportViewModelクラスコンストラクタ
        /// </summary>
        /// <param name="appInfo">このアプリケーションの基本情報クラス</param>
        /// <param name="owner">オーナーウィンドウオブジェクト</param>
        /// <param name="page">MapExportPageオブジェクト</param>
        public MapExportViewModel(AppInfo appInfo, Window owner, MapExport page)
        {
            // 各種変数を初期化
            this.appInfo = appInfo;
            this.xmlOperatorLibrary = new XmlOperatorLibrary(this.appInfo);
            this.fileOperatorLibrary = new FileOperatorLibrary(this.appInfo);
            // Bound to the owner window and the map-export control id; every message dialog shown
            // by this class goes through this instance.
            this.commonLibrary = new CommonLibrary(this.appInfo, owner, CommonConst.CONTROL_ID_MEASURE_LIST_MAP_EXPORT);
            // Only the browser control is kept from the page; refreshMap runs the map script on
            // it.
            this.wbMap = page.mapBrowser;

            // 変数をクリア
            this.MapHost = new MeasureMapHost();

            // 地図サイズ
            this.MapHost.MapSize = 2;
            // MapSize and MapSelectMode get fixed values here and nothing else in this class
            // changes them.
            this.MapHost.MapSelectMode = 0;
            // The collection must exist before GetMeasureList runs, because that method clears it
            // first and then adds to it.
            this.MapHost.MeasureRecords = new System.Collections.ObjectModel.ObservableCollection<MeasureRecord>();
            // 計測一覧を再読込する
            GetMeasureList();

            // 地図用のファイルを出力してパスを取得する
            MapFileExporter.ExportMapFiles(this.appInfo.TerminalConfigInfo.HtmlFolderPath, MapConst.HTML_FILE_NAME);
            // The browser is meant to load this path, which points at the files written by
            // ExportMapFiles one line above.
            this.Uri = Path.Combine(this.appInfo.TerminalConfigInfo.HtmlFolderPath, MapConst.HTML_FILE_NAME);

            // 地図上に各種データを表示
            this.DispMapList();
        }

        /// <summary>
        /// 計測一覧を再読込する
        /// </summary>
        /// <param name="isSetSelect">選択状況を引き継ぐかどうか</param>
        public void GetMeasureList(Boolean isSetSelect = false)
        {
            // Clearing first makes repeated calls replace the list instead of appending to it.
            this.MapHost.MeasureRecords.Clear();

            // 計測データを取得する
            // 日付順で端末内に登録されてる計測データキー情報リストから計測情報を読み込む
            List<MeasureInfo> measureInfoList = new List<MeasureInfo>();
            // The loop breaks after its first pass, so only the first key of MeasureKeyList is
            // loaded and measureInfoList holds at most one entry; with an empty key list nothing
            // is loaded and MeasureRecords stays empty.
            foreach (string measureKey in this.appInfo.AppKeyInfo.MeasureKeyList)
            {
                // The loaded measurement is also kept in M707Target, where the KML point and alarm
                // documents read it.
                this.M707Target = this.xmlOperatorLibrary.LoadMeasureInfo(measureKey);
                measureInfoList.Add(this.M707Target);
                // 先頭の計測データのみ対象とする
                break;
            }

            // 読み込めない計測データがあったかどうかのフラグ
            Boolean isMessage = false;
            // 計測データのID初期値
            int recordID = 0;

            // 端末に格納されている計測情報リスト件数分処理を行う
            for (int i = 0; i < measureInfoList.Count; i++)
            {
                // A fresh record is created for each measurement, and TryLoadRecord fills it in
                // place through the ref parameter. Records whose DetectorType fails checkDataTypes
                // are skipped and get no Id.
                MeasureRecord record = new MeasureRecord(this.appInfo, false);
                // 計測情報を取得する
                MeasureInfo measureInfo = measureInfoList[i];

                // 測定器種別が対象の場合、データ一覧に追加する
                if (CommonXaiConnectUtil.checkDataTypes(measureInfo.Profile.DetectorType))
                {
                    MapFileExporter convert = new MapFileExporter();
                    // 計測情報に紐づく汚染箇所と計測データ・全体計測データ情報を取得する
                    if (!convert.TryLoadRecord(measureInfo, ref record))
                    {
                        // A failed load only raises the flag; the record is still numbered and
                        // added below, and one message covers all failures after the loop.
                        isMessage = true;
                    }
                    
                    // 計測一覧の計測ID
                    record.Id = recordID + 1;
                    // Ids are 1-based and count only the records that passed the detector type
                    // check.
                    recordID++;

                    // 選択状態で表示するかどうか
                    if (!String.IsNullOrEmpty(this.appInfo.AppKeyInfo.MeasureKey) && this.appInfo.AppKeyInfo.MeasureKey == record.MeasureKey)
                    {
                        // A record starts selected only when the app's current MeasureKey is
                        // non-empty and equal to the record's key; every other record is
                        // explicitly unselected.
                        record.IsSelect = true;
                    }
                    // 選択状態にしない
                    else
                    {
                        record.IsSelect = false;
                    }
                    // 計測一覧に追加
                    this.MapHost.MeasureRecords.Add(record);
                }
            }
            // 取得できない計測情報がある場合、メッセージを表示する
            if (isMessage)
            {
                // One message is shown however many loads failed.
                MessageDispInfo messageDispInfo = new MessageDispInfo();
                messageDispInfo.MessageId = MessageList.LDW_MSG_170076;
                this.commonLibrary.ShowMessage(messageDispInfo);
            }
        }

        /// <summary>
        /// 地図上に各種データを表示する
        /// </summary>
        public void DispMapList()
        {
            // A snapshot list is taken and wrapped in a new ObservableCollection, so
            // BuildGpsOutputs receives a separate collection object rather than
            // MapHost.MeasureRecords itself.
            List<MeasureRecord> mapDispRecords = this.MapHost.MeasureRecords.ToList();

            // 地図に表示するコントロールを生成する
            StringBuilder markerList = new StringBuilder();
            StringBuilder alarmLineList = new StringBuilder();
            StringBuilder lineList = new StringBuilder();
            StringBuilder flagList = new StringBuilder();
            MapFileExporter convert = new MapFileExporter();
            // BuildGpsOutputs fills the four StringBuilders passed to it; each builder then
            // becomes one MapHost property, so the argument order here has to line up with the
            // assignments below.
            convert.BuildGpsOutputs(new System.Collections.ObjectModel.ObservableCollection<MeasureRecord>(mapDispRecords), markerList, alarmLineList, lineList, flagList);

            // 地図上に各種データを表示
            this.MapHost.MakerList = CommonXaiConnectUtil.GetMapDataString(markerList);
            this.MapHost.LineList = CommonXaiConnectUtil.GetMapDataString(lineList);
            this.MapHost.AlarmLineList = CommonXaiConnectUtil.GetMapDataString(alarmLineList);
            this.MapHost.FlagList = CommonXaiConnectUtil.GetMapDataString(flagList);
            // The refresh runs only after all four map strings have been set on MapHost.
            refreshMap();
        }

        /// <summary>
        /// 地図画面をリフレッシュする
        /// </summary>
        private void refreshMap()
        {
            // The refresh is skipped while the browser holds no document, so calling DispMapList
            // before the page has loaded only updates MapHost.
            if (wbMap.Document != null)
            {
                wbMap.InvokeScript(MapConst.JAVA_INITIALIZE); // 地図初期化スクリプトを実行する
            }
        }


        /// <summary>
        /// KMLエクスポートを行う
        /// </summary>
        public void ExportKml()
        {
            MessageDispInfo messageDispInfo = new MessageDispInfo();
            // ExportKml needs at least one record in MapHost.MeasureRecords and a loaded
            // M707Target, because it reads First() and M707Target.MData707 without checks.
            String serialNo = this.MapHost.MeasureRecords.First().SerialNo; // シリアル番号
            // The KML key comes from M707Target, while ExportGpx reloads the measurement by the
            // first record's key instead.
            String key = this.M707Target.MData707.Key; // Key

            // デフォルトのファイル名
            string defaultFileName = this.fileOperatorLibrary.GetMeasureKmlFileName(serialNo, key);

            // kmlファイルエクスポート用のダイアログを表示する
            System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
            // The dialog opens in the folder remembered from the last KML export.
            FileUtil.SetInitialDirectory(dialog, this.appInfo.PreviousInfo.KmlSaveFolder); // 前回保存場所を元に初期表示のフォルダを決める
            dialog.FileName = defaultFileName;
            dialog.Filter = MapConst.KML_EXTENSION_INITIAL_SETTING_OF_FILE_EXPLORER;

            // エクスポートが指定されていない場合は戻る
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                // Cancelling returns before the wait cursor is set and before any file is written.
                return;
            }

            try
            {
                // The finally block restores the cursor even when writing or copying throws.
                Mouse.OverrideCursor = Cursors.Wait;

                // 一時ファイル名を決定する
                string tmpFileName = this.fileOperatorLibrary.GetTmpFileName(dialog.FileName);

                // The KML goes to a temporary name first and is copied to the chosen path
                // afterwards; ExportMeasureFile removes the temporary file either way.
                this.WriteKml(tmpFileName);

                // ファイルのエクスポートを実行する
                Boolean isSaveExport = this.ExportMeasureFile(dialog.FileName, tmpFileName);

                // 今回保存場所を前回保存場所として保存する
                this.appInfo.PreviousInfo.KmlSaveFolder = Path.GetDirectoryName(dialog.FileName);

                // エクスポートできた場合
                if (isSaveExport)
                {
                    // Only a successful copy shows message 140001, but the folder above is
                    // remembered whatever the result.
                    messageDispInfo.MessageId = MessageList.LDW_MSG_140001;
                    messageDispInfo.BeforeString = MapConst.MEASURE_MAP_EXPORT_DATA_NAME;
                    messageDispInfo.AfterString = CommonString.DATA_NAME_KML;
                    this.commonLibrary.ShowMessage(messageDispInfo); // 出力したことを知らせるダイアログを表示する
                }
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }

        }

        // KMLを出力する
        private void WriteKml(String fileName)
        {
            // KML作成クラス
            Kml kml = new Kml();
            // The four documents are added in a fixed order (points, alarm markers, track lines,
            // route lines) under one Folder, which becomes the KML root feature.
            Folder folder = new Folder();

            // ポイントを追加
            Document point = CreatePointFolder();
            folder.AddFeature(point);

            // 濃度ラインを追加
            Document alarmLine = CreateAlarmLineFolder();
            folder.AddFeature(alarmLine);

            // 進行方向ポイントを追加
            Document trackPoint = CreateTrackPointFolder();
            folder.AddFeature(trackPoint);

            // ルートを追加
            Document routeLine = CreateRouteLineFolder();
            folder.AddFeature(routeLine);

            kml.Feature = folder;

            // kml出力
            Serializer serializer = new Serializer();
            serializer.Serialize(kml);
            // kmlをコレクションにまとめてkmz(zip圧縮された形態)にして出力
            KmlFile kmzFile = KmlFile.Create(kml, true);
            // File.OpenWrite opens or creates the temporary file, and the using block closes the
            // stream after KmlFile.Save has written to it.
            using (var stream = System.IO.File.OpenWrite(fileName))
            {
                kmzFile.Save(stream);
            }
        }

        /// <summary>
        /// ポイントのドキュメントを作成する
        /// </summary>
        /// <returns>ポイントのドキュメント</returns>
        private Document CreatePointFolder()
        {
            // Builds one placemark per detail record, named by its alert time and described by the
            // tagged text from GetLinePointMarkerDescription.
            Document point = new Document();
            // The document is named after the measurement's start date-time string taken from
            // M707Target.
            point.Name = this.M707Target.MData707.StartDateTime;
            // Both the document and each placemark start hidden, so KML viewers show the raw
            // points only when the user turns them on.
            point.Visibility = false;
            // AddStyleMap registers the point style map on this document; the placemarks below
            // refer to it through MapConst.KML_POINT_STYLE_NAME.
            this.AddStyleMap(point);  // ポイントのスタイル設定
            // 計測ポイントを作成する
            foreach (Data707Detail data in CreateLatLon(this.M707Target.MData707.DataRecords))
            {
                // 座標情報を作る
                Vector vector = new Vector(data.Latitude, data.Longitude);
                // SharpKml's Vector takes latitude first; altitude 0 together with ClampToGround
                // keeps each point on the terrain.
                vector.Altitude = 0.0;
                // スタイルを設定する
                Point p = new Point();
                p.Coordinate = vector;
                p.AltitudeMode = AltitudeMode.ClampToGround;
                Placemark placemark = new Placemark();
                placemark.Visibility = false;
                placemark.Name = data.AlertTime;
                placemark.StyleUrl = new Uri(MapConst.KML_POINT_STYLE_NAME, UriKind.Relative);
                placemark.Geometry = p;
                placemark.Description = new Description();
                placemark.Description.Text = GetLinePointMarkerDescription(data);
                point.AddFeature(placemark);
            }
            return point;
        }

        /// <summary>
        /// 汚染箇所（濃度ライン）のドキュメントを作成する
        /// </summary>
        /// <returns>汚染箇所ラインのドキュメント</returns>
        private Document CreateAlarmLineFolder()
        {
            Document alarmLine = new Document();
            alarmLine.Name = MapConst.MEASURE_MAP_EXPORT_FOLDER_NAME_ALARM_LINE;
            alarmLine.Visibility = true;

            // 濃度マーカーのスタイル設定を行う
            this.SetAlarmLine(alarmLine, CommonEnum.KmlLine707.RangeS);
            // Style maps for RangeS, RangeL and RangeH are registered on the document before any
            // placemark refers to them by name.
            this.SetAlarmLine(alarmLine, CommonEnum.KmlLine707.RangeL);
            this.SetAlarmLine(alarmLine, CommonEnum.KmlLine707.RangeH);

            // 濃度マーカーを作成する
            foreach (Data707Detail data in CreateLatLon(this.M707Target.MData707.DataRecords))
            {
                // Only records with AlarmFlag equal to 1 become markers; all other records are
                // skipped.
                if(data.AlarmFlag == 1)
                {
                    Point p = new Point();
                    p.Coordinate = new Vector(data.Latitude, data.Longitude);
                    // Marker height is the concentration level times the configured KML height
                    // factor, measured from the ground; e.g. level 12 with factor 10 places the
                    // marker 120 metres above the terrain.
                    p.Coordinate.Altitude = data.ConcentrationLevel * this.appInfo.AppConfigInfo.KmlInfo.HeightExp;
                    p.AltitudeMode = AltitudeMode.RelativeToGround;
                    String pointMarkerName = GetGraphLinePointMarkername(data);
                    // The range number is cast to KmlLine707 by value and combined with the style
                    // suffix. This gives the same name that SetAlarmLine used as the style map id,
                    // so each marker's icon follows its range.
                    String graphStyleName = GetGraphName((CommonEnum.KmlLine707)data.Range, MapConst.MEASURE_MAP_EXPORT_KML_STYLE_SUFFIX);
                    Placemark placemark = new Placemark();
                    placemark.Visibility = true;
                    placemark.Name = pointMarkerName;
                    placemark.StyleUrl = new Uri(MapConst.HASH + graphStyleName, UriKind.Relative);
                    placemark.Geometry = p;
                    placemark.Description = new Description();
                    // The description repeats the marker name, then the concentration delimiter,
                    // then the level.
                    placemark.Description.Text = pointMarkerName + MapConst.DELIMITER_CONCENTRATION + data.ConcentrationLevel.ToString();
                    alarmLine.AddFeature(placemark);
                }
            }
            return alarmLine;
        }

        /// <summary>
        /// 進行方向ポイント（進行方向ライン）のドキュメントを作成する
        /// </summary>
        /// <returns>進行方向ポイントのドキュメント</returns>
        private Document CreateTrackPointFolder()
        {
            Document trackPoint = new Document();
            trackPoint.Name = MapConst.MEASURE_MAP_EXPORT_FOLDER_NAME_TRACK_POINT;
            trackPoint.Visibility = true;

            // 棒グラフラインのスタイル設定を行う
            this.SetGraphLine(trackPoint, CommonEnum.KmlLine707.RangeS);
            // Line style maps for the three ranges are registered here; CreateLineString refers to
            // them by name.
            this.SetGraphLine(trackPoint, CommonEnum.KmlLine707.RangeL);
            this.SetGraphLine(trackPoint, CommonEnum.KmlLine707.RangeH);

            // 棒グラフラインを作成する
            LineString lineString = new LineString();
            // A single LineString is reused for every segment and cleared after each placemark is
            // emitted.
            lineString.Coordinates = new CoordinateCollection();
            // 選択した計測データを取得する
            MeasureInfo measureInfo = this.xmlOperatorLibrary.LoadMeasureInfo(
                this.MapHost.MeasureRecords.First().MeasureKey);
            // The track is built from a fresh load of the first record's measurement, not from
            // M707Target.
            List<Data707Detail> dataList = CreateLatLon(measureInfo.MData707.DataRecords);

            // レンジが変わるごとに線を区切って出力する
            CommonEnum.Range707 range = CommonEnum.Range707.S;
            // Trace with ranges S, S, L, L, H: both S points are added. At the first L, that L
            // point is appended to close the S segment, which is emitted with three points; the
            // list is then cleared, range becomes L, and the same L point starts the next segment.
            // The H record closes the L segment the same way, leaving a final segment with only
            // the H point, which the count check below drops.
            foreach (Data707Detail data in dataList)
            {
                // これまでの線とレンジが異なる場合
                if (lineString.Coordinates.Count >= 1 &&  range != (CommonEnum.Range707)data.Range)
                {
                    // 1つ前の区切りの座標どうしを重なるようにする
                    lineString.Coordinates.Add(new Vector(data.Latitude, data.Longitude, data.ConcentrationLevel * this.appInfo.AppConfigInfo.KmlInfo.HeightExp));

                    // スタイルを設定する
                    Placemark placemark = this.CreateLineString(range, lineString);
                    // A clone is added because the placemark still refers to lineString, which is
                    // cleared and refilled right after.
                    trackPoint.AddFeature(placemark.Clone());

                    lineString.Coordinates.Clear(); // リストの中身を空にする

                    // これから作る線のレンジを更新する
                    range = (CommonEnum.Range707)data.Range;
                }

                // 進行方向の軸をリストに格納する
                lineString.Coordinates.Add(new Vector(data.Latitude, data.Longitude, data.ConcentrationLevel * this.appInfo.AppConfigInfo.KmlInfo.HeightExp));
            }

            // 最後の区切りの線を作成する
            if (lineString.Coordinates.Count > 1)
            {
                // スタイルを設定する
                Placemark placemark = this.CreateLineString(range, lineString);
                // A trailing segment is emitted only when it has at least two points, since a
                // single point cannot form a line.
                trackPoint.AddFeature(placemark.Clone());
            }

            return trackPoint;
        }

        /// <summary>
        /// ルートのドキュメントを作成する
        /// </summary>
        /// <returns>ルートのドキュメント</returns>
        private Document CreateRouteLineFolder()
        {
            Document routeLine = new Document();
            routeLine.Name = MapConst.MEASURE_MAP_EXPORT_FOLDER_NAME_ROUTE_LINE;
            routeLine.Visibility = true;

            // 棒グラフラインのスタイル設定を行う
            this.SetGraphLine(routeLine, CommonEnum.KmlLine707.Over4);

            // 棒グラフラインを作成する
            LineString lineString = new LineString();
            // Only the Over4 line style is registered here, because every route segment uses it.
            lineString.Coordinates = new CoordinateCollection();
            // 選択した計測データを取得する
            MeasureInfo measureInfo = this.xmlOperatorLibrary.LoadMeasureInfo(
                this.MapHost.MeasureRecords.First().MeasureKey);
            // Like the track, the route reloads the measurement by the first record's key.
            List<Data707Detail> dataList = CreateLatLon(measureInfo.MData707.DataRecords);

            // 4[Km/h]以上の区間を線として出力する
            foreach (Data707Detail data in dataList)
            {
                // A SpeedWheel of 4 or more marks a moving section. E.g. speeds 5, 6, 2, 3, 7 give
                // one line made of the two fast points plus the point at speed 2; speed 3 adds
                // nothing, and the lone point at 7 is dropped by the final check.
                Boolean isOver4 = data.SpeedWheel >= 4;

                // 4[Km/h]未満になった場合
                if (lineString.Coordinates.Count >= 1 && !isOver4)
                {
                    // 1つ前の区切りの座標どうしを重なるようにする
                    lineString.Coordinates.Add(new Vector(data.Latitude, data.Longitude, 0));
                    // スタイルを設定する
                    Placemark placemark = this.CreateLineString(lineString);
                    // The slow point is appended before the placemark is built, so the drawn line
                    // reaches the position where the speed fell below 4.
                    routeLine.AddFeature(placemark.Clone());
                    lineString.Coordinates.Clear();
                }

                // Slow records are otherwise skipped, so stretches between moving sections are not
                // drawn.
                if (isOver4)
                {
                    //4[Km/h]以上の場合、軸をリストに格納する
                    lineString.Coordinates.Add(new Vector(data.Latitude, data.Longitude, 0));
                }
            }

            // 区切りの線を作成する
            if (lineString.Coordinates.Count > 1)
            {
                // スタイルを設定する
                Placemark placemark = this.CreateLineString(lineString);
                // As with the track, a trailing section needs at least two points to be emitted.
                routeLine.AddFeature(placemark.Clone());
            }

            return routeLine;
        }

        /// <summary>
        /// 棒グラフライン共通スタイルを追加する
        /// </summary>
        /// <param name="document">ドキュメント</param>
        /// <param name="range">レンジ倍率変更</param>
        private void SetGraphLine(Document document, CommonEnum.KmlLine707 range)
        {
            // Color32 takes its values in alpha, blue, green, red order, matching the A, B, G and
            // R config fields passed below.
            Color32 lineColor = new Color32();
            Color32 polygonColor = new Color32();
            Double lineWidth = 1;
            // The name comes from GetGraphName with the line suffix, the same call
            // CreateLineString makes, so placemarks and styles share one name per range.
            String styleName = this.GetGraphName(range, MapConst.MEASURE_MAP_EXPORT_KML_LINE_SUFFIX);
            // レンジ倍率変更で指定した内容でスタイル設定を行う
            switch (range)
            {
                case CommonEnum.KmlLine707.RangeS:
                    lineColor = new Color32(this.appInfo.AppConfigInfo.KmlInfo.RangeSLineColorA, this.appInfo.AppConfigInfo.KmlInfo.RangeSLineColorB, this.appInfo.AppConfigInfo.KmlInfo.RangeSLineColorG, this.appInfo.AppConfigInfo.KmlInfo.RangeSLineColorR);
                    polygonColor = new Color32(this.appInfo.AppConfigInfo.KmlInfo.RangeSPolygonColorA, this.appInfo.AppConfigInfo.KmlInfo.RangeSPolygonColorB, this.appInfo.AppConfigInfo.KmlInfo.RangeSPolygonColorG, this.appInfo.AppConfigInfo.KmlInfo.RangeSPolygonColorR);
                    lineWidth = this.appInfo.AppConfigInfo.KmlInfo.RangeSLineWidth;
                    break;
                case CommonEnum.KmlLine707.RangeL:
                    lineColor = new Color32(this.appInfo.AppConfigInfo.KmlInfo.RangeLLineColorA, this.appInfo.AppConfigInfo.KmlInfo.RangeLLineColorB, this.appInfo.AppConfigInfo.KmlInfo.RangeLLineColorG, this.appInfo.AppConfigInfo.KmlInfo.RangeLLineColorR);
                    polygonColor = new Color32(this.appInfo.AppConfigInfo.KmlInfo.RangeLPolygonColorA, this.appInfo.AppConfigInfo.KmlInfo.RangeLPolygonColorB, this.appInfo.AppConfigInfo.KmlInfo.RangeLPolygonColorG, this.appInfo.AppConfigInfo.KmlInfo.RangeLPolygonColorR);
                    lineWidth = this.appInfo.AppConfigInfo.KmlInfo.RangeLLineWidth;
                    break;
                case CommonEnum.KmlLine707.RangeH:
                    lineColor = new Color32(this.appInfo.AppConfigInfo.KmlInfo.RangeHLineColorA, this.appInfo.AppConfigInfo.KmlInfo.RangeHLineColorB, this.appInfo.AppConfigInfo.KmlInfo.RangeHLineColorG, this.appInfo.AppConfigInfo.KmlInfo.RangeHLineColorR);
                    polygonColor = new Color32(this.appInfo.AppConfigInfo.KmlInfo.RangeHPolygonColorA, this.appInfo.AppConfigInfo.KmlInfo.RangeHPolygonColorB, this.appInfo.AppConfigInfo.KmlInfo.RangeHPolygonColorG, this.appInfo.AppConfigInfo.KmlInfo.RangeHPolygonColorR);
                    lineWidth = this.appInfo.AppConfigInfo.KmlInfo.RangeHLineWidth;
                    break;
                case CommonEnum.KmlLine707.Over4:
                    lineColor = new Color32(this.appInfo.AppConfigInfo.KmlInfo.Over4LineColorA, this.appInfo.AppConfigInfo.KmlInfo.Over4LineColorB, this.appInfo.AppConfigInfo.KmlInfo.Over4LineColorG, this.appInfo.AppConfigInfo.KmlInfo.Over4LineColorR);
                    polygonColor = new Color32(this.appInfo.AppConfigInfo.KmlInfo.Over4PolygonColorA, this.appInfo.AppConfigInfo.KmlInfo.Over4PolygonColorB, this.appInfo.AppConfigInfo.KmlInfo.Over4PolygonColorG, this.appInfo.AppConfigInfo.KmlInfo.Over4PolygonColorR);
                    lineWidth = this.appInfo.AppConfigInfo.KmlInfo.Over4LineWidth;
                    break;
                default:
                    // Values without their own config fall back to an opaque grey line of width 1
                    // and a polygon with alpha 127, about half opacity.
                    lineColor = new Color32(255, 100, 100, 100);
                    polygonColor = new Color32(127, 100, 100, 100);
                    lineWidth = 1;
                    break;

            }

            //スタイルを作成する
            Style styleNormal = new Style();
            // The normal and highlight styles built here are identical apart from their id suffix.
            styleNormal.Id = styleName + MapConst.MEASURE_MAP_EXPORT_KML_NORMAL_SUFFIX;
            styleNormal.Line = new LineStyle();
            styleNormal.Line.Color = lineColor;
            styleNormal.Line.Width = lineWidth;
            styleNormal.Polygon = new PolygonStyle();
            styleNormal.Polygon.Color = polygonColor;

            Style styleHighlight = new Style();
            styleHighlight.Id = styleName + MapConst.MEASURE_MAP_EXPORT_KML_HIGHLIGHT_SUFFIX;
            styleHighlight.Line = new LineStyle();
            styleHighlight.Line.Color = lineColor;
            styleHighlight.Line.Width = lineWidth;
            styleHighlight.Polygon = new PolygonStyle();
            styleHighlight.Polygon.Color = polygonColor;

            StyleMapCollection styleMap = new StyleMapCollection();
            // The style map takes the bare name, and its normal and highlight pairs point to the
            // two styles by HASH plus each style id.
            styleMap.Id = styleName;
            Pair pairNormal = new Pair();
            pairNormal.State = StyleState.Normal;
            pairNormal.StyleUrl = new Uri(MapConst.HASH + styleName + MapConst.MEASURE_MAP_EXPORT_KML_NORMAL_SUFFIX, UriKind.Relative);
            Pair pairHighlight = new Pair();
            pairHighlight.State = StyleState.Highlight;
            pairHighlight.StyleUrl = new Uri(MapConst.HASH + styleName + MapConst.MEASURE_MAP_EXPORT_KML_HIGHLIGHT_SUFFIX, UriKind.Relative);

            styleMap.Add(pairNormal);
            styleMap.Add(pairHighlight);

            // スタイルを追加
            document.AddStyle(styleMap);
            document.AddStyle(styleNormal);
            document.AddStyle(styleHighlight);
        }

        /// <summary>
        /// 汚染箇所（濃度ライン）用マーカー共通スタイルを追加する
        /// </summary>
        /// <param name="document">ドキュメント</param>
        /// <param name="range">レンジ倍率変更</param>
        private void SetAlarmLine(Document document, CommonEnum.KmlLine707 range)
        {
            String folderPath = MapConst.MEASURE_MAP_ALARM_ICON_FOLDER;
            // Uses the style suffix, which matches the name CreateAlarmLineFolder computes for
            // each marker.
            String styleName = this.GetGraphName(range, MapConst.MEASURE_MAP_EXPORT_KML_STYLE_SUFFIX);
            System.Uri iconUri;
            System.Uri listIconUri;
            // レンジ倍率変更で指定した内容でアイコンを決める
            switch (range)
            {
                case CommonEnum.KmlLine707.RangeS:
                    // System.Uri without a UriKind needs an absolute URI, so the folder constant
                    // plus each icon file name must form one or the constructor throws
                    // UriFormatException.
                    iconUri = new System.Uri(folderPath + MapConst.MEASURE_MAP_ALARM_ICON_S);
                    listIconUri = new System.Uri(folderPath + MapConst.MEASURE_MAP_ALARM_LIST_ICON_S);
                    break;
                case CommonEnum.KmlLine707.RangeL:
                    iconUri = new System.Uri(folderPath + MapConst.MEASURE_MAP_ALARM_ICON_L);
                    listIconUri = new System.Uri(folderPath + MapConst.MEASURE_MAP_ALARM_LIST_ICON_L);
                    break;
                case CommonEnum.KmlLine707.RangeH:
                    iconUri = new System.Uri(folderPath + MapConst.MEASURE_MAP_ALARM_ICON_H);
                    listIconUri = new System.Uri(folderPath + MapConst.MEASURE_MAP_ALARM_LIST_ICON_H);
                    break;
                default:
                    iconUri = new System.Uri(folderPath + MapConst.MEASURE_MAP_ALARM_ICON_UNDEFINED);
                    listIconUri = new System.Uri(folderPath + MapConst.MEASURE_MAP_ALARM_LIST_ICON_UNDEFINED);
                    break;
            }

            // スタイルを作成する
            Style styleNormal = this.CreateIconStyle(document, styleName + MapConst.MEASURE_MAP_EXPORT_KML_NORMAL_SUFFIX, iconUri, listIconUri, 0.6);
            // The highlight icon is drawn at 0.8 scale against 0.6 in the normal state; this is
            // the only difference between the two styles.
            Style styleHighlight = this.CreateIconStyle(document, styleName + MapConst.MEASURE_MAP_EXPORT_KML_HIGHLIGHT_SUFFIX, iconUri, listIconUri, 0.8);

            StyleMapCollection styleMap = new StyleMapCollection();
            styleMap.Id = styleName;
            Pair pairNormal = new Pair();
            pairNormal.State = StyleState.Normal;
            pairNormal.StyleUrl = new Uri(MapConst.HASH + styleName + MapConst.MEASURE_MAP_EXPORT_KML_NORMAL_SUFFIX, UriKind.Relative);
            Pair pairHighlight = new Pair();
            pairHighlight.State = StyleState.Highlight;
            pairHighlight.StyleUrl = new Uri(MapConst.HASH + styleName + MapConst.MEASURE_MAP_EXPORT_KML_HIGHLIGHT_SUFFIX, UriKind.Relative);

            styleMap.Add(pairNormal);
            styleMap.Add(pairHighlight);

            // スタイルを追加
            document.AddStyle(styleMap);
            document.AddStyle(styleNormal);
            document.AddStyle(styleHighlight);

        }

        /// <summary>
        /// アイコン付きのスタイルを作成する
        /// </summary>
        /// <param name="document">ドキュメント</param>
        /// <param name="styleId">スタイルID</param>
        /// <param name="iconUri">アイコンのURI</param>
        /// <param name="listIconUri">一覧用アイコンのURI</param>
        /// <param name="scale">アイコンの倍率</param>
        /// <returns>スタイル</returns>
        private Style CreateIconStyle(Document document, String styleId, System.Uri iconUri, System.Uri listIconUri, Double scale)
        {
            Style style = new Style();
            style.Id = styleId;
            style.Icon = new IconStyle();
            style.Icon.Icon = new IconStyle.IconLink(iconUri);
            style.Icon.Scale = scale;
            style.Icon.Hotspot = new Hotspot();
            // The hotspot is fixed at 32 pixels from the left and 1 pixel up from the bottom of
            // the icon image.
            style.Icon.Hotspot.X = 32;
            style.Icon.Hotspot.Y = 1;
            style.Icon.Hotspot.XUnits = Unit.Pixel;
            style.Icon.Hotspot.YUnits = Unit.Pixel;
            style.Label = new LabelStyle();
            style.Label.Scale = 0.6;
            // Labels are drawn at 0.6 scale in opaque blue, going by the alpha, blue, green, red
            // order of Color32.
            style.Label.Color = new Color32(255, 255, 0, 0);
            style.List = new ListStyle();
            ItemIcon itemIcon = new ItemIcon();
            // The list icon is a separate image, shown next to the feature in a viewer's list
            // pane.
            itemIcon.Href = listIconUri;
            style.List.AddItemIcon(itemIcon);
            return style;
        }

        /// <summary>
        /// スタイルと線名を作成する
        /// </summary>
        /// <param name="range">レンジ倍率変更</param>
        /// <param name="suffix">接尾辞</param>
        /// <returns>スタイル名</returns>
        private String GetGraphName(CommonEnum.KmlLine707 range, String suffix)
        {
            String styleName = MapConst.MEASURE_MAP_EXPORT_KML_ALARM_LINE;
            switch (range)
            {
                case CommonEnum.KmlLine707.RangeS:
                    styleName = MapConst.MEASURE_MAP_EXPORT_KML_ALARM_LINE_S;
                    break;
                case CommonEnum.KmlLine707.RangeL:
                    styleName = MapConst.MEASURE_MAP_EXPORT_KML_ALARM_LINE_L;
                    break;
                case CommonEnum.KmlLine707.RangeH:
                    styleName = MapConst.MEASURE_MAP_EXPORT_KML_ALARM_LINE_H;
                    break;
                case CommonEnum.KmlLine707.Over4:
                    styleName = MapConst.MEASURE_MAP_EXPORT_KML_ALARM_LINE_OVER4;
                    break;
                default:
                    styleName = MapConst.MEASURE_MAP_EXPORT_KML_ALARM_LINE;
                    break;
            }
            // The result is the style map prefix constant, then the caller's suffix, then the
            // range part; e.g. RangeL with the line suffix gives MEASURE_MAP_KML_STYLEMAP_SUFFIX +
            // MEASURE_MAP_EXPORT_KML_LINE_SUFFIX + MEASURE_MAP_EXPORT_KML_ALARM_LINE_L. Values
            // outside the four named members use MEASURE_MAP_EXPORT_KML_ALARM_LINE.
            return MapConst.MEASURE_MAP_KML_STYLEMAP_SUFFIX + suffix + styleName;
        }

        /// <summary>
        /// ポイントマーカー共通スタイルを追加する
        /// </summary>
        /// <param name="document">ドキュメント</param>
        private void AddStyleMap(Document document)
        {
            String url = MapConst.MEASURE_MAP_MARKER_FOLDER;

            // スタイルを作成する
            Style styleNormal = new Style();
            styleNormal.Id = MapConst.MEASURE_MAP_KML_STYLEMAP_POINT_NORMAL;
            styleNormal.Icon = new IconStyle();
            styleNormal.Icon.Icon = new IconStyle.IconLink(new System.Uri(url + MapConst.MEASURE_MAP_MARKER_POINT + MapConst.IMAGE_EXTENSION));
            // Normal point icons use scale 0.7 and highlighted ones 0.8; both share the same image
            // and a hotspot 32 pixels right and 1 pixel up.
            styleNormal.Icon.Scale = 0.7;
            styleNormal.Icon.Hotspot = new Hotspot();
            styleNormal.Icon.Hotspot.X = 32;
            styleNormal.Icon.Hotspot.Y = 1;
            styleNormal.Icon.Hotspot.XUnits = Unit.Pixel;
            styleNormal.Icon.Hotspot.YUnits = Unit.Pixel;
            styleNormal.Label = new LabelStyle();
            styleNormal.Label.Scale = 0.6;

            Style styleHighlight = new Style();
            styleHighlight.Id = MapConst.MEASURE_MAP_KML_STYLEMAP_POINT_HIGHLIGHT;
            styleHighlight.Icon = new IconStyle();
            styleHighlight.Icon.Icon = new IconStyle.IconLink(new System.Uri(url + MapConst.MEASURE_MAP_MARKER_POINT + MapConst.IMAGE_EXTENSION));
            styleHighlight.Icon.Scale = 0.8;
            styleHighlight.Icon.Hotspot = new Hotspot();
            styleHighlight.Icon.Hotspot.X = 32;
            styleHighlight.Icon.Hotspot.Y = 1;
            styleHighlight.Icon.Hotspot.XUnits = Unit.Pixel;
            styleHighlight.Icon.Hotspot.YUnits = Unit.Pixel;
            styleHighlight.Label = new LabelStyle();
            styleHighlight.Label.Scale = 0.6;

            StyleMapCollection styleMap = new StyleMapCollection();
            // The style map id is MEASURE_MAP_KML_STYLEMAP_POINT, and its two pairs reference the
            // normal and highlight ids with the HASH prefix.
            styleMap.Id = MapConst.MEASURE_MAP_KML_STYLEMAP_POINT;
            Pair pairNormal = new Pair();
            pairNormal.State = StyleState.Normal;
            pairNormal.StyleUrl = new Uri(MapConst.HASH + MapConst.MEASURE_MAP_KML_STYLEMAP_POINT_NORMAL, UriKind.Relative);
            Pair pairHighlight = new Pair();
            pairHighlight.State = StyleState.Highlight;
            pairHighlight.StyleUrl = new Uri(MapConst.HASH + MapConst.MEASURE_MAP_KML_STYLEMAP_POINT_HIGHLIGHT, UriKind.Relative);

            styleMap.Add(pairNormal);
            styleMap.Add(pairHighlight);

            // スタイルを追加
            document.AddStyle(styleMap);
            document.AddStyle(styleNormal);
            document.AddStyle(styleHighlight);

        }

        /// <summary>
        /// 進行方向ライン用の線を作成する
        /// </summary>
        /// <param name="range">レンジ倍率変更</param>
        /// <param name="lineString">線情報</param>
        private Placemark CreateLineString(CommonEnum.Range707 range, LineString lineString)
        {
            // The Range707 value is cast to KmlLine707 by its numeric value, so the two enums must
            // number S, L and H alike for the name to match a style registered by SetGraphLine.
            String styleName = this.GetGraphName((CommonEnum.KmlLine707)range, MapConst.MEASURE_MAP_EXPORT_KML_LINE_SUFFIX);
            // Extrude with RelativeToGround drops a wall from each vertex to the terrain, so the
            // track reads as a bar graph whose height follows the concentration.
            lineString.Extrude = true;
            lineString.Tessellate = true;
            lineString.AltitudeMode = AltitudeMode.RelativeToGround;

            Placemark placemark = new Placemark();
            placemark.Name = styleName;
            placemark.StyleUrl = new Uri(MapConst.HASH + styleName, UriKind.Relative);
            // The placemark holds the LineString that the caller keeps reusing, which is why
            // callers add a clone.
            placemark.Geometry = lineString;
            return placemark;
        }

        /// <summary>
        /// ルートライン用の線を作成する
        /// </summary>
        /// <param name="lineString">線情報</param>
        private Placemark CreateLineString(LineString lineString)
        {
            // Every route segment uses the Over4 line style.
            String styleName = this.GetGraphName(CommonEnum.KmlLine707.Over4, MapConst.MEASURE_MAP_EXPORT_KML_LINE_SUFFIX);
            lineString.Extrude = true;
            lineString.Tessellate = true;
            // ClampToGround places the line on the terrain and ignores the zero altitudes, so
            // extrusion adds no visible height.
            lineString.AltitudeMode = AltitudeMode.ClampToGround;

            Placemark placemark = new Placemark();
            placemark.Name = styleName;
            placemark.StyleUrl = new Uri(MapConst.HASH + styleName, UriKind.Relative);
            placemark.Geometry = lineString;
            return placemark;
        }

        #region GPXエクスポート

        /// <summary>
        /// GPXエクスポートを行う
        /// </summary>
        public void ExportGpx()
        {
            MessageDispInfo messageDispInfo = new MessageDispInfo();

            // 選択した計測データを取得する
            MeasureInfo measureInfo = this.xmlOperatorLibrary.LoadMeasureInfo(
                this.MapHost.MeasureRecords.First().MeasureKey);

            // Unlike ExportKml, the key comes from a measurement freshly loaded by the first
            // record's key; at least one record is still needed for First().
            String serialNo = this.MapHost.MeasureRecords.First().SerialNo; // シリアル番号
            String key = measureInfo.MData707.Key; // Key

            // デフォルトのファイル名
            string defaultFileName = this.fileOperatorLibrary.GetMeasureGpxFileName(serialNo, key);

            // gpxファイルエクスポート用のダイアログを表示する
            System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
            // Uses its own folder remembered from the last GPX export, kept separately from the
            // KML one.
            FileUtil.SetInitialDirectory(dialog, this.appInfo.PreviousInfo.GpxSaveFolder); // 前回保存場所を元に初期表示のフォルダを決める
            dialog.FileName = defaultFileName;
            dialog.Filter = MapConst.GPX_EXTENSION_INITIAL_SETTING_OF_FILE_EXPLORER;

            // エクスポートが指定されていない場合は戻る
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                // Cancelling returns before the cursor change or any file work.
                return;
            }

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // 一時ファイル名を決定する
                string tmpFileName = this.fileOperatorLibrary.GetTmpFileName(dialog.FileName);

                // The GPX follows the same sequence as the KML export: temporary file, copy, then
                // cleanup.
                this.WriteGpx(tmpFileName);

                // ファイルのエクスポートを実行する
                Boolean isSaveExport = this.ExportMeasureFile(dialog.FileName, tmpFileName);

                // 今回保存場所を前回保存場所として保存する
                this.appInfo.PreviousInfo.GpxSaveFolder = Path.GetDirectoryName(dialog.FileName);

                // エクスポートできた場合
                if (isSaveExport)
                {
                    messageDispInfo.MessageId = MessageList.LDW_MSG_140001;
                    messageDispInfo.BeforeString = MapConst.MEASURE_MAP_EXPORT_DATA_NAME;
                    messageDispInfo.AfterString = CommonString.DATA_NAME_GPX;
                    this.commonLibrary.ShowMessage(messageDispInfo); // 出力したことを知らせるダイアログを表示する
                }
            }
            finally
            {
                // Restores the default cursor even when writing or copying throws.
                Mouse.OverrideCursor = null; 
            }
        }

        // GPXを出力する
        private void WriteGpx(String fileName)
        {
            // GPXを作成する
            MKCoolsoft.GPXLib.GPXLib gpx = new MKCoolsoft.GPXLib.GPXLib();

            // 選択した計測データを取得する
            MeasureInfo measureInfo = this.xmlOperatorLibrary.LoadMeasureInfo(
                this.MapHost.MeasureRecords.First().MeasureKey);
            // 緯度経度を補完したデータを取得する
            List<Data707Detail> dataList = CreateLatLon(measureInfo.MData707.DataRecords);

            // i numbers the track points in record order, starting at 0.
            int i = 0;

            foreach (Data707Detail data in dataList)
            {
                String name = data.AlertTime;
                // Each record's time is its alert time on the measurement's start date, moved a
                // day ahead when it falls before the start (see ConvertLongDateTime); the stored
                // Time is then shifted back 9 hours from that value.
                DateTime time = this.ConvertLongDateTime(measureInfo.MData707.StartDateTime, data.AlertTime);

                // Elevation uses the GPX height factor from GpxInfo, not the KML one. The decimal
                // casts throw OverflowException if a coordinate or elevation is NaN, infinite or
                // outside the decimal range.
                MKCoolsoft.GPXLib.Wpt wpt = new MKCoolsoft.GPXLib.Wpt
                {
                    Name = name,
                    Cmt = GetLinePointMarkerDescription(data),
                    Lat = (decimal)data.Latitude,
                    Lon = (decimal)data.Longitude,
                    Ele = (decimal)(data.ConcentrationLevel * this.appInfo.AppConfigInfo.GpxInfo.HeightExp),
                    Time = time.AddHours(-9),
                    EleSpecified = true,
                    TimeSpecified = true
                };

                // トラックを追加
                gpx.AddTrackPoint(MapConst.MEASURE_MAP_KML_STYLEMAP_SUFFIX, i, wpt);
                // The index advances once per record, so track point numbers match positions in
                // dataList.
                ++i;
            }

            // A second pass adds a waypoint only for AlarmFlag 1, named by range like the KML
            // alarm markers. The file therefore holds every record as a track point plus the alarm
            // records as waypoints.
            foreach (Data707Detail data in dataList)
            {
                // 濃度ラインのみ出力
                if(data.AlarmFlag == 1)
                {
                    DateTime time = this.ConvertLongDateTime(measureInfo.MData707.StartDateTime, data.AlertTime);

                    MKCoolsoft.GPXLib.Wpt wpt = new MKCoolsoft.GPXLib.Wpt
                    {
                        Name = this.GetGraphLinePointMarkername(data),
                        Cmt = GetLinePointMarkerDescription(data),
                        Lat = (decimal)data.Latitude,
                        Lon = (decimal)data.Longitude,
                        Ele = (decimal)(data.ConcentrationLevel * this.appInfo.AppConfigInfo.GpxInfo.HeightExp),
                        Time = time.AddHours(-9),
                        EleSpecified = true,
                        TimeSpecified = true
                    };

                    // ウェイポイントを追加
                    gpx.WptList.Add(wpt);
                }
            }
            // Writes to the temporary name given by ExportGpx, which then copies and deletes it.
            gpx.SaveToFile(fileName);
        }

        /// <summary>
        /// 濃度マーカーの名前を作成する
        /// </summary>
        /// <param name="data">濃度情報</param>
        /// <returns>レンジに合わせたマーカーの名前</returns>
        private String GetGraphLinePointMarkername(Data707Detail data)
        {
            // The Range707 name goes between the attention prefix and the marker suffix; a range
            // value with no Range707 member prints as its number, since Enum.ToString falls back
            // to the numeric value.
            return MapConst.GPX_ATTENTION_ALARM + ((CommonEnum.Range707)data.Range).ToString() + MapConst.GPX_LINE_POINT_MARKER_NAME_SUFFIX;
        }

        /// <summary>
        /// 線ポイントマーカーのdescription用の文字列をリストから取得する
        /// </summary>
        /// <param name="data">棒グラフラインに出力したい濃度情報</param>
        /// <returns>出力範囲に合わせた棒グラフラインのdiscription</returns>
        private String GetLinePointMarkerDescription(Data707Detail data)
        {
            // The same text serves as the KML point description and the GPX comment.
            StringBuilder description = new StringBuilder();
            // The block starts with the record Id inside the number tag, continues with one tagged
            // field per value, and ends with the last-line constant.
            description.Append(MapConst.MEASURE_MAP_EXPORT_GPX_NUM + data.Id + MapConst.MEASURE_MAP_EXPORT_GPX_TAG_END);
            description.Append(this.CreateGpxDescriptionInfo(MapConst.MEASURE_MAP_EXPORT_DESC_ALERT_TIME, data.AlertTime));
            // Numbers are formatted by ToString with the current culture, so the decimal separator
            // follows the machine's settings.
            description.Append(this.CreateGpxDescriptionInfo(MapConst.MEASURE_MAP_EXPORT_DESC_CONCENTRATION_LEVEL, data.ConcentrationLevel.ToString()));
            description.Append(this.CreateGpxDescriptionInfo(MapConst.MEASURE_MAP_EXPORT_DESC_RANGE, data.Range.ToString()));
            description.Append(this.CreateGpxDescriptionInfo(MapConst.MEASURE_MAP_EXPORT_DESC_ALARM_FLAG, data.AlarmFlag.ToString()));
            description.Append(this.CreateGpxDescriptionInfo(MapConst.MEASURE_MAP_EXPORT_DESC_TEMPERATURE, data.Temperature.ToString()));
            description.Append(this.CreateGpxDescriptionInfo(MapConst.MEASURE_MAP_EXPORT_DESC_WARNING_COUNT, data.WarningCount.ToString()));
            description.Append(this.CreateGpxDescriptionInfo(MapConst.MEASURE_MAP_EXPORT_DESC_LON, data.Longitude.ToString()));
            description.Append(this.CreateGpxDescriptionInfo(MapConst.MEASURE_MAP_EXPORT_DESC_LAT, data.Latitude.ToString()));
            description.Append(this.CreateGpxDescriptionInfo(MapConst.MEASURE_MAP_EXPORT_DESC_SPEED_GPS, data.SpeedGps.ToString()));
            description.Append(this.CreateGpxDescriptionInfo(MapConst.MEASURE_MAP_EXPORT_DESC_ACCURACY_HORIZON, data.AccuracyHorizon.ToString()));
            description.Append(this.CreateGpxDescriptionInfo(MapConst.MEASURE_MAP_EXPORT_DESC_DIRECTION_GPS, data.DirectionGps.ToString()));
            description.Append(this.CreateGpxDescriptionInfo(MapConst.MEASURE_MAP_EXPORT_DESC_SPEED_WHEEL, data.SpeedWheel.ToString()));
            description.Append(MapConst.MEASURE_MAP_EXPORT_DESC_LAST_LINE);
            return description.ToString();
        }

        /// <summary>
        /// 名称に伴う字句情報を追加する
        /// </summary>
        /// <param name="columnName">列名</param>
        /// <param name="columnData">記録</param>
        /// <returns>タグで囲んだ文字列</returns>
        private String CreateGpxDescriptionInfo(String columnName, String columnData)
        {
            // Each field becomes TAG_START, name, TAG_END, the value, then TAG_START, SLASH, name,
            // TAG_END as the closing form of the same tag; the value is appended as given.
            StringBuilder descBulider = new StringBuilder();
            descBulider.Append(MapConst.MEASURE_MAP_EXPORT_GPX_TAG_START + columnName + MapConst.MEASURE_MAP_EXPORT_GPX_TAG_END);
            descBulider.Append(columnData);
            descBulider.Append(MapConst.MEASURE_MAP_EXPORT_GPX_TAG_START + CommonConst.SLASH + columnName + MapConst.MEASURE_MAP_EXPORT_GPX_TAG_END);
            return descBulider.ToString();
        }

        /// <summary>
        /// 日付を時系列に変換する
        /// </summary>
        /// <param name="dateTime">日付時間</param>
        /// <param name="time">時間</param>
        /// <returns>日付時間</returns>
        private DateTime ConvertLongDateTime(String dateTime, String time)
        {
            // DateTime.Parse uses the current culture and throws FormatException if the start
            // string or the combined string cannot be parsed.
            DateTime startDateTime = DateTime.Parse(dateTime);
            // The first 11 characters of the start string serve as the date prefix with the alert
            // time appended, so the start string needs at least 11 characters or Substring throws.
            DateTime currentDateTime = DateTime.Parse(dateTime.Substring(0, 11) + time);
            // A result earlier than the start is taken to belong to the next day; e.g. a start at
            // 23:50 and an alert time of 00:10 give 00:10 on the following day.
            if (startDateTime > currentDateTime)
            {
                currentDateTime = currentDateTime.AddDays(1);
            }

            return currentDateTime;
        }

        #endregion

        /// <summary>
        /// 最終書き出し処理を行う
        /// </summary>
        /// <param name="uploadFileName">保存先ファイル名</param>
        /// <param name="tmpFileName">一時ファイル名</param>
        /// <returns>処理結果（true：処理成功/false：処理処理失敗）</returns>
        private Boolean ExportMeasureFile(String uploadFileName, String tmpFileName)
        {
            MessageDispInfo messageDispInfo = new MessageDispInfo();

            // 一時ファイルを保存先のファイルにして処理を戻す
            Boolean isSaveExport = this.fileOperatorLibrary.CopyFile(tmpFileName, uploadFileName, true);
            // Success depends only on CopyFile's result, and failure shows message 170067 here, so
            // callers handle just the success message. The temporary file is deleted afterwards
            // whether or not the copy succeeded.
            if (!isSaveExport)
            {
                messageDispInfo.MessageId = MessageList.LDW_MSG_170067;
                this.commonLibrary.ShowMessage(messageDispInfo);
            }

            // 一時ファイルを削除する
            FileUtil.DeleteFile(tmpFileName);

            // 出力結果を返す
            return isSaveExport;
        }

        /// <summary>
        /// 緯度経度情報をクリーンアップする処理
        /// </summary>
        /// <param name="originalDataList">緯度経度情報クリーンアップ処理を行う対象データ</param>
        /// <returns>クリーンアップされたデータ</returns>
        private List<Data707Detail> CreateLatLon(List<Data707Detail> originalDataList)
        {
            // The fills below act on the Clone() results appended to TargetDate, not on the
            // entries of originalDataList.
            List<Data707Detail> TargetDate = new List<Data707Detail>();
            Double latitude = 0;
            Double longitude = 0;

            // オリジナルデータのクローンを作成する
            foreach (Data707Detail data707Detail in originalDataList)
            {
                // The first pass seeds the fill value with the first record whose coordinates are
                // both non-zero, so leading records with missing positions take that later
                // position.
                if (latitude == 0 && longitude == 0 && data707Detail.Longitude != 0 && data707Detail.Latitude != 0)
                {
                    // The local named latitude holds a longitude and longitude holds a latitude;
                    // they are written back crosswise below, so each field receives a value of its
                    // own kind.
                    latitude = data707Detail.Longitude;
                    longitude = data707Detail.Latitude;
                }
                TargetDate.Add((Data707Detail)data707Detail.Clone());
            }

            for (int i = 0; i < TargetDate.Count; i++)
            {
                // A record with either coordinate at zero takes the last good pair, and any other
                // record becomes the new last good pair. E.g. (0,0), (10,20), (0,5), (11,21)
                // become (10,20), (10,20), (10,20), (11,21). If no record has both coordinates
                // non-zero, the fill stays 0 and nothing changes.
                if (TargetDate[i].Longitude == 0 || TargetDate[i].Latitude == 0)
                {
                    TargetDate[i].Longitude = latitude;
                    TargetDate[i].Latitude = longitude;
                }
                else
                {
                    latitude = TargetDate[i].Longitude;
                    longitude = TargetDate[i].Latitude;
                }

            }

            // Callers get one entry per input record, in the same order.
            return TargetDate;
        }
    }
}
