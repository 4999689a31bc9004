/*
 * Keeps application-wide settings in static fields. LoadConfig fills them from the persisted
 * application settings and SaveConfig writes them back and saves, so LoadConfig should run before
 * the fields are read and SaveConfig after they change.
 */
namespace Chanalyzer
{
    using System.IO;
    using System.Windows.Forms;

    internal static class Preferences
    {
        internal const int USES_BETWEEN_UPDATE_REMINDER = 5;
        internal const int NUM_RECENT_FILES = 4;

        internal static DataViewer.XAxisType XAxisLabel = DataViewer.XAxisType.Wifi;
        /// <summary>
        /// Load and save copy indices 0 to 3 one by one, so changing NUM_RECENT_FILES also needs
        /// those lines changed.
        /// </summary>
        internal static string[] RecentFiles = new string[NUM_RECENT_FILES];
        internal static string BaseDirectory;
        internal static string TempDirectory;
        internal static int MaxFramesPerSecond = 200;

        internal static void LoadConfig()
        {
            TempDirectory = Path.GetTempPath();
            
            RecentFiles[0] = Properties.Settings.Default.RecentFile0;
            RecentFiles[1] = Properties.Settings.Default.RecentFile1;
            RecentFiles[2] = Properties.Settings.Default.RecentFile2;
            RecentFiles[3] = Properties.Settings.Default.RecentFile3;
            // An unrecognised stored string matches no case and leaves XAxisLabel at its current
            // value, Wifi by default.
            switch (Properties.Settings.Default.XAxisLabelType)
            {
                case "Frequency":
                    XAxisLabel = DataViewer.XAxisType.Frequency;
                    break;
                case "Wifi":
                    XAxisLabel = DataViewer.XAxisType.Wifi;
                    break;
                case "Zigbee":
                    XAxisLabel = DataViewer.XAxisType.Zigbee;
                    break;
            }
        }

        internal static void SaveConfig()
        {
            Properties.Settings.Default.RecentFile0 = RecentFiles[0];
            Properties.Settings.Default.RecentFile1 = RecentFiles[1];
            Properties.Settings.Default.RecentFile2 = RecentFiles[2];
            Properties.Settings.Default.RecentFile3 = RecentFiles[3];
            // The enum name written here is what the switch in LoadConfig matches on the next
            // load.
            Properties.Settings.Default.XAxisLabelType = XAxisLabel.ToString();
            Properties.Settings.Default.Save();
        }
    }
}
