/*
 * Holds the "No." prefix placed before a report's number when it is shown on the map.
 */
namespace PeltaLio.XaiConnect.MainFunc.Class.Common {

    /// <summary>
    /// 報告書アーカイブ一覧画面の表示文字
    /// </summary>
    public class AppConstDisp {

        public const string DISP_MAPID = "No.";    // 地図に付ける報告書番号の接頭辞
    }
}
