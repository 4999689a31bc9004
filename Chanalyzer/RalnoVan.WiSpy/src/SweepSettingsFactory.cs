using System;

namespace RalnoVan.WiSpy
{
    /// <summary>
    /// Makes sweep settings for a device: from a preset, for one Wi-Fi channel, or for a whole
    /// band. The values are kept within the device's capabilities, so a band the device cannot
    /// sweep is cut to its range.
    /// </summary>
    public static class SweepSettingsFactory
    {
        public static ISweepSettings CreateSettingsFromPresetConfig(DeviceCapabilities capabilities, PresetConfig config)
        {
            SweepSettings settings = capabilities.Version == HardwareVersion.WiSpy24xHR
                ? new SweepSettings24x(capabilities)
                : new SweepSettings(capabilities);
            settings.Name = config.Name;
            // The span first, so the step is checked against the preset's span.
            settings.StartFrequency = config.StartFrequencyMhz * 1e6f;
            settings.StopFrequency = config.StopFrequencyMhz * 1e6f;
            settings.FreqResolution = config.StepSizeKhz * 1000;

            // The filter nearest the preset's bandwidth.
            float[] filters = settings.FilterBandwidths;
            uint nearest = 0;
            for (uint i = 1; i < filters.Length; i++)
            {
                if (Math.Abs(filters[i] - config.FilterBandwidthKhz) < Math.Abs(filters[nearest] - config.FilterBandwidthKhz))
                    nearest = i;
            }
            settings.FilterBandwidthIndex = nearest;
            return settings;
        }

        /// <summary>
        /// 24 MHz around a 2.4 GHz channel's centre (channel 14 at 2484 MHz), or 20 MHz around a
        /// 5 GHz channel's (5000 + 5 x channel MHz).
        /// </summary>
        public static ISweepSettings CreateCustomWifiChannelSettings(DeviceCapabilities capabilities, int channel)
        {
            string name = "Wi-Fi Channel " + channel;
            if (channel <= 14)
            {
                float center = channel == 14 ? 2484 : 2407 + 5 * channel;
                return CreateSettingsFromPresetConfig(capabilities, new PresetConfig(name, center - 12, center + 12, 104, 140, 4));
            }
            float center5 = 5000 + 5 * channel;
            return CreateSettingsFromPresetConfig(capabilities, new PresetConfig(name, center5 - 10, center5 + 10.1f, 104, 140, 4));
        }

        /// <summary>
        /// The whole bands, in the order of View > Hardware Configuration's items (the program's
        /// HardwareConfigurations).
        /// </summary>
        public static readonly PresetConfig[] Bands =
        {
            new PresetConfig("862-870 MHz SRD Band", 862, 870.2f, 38, 53.4f, 4),
            new PresetConfig("902-928 MHz ISM Band", 902, 928, 102, 125, 4),
            new PresetConfig("Channels 1-14", 2400f, 2495, 372.8f, 420f, 4),
            new PresetConfig("Full 5 GHz Band", 5160, 5835, 1497.07f, 428, 4),
            new PresetConfig("UNII-1 Band", 5150, 5250, 375, 428, 4),
            new PresetConfig("UNII-2 Band", 5250, 5350, 375, 428, 4),
            new PresetConfig("UNII-3 Band", 5725, 5835, 375, 428, 4)
        };

        public static ISweepSettings Create850BandSettings(DeviceCapabilities capabilities)
        {
            return CreateSettingsFromPresetConfig(capabilities, Bands[0]);
        }

        public static ISweepSettings Create915BandSettings(DeviceCapabilities capabilities)
        {
            return CreateSettingsFromPresetConfig(capabilities, Bands[1]);
        }

        public static ISweepSettings Create24FullBandSettings(DeviceCapabilities capabilities)
        {
            return CreateSettingsFromPresetConfig(capabilities, Bands[2]);
        }

        public static ISweepSettings Create5FullBandSettings(DeviceCapabilities capabilities)
        {
            return CreateSettingsFromPresetConfig(capabilities, Bands[3]);
        }

        public static ISweepSettings CreateUni1BandSettings(DeviceCapabilities capabilities)
        {
            return CreateSettingsFromPresetConfig(capabilities, Bands[4]);
        }

        public static ISweepSettings CreateUni2BandSettings(DeviceCapabilities capabilities)
        {
            return CreateSettingsFromPresetConfig(capabilities, Bands[5]);
        }

        public static ISweepSettings CreateUni3BandSettings(DeviceCapabilities capabilities)
        {
            return CreateSettingsFromPresetConfig(capabilities, Bands[6]);
        }
    }
}
