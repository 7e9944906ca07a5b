using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class
{
    /// <summary>
    /// メッセージ表示の共通定義
    /// </summary>
    public class GlobalDefine
    {
        /// <summary>
        /// アプリケーション名（メッセージボックスのタイトル）
        /// </summary>
        public const string ApplicationName = CommonConst.appShowName;

        /// <summary>
        /// メッセージ文のテンプレート置換文字
        /// </summary>
        public class TemplateParam
        {
            /// <summary>
            /// 改行（メッセージ文中のこの文字を改行コードに置き換える）
            /// </summary>
            public const string NewLine = "[BR]";
        }
    }
}
