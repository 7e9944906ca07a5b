namespace PeltaLio.XaiConnect.MainFunc.Properties
{
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        /// <summary>
        ///   このクラスで使用するキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("PeltaLio.XaiConnect.MainFunc.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   すべてのリソース検索に対し、現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   戻り先の画面がありません。 に類似しているローカライズされた文字列を検索します。（戻り先の画面がない旨の例外メッセージ）
        /// </summary>
        internal static string ExecExceptionMessage_000 {
            get {
                return ResourceManager.GetString("ExecExceptionMessage_000", resourceCulture);
            }
        }

        /// <summary>
        ///   COMMON_CLOSE_E01_1 に類似しているローカライズされた文字列を検索します。（画面を閉じる処理のエラー（アプリケーション終了）のメッセージID）
        /// </summary>
        internal static string ExecExceptionMessage_001 {
            get {
                return ResourceManager.GetString("ExecExceptionMessage_001", resourceCulture);
            }
        }

        /// <summary>
        ///   MEASUREEDIT_SENDMAIL_E01_1 に類似しているローカライズされた文字列を検索します。（メール送信エラーのメッセージID）
        /// </summary>
        internal static string ExecExceptionMessage_004 {
            get {
                return ResourceManager.GetString("ExecExceptionMessage_004", resourceCulture);
            }
        }
    }
}
