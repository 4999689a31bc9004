namespace Chanalyzer.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point WindowLocation {
            get {
                return ((global::System.Drawing.Point)(this["WindowLocation"]));
            }
            set {
                this["WindowLocation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("900, 750")]
        public global::System.Drawing.Size WindowSize {
            get {
                return ((global::System.Drawing.Size)(this["WindowSize"]));
            }
            set {
                this["WindowSize"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ColorScheme {
            get {
                return ((int)(this["ColorScheme"]));
            }
            set {
                this["ColorScheme"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DisplayTimeAsDuration {
            get {
                return ((bool)(this["DisplayTimeAsDuration"]));
            }
            set {
                this["DisplayTimeAsDuration"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SidebarExpanded {
            get {
                return ((bool)(this["SidebarExpanded"]));
            }
            set {
                this["SidebarExpanded"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SidebarTab {
            get {
                return ((int)(this["SidebarTab"]));
            }
            set {
                this["SidebarTab"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SpectralViewVisible {
            get {
                return ((bool)(this["SpectralViewVisible"]));
            }
            set {
                this["SpectralViewVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TopoViewVisible {
            get {
                return ((bool)(this["TopoViewVisible"]));
            }
            set {
                this["TopoViewVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PlanarViewVisible {
            get {
                return ((bool)(this["PlanarViewVisible"]));
            }
            set {
                this["PlanarViewVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.3")]
        public float SpectralViewHeightRatio {
            get {
                return ((float)(this["SpectralViewHeightRatio"]));
            }
            set {
                this["SpectralViewHeightRatio"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.3")]
        public float PlanarViewHeightRatio {
            get {
                return ((float)(this["PlanarViewHeightRatio"]));
            }
            set {
                this["PlanarViewHeightRatio"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DisplayCurrentTrace {
            get {
                return ((bool)(this["DisplayCurrentTrace"]));
            }
            set {
                this["DisplayCurrentTrace"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DisplayAverageTrace {
            get {
                return ((bool)(this["DisplayAverageTrace"]));
            }
            set {
                this["DisplayAverageTrace"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DisplayMaxTrace {
            get {
                return ((bool)(this["DisplayMaxTrace"]));
            }
            set {
                this["DisplayMaxTrace"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int NumUses {
            get {
                return ((int)(this["NumUses"]));
            }
            set {
                this["NumUses"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Maximized")]
        public global::System.Windows.Forms.FormWindowState WindowState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["WindowState"]));
            }
            set {
                this["WindowState"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowChannel14 {
            get {
                return ((bool)(this["ShowChannel14"]));
            }
            set {
                this["ShowChannel14"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("7")]
        public int CleanUpTempInterval {
            get {
                return ((int)(this["CleanUpTempInterval"]));
            }
            set {
                this["CleanUpTempInterval"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("..\\..\\Recordings")]
        public string RecordingsFolder {
            get {
                return ((string)(this["RecordingsFolder"]));
            }
            set {
                this["RecordingsFolder"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("..\\..\\Images")]
        public string ImagesFolder {
            get {
                return ((string)(this["ImagesFolder"]));
            }
            set {
                this["ImagesFolder"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Unknown")]
        public string RecentFile0 {
            get {
                return ((string)(this["RecentFile0"]));
            }
            set {
                this["RecentFile0"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Unknown")]
        public string RecentFile1 {
            get {
                return ((string)(this["RecentFile1"]));
            }
            set {
                this["RecentFile1"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Unknown")]
        public string RecentFile2 {
            get {
                return ((string)(this["RecentFile2"]));
            }
            set {
                this["RecentFile2"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Unknown")]
        public string RecentFile3 {
            get {
                return ((string)(this["RecentFile3"]));
            }
            set {
                this["RecentFile3"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WIFI")]
        public string XAxisLabelType {
            get {
                return ((string)(this["XAxisLabelType"]));
            }
            set {
                this["XAxisLabelType"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.0.0.0")]
        public string RecentEndPoint0Address {
            get {
                return ((string)(this["RecentEndPoint0Address"]));
            }
            set {
                this["RecentEndPoint0Address"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.0.0.0")]
        public string RecentEndPoint1Address {
            get {
                return ((string)(this["RecentEndPoint1Address"]));
            }
            set {
                this["RecentEndPoint1Address"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.0.0.0")]
        public string RecentEndPoint2Address {
            get {
                return ((string)(this["RecentEndPoint2Address"]));
            }
            set {
                this["RecentEndPoint2Address"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.0.0.0")]
        public string RecentEndPoint3Address {
            get {
                return ((string)(this["RecentEndPoint3Address"]));
            }
            set {
                this["RecentEndPoint3Address"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int RecentEndPoint0Port {
            get {
                return ((int)(this["RecentEndPoint0Port"]));
            }
            set {
                this["RecentEndPoint0Port"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int RecentEndPoint1Port {
            get {
                return ((int)(this["RecentEndPoint1Port"]));
            }
            set {
                this["RecentEndPoint1Port"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int RecentEndPoint2Port {
            get {
                return ((int)(this["RecentEndPoint2Port"]));
            }
            set {
                this["RecentEndPoint2Port"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int RecentEndPoint3Port {
            get {
                return ((int)(this["RecentEndPoint3Port"]));
            }
            set {
                this["RecentEndPoint3Port"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2008-01-01")]
        public global::System.DateTime RecentEndPoint0Time {
            get {
                return ((global::System.DateTime)(this["RecentEndPoint0Time"]));
            }
            set {
                this["RecentEndPoint0Time"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2008-01-01")]
        public global::System.DateTime RecentEndPoint1Time {
            get {
                return ((global::System.DateTime)(this["RecentEndPoint1Time"]));
            }
            set {
                this["RecentEndPoint1Time"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2008-01-01")]
        public global::System.DateTime RecentEndPoint2Time {
            get {
                return ((global::System.DateTime)(this["RecentEndPoint2Time"]));
            }
            set {
                this["RecentEndPoint2Time"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2008-01-01")]
        public global::System.DateTime RecentEndPoint3Time {
            get {
                return ((global::System.DateTime)(this["RecentEndPoint3Time"]));
            }
            set {
                this["RecentEndPoint3Time"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PromptToSaveRecording {
            get {
                return ((bool)(this["PromptToSaveRecording"]));
            }
            set {
                this["PromptToSaveRecording"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30569")]
        public int BroadcastPort {
            get {
                return ((int)(this["BroadcastPort"]));
            }
            set {
                this["BroadcastPort"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:01:00")]
        public global::System.TimeSpan MinTimeSpanToSave {
            get {
                return ((global::System.TimeSpan)(this["MinTimeSpanToSave"]));
            }
            set {
                this["MinTimeSpanToSave"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.0.0.0")]
        public string IgnoreUpdateVersion {
            get {
                return ((string)(this["IgnoreUpdateVersion"]));
            }
            set {
                this["IgnoreUpdateVersion"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseWifiRadio {
            get {
                return ((bool)(this["UseWifiRadio"]));
            }
            set {
                this["UseWifiRadio"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2009-06-01")]
        public global::System.DateTime NextUpdateCheck {
            get {
                return ((global::System.DateTime)(this["NextUpdateCheck"]));
            }
            set {
                this["NextUpdateCheck"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AutoListenForNetworkDevices {
            get {
                return ((bool)(this["AutoListenForNetworkDevices"]));
            }
            set {
                this["AutoListenForNetworkDevices"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string EmailAddress {
            get {
                return ((string)(this["EmailAddress"]));
            }
            set {
                this["EmailAddress"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DisplayRegistration {
            get {
                return ((bool)(this["DisplayRegistration"]));
            }
            set {
                this["DisplayRegistration"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Chanalyzer.3.4")]
        public string ApplicationName {
            get {
                return ((string)(this["ApplicationName"]));
            }
            set {
                this["ApplicationName"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3" +
            ".org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <s" +
            "tring>http://www.vendor.example/category/content-tags/news/feed|HTML\\news.rss|3</st" +
            "ring>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection FilesToUpdate {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["FilesToUpdate"]));
            }
            set {
                this["FilesToUpdate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("rss2html.xsl")]
        public string RssStyleSheetPath {
            get {
                return ((string)(this["RssStyleSheetPath"]));
            }
            set {
                this["RssStyleSheetPath"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("HTML\\\\upgrade.html")]
        public string UpgradeHtmlFile {
            get {
                return ((string)(this["UpgradeHtmlFile"]));
            }
            set {
                this["UpgradeHtmlFile"] = value;
            }
        }
        
        // The vendor's servers, read by Version.GetLatestVersion (its lite_version.txt) and
        // Feedback.sendUserFeedback; the program's config points them at this machine.
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.vendor.example/chanalyzer/")]
        public string UpdateUrl {
            get {
                return ((string)(this["UpdateUrl"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.feedback-site.example/feedback/chanalyzer")]
        public string FeedbackUrl {
            get {
                return ((string)(this["FeedbackUrl"]));
            }
        }
    }
}
