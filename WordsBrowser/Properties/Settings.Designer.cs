namespace WordsBrowser.Properties
{
    /// <summary>
    /// The settings of Settings.settings; user-scoped ones are kept by Save.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"False")]
        public global::System.Boolean IsLicenceAccepted
        {
            get { return ((global::System.Boolean)(this["IsLicenceAccepted"])); }
            set { this["IsLicenceAccepted"] = value; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"00000000-0000-0000-0000-000000000000")]
        public global::System.Guid LicenceGuid
        {
            get { return ((global::System.Guid)(this["LicenceGuid"])); }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"False")]
        public global::System.Boolean DictWordsOpenBelow
        {
            get { return ((global::System.Boolean)(this["DictWordsOpenBelow"])); }
            set { this["DictWordsOpenBelow"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<ArrayOfString xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"">
  <string>Wiktionary</string>
  <string>Yandex</string>
  <string>Lingvo Live</string>
</ArrayOfString>")]
        public global::System.String[] ParsersInUse
        {
            get { return ((global::System.String[])(this["ParsersInUse"])); }
            set { this["ParsersInUse"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<ArrayOfString xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" />")]
        public global::System.String[] ParsersForFindCash
        {
            get { return ((global::System.String[])(this["ParsersForFindCash"])); }
            set { this["ParsersForFindCash"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<ArrayOfString xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" />")]
        public global::System.String[] ParsersForFindOnSite
        {
            get { return ((global::System.String[])(this["ParsersForFindOnSite"])); }
            set { this["ParsersForFindOnSite"] = value; }
        }
    }
}
