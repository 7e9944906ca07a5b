namespace PeltaLio.XaiConnect.SubFunc.Resources {

    /// <summary>
    ///   測定データ解析（304・333）のログ文とメッセージIDのリソース クラスです。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SubFuncString {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal SubFuncString() {
        }

        /// <summary>
        ///   このクラスで使用するキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PeltaLio.XaiConnect.SubFunc.Resources.SubFuncString", typeof(SubFuncString).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべてのリソース検索に対し、
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   ANALYSIS_RECORDSIZE_E01_1 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comu_CheckSumError {
            get {
                return ResourceManager.GetString("Comu_CheckSumError", resourceCulture);
            }
        }

        /// <summary>
        ///   測定データ： に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MessageResize {
            get {
                return ResourceManager.GetString("MessageResize", resourceCulture);
            }
        }

        /// <summary>
        ///   ANALYSIS_SUMCHECK_E01_1 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comu_SumCheckError {
            get {
                return ResourceManager.GetString("Comu_SumCheckError", resourceCulture);
            }
        }

        /// <summary>
        ///   （レコードのSUM値が一致しません） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comu_SumCheckText1 {
            get {
                return ResourceManager.GetString("Comu_SumCheckText1", resourceCulture);
            }
        }

        /// <summary>
        ///   （未定義のレコード種別です） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comu_SumCheckText2 {
            get {
                return ResourceManager.GetString("Comu_SumCheckText2", resourceCulture);
            }
        }

        /// <summary>
        ///   ANALYSIS_RECORDORDER_E01_1 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comu_NoData {
            get {
                return ResourceManager.GetString("Comu_NoData", resourceCulture);
            }
        }

        /// <summary>
        ///   （ヘッダー1がありません） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comu_NoDataHeader {
            get {
                return ResourceManager.GetString("Comu_NoDataHeader", resourceCulture);
            }
        }

        /// <summary>
        ///   （ヘッダー2がありません） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comu_NoDataHeader2 {
            get {
                return ResourceManager.GetString("Comu_NoDataHeader2", resourceCulture);
            }
        }

        /// <summary>
        ///   （ヘッダー3がありません） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comu_NoDataHeader3 {
            get {
                return ResourceManager.GetString("Comu_NoDataHeader3", resourceCulture);
            }
        }

        /// <summary>
        ///   （ヘッダー4がありません） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comu_NoDataHeader4 {
            get {
                return ResourceManager.GetString("Comu_NoDataHeader4", resourceCulture);
            }
        }

        /// <summary>
        ///   20000000000000 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Text_IdZero {
            get {
                return ResourceManager.GetString("Text_IdZero", resourceCulture);
            }
        }

        /// <summary>
        ///   ERROR_ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Text_Id {
            get {
                return ResourceManager.GetString("Text_Id", resourceCulture);
            }
        }

        /// <summary>
        ///   (空文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Text_TestDateZero {
            get {
                return ResourceManager.GetString("Text_TestDateZero", resourceCulture);
            }
        }
    }
}
