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
        ///   メールアドレス選択：送信先が選択されていないときのメッセージID（MAILADDRESS_NOSELECT_I01_1）
        /// </summary>
        internal static string SD1001059_Msg1 {
            get {
                return ResourceManager.GetString("SD1001059_Msg1", resourceCulture);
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

        /// <summary>
        ///   メールアドレス選択：並べ替えの第1キー（行のプロパティ名）（MailAddress）
        /// </summary>
        internal static string SD1001059_SortString1 {
            get {
                return ResourceManager.GetString("SD1001059_SortString1", resourceCulture);
            }
        }

        /// <summary>
        ///   メールアドレス選択：並べ替えの第2キー（行のプロパティ名）（IsSelect）
        /// </summary>
        internal static string SD1001059_SortString2 {
            get {
                return ResourceManager.GetString("SD1001059_SortString2", resourceCulture);
            }
        }

        /// <summary>
        ///   コメント編集：項目名（コメント）
        /// </summary>
        internal static string SD1004014_Item1 {
            get {
                return ResourceManager.GetString("SD1004014_Item1", resourceCulture);
            }
        }

        /// <summary>
        ///   コメント編集：編集を破棄して戻るときの確認メッセージID（COMMENTEDIT_BACKCONFIRM_Q01_2）
        /// </summary>
        internal static string SD1004014_Msg1 {
            get {
                return ResourceManager.GetString("SD1004014_Msg1", resourceCulture);
            }
        }
    }
}
