namespace XaiConnect.CommonXaiConnect
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator"
        , "15.9.0.0")]
    internal sealed class Setting : global::System.Configuration.ApplicationSettingsBase
    {
        private static Setting defaultInstance = ((Setting)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Setting())));

        public static Setting Default
        {
            get => defaultInstance;
        }
    }
}
