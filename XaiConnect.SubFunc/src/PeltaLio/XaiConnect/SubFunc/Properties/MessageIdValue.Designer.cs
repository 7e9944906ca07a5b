namespace PeltaLio.XaiConnect.SubFunc.Properties {

    /// <summary>
    ///   受信データ解析の書式と区切り文字のリソース クラスです。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class MessageIdValue {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal MessageIdValue() {
        }

        /// <summary>
        ///   このクラスで使用するキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PeltaLio.XaiConnect.SubFunc.Properties.MessageIdValue", typeof(MessageIdValue).Assembly);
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
        ///   ---- に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string BatteryUnlink {
            get {
                return ResourceManager.GetString("BatteryUnlink", resourceCulture);
            }
        }

        /// <summary>
        ///   S に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SettingSoftwork {
            get {
                return ResourceManager.GetString("SettingSoftwork", resourceCulture);
            }
        }

        /// <summary>
        ///   0.00 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SettingSoftworkFormat {
            get {
                return ResourceManager.GetString("SettingSoftworkFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   X2 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FormatHex {
            get {
                return ResourceManager.GetString("FormatHex", resourceCulture);
            }
        }

        /// <summary>
        ///   , に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comma {
            get {
                return ResourceManager.GetString("Comma", resourceCulture);
            }
        }

        /// <summary>
        ///   \t に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string TabString {
            get {
                return ResourceManager.GetString("TabString", resourceCulture);
            }
        }

        /// <summary>
        ///   COMU_DATADUMP_I01_1 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string OutputLogTitle {
            get {
                return ResourceManager.GetString("OutputLogTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   X2 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string OutputFormatHex {
            get {
                return ResourceManager.GetString("OutputFormatHex", resourceCulture);
            }
        }

        /// <summary>
        ///   0x に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Hex {
            get {
                return ResourceManager.GetString("Hex", resourceCulture);
            }
        }

        /// <summary>
        ///   (空文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Null {
            get {
                return ResourceManager.GetString("Null", resourceCulture);
            }
        }

        /// <summary>
        ///   20{0:00}{1:00}{2:00}{3:00}{4:00}{5:00} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string BecdDateFormat {
            get {
                return ResourceManager.GetString("BecdDateFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   20{0:00}/{1:00}/{2:00} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DateFormat {
            get {
                return ResourceManager.GetString("DateFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   {0:00}:{1:00}:{2:00} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string TimeFormat {
            get {
                return ResourceManager.GetString("TimeFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   (空文字列) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string UnspecifiedDate {
            get {
                return ResourceManager.GetString("UnspecifiedDate", resourceCulture);
            }
        }

        /// <summary>
        ///   20{0:00}/{1:00}/{2:00} {3:00}:{4:00}:{5:00} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DateTimeFormat {
            get {
                return ResourceManager.GetString("DateTimeFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   shift_jis に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string XaiConnectMountingCharacterString {
            get {
                return ResourceManager.GetString("XaiConnectMountingCharacterString", resourceCulture);
            }
        }
    }
}
