using System;

namespace RalnoVan.WiSpy
{
    /// <summary>
    /// What a device model can sweep: its frequency range and step sizes (Hz), the most points one sweep
    /// holds, its filter bandwidths (kHz, narrowest first), the time each point takes, and the
    /// amplitude scale of its readings (offset in milli-dBm, resolution in thousandths of a dB,
    /// number of levels).
    /// </summary>
    public class DeviceCapabilities
    {
        public HardwareVersion Version { get; set; }
        public bool IsConfigurable { get; set; }
        public float MinFrequency { get; set; }
        public float MaxFrequency { get; set; }
        public float MinStepSize { get; set; }
        public float MaxStepSize { get; set; }
        public float StepSizeIncrement { get; set; }
        public int MaxPoints { get; set; }
        public float[] FilterBandwidths { get; set; }
        public TimeSpan PointTime { get; set; }
        public int AmplitudeOffset { get; set; }
        public int AmplitudeResolution { get; set; }
        public ushort AmplitudeLevels { get; set; }
    }
}
