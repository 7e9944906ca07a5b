namespace PeltaLio.XaiConnect.MainFunc.Class {

    /// <summary>
    /// 地図エクスポート（KML・GPX）画面の定数
    /// </summary>
    public class MapConst {

        #region 地図ページ

        /// <summary>地図ページ（MappingDef.GASINFOHTML）</summary>
        public const string HTML_FILE_NAME = "gasinfo.html";
        /// <summary>地図を描き直すスクリプト関数名</summary>
        public const string JAVA_INITIALIZE = "initialize";

        #endregion

        #region ファイル・メッセージ

        /// <summary>KML保存ダイアログのフィルタ</summary>
        public const string KML_EXTENSION_INITIAL_SETTING_OF_FILE_EXPLORER = "KMLファイル (*.kml)|*.kml";
        /// <summary>GPX保存ダイアログのフィルタ</summary>
        public const string GPX_EXTENSION_INITIAL_SETTING_OF_FILE_EXPLORER = "GPXファイル (*.gpx)|*.gpx";
        /// <summary>出力完了メッセージ中のデータ名の置換文字</summary>
        public const string MEASURE_MAP_EXPORT_DATA_NAME = "[DATA]";

        #endregion

        #region KMLのフォルダ・スタイル

        /// <summary>フォルダ名：濃度ライン</summary>
        public const string MEASURE_MAP_EXPORT_FOLDER_NAME_ALARM_LINE = "濃度ライン";
        /// <summary>フォルダ名：進行方向ライン</summary>
        public const string MEASURE_MAP_EXPORT_FOLDER_NAME_TRACK_POINT = "進行方向ライン";
        /// <summary>フォルダ名：ルート</summary>
        public const string MEASURE_MAP_EXPORT_FOLDER_NAME_ROUTE_LINE = "ルート";
        /// <summary>スタイル参照の接頭辞</summary>
        public const string HASH = "#";
        /// <summary>濃度マーカー説明の区切り</summary>
        public const string DELIMITER_CONCENTRATION = "：";
        /// <summary>スタイルマップIDの接頭辞（GPXのトラック名にも使う）</summary>
        public const string MEASURE_MAP_KML_STYLEMAP_SUFFIX = "msn_";
        /// <summary>濃度マーカースタイルの接尾辞</summary>
        public const string MEASURE_MAP_EXPORT_KML_STYLE_SUFFIX = "alarm_";
        /// <summary>ラインスタイルの接尾辞</summary>
        public const string MEASURE_MAP_EXPORT_KML_LINE_SUFFIX = "line_";
        /// <summary>通常時スタイルの接尾辞</summary>
        public const string MEASURE_MAP_EXPORT_KML_NORMAL_SUFFIX = "_normal";
        /// <summary>強調時スタイルの接尾辞</summary>
        public const string MEASURE_MAP_EXPORT_KML_HIGHLIGHT_SUFFIX = "_highlight";
        /// <summary>レンジ名：未定義</summary>
        public const string MEASURE_MAP_EXPORT_KML_ALARM_LINE = "U";
        /// <summary>レンジ名：S</summary>
        public const string MEASURE_MAP_EXPORT_KML_ALARM_LINE_S = "S";
        /// <summary>レンジ名：L</summary>
        public const string MEASURE_MAP_EXPORT_KML_ALARM_LINE_L = "L";
        /// <summary>レンジ名：H</summary>
        public const string MEASURE_MAP_EXPORT_KML_ALARM_LINE_H = "H";
        /// <summary>ルート（時速4km以上）</summary>
        public const string MEASURE_MAP_EXPORT_KML_ALARM_LINE_OVER4 = "Over4";
        /// <summary>計測ポイントのスタイルマップID</summary>
        public const string MEASURE_MAP_KML_STYLEMAP_POINT = "msn_point";
        /// <summary>計測ポイントの通常時スタイルID</summary>
        public const string MEASURE_MAP_KML_STYLEMAP_POINT_NORMAL = "sn_point";
        /// <summary>計測ポイントの強調時スタイルID</summary>
        public const string MEASURE_MAP_KML_STYLEMAP_POINT_HIGHLIGHT = "sh_point";
        /// <summary>計測ポイントのスタイル参照</summary>
        public const string KML_POINT_STYLE_NAME = HASH + MEASURE_MAP_KML_STYLEMAP_POINT;

        #endregion

        #region KMLのアイコン（Google Earth 標準アイコン）

        /// <summary>濃度マーカーのアイコンフォルダ</summary>
        public const string MEASURE_MAP_ALARM_ICON_FOLDER = "http://maps.google.com/mapfiles/kml/paddle/";
        /// <summary>濃度マーカー：S</summary>
        public const string MEASURE_MAP_ALARM_ICON_S = "grn-circle.png";
        /// <summary>濃度マーカー一覧：S</summary>
        public const string MEASURE_MAP_ALARM_LIST_ICON_S = "grn-circle-lv.png";
        /// <summary>濃度マーカー：L</summary>
        public const string MEASURE_MAP_ALARM_ICON_L = "ylw-circle.png";
        /// <summary>濃度マーカー一覧：L</summary>
        public const string MEASURE_MAP_ALARM_LIST_ICON_L = "ylw-circle-lv.png";
        /// <summary>濃度マーカー：H</summary>
        public const string MEASURE_MAP_ALARM_ICON_H = "red-circle.png";
        /// <summary>濃度マーカー一覧：H</summary>
        public const string MEASURE_MAP_ALARM_LIST_ICON_H = "red-circle-lv.png";
        /// <summary>濃度マーカー：未定義</summary>
        public const string MEASURE_MAP_ALARM_ICON_UNDEFINED = "wht-circle.png";
        /// <summary>濃度マーカー一覧：未定義</summary>
        public const string MEASURE_MAP_ALARM_LIST_ICON_UNDEFINED = "wht-circle-lv.png";
        /// <summary>計測ポイントのアイコンフォルダ</summary>
        public const string MEASURE_MAP_MARKER_FOLDER = "http://maps.google.com/mapfiles/kml/shapes/";
        /// <summary>計測ポイントのアイコン</summary>
        public const string MEASURE_MAP_MARKER_POINT = "placemark_circle";
        /// <summary>アイコンの拡張子</summary>
        public const string IMAGE_EXTENSION = ".png";

        #endregion

        #region GPX・説明文

        /// <summary>濃度ウェイポイント名の接頭辞</summary>
        public const string GPX_ATTENTION_ALARM = "警報";
        /// <summary>濃度ウェイポイント名の接尾辞</summary>
        public const string GPX_LINE_POINT_MARKER_NAME_SUFFIX = "レンジ";
        /// <summary>説明文の先頭（記録番号）</summary>
        public const string MEASURE_MAP_EXPORT_GPX_NUM = "<data id=";
        /// <summary>タグの開始</summary>
        public const string MEASURE_MAP_EXPORT_GPX_TAG_START = "<";
        /// <summary>タグの終了</summary>
        public const string MEASURE_MAP_EXPORT_GPX_TAG_END = ">";
        /// <summary>説明文の最終行</summary>
        public const string MEASURE_MAP_EXPORT_DESC_LAST_LINE = "</data>";
        /// <summary>項目：時刻</summary>
        public const string MEASURE_MAP_EXPORT_DESC_ALERT_TIME = "AlertTime";
        /// <summary>項目：濃度</summary>
        public const string MEASURE_MAP_EXPORT_DESC_CONCENTRATION_LEVEL = "ConcentrationLevel";
        /// <summary>項目：レンジ</summary>
        public const string MEASURE_MAP_EXPORT_DESC_RANGE = "Range";
        /// <summary>項目：警報フラグ</summary>
        public const string MEASURE_MAP_EXPORT_DESC_ALARM_FLAG = "AlarmFlag";
        /// <summary>項目：温度</summary>
        public const string MEASURE_MAP_EXPORT_DESC_TEMPERATURE = "Temperature";
        /// <summary>項目：警報回数</summary>
        public const string MEASURE_MAP_EXPORT_DESC_WARNING_COUNT = "WarningCount";
        /// <summary>項目：経度</summary>
        public const string MEASURE_MAP_EXPORT_DESC_LON = "Longitude";
        /// <summary>項目：緯度</summary>
        public const string MEASURE_MAP_EXPORT_DESC_LAT = "Latitude";
        /// <summary>項目：GPS速度</summary>
        public const string MEASURE_MAP_EXPORT_DESC_SPEED_GPS = "SpeedGps";
        /// <summary>項目：水平精度</summary>
        public const string MEASURE_MAP_EXPORT_DESC_ACCURACY_HORIZON = "AccuracyHorizon";
        /// <summary>項目：GPS方位</summary>
        public const string MEASURE_MAP_EXPORT_DESC_DIRECTION_GPS = "DirectionGps";
        /// <summary>項目：車輪速度</summary>
        public const string MEASURE_MAP_EXPORT_DESC_SPEED_WHEEL = "SpeedWheel";

        #endregion
    }
}
