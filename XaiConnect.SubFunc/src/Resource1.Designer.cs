namespace PeltaLio.XaiConnect.SubFunc
{
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resource1 {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resource1() {
        }

        /// <summary>
        ///   このクラスで使用するキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("PeltaLio.XaiConnect.SubFunc.Resource1", typeof(Resource1).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   すべてについて、現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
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
        ///   前画面に戻れません。 (例外文言: 前画面なし)
        /// </summary>
        internal static string s001 {
            get {
                return ResourceManager.GetString("s001", resourceCulture);
            }
        }

        /// <summary>
        ///   DELETEPROFILE_NOSELECT_W20_1 (メッセージID: 器番未選択)
        /// </summary>
        internal static string s020 {
            get {
                return ResourceManager.GetString("s020", resourceCulture);
            }
        }

        /// <summary>
        ///   DELETEPROFILE_DELETECOMPLETE_I22_1 (メッセージID: 削除完了)
        /// </summary>
        internal static string s022 {
            get {
                return ResourceManager.GetString("s022", resourceCulture);
            }
        }

        /// <summary>
        ///   SUBFUNC_EXCEPTION_E38_1 (メッセージID: 例外エラー)
        /// </summary>
        internal static string s038 {
            get {
                return ResourceManager.GetString("s038", resourceCulture);
            }
        }

        /// <summary>
        ///   SUBFUNC_CLOSEERROR_E39_1 (メッセージID: 画面終了エラー)
        /// </summary>
        internal static string s039 {
            get {
                return ResourceManager.GetString("s039", resourceCulture);
            }
        }

        /// <summary>
        ///   空文字 (承認キー初期値)
        /// </summary>
        internal static string s045 {
            get {
                return ResourceManager.GetString("s045", resourceCulture);
            }
        }

        /// <summary>
        ///   ディストリクトコード (入力チェック項目名)
        /// </summary>
        internal static string s046 {
            get {
                return ResourceManager.GetString("s046", resourceCulture);
            }
        }

        /// <summary>
        ///   メールアドレス (入力チェック項目名)
        /// </summary>
        internal static string s047 {
            get {
                return ResourceManager.GetString("s047", resourceCulture);
            }
        }

        /// <summary>
        ///   承認キー (入力チェック項目名)
        /// </summary>
        internal static string s048 {
            get {
                return ResourceManager.GetString("s048", resourceCulture);
            }
        }

        /// <summary>
        ///   yyyyMMdd_HHmmss (台帳請求ファイル名の日時形式)
        /// </summary>
        internal static string s049 {
            get {
                return ResourceManager.GetString("s049", resourceCulture);
            }
        }

        /// <summary>
        ///   LedgerRequest_ (台帳請求ファイル名の接頭語)
        /// </summary>
        internal static string s050 {
            get {
                return ResourceManager.GetString("s050", resourceCulture);
            }
        }

        /// <summary>
        ///   REQUESTLEDGER_UPLOADERROR_E52_1 (メッセージID: 送信失敗)
        /// </summary>
        internal static string s052 {
            get {
                return ResourceManager.GetString("s052", resourceCulture);
            }
        }

        /// <summary>
        ///   REQUESTLEDGER_UPLOADCOMPLETE_I53_1 (メッセージID: 送信完了)
        /// </summary>
        internal static string s053 {
            get {
                return ResourceManager.GetString("s053", resourceCulture);
            }
        }

        /// <summary>
        ///   DELETEPROFILE_LOCALDELETE_Q54_2 (メッセージID: ローカル削除確認)
        /// </summary>
        internal static string s054 {
            get {
                return ResourceManager.GetString("s054", resourceCulture);
            }
        }

        /// <summary>
        ///   DELETEPROFILE_SERVERDELETECONFIRM_Q55_2 (メッセージID: サーバー削除再確認)
        /// </summary>
        internal static string s055 {
            get {
                return ResourceManager.GetString("s055", resourceCulture);
            }
        }

        /// <summary>
        ///   yyyyMMdd (台帳請求情報の日付形式)
        /// </summary>
        internal static string s056 {
            get {
                return ResourceManager.GetString("s056", resourceCulture);
            }
        }

        /// <summary>
        ///   DELETEPROFILE_SERVERDELETE_Q57_2 (メッセージID: サーバー削除確認)
        /// </summary>
        internal static string s057 {
            get {
                return ResourceManager.GetString("s057", resourceCulture);
            }
        }
    }
}
