using System;

namespace RalnoVan.WiSpy
{
    /// <summary>
    /// How a device sweeps. Frequencies and the resolution (step between points) are in Hz; the
    /// filter bandwidths are in kHz and FilterBandwidthIndex selects one of them. Setting a value
    /// keeps all of them within the device's limits.
    /// </summary>
    public interface ISweepSettings : ICloneable
    {
        string Name { get; }
        float StartFrequency { get; set; }
        float StopFrequency { get; set; }
        float FreqResolution { get; set; }
        float[] FilterBandwidths { get; }
        uint FilterBandwidthIndex { get; set; }
        TimeSpan SweepTime { get; }
        void IncrementStepSize();
        void DecrementStepSize();
    }
}
