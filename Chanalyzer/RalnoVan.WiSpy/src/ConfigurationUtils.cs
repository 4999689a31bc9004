using System;
using System.Globalization;
using System.IO;

namespace RalnoVan.WiSpy
{
    /// <summary>
    /// Keeps the last sweep settings of each model in a small file under the user's application
    /// data: one "key=value" line each for the name, start, stop and step (Hz) and the filter index.
    /// Null settings are not saved.
    /// </summary>
    public static class ConfigurationUtils
    {
        public static void SaveConfiguration900x(SweepSettings settings)
        {
            Save(settings, "WiSpy900x.cfg");
        }

        public static void SaveConfigurationDBx(SweepSettings settings)
        {
            Save(settings, "WiSpyDBx.cfg");
        }

        public static void SaveConfiguration(SweepSettings24x settings)
        {
            Save(settings, "WiSpy24x.cfg");
        }

        /// <summary>
        /// The folder the files are written to.
        /// </summary>
        public static string ConfigurationFolder
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RalnoVan");
            }
        }

        private static void Save(SweepSettings settings, string fileName)
        {
            if (settings == null)
            {
                return;
            }
            Directory.CreateDirectory(ConfigurationFolder);
            CultureInfo c = CultureInfo.InvariantCulture;
            File.WriteAllLines(Path.Combine(ConfigurationFolder, fileName), new string[] {
                "Name=" + settings.Name,
                "StartFrequency=" + settings.StartFrequency.ToString("R", c),
                "StopFrequency=" + settings.StopFrequency.ToString("R", c),
                "FreqResolution=" + settings.FreqResolution.ToString("R", c),
                "FilterBandwidthIndex=" + settings.FilterBandwidthIndex.ToString(c) });
        }
    }
}
