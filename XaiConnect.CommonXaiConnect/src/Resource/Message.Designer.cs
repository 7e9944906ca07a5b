namespace PeltaLio.XaiConnect.Resource
{
    /// <summary>
    ///   メッセージID（"区分_名称_種別_ボタン"）をキーとするメッセージ文のリソース クラスです。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Message {
        private static global::System.Resources.ResourceManager resourceMan;

        internal Message() {
        }

        /// <summary>
        ///   このクラスで使用するキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("PeltaLio.XaiConnect.Resource.Message", typeof(Message).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   引数がnullです。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string NullArgError {
            get {
                return ResourceManager.GetString("NullArgError");
            }
        }
    }
}
