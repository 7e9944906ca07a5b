namespace PeltaLio.XaiConnect.SubFunc.Properties {

    /// <summary>
    ///   通信処理のログ文とメッセージIDのリソース クラスです。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class TelvaTixResources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal TelvaTixResources() {
        }

        /// <summary>
        ///   このクラスで使用するキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PeltaLio.XaiConnect.SubFunc.Properties.TelvaTixResources", typeof(TelvaTixResources).Assembly);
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
        ///   XaiConnectComu に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SYSTEM_NAME {
            get {
                return ResourceManager.GetString("SYSTEM_NAME", resourceCulture);
            }
        }

        /// <summary>
        ///   COMポートを開きます。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string M_D_COMU_TRIAL_OPEN_PORT {
            get {
                return ResourceManager.GetString("M_D_COMU_TRIAL_OPEN_PORT", resourceCulture);
            }
        }

        /// <summary>
        ///   COMポートを開きました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string M_D_COMU_SUCCESS_OPEN_PORT {
            get {
                return ResourceManager.GetString("M_D_COMU_SUCCESS_OPEN_PORT", resourceCulture);
            }
        }

        /// <summary>
        ///   COMポートを閉じます。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string M_D_COMU_TRIAL_CLOSE_PORT {
            get {
                return ResourceManager.GetString("M_D_COMU_TRIAL_CLOSE_PORT", resourceCulture);
            }
        }

        /// <summary>
        ///   COMポートを閉じました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string M_D_COMU_SUCCESS_CLOSE_PORT {
            get {
                return ResourceManager.GetString("M_D_COMU_SUCCESS_CLOSE_PORT", resourceCulture);
            }
        }

        /// <summary>
        ///   シリアルポートを終了します。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string M_D_COMU_END_SERIALPORT {
            get {
                return ResourceManager.GetString("M_D_COMU_END_SERIALPORT", resourceCulture);
            }
        }

        /// <summary>
        ///   消去の応答待ちがタイムアウトしました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string M_D_COMU_TIMEOUT_2 {
            get {
                return ResourceManager.GetString("M_D_COMU_TIMEOUT_2", resourceCulture);
            }
        }

        /// <summary>
        ///   応答待ち（延長）がタイムアウトしました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string M_D_COMU_TIMEOUT_3 {
            get {
                return ResourceManager.GetString("M_D_COMU_TIMEOUT_3", resourceCulture);
            }
        }

        /// <summary>
        ///   応答待ちがタイムアウトしました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string M_D_COMU_TIMEOUT {
            get {
                return ResourceManager.GetString("M_D_COMU_TIMEOUT", resourceCulture);
            }
        }

        /// <summary>
        ///   COMU_START_E01_1 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string E_COMU_START {
            get {
                return ResourceManager.GetString("E_COMU_START", resourceCulture);
            }
        }

        /// <summary>
        ///   受信サイズ： に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string M_D_RECV_PREFIX {
            get {
                return ResourceManager.GetString("M_D_RECV_PREFIX", resourceCulture);
            }
        }

        /// <summary>
        ///   　期待サイズ： に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string M_D_EXPECTED_SIZE {
            get {
                return ResourceManager.GetString("M_D_EXPECTED_SIZE", resourceCulture);
            }
        }

        /// <summary>
        ///   COMU_RESPONSE_E01_1 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string M_E_COMU_RESPONSE {
            get {
                return ResourceManager.GetString("M_E_COMU_RESPONSE", resourceCulture);
            }
        }

        /// <summary>
        ///   COMU_FIRMWAREUPDATE_E01_1 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string E_ALART_FIRMWARE_UPDATE {
            get {
                return ResourceManager.GetString("E_ALART_FIRMWARE_UPDATE", resourceCulture);
            }
        }

        /// <summary>
        ///   COMU_BATTERYPOWER_E01_1 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string E_ALART_BATTELY_POWER {
            get {
                return ResourceManager.GetString("E_ALART_BATTELY_POWER", resourceCulture);
            }
        }
    }
}
