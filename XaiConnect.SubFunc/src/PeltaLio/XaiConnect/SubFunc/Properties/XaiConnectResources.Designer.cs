namespace PeltaLio.XaiConnect.SubFunc.Properties {

    /// <summary>
    ///   検知器通信のメッセージIDのリソース クラスです。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class XaiConnectResources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal XaiConnectResources() {
        }

        /// <summary>
        ///   このクラスで使用するキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PeltaLio.XaiConnect.SubFunc.Properties.XaiConnectResources", typeof(XaiConnectResources).Assembly);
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
        ///   COMU_PORTOPEN_E01_1 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string E_ALERM_HAND_TITLE {
            get {
                return ResourceManager.GetString("E_ALERM_HAND_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   COMU_NOCHANGE_W01_1 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string E_L_CHECK_ITEM_DID_NOT_CHANGE {
            get {
                return ResourceManager.GetString("E_L_CHECK_ITEM_DID_NOT_CHANGE", resourceCulture);
            }
        }

        /// <summary>
        ///   COMU_TIMEOUT_E01_1 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string E_COMU_TIMEOUT_RESPONSE {
            get {
                return ResourceManager.GetString("E_COMU_TIMEOUT_RESPONSE", resourceCulture);
            }
        }

        /// <summary>
        ///   COMU_PROTOCOL_E01_1 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string E_COMU_INVALID_PROTOCOL {
            get {
                return ResourceManager.GetString("E_COMU_INVALID_PROTOCOL", resourceCulture);
            }
        }

        /// <summary>
        ///   COMU_SYSTEM_E01_1 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string E_SYSTEM_EXEC_ERROR {
            get {
                return ResourceManager.GetString("E_SYSTEM_EXEC_ERROR", resourceCulture);
            }
        }
    }
}
