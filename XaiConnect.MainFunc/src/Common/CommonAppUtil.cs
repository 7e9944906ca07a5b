/*
 * Static getters that return the names the report map works with: two HTML file names taken from
 * MappingDef, the map host property whose change signals a redraw, and three script function
 * names. The HTML names come from MappingDef, so they change when those constants change. The
 * script names are plain literals.
 */
using App.MeasureCharts;
using PeltaLio.XaiConnect.MainFunc.Class.ViewModels;

namespace PeltaLio.XaiConnect.MainFunc.Class {

    /// <summary>
    /// 報告書の地図HTMLのファイル名とスクリプト関数名
    /// </summary>
    public class CommonAppUtil {

        /// <summary>
        /// 報告書の地図（画面表示用）HTMLファイル名
        /// </summary>
        public static string getReportMapHtmlFileName() {
            // This is the on-screen page. The PDF page from getReportMapOutputHtmlFileName is a
            // different file.
            return MappingDef.COMPZONEDISPHTML;
        }

        /// <summary>
        /// 報告書の地図（PDF出力用）HTMLファイル名。画面表示用と一緒に出力される
        /// </summary>
        public static string getReportMapOutputHtmlFileName() {
            return MappingDef.COMPZONEINDEXHTML;
        }

        /// <summary>
        /// 地図の再描画を知らせる地図ホストのプロパティ名
        /// </summary>
        public static string getBaseMapHostMapRedrawEvent() {
            // nameof gives the string "CallBaseMapInfo", and the compiler keeps it in step if that
            // BaseMapHost member is renamed.
            return nameof(BaseMapHost.CallBaseMapInfo);
        }

        /// <summary>
        /// 地図の中心と拡大率を地図ホストに返すスクリプト関数名
        /// </summary>
        public static string getReportMapHtmlGetMapStatus() {
            // This name, and the two below it, must match functions defined in the map page's
            // script. A mismatch is not caught at compile time.
            return "getMapStatus";
        }

        /// <summary>
        /// 地図ホストの表示内容を地図に描くスクリプト関数名
        /// </summary>
        public static string getReportMapHtmlViewOption() {
            return "viewOption";
        }

        /// <summary>
        /// PDF出力用の地図を描き直すスクリプト関数名
        /// </summary>
        public static string getReportMapHtmlRedrawOutput() {
            return "redrawOutput";
        }
    }
}
