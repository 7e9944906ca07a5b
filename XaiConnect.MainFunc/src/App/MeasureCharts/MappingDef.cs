namespace App.MeasureCharts
{
    /// <summary>
    /// グラフ・地図出力の定数定義
    /// </summary>
    internal class MappingDef
    {
        #region グラフ

        /// <summary>グラフ領域名</summary>
        public const string CHART_AREA_NAME = "GRAPH";
        /// <summary>横軸タイトル</summary>
        public const string CHART_AXIS_X_TITLE = "経過時間(秒)";
        /// <summary>縦軸タイトル</summary>
        public const string CHART_AXIS_Y_TITLE = "鳴動レベル";
        /// <summary>鳴動レベル1の目盛</summary>
        public const string CHART_LEVEL1_LABEL = "0";
        /// <summary>鳴動レベル2の目盛</summary>
        public const string CHART_LEVEL2_LABEL = "1/5";
        /// <summary>鳴動レベル3の目盛</summary>
        public const string CHART_LEVEL3_LABEL = "1";
        /// <summary>鳴動レベル4の目盛</summary>
        public const string CHART_LEVEL4_LABEL = "2";
        /// <summary>鳴動レベル5の目盛</summary>
        public const string CHART_LEVEL5_LABEL = "3";
        /// <summary>凡例：警報</summary>
        public const string CHART_ALARM_LEGEND = "警報";
        /// <summary>凡例：監視</summary>
        public const string CHART_MONITOR_LEGEND = "監視";
        /// <summary>グラフ画像ファイル名の前置き（報告書PDFが読むファイル名）</summary>
        public const string CHART_IMAGE_FILE_PREFIX = PeltaLio.XaiConnect.CommonXaiConnect.Resource.IDS_FILENAME_MONITOR;
        /// <summary>グラフ画像ファイル名の末尾と拡張子（報告書PDFが読むファイル名）</summary>
        public const string CHART_IMAGE_FILE_SUFFIX = PeltaLio.XaiConnect.CommonXaiConnect.Resource.IDS_PDF_CHART_SUM + PeltaLio.XaiConnect.CommonXaiConnect.Resource.IDS_PDF_IMAGE_EXTENSION;

        #endregion

        #region 地図

        /// <summary>地図ページ</summary>
        public const string INDEXHTML = "index.html";
        /// <summary>比較ゾーン表示ページ</summary>
        public const string COMPZONEDISPHTML = "compzonedisp.html";
        /// <summary>比較ゾーン拡大ページ</summary>
        public const string COMPZONEINDEXHTML = "compzoneindex.html";
        /// <summary>ライン情報ページ</summary>
        public const string LINEINFOHTML = "lineinfo.html";
        /// <summary>ガス情報ページ</summary>
        public const string GASINFOHTML = "gasinfo.html";
        /// <summary>地図スクリプト</summary>
        public const string MAPJSONPATH = "map.js";
        /// <summary>ナビ地図スクリプト</summary>
        public const string NAVIJSONPATH = "navi.js";
        /// <summary>測定キーとIDの区切り</summary>
        public const string MEASURE_ID_SEPARATOR = "_";
        /// <summary>地図データの開始</summary>
        public const string MAP_DATA_BEGIN = "{";
        /// <summary>マーカーの項目（キー, ID, 経度, 緯度, ラベル, 選択, 日時, 利用者, 機種, 種別, S/N, 比較資料）</summary>
        public const string MAP_MARKER_FORMAT = "\"key\":\"{0}\",\"id\":{1},\"lon\":{2},\"lat\":{3},\"label\":\"{4}\",\"select\":{5},\"date\":\"{6}\",\"user\":\"{7}\",\"model\":\"{8}\",\"kind\":\"{9}\",\"serial\":\"{10}\",\"option\":{11}";
        /// <summary>マーカーのラベルの前置き</summary>
        public const string MAP_MARKER_LABEL_PREFIX = "レベル：";
        /// <summary>マーカーのラベルの前置き（707）</summary>
        public const string MAP_MARKER_LABEL_PREFIX_707 = "ピーク";
        /// <summary>地図データの区切り</summary>
        public const string MAP_DATA_SEPARATOR = ",";
        /// <summary>地図データの終了</summary>
        public const string MAP_DATA_END = "}";
        /// <summary>ラインの項目（経度, 緯度, キー, ライン）</summary>
        public const string MAP_LINE_FORMAT = "\"lon\":{0},\"lat\":{1},\"key\":\"{2}\",\"line\":\"{3}\"";
        /// <summary>通常ラインのライン名</summary>
        public const string AL = "AL";

        #endregion
    }
}
