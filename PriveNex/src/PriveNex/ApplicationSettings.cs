using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Win32;
using PriveNex.Licensing;
using PriveNex.UOMs;

namespace PriveNex
{
    /// <summary>
    /// The user's settings, each kept as a file in the desktop settings folder (AppData) and read
    /// once per run. The licence members follow the rules of SerialNumberValidator.
    /// </summary>
    public static partial class ApplicationSettings
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        #region Store

        /// <summary>
        /// Stores value under key, in folder below the settings folder (null for the settings
        /// folder itself).
        /// </summary>
        public static void Set(string key, object value, string folder)
        {
            lock (values)
            {
                AppData.SetAppDataObject(key, value, folder);
                if (folder == null)
                {
                    values[key] = value;
                }
            }
        }

        /// <summary>
        /// The value stored under key, or defaultValue when none is.
        /// </summary>
        public static object GetDefault(string key, object defaultValue)
        {
            lock (values)
            {
                object value;
                if (!values.TryGetValue(key, out value))
                {
                    value = AppData.Get(key);
                    values[key] = value;
                }
                return value ?? defaultValue;
            }
        }

        private static T Get<T>(string key, T defaultValue)
        {
            object value = GetDefault(key, defaultValue);
            return value is T ? (T)value : defaultValue;
        }

        public static bool InDesignMode()
        {
            return LicenseManager.UsageMode == LicenseUsageMode.Designtime;
        }

        #endregion

        #region Sketching

        public static bool GridLines
        {
            get { return Get("GridLines", true); }
            set { Set("GridLines", value, null); }
        }

        public static bool ShowShading
        {
            get { return Get("ShowShading", true); }
            set { Set("ShowShading", value, null); }
        }

        /// <summary>
        /// Whether a wall drawn across a closed area splits it, or adds to it from outside.
        /// </summary>
        public static bool AutoSplitAreas
        {
            get { return Get("AutoSplitAreas", true); }
            set { Set("AutoSplitAreas", value, null); }
        }

        public static bool VisualEffects
        {
            get { return Get("VisualEffects", true); }
            set { Set("VisualEffects", value, null); }
        }

        public static bool TabletMode
        {
            get { return Get("TabletMode", false); }
            set { Set("TabletMode", value, null); }
        }

        public static bool DebugDrawBounds
        {
            get { return Get("DebugDrawBounds", false); }
            set { Set("DebugDrawBounds", value, null); }
        }

        /// <summary>
        /// The unit new sketches use.
        /// </summary>
        public static UOM UOM
        {
            get { return Get<UOM>("UOM", new Standard()); }
            set { Set("UOM", value, null); }
        }

        /// <summary>
        /// Grid step in units, such as 0.5 for half feet.
        /// </summary>
        public static float SnapPrecision
        {
            get { return Get("SnapPrecision", 0.5f); }
            set { Set("SnapPrecision", value, null); }
        }

        /// <summary>
        /// Angle step walls snap to, in degrees; 0 turns angle snapping off.
        /// </summary>
        public static int SnapToAngleDegrees
        {
            get { return Get("SnapToAngleDegrees", 45); }
            set { Set("SnapToAngleDegrees", value, null); }
        }

        public static Rounding Rounding
        {
            get { return Get("Rounding", Rounding.Whole); }
            set { Set("Rounding", value, null); }
        }

        public enum SnapPointReferenceSettings
        {
            None,
            /// <summary>
            /// Only the walls of the area being drawn give snapping targets.
            /// </summary>
            Parallel,
            All
        }

        /// <summary>
        /// Which walls give snapping targets to a wall drawn with ink.
        /// </summary>
        public static SnapPointReferenceSettings SnapPointOptions
        {
            get { return Get("SnapPointOptions", SnapPointReferenceSettings.None); }
            set { Set("SnapPointOptions", value, null); }
        }

        public static class WallToolOptions
        {
            /// <summary>
            /// Guides along the nearest wall while a wall is drawn.
            /// </summary>
            public static bool ShowSplitLines
            {
                get { return Get("ShowSplitLines", true); }
                set { Set("ShowSplitLines", value, null); }
            }

            /// <summary>
            /// Rise and run rulers beside the wall being drawn.
            /// </summary>
            public static bool ShowRiseAndRun
            {
                get { return Get("ShowRiseAndRun", true); }
                set { Set("ShowRiseAndRun", value, null); }
            }
        }

        #endregion

        #region Window and printing

        public static bool PrintBreakdownPage
        {
            get { return Get("PrintBreakdownPage", false); }
            set { Set("PrintBreakdownPage", value, null); }
        }

        public static bool PrintAreaSummary
        {
            get { return Get("PrintAreaSummary", true); }
            set { Set("PrintAreaSummary", value, null); }
        }

        /// <summary>
        /// The sidebar tab last shown.
        /// </summary>
        public static string MainTabShowingNow
        {
            get { return Get("MainTabShowingNow", "Symbols"); }
            set { Set("MainTabShowingNow", value, null); }
        }

        public static bool IncludeInPermiterOptionEnabled
        {
            get { return Get("IncludeInPermiterOptionEnabled", false); }
            set { Set("IncludeInPermiterOptionEnabled", value, null); }
        }

        public static class Debug
        {
            public static void Trace(string message)
            {
                System.Diagnostics.Trace.WriteLine(message);
            }
        }

        #endregion

        #region Licence

        public static string DesktopUserName
        {
            get { return Get<string>("DesktopUserName", null); }
            set { Set("DesktopUserName", value, null); }
        }

        public static string DesktopSerialNumber
        {
            get { return Get<string>("DesktopSerialNumber", null); }
            set { Set("DesktopSerialNumber", value, null); }
        }

        /// <summary>
        /// The day of the first run, as DateTime.ToLongDateString wrote it; the trial counts from it.
        /// </summary>
        public static string DateInstalled
        {
            get { return Get<string>("DateInstalled", null); }
            set { Set("DateInstalled", value, null); }
        }

        public static bool FirstTimeAppWasRun
        {
            get { return Get("FirstTimeAppWasRun", false); }
            set { Set("FirstTimeAppWasRun", value, null); }
        }

        private static bool IsTrialName(string name)
        {
            return name != null && name.Replace(" ", "").ToLower().Trim() == "unregistered";
        }

        /// <summary>
        /// True when the stored user name and serial number are a registration.
        /// </summary>
        public static bool IsDesktopRegistered
        {
            get
            {
                SerialNumberValidator.InitializePriveNexSettings();
                string name = DesktopUserName;
                return !IsTrialName(name) && SerialNumberValidator.Validate(name, DesktopSerialNumber);
            }
        }

        /// <summary>
        /// True while the trial serial number given at the first run is within its days. The first
        /// run starts the trial.
        /// </summary>
        public static bool IsInFreeTrial
        {
            get
            {
                SerialNumberValidator.InitializePriveNexSettings();
                string name = DesktopUserName;
                return IsTrialName(name) && SerialNumberValidator.Validate(name, DesktopSerialNumber);
            }
        }

        /// <summary>
        /// Takes over a registration written to HKEY_CURRENT_USER\Software\PriveNex (values
        /// UserName and SerialNumber) when it is valid and differs from the stored one.
        /// </summary>
        public static void CheckRegistryForRegistration()
        {
            string name = null;
            string serial = null;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\PriveNex"))
            {
                if (key == null) return;
                name = key.GetValue("UserName") as string;
                serial = key.GetValue("SerialNumber") as string;
            }
            if (string.IsNullOrEmpty(name) || IsTrialName(name) || name == DesktopUserName) return;
            if (SerialNumberValidator.Validate(name, serial))
            {
                DesktopUserName = name;
                DesktopSerialNumber = serial;
            }
        }

        #endregion
    }
}
