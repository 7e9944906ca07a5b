namespace App.MeasureCharts {
    using System.Configuration;

    /// <summary>定型クラス。</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    internal sealed class AppSettings : global::System.Configuration.ApplicationSettingsBase {
        /// <summary>静的既定定型インスタンスを返します。</summary>
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        public static AppSettings Default() {
            return defaultInstance;
        }
        /// <summary>ApplicationSettingsBase を生成します。</summary>
        public AppSettings() {
        }

        private static AppSettings defaultInstance = ((AppSettings)(global::System.Configuration.SettingsBase.Synchronized(new AppSettings())));
    }
}
