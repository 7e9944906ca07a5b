/*
 * Draws a measurement's alarm history as a point chart and builds map pages and map data text for
 * measurement records. MeasureChartRenderer fills a Windows Forms Chart hosted in a WPF Grid from
 * the records in MData702, and can save the chart as a PNG. MapFileExporter copies the shipped map
 * scripts next to a generated HTML page sized for the current DPI. It also turns measurement data
 * into MeasureRecord objects through PopulateRecord. AppendGpsEntries then writes those records
 * into four StringBuilders: markers, alarm lines, normal lines and elapsed-time flags.
 */
using PeltaLio.XaiConnect.Common.Class.EnumExtention;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.MainFunc.Class.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms.Integration;
using System.Windows.Media;

namespace App.MeasureCharts
{
    /// <summary>
    /// 計測データのグラフ作成クラス
    /// </summary>
    internal class MeasureChartRenderer
    {
        #region フィールド

        /// <summary>
        /// アプリケーション情報
        /// </summary>
        protected AppInfo _appInfo;

        /// <summary>
        /// 設定ファイル操作ライブラリ
        /// </summary>
        protected XmlOperatorLibrary xmlLibrary;

        /// <summary>
        /// ファイル操作ライブラリ
        /// </summary>
        protected FileOperatorLibrary fileLibrary;

        #endregion

        #region  コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="appInfo">アプリケーション情報</param>
        public MeasureChartRenderer(AppInfo appInfo)
        {
            // The two library instances share the same AppInfo as this renderer; _appInfo also
            // supplies the temp folder used when RenderChart saves an image.
            _appInfo = appInfo;
            xmlLibrary = new XmlOperatorLibrary(_appInfo);
            fileLibrary = new FileOperatorLibrary(_appInfo);
        }

        #endregion

        #region メソッド

        /// <summary>
        /// グラフ作成処理
        /// </summary>
        /// <param name="GridChart">Chart挿入先Grid</param>
        /// <param name="measData">計測データ</param>
        /// <param name="chartshot">グラフ画像出力の有無</param>
        public void RenderChart(System.Windows.Controls.Grid GridChart, MeasureInfo measData, bool chartshot = false)
        {
            // Every record becomes one point, and which series it joins depends on comparing
            // SensitivityLevel with ConcentrationLevel. The same comparison is used in
            // getTotalTime, so the two walks over this list agree.
            List<Data702Detail> records = measData.MData702.DataRecords;

            // The Grid's first child must be a WindowsFormsHost whose Child is a Chart; any other
            // layout makes this cast throw.
            System.Windows.Forms.DataVisualization.Charting.Chart chart = (System.Windows.Forms.DataVisualization.Charting.Chart)((WindowsFormsHost)GridChart.Children[0]).Child;
            // An image export uses a fixed 1080x400 size that does not depend on the monitor. The
            // on-screen case scales a 400x340 base by the DPI factor, so a 125% display gives
            // 500x425.
            if (chartshot)
            {
                // グラフ画像で落とす場合は解像度高くする
                chart.Width = 1080;
                chart.Height = 400;
            }
            else
            {
                // モニタ解像度考慮
                Matrix transformToDevice = PresentationSource.FromVisual(Application.Current.MainWindow).CompositionTarget.TransformToDevice;
                // M11 and M22 of TransformToDevice are the horizontal and vertical device-pixel
                // factors, for example 1.25 at 120 DPI. PresentationSource.FromVisual needs the
                // main window to be shown, or this line fails.
                double dpiScaleX = transformToDevice.M11;
                double dpiScaleY = transformToDevice.M22;
                chart.Width = (int)(400 * dpiScaleX);
                chart.Height = (int)(340 * dpiScaleY);
            }

            // The areas, series and legends are cleared before being added again, so repeated
            // calls on the same chart replace the old content instead of stacking it.
            chart.ChartAreas.Clear();
            chart.ChartAreas.Add(MappingDef.CHART_AREA_NAME);

            ChartArea chartArea = chart.ChartAreas[MappingDef.CHART_AREA_NAME];
            chartArea.AxisX.Title = MappingDef.CHART_AXIS_X_TITLE;
            chartArea.AxisY.Title = MappingDef.CHART_AXIS_Y_TITLE;

            // interval is the run length built from the warning count, and totalTime is the same
            // length summed record by record. Their ratio below turns each record's accumulated
            // time into an x position on an axis that ends at interval.
            int interval = this.getMinInterval(measData);
            int totalTime = this.getTotalTime(measData, records);

            chartArea.AxisX.Minimum = 0;
            // The 10% headroom keeps the last point off the right edge; an interval of 73 gives a
            // maximum of 80.3.
            chartArea.AxisX.Maximum = interval * 1.100;
            chartArea.AxisX.Interval = this.getMinInterval(interval);

            // The Y axis runs from 1 to 5.9 with a step of 1, so only the levels 1 to 5 show. Each
            // custom label spans ±0.5 around its integer, which centres the text on the gridline.
            chartArea.AxisY.Minimum = 1;
            chartArea.AxisY.Maximum = 5.90;
            chartArea.AxisY.Interval = 1;
            CustomLabel customLabel;
            // Level labels replace the numeric tick text; the last two constructor arguments put
            // the labels on the gridlines without tick marks.
            customLabel = new CustomLabel(0.5, 1.5, MappingDef.CHART_LEVEL1_LABEL, 0, LabelMarkStyle.None, GridTickTypes.Gridline);
            chartArea.AxisY.CustomLabels.Add(customLabel);
            customLabel = new CustomLabel(1.5, 2.5, MappingDef.CHART_LEVEL2_LABEL, 0, LabelMarkStyle.None, GridTickTypes.Gridline);
            chartArea.AxisY.CustomLabels.Add(customLabel);
            customLabel = new CustomLabel(2.5, 3.5, MappingDef.CHART_LEVEL3_LABEL, 0, LabelMarkStyle.None, GridTickTypes.Gridline);
            chartArea.AxisY.CustomLabels.Add(customLabel);
            customLabel = new CustomLabel(3.5, 4.5, MappingDef.CHART_LEVEL4_LABEL, 0, LabelMarkStyle.None, GridTickTypes.Gridline);
            chartArea.AxisY.CustomLabels.Add(customLabel);
            customLabel = new CustomLabel(4.5, 5.5, MappingDef.CHART_LEVEL5_LABEL, 0, LabelMarkStyle.None, GridTickTypes.Gridline);
            chartArea.AxisY.CustomLabels.Add(customLabel);

            chartArea.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            chartArea.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            chartArea.AxisX.MajorGrid.Enabled = true;
            chartArea.AxisY.MajorGrid.Enabled = true;

            System.Windows.Forms.DataVisualization.Charting.Series alarmSeries = new System.Windows.Forms.DataVisualization.Charting.Series();
            alarmSeries.ChartType = SeriesChartType.Point;
            alarmSeries.MarkerStyle = MarkerStyle.Circle;
            alarmSeries.MarkerColor = System.Drawing.Color.FromArgb(0xff, 0xff, 0, 0);
            // Alarm markers change size with the run length and with export mode, while monitoring
            // markers stay at size 5.
            alarmSeries.MarkerSize = this.getMarkerSize(interval, chartshot);

            System.Windows.Forms.DataVisualization.Charting.Series monitorSeries = new System.Windows.Forms.DataVisualization.Charting.Series();
            monitorSeries.ChartType = SeriesChartType.Point;
            monitorSeries.MarkerStyle = MarkerStyle.Circle;
            monitorSeries.MarkerColor = System.Drawing.Color.FromArgb(0xff, 0, 0, 0xff);
            monitorSeries.MarkerSize = 5;

            int checkPoint = 0;
            // Both operands are cast to double so the ratio is not truncated; when interval equals
            // totalTime the ratio is 1 and x is the raw elapsed time. A totalTime of 0 happens
            // only with no records, and then the loop does not run.
            double divideDouble = (double)interval / (double)totalTime;
            for (int cntRecord = 0; cntRecord < records.Count; cntRecord++)
            {
                // A record counts as an alarm when its SensitivityLevel is at or below its
                // ConcentrationLevel. The point is plotted at the current checkPoint, and then
                // checkPoint advances by that record's interval. With alarm interval 1 and
                // monitoring interval 10, an alarm, monitor, monitor sequence plots at 0, 1 and
                // 11.
                if (records[cntRecord].SensitivityLevel <= records[cntRecord].ConcentrationLevel)
                {
                    alarmSeries.Points.AddXY(checkPoint * divideDouble, records[cntRecord].SensitivityLevel);
                    checkPoint += measData.MData702.LoggingIntervalAlarm;
                }
                else
                {
                    monitorSeries.Points.AddXY(checkPoint * divideDouble, records[cntRecord].SensitivityLevel);
                    checkPoint += measData.MData702.LoggingIntervalMonitoring;
                }
            }

            // The series are added before they are renamed, and the new Legend picks up their
            // names as legend text.
            chart.Series.Clear();
            chart.Series.Add(alarmSeries);
            chart.Series.Add(monitorSeries);

            chart.Legends.Clear();

            // 凡例更新
            alarmSeries.Name = MappingDef.CHART_ALARM_LEGEND;
            monitorSeries.Name = MappingDef.CHART_MONITOR_LEGEND;
            Legend legend = new Legend();

            legend.DockedToChartArea = MappingDef.CHART_AREA_NAME;
            // The legend is docked inside the single chart area and aligned to the near (left)
            // side.
            legend.Alignment = StringAlignment.Near; // 左詰め

            chart.Legends.Add(legend);

            if (chartshot)
            {
                // グラフ画像をテンポラリフォルダに出力
                string strOutPath = _appInfo.TerminalConfigInfo.TempFolderPath + MappingDef.CHART_IMAGE_FILE_PREFIX + measData.MeasureKey + MappingDef.CHART_IMAGE_FILE_SUFFIX;
                // The output path is a plain string concatenation, so TempFolderPath must already
                // end with a directory separator. A new export for the same MeasureKey writes to
                // the same file name.
                chart.SaveImage(strOutPath, ChartImageFormat.Png);
            }
        }

        /// <summary>
        /// 報知履歴グラフ用の時間を取得する
        /// </summary>
        /// <param name="measData">計測データ</param>
        /// <returns>時間</returns>
        private int getMinInterval(MeasureInfo measData)
        {
            // SetWarningCountCalc must run before WarningCountCalc is read, because it is what
            // fills that value. Non-warning records are weighted by the monitoring interval and
            // warning records by the alarm interval. With 10 records, 3 warnings, monitoring 10
            // and alarm 1, the result is 7*10 + 3*1 = 73.
            measData.MData702.SetWarningCountCalc();
            return ((measData.MData702.DataRecords.Count - measData.MData702.WarningCountCalc) * measData.MData702.LoggingIntervalMonitoring) + (measData.MData702.WarningCountCalc * measData.MData702.LoggingIntervalAlarm);
        }

        /// <summary>
        /// 報知履歴グラフ用の時間を取得する
        /// </summary>
        /// <param name="measData">計測データ</param>
        /// <param name="records">各秒数ごとの測定データリスト</param>
        /// <returns>時間</returns>
        private int getTotalTime(MeasureInfo measData, List<Data702Detail> records)
        {
            // Sums the logging interval of every record using the same alarm test as RenderChart's
            // plotting loop. An empty list returns 0.
            int totalTime = 0;

            for (int cntRecord = 0; cntRecord < records.Count; cntRecord++)
            {
                if (records[cntRecord].SensitivityLevel <= records[cntRecord].ConcentrationLevel)
                {
                    totalTime += measData.MData702.LoggingIntervalAlarm;
                }
                else
                {
                    totalTime += measData.MData702.LoggingIntervalMonitoring;
                }
            }

            return totalTime;
        }

        /// <summary>
        /// 報知履歴グラフ用の時間を取得する
        /// </summary>
        /// <param name="interval">計測時間(秒)</param>
        /// <returns>時間</returns>
        private int getMinInterval(int interval)
        {
            // Returns its argument unchanged, so the X axis interval equals the full interval and
            // gridlines fall only at 0 and at interval.
            return interval;
        }

        /// <summary>
        /// 報知履歴グラフ用の指標マーカのサイズを取得する
        /// </summary>
        /// <param name="interval">計測時間(秒)</param>
        /// <param name="chartShot">グラフ画像を出力するか</param>
        /// <returns>マーカのサイズ</returns>
        private int getMarkerSize(int interval, bool chartShot)
        {
            // グラフ画像出力の場合は拡大する
            int dpiScale = 1;
            // An exported image is 1080 pixels wide, so its markers are doubled to stay in
            // proportion.
            if (chartShot)
            {
                dpiScale = 2;
            }

            var markerSize = 5;
            // Integer division shrinks the marker as the run gets longer, and the clamp keeps it
            // between 5 and 10. An interval of 180 gives 12 - 5 = 7, so 8 on screen (8.4) and 16
            // in an image (16.8). An interval of 0 is clamped to 10, giving 12. An interval of 720
            // gives -8, which is clamped to 5, giving 6.
            markerSize = 12 - (interval * 5 / 180);

            if (markerSize < 5)
            {
                markerSize = 5;
            }
            else if (markerSize > 10)
            {
                markerSize = 10;
            }

            // The final cast truncates, so 7 * 1 * 1.2 = 8.4 becomes 8.
            return (int)(markerSize * dpiScale * 1.2);
        }

        #endregion
    }

    /// <summary>
    /// 地図出力に関するクラス
    /// </summary>
    internal class MapFileExporter
    {
        #region 定数

        /// <summary>
        /// 検知器種別(702)
        /// </summary>
        private const int DATA_TYPE_702 = 3;

        /// <summary>
        /// 検知器種別(707)
        /// </summary>
        private const int DATA_TYPE_707 = 1;

        /// <summary>
        /// 検知器種別(333)
        /// </summary>
        private const int DATA_TYPE_333 = 2;

        /// <summary>
        /// 検知器種別(304)
        /// </summary>
        private const int DATA_TYPE_304 = 8;

        #endregion

        #region メソッド

        /// <summary>
        /// 地図出力
        /// </summary>
        /// <param name="outMapFolder">地図出力先フォルダ</param>
        /// <param name="fileName">出力ファイル名</param>
        internal static void ExportMapFiles(string outMapFolder, string fileName)
        {
            // モニタ解像度考慮
            Matrix transformToDevice = PresentationSource.FromVisual(Application.Current.MainWindow).CompositionTarget.TransformToDevice;
            // All pages except the second compzone page are scaled by these factors, so the HTML
            // boxes match the device pixels of the hosting browser.
            double dpiScaleX = transformToDevice.M11;
            double dpiScaleY = transformToDevice.M22;

            // 地図スクリプトはプログラムと共に配布されたものを写す
            Directory.CreateDirectory(outMapFolder);
            // A script is copied only when the target folder lacks it and the program folder has
            // it. An existing copy is never overwritten, and a missing shipped file is skipped
            // without error.
            foreach (string script in new string[] { MappingDef.MAPJSONPATH, MappingDef.NAVIJSONPATH })
            {
                // The shipped scripts are resolved under the HTML folder beside the executable,
                // using the same relative name that the generated page loads them by.
                string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CommonConst.appHtmlFolder, script);
                string path = Path.Combine(outMapFolder, script);
                if (false == File.Exists(path) && File.Exists(shipped))
                {
                    File.Copy(shipped, path);
                }
            }

            // Each known page name picks its own size and script. The compzone display page also
            // writes a second, unscaled 1160x840 page with no border. Any other fileName only gets
            // the scripts copied and writes no HTML.
            if (fileName == MappingDef.INDEXHTML)
            {
                // 地図を出力する
                outputMapData(outMapFolder, fileName, MappingDef.MAPJSONPATH, 890, 600, 10, dpiScaleX, dpiScaleY);
            }
            else if (fileName == MappingDef.COMPZONEDISPHTML)
            {
                // 地図を出力する
                outputMapData(outMapFolder, fileName, MappingDef.MAPJSONPATH, 600, 440, 10, dpiScaleX, dpiScaleY);
                // Border 0 and scale 1 make the outer and inner boxes the same size, 1160x840
                // pixels.
                outputMapData(outMapFolder, MappingDef.COMPZONEINDEXHTML, MappingDef.MAPJSONPATH, 1160, 840, 0, 1, 1);
            }
            else if (fileName == MappingDef.LINEINFOHTML)
            {
                // 地図を出力する
                outputMapData(outMapFolder, fileName, MappingDef.MAPJSONPATH, 350, 350, 5, dpiScaleX, dpiScaleY);
            }
            else if (fileName == MappingDef.GASINFOHTML)
            {
                // 地図を出力する
                outputMapData(outMapFolder, fileName, MappingDef.NAVIJSONPATH, 890, 600, 10, dpiScaleX, dpiScaleY);
            }
        }

        /// <summary>
        /// 地図HTML作成
        /// </summary>
        /// <param name="outMapFolder">地図出力先フォルダ</param>
        /// <param name="fileName">出力ファイル名</param>
        /// <param name="jsonPath">JSONパス</param>
        /// <param name="mapWidth">マップ幅</param>
        /// <param name="mapHeight">マップ高さ</param>
        /// <param name="borderWidth">ボーダー幅</param>
        /// <param name="dpiScaleX">dpiスケールX</param>
        /// <param name="dpiScaleY">dpiスケールY</param>
        private static void outputMapData(string outMapFolder, string fileName, string jsonPath, int mapWidth, int mapHeight, int borderWidth, double dpiScaleX, double dpiScaleY)
        {
            // 地図HTMLファイルパス
            string indexHtmlFullPath = Path.Combine(outMapFolder, fileName);

            // マップ幅、マップ高さ、ボーダー幅足し込み、DPIの倍率の計算
            int divMapWidth = (int)(mapWidth * dpiScaleX);
            // The outer box is the full map size, and the inner map div is that size minus a
            // border on each side. Scaling is applied after the subtraction. With 890x600, border
            // 10 and scale 1.5, the outer box is 1335x900 with 15px margins, and the inner box is
            // (870*1.5)x(580*1.5) = 1305x870.
            int divMapHeight = (int)(mapHeight * dpiScaleY);
            int divBorderWidth = (int)(borderWidth * dpiScaleX);
            int divBorderHeight = (int)(borderWidth * dpiScaleY);
            int divWidth = (int)((mapWidth - (borderWidth * 2)) * dpiScaleX);
            int divHeight = (int)((mapHeight - (borderWidth * 2)) * dpiScaleY);

            // HTML作成
            StringBuilder htmlSb = new StringBuilder();

            // HTMLの作成 Html5 DOCTYPEを使用する
            htmlSb.Append("<!DOCTYPE html>");
            // ローカルファイルのスクリプトがWebBrowserでブロックされないよう、Mark of the Webを付ける
            htmlSb.Append("\r\n<!-- saved from url=(0014)about:internet -->");
            // The page is built as CRLF-separated lines, and only the numeric sizes and the script
            // path are inserted into it.
            htmlSb.Append("\r\n<html>");                                                                                                // </html>で閉じる
            htmlSb.Append("\r\n<head>");                                                                                                // </head>で閉じる
            htmlSb.Append("\r\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\">");
            // WebBrowserは既定でIE7相当の描画のため、地図スクリプトがcanvasを使えるよう最新の描画モードを指定する
            htmlSb.Append("\r\n<meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge\">");
            htmlSb.Append("\r\n<script>");                                                                                              
            htmlSb.Append("\r\n/*グラフデータ*/");
            // The map data reach the page through the map host (window.external); this only declares the value.
            htmlSb.Append("\r\nwindow.mapDataObj = \"\";");
            htmlSb.Append("\r\n</script>");
            // jsonPath is a relative src, so it resolves against the HTML file's own folder;
            // ExportMapFiles copies the scripts there first.
            htmlSb.Append("\r\n<script type=\"text/javascript\" src=\"" + jsonPath + "\"></script>");
            htmlSb.Append("\r\n<script>");
            htmlSb.Append("\r\n/*データ情報を出力する*/");
            // initMap must be defined by the script loaded above; it runs after the page and its
            // scripts have loaded.
            htmlSb.Append("\r\nwindow.onload = function() {");
            htmlSb.Append("\r\n    mapJson.initMap();");
            htmlSb.Append("\r\n}");
            htmlSb.Append("\r\n</script>");
            htmlSb.Append("\r\n</head>");
            // overflow hidden stops scrollbars from appearing when the DPI-rounded boxes slightly
            // exceed the view.
            htmlSb.Append("\r\n<body style=\"overflow: hidden;\">");                                                                   // </body>で閉じる
            // The margin order is top, right, bottom, left, so the vertical border uses the
            // Y-scaled value and the horizontal border uses the X-scaled value. The grey
            // background shows through around the map div.
            htmlSb.Append("\r\n<div style=\"height: " + divMapHeight + "px; width: " + divMapWidth + "px; margin: " + divBorderHeight + "px " + divBorderWidth + "px " + divBorderHeight + "px " + divBorderWidth + "px; background: #666\">");
            htmlSb.Append("\r\n<div id=\"map\" style=\"height: " + divHeight + "px; width: " + divWidth + "px;\"></div>");
            htmlSb.Append("\r\n</div>");
            htmlSb.Append("\r\n</body>");
            htmlSb.Append("\r\n</html>");

            // HTMLファイルを出力する
            File.WriteAllText(indexHtmlFullPath, htmlSb.ToString(), Encoding.UTF8);
        }

        /// <summary>
        /// 地図出力情報の作成
        /// </summary>
        /// <param name="lstMeasureRecord">測定データ</param>
        /// <param name="htmlLog">ログファイル出力用文字列</param>
        /// <param name="htmlLine">内挿線出力用文字列</param>
        /// <param name="htmlNormalLine">通常線出力用文字列</param>
        /// <param name="htmlFlag">経過時間出力用文字列</param>
        internal void BuildGpsOutputs(ObservableCollection<MeasureRecord> lstMeasureRecord, StringBuilder htmlLog, StringBuilder htmlLine, StringBuilder htmlNormalLine, StringBuilder htmlFlag)
        {
            // A new ViewGpsOptionInfo and an empty option list are passed on, so no marker here is
            // ever marked as option data. The filters follow whatever the default option values
            // are.
            ViewGpsOptionInfo gpsOption = new ViewGpsOptionInfo();

            // 比較対象資料下入力状況リスト
            List<string> optionDataList = new List<string>();

            // 地図出力情報作成
            AppendGpsEntries(lstMeasureRecord, gpsOption, optionDataList, htmlLog, htmlLine, htmlNormalLine, htmlFlag);
        }

        /// <summary>
        /// 地図出力情報の作成
        /// </summary>
        /// <param name="lstMeasureRecord">測定データ</param>
        /// <param name="gpsOption">GPS項目設定</param>
        /// <param name="optionDataList">比較対象資料下入力状況リスト</param>
        /// <param name="htmlLog">ログファイル出力用文字列</param>
        /// <param name="htmlLine">内挿線出力用文字列</param>
        /// <param name="htmlNormalLine">通常線出力用文字列</param>
        /// <param name="htmlFlag">経過時間出力用文字列</param>
        internal void AppendGpsEntries(ObservableCollection<MeasureRecord> lstMeasureRecord, ViewGpsOptionInfo gpsOption, List<string> optionDataList, StringBuilder htmlLog, StringBuilder htmlLine, StringBuilder htmlNormalLine, StringBuilder htmlFlag)
        {
            // The four counters span all records, so only the first entry in each builder gets no
            // separator before it. Callers passing builders that already hold entries should
            // account for that.
            bool isInboundMeas;

            int checkCount = 0;
            int checkLineCount = 0;
            int checkNormalLineCount = 0;
            int checkFlagCount = 0;

            foreach (MeasureRecord measData in lstMeasureRecord)
            {
                for (int cnt = 0; cnt < measData.markerList.Count; cnt++)
                {
                    MeasureMarkerInfo item = measData.markerList[cnt];

                    // A point with a zero longitude or zero latitude is skipped, and this check
                    // applies to markers, lines and flags alike.
                    if (item.Lon != 0 && item.Lat != 0)
                    {
                        if (checkCount != 0)
                        {
                            htmlLog.Append(MappingDef.MAP_DATA_SEPARATOR);
                        }
                        checkCount++;

                        // 比較対象資料下入力状況リストの値があるかを探す
                        bool isOptionData = false;
                        // The option key is MeasureKey, the separator and the marker Id. A null
                        // list or an Id of 0 or less always gives 0 for the option flag.
                        string optionDate = measData.MeasureKey + MappingDef.MEASURE_ID_SEPARATOR + item.Id;
                        if (optionDataList != null && item.Id > 0 && optionDataList.Contains(optionDate))
                        {
                            isOptionData = true;
                        }
                        // Markers are written for every data type, but only 707 records get the
                        // extra label prefix, and only 707 records go on to produce lines and
                        // flags.
                        isInboundMeas = measData.DataType == DATA_TYPE_707;

                        htmlLog.Append(MappingDef.MAP_DATA_BEGIN);
                        // The twelve arguments fill MAP_MARKER_FORMAT by position, so the format
                        // string's placeholders must keep this order. IsSelect and the option
                        // match are written as 1 or 0.
                        htmlLog.AppendFormat(MappingDef.MAP_MARKER_FORMAT, measData.MeasureKey, item.Id, item.Lon, item.Lat, MappingDef.MAP_MARKER_LABEL_PREFIX + (isInboundMeas ? MappingDef.MAP_MARKER_LABEL_PREFIX_707 : string.Empty) + item.PeekValueLabel, (measData.IsSelect ? 1 : 0), item.AlertDateTime, measData.UserName, measData.StrDetectorModelName, measData.StrDataKind, measData.SerialNo, (isOptionData ? 1 : 0));
                        htmlLog.Append(MappingDef.MAP_DATA_END);
                    }
                }

                if (measData.DataType == DATA_TYPE_707)
                {
                    // Each inner list corresponds to one DataDisp item of the 707 data, and
                    // cntLine + 1 is written as the line id so points from the same item join into
                    // one line.
                    for (int cntLine = 0; cntLine < measData.alarmLineList.Count; cntLine++)
                    {
                        List<MeasureLineInfo> line = measData.alarmLineList[cntLine];

                        for (int cnt = 0; cnt < line.Count; cnt++)
                        {
                            MeasureLineInfo item = line[cnt];

                            if (item.Lon != 0 && item.Lat != 0)
                            {
                                // A point passes when the accuracy filter is off or its
                                // AccuracyHorizon is no more than the limit. It must also pass the
                                // same kind of test on SpeedWheel against MaxWalkingSpeed.
                                if (!gpsOption.IsValidHorizontalAccuracy || gpsOption.HorizontalAccuracy >= item.AccuracyHorizon)
                                {
                                    if (!gpsOption.IsValidMaxWalkingSpeed || gpsOption.MaxWalkingSpeed >= item.SpeedWheel)
                                    {
                                        if (checkLineCount != 0)
                                        {
                                            htmlLine.Append(MappingDef.MAP_DATA_SEPARATOR);
                                        }
                                        checkLineCount++;

                                        htmlLine.Append(MappingDef.MAP_DATA_BEGIN);
                                        htmlLine.AppendFormat(MappingDef.MAP_LINE_FORMAT, item.Lon, item.Lat, measData.MeasureKey, (cntLine + 1).ToString());
                                        htmlLine.Append(MappingDef.MAP_DATA_END);
                                    }
                                }
                            }
                        }
                    }

                    // The normal line holds every point of the record in one list and uses
                    // MappingDef.AL in place of a numbered id. The accuracy and speed filters are
                    // the same as for alarm lines.
                    for (int cntNormalLine = 0; cntNormalLine < measData.normalLine.Count; cntNormalLine++)
                    {
                        MeasureLineInfo item = measData.normalLine[cntNormalLine];

                        if (item.Lon != 0 && item.Lat != 0)
                        {
                            if (!gpsOption.IsValidHorizontalAccuracy || gpsOption.HorizontalAccuracy >= item.AccuracyHorizon)
                            {
                                if (!gpsOption.IsValidMaxWalkingSpeed || gpsOption.MaxWalkingSpeed >= item.SpeedWheel)
                                {
                                    if (checkNormalLineCount != 0)
                                    {
                                        htmlNormalLine.Append(MappingDef.MAP_DATA_SEPARATOR);
                                    }
                                    checkNormalLineCount++;

                                    htmlNormalLine.Append(MappingDef.MAP_DATA_BEGIN);
                                    htmlNormalLine.AppendFormat(MappingDef.MAP_LINE_FORMAT, item.Lon, item.Lat, measData.MeasureKey, MappingDef.AL);
                                    htmlNormalLine.Append(MappingDef.MAP_DATA_END);
                                }
                            }
                        }
                    }

                    //経過時間表示
                    if (gpsOption.IsValidMaxWalkingFlag)
                    {
                        // 30*2*24*60 = 86400 is far above the threshold of 30, so the first flag
                        // that passes the filters is always emitted. The counter starts again for
                        // each record.
                        int cntTime = 30 * 2 * 24 * 60; //初回は表示
                        for (int cntFlag = 0; cntFlag < measData.flagList.Count; cntFlag++)
                        {
                            List<MeasureMarkerInfo> flagMarkers = measData.flagList[cntFlag];
                            for (int cnt = 0; cnt < flagMarkers.Count; cnt++)
                            {
                                MeasureMarkerInfo item = flagMarkers[cnt];

                                if (item.Lon != 0 && item.Lat != 0)
                                {
                                    // Flags skip the accuracy filter and use only the speed
                                    // filter. Time is added only from points that pass it, so
                                    // filtered-out points do not count toward the next flag.
                                    if (!gpsOption.IsValidMaxWalkingSpeed || gpsOption.MaxWalkingSpeed >= item.SpeedWheel)
                                    {
                                        cntTime += item.Time;
                                        // A flag is written once the Time accumulated since the
                                        // last written flag reaches 30. The counter is then reset
                                        // to zero, so with Time values of 10 each, every third
                                        // qualifying point is shown.
                                        if (cntTime >= 30)
                                        {
                                            if (checkFlagCount != 0)
                                            {
                                                htmlFlag.Append(MappingDef.MAP_DATA_SEPARATOR);
                                            }
                                            checkFlagCount++;

                                            htmlFlag.Append(MappingDef.MAP_DATA_BEGIN);
                                            // The flag id is the DataDisp item index plus 1,
                                            // matching the numbering used for alarm lines.
                                            htmlFlag.AppendFormat(MappingDef.MAP_LINE_FORMAT, item.Lon, item.Lat, measData.MeasureKey, (cntFlag + 1).ToString());
                                            htmlFlag.Append(MappingDef.MAP_DATA_END);

                                            // 初回からの経過時間
                                            cntTime = 0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 測定データの取得
        /// </summary>
        /// <param name="src">測定データ</param>
        /// <param name="dest">出力先</param>
        /// <returns>成功/失敗</returns>
        internal bool TryLoadRecord(MeasureInfo src, ref MeasureRecord dest)
        {
            // Flags are not collected and no option list is passed, so a 707 record gets one empty
            // flag list per item.
            return PopulateRecord(src, ref dest, false, null);
        }

        /// <summary>
        /// 測定データの取得
        /// </summary>
        /// <param name="src">測定データ</param>
        /// <param name="dest">出力先</param>
        /// <param name="getFlagList">経過時間情報の取得有無</param>
        /// <param name="optionDataList">比較対象資料下入力状況リスト</param>
        /// <returns>成功/失敗</returns>
        internal bool PopulateRecord(MeasureInfo src, ref MeasureRecord dest, bool getFlagList, List<string> optionDataList)
        {
            // The common fields are copied before the type check, so when false is returned dest
            // already holds these values but none of the type-specific ones.
            dest.MeasureKey = src.MeasureKey;
            dest.UserName = src.Profile.UserInfo3;
            dest.DataType = src.Profile.DetectorType;
            dest.DetectorModel = src.Profile.DetectorModel;
            dest.DetectorModelName = src.Profile.DetectorModelName;
            dest.DataKind = src.DataKind;
            dest.SerialNo = src.Profile.DetectorSN;
            dest.ImageFile1 = src.ImageName1;
            dest.ImageFile2 = src.ImageName2;
            dest.ImageFile3 = src.ImageName3;
            dest.Comment = src.Comment;
            dest.isReport = !string.IsNullOrEmpty(src.ReportKey);
            dest.FinalBumpTestDate = CommonXaiConnectUtil.GetFinalBumpTestDate(src);
            dest.StrFinalBumpTestResult = ((CommonEnum.Results)CommonXaiConnectUtil.GetFinalBumpTestResult(src)).ToText();
            dest.CompanyName = src.Profile.UserInfo1;
            dest.DivisionName = src.Profile.UserInfo2;
            dest.EmployeeCode = src.Profile.UserInfo4;

            // The branch is chosen by the detector type code. A code other than the four constants
            // copies only the common fields and still returns true.
            if (dest.DataType == DATA_TYPE_702)
            {
                if (src.MData702 != null)
                {
                    dest.MeasureStartDate = src.MData702.StartDateTime;
                    dest.MeasureEndDate = src.MData702.EndDateTime;
                    dest.markerList = new List<MeasureMarkerInfo>();
                    // A peak level of 0 stores the position on the record itself and adds no
                    // marker. Any other level adds a single marker with Id 1 at the start time.
                    if (src.MData702.PeekLevel == 0)
                    {
                        dest.Lon = src.MData702.Longitude;
                        dest.Lat = src.MData702.Latitude;
                    }
                    else
                    {
                        // ピークレベルに0以外がある場合、ピークレベルとして登録
                        dest.markerList.Add(new MeasureMarkerInfo(1, src.MData702.StartDateTime, src.MData702.Longitude, src.MData702.Latitude, ((CommonEnum.ConcLevels702)src.MData702.PeekLevel).ToText(), src.MData702.PeekLevel));
                    }
                    dest.MeasureEndDate = src.MData702.EndDateTime;
                    dest.WarningCount = src.MData702.WarningCount;
                    // The calculated count must be refreshed before it is read, just as in
                    // MeasureChartRenderer.getMinInterval.
                    src.MData702.SetWarningCountCalc();
                    dest.WarningCountCalc = src.MData702.WarningCountCalc;
                    dest.StrPeekLevel = ((CommonEnum.ConcLevels702)src.MData702.PeekLevel).ToText();
                }
                else
                {
                    return false;
                }
            }
            else if (dest.DataType == DATA_TYPE_707)
            {
                if (src.MData707 != null)
                {
                    dest.MeasureStartDate = src.MData707.StartDateTime;
                    dest.MeasureEndDate = src.MData707.EndDateTime;
                    dest.CumulativeMileage = src.MData707.CumulativeMileage;

                    dest.markerList = new List<MeasureMarkerInfo>();
                    dest.alarmLineList = new List<List<MeasureLineInfo>>();
                    dest.normalLine = new List<MeasureLineInfo>();
                    dest.flagList = new List<List<MeasureMarkerInfo>>();
                    // One alarm line list and one flag list are added for every DataDisp item,
                    // even when empty. This keeps their indexes aligned with DataDisp order, which
                    // AppendGpsEntries uses as line and flag ids.
                    foreach (Data707Disp item in src.MData707.DataDisp)
                    {
                        // A marker is added only for items with a nonzero peak concentration
                        // level. Its label text and level both come from the combination of
                        // DispPeekLevel and DispPeekConcentrationLevel.
                        if (item.DispPeekConcentrationLevel != 0)
                        {
                            dest.markerList.Add(new MeasureMarkerInfo(item.Id, item.DispPeekAlertDateTime, item.DispPeekLongitude, item.DispPeekLatitude, CommonXaiConnectUtil.getStrPeekConcLevel707(item.DispPeekLevel, item.DispPeekConcentrationLevel), CommonXaiConnectUtil.getPeekConcLevel707(item.DispPeekLevel, item.DispPeekConcentrationLevel)));
                        }

                        List<MeasureLineInfo> addLine = new List<MeasureLineInfo>();
                        List<MeasureMarkerInfo> addFlag = new List<MeasureMarkerInfo>();
                        foreach(Data707DetailDisp detail in item.DataDispRecords)
                        {
                            // Every detail point goes into the normal line whatever its level.
                            // Alarm lines get a copy only when the owning item has a peak level.
                            dest.normalLine.Add(new MeasureLineInfo(detail.Longitude, detail.Latitude, detail.AccuracyHorizon, detail.SpeedWheel));

                            if(item.DispPeekConcentrationLevel != 0)
                            {
                                addLine.Add(new MeasureLineInfo(detail.Longitude, detail.Latitude, detail.AccuracyHorizon, detail.SpeedWheel));
                            }

                            //経過時間は表示しないので、以降の処理は飛ばす
                            if (getFlagList == false)
                                continue;

                            //経過時間表示
                            if (detail.SpeedWheel >= 4)
                            {
                                // A flag candidate is kept only when flags are requested and
                                // SpeedWheel is at least 4. The detail's ElapsedTime is what
                                // AppendGpsEntries later sums toward its threshold of 30.
                                addFlag.Add(new MeasureMarkerInfo(detail.Id, detail.Longitude, detail.Latitude, detail.SpeedWheel, detail.ElapsedTime));
                            }
                        }
                        dest.alarmLineList.Add(addLine);
                        dest.flagList.Add(addFlag);
                    }

                    dest.MeasureEndDate = src.MData707.EndDateTime;
                    dest.WarningCount = src.MData707.WarningCount;
                    // The peak text is built from the three separate peak levels instead of from
                    // the item markers.
                    dest.StrPeekLevel = CommonXaiConnectUtil.getStrConcLevel707(src.MData707.PeekLevelS, src.MData707.PeekLevelL, src.MData707.PeekLevelH);
                }
                else
                {
                    return false;
                }
            }
            else if (dest.DataType == DATA_TYPE_333)
            {
                if (src.MData333 != null)
                {
                    // 333 and 304 records get only their dates and an empty marker list, so
                    // AppendGpsEntries writes nothing for them.
                    dest.MeasureStartDate = src.MData333.StartDateTime;
                    dest.MeasureEndDate = src.MData333.EndDateTime;
                    dest.markerList = new List<MeasureMarkerInfo>();
                    dest.MeasureEndDate = src.MData333.EndDateTime;
                }
                else
                {
                    return false;
                }
            }
            else if (dest.DataType == DATA_TYPE_304)
            {
                if (src.MData304 != null)
                {
                    dest.MeasureStartDate = src.MData304.StartDateTime;
                    dest.MeasureEndDate = src.MData304.EndDateTime;
                    dest.markerList = new List<MeasureMarkerInfo>();
                    dest.MeasureEndDate = src.MData304.EndDateTime;
                }
                else
                {
                    return false;
                }
            }
            // True means a supported type had its data block, or the type code was not one of the
            // four handled here.
            return true;
        }

        #endregion
    }
}
