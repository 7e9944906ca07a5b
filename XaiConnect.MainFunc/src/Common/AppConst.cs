namespace PeltaLio.XaiConnect.MainFunc.Class.Common {

    /// <summary>
    /// 報告書アーカイブ一覧画面の定数
    /// </summary>
    public class AppConst {

        public const string CHARACTER_STRING_MARK_AND_SO_ON = "、他";    // 複数機種の報告書の機種名に付ける文字

        /// <summary>
        /// 日時の書式
        /// </summary>
        public class StringFormat {

            /// <summary>
            /// 報告日の書式（報告書に保存されている書式。比較は日付部で行う）
            /// </summary>
            public const string STR_DATETIME_YYYYMMDD = "yyyy/MM/dd HH:mm:ss";
        }
    }
}
