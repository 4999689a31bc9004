namespace PriveNex.Properties
{


    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://registration.example/Registration.asmx")]
        public string SketchPad_com_jalsalin_services_Registration {
            get {
                return ((string)(this["SketchPad_com_jalsalin_services_Registration"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://services.example/services.asmx")]
        [global::System.Configuration.SpecialSetting(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string PriveNex_SketchPad_WebServices_Services {
            get {
                return ((string)(this["PriveNex_SketchPad_WebServices_Services"]));
            }
        }
        [global::System.Configuration.ApplicationScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://services.example/services/remotestorage.asmx")]
        [global::System.Configuration.SpecialSetting(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string PriveNex_SketchPad_RemoteStorage_RemoteStorage {
            get {
                return ((string)(this["PriveNex_SketchPad_RemoteStorage_RemoteStorage"]));
            }
        }
        [global::System.Configuration.ApplicationScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://services.example/Setup.asmx")]
        [global::System.Configuration.SpecialSetting(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string PriveNex_SketchPad_RSWebSaving_Setup {
            get {
                return ((string)(this["PriveNex_SketchPad_RSWebSaving_Setup"]));
            }
        }
        [global::System.Configuration.ApplicationScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://test.licensing.example/Licensing/WebServices/Setup.asmx/WebLicence")]
        public string PriveNex_SketchPad_Licensing_WebLicence {
            get {
                return ((string)(this["PriveNex_SketchPad_Licensing_WebLicence"]));
            }
        }
    }
}
