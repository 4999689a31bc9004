using System;

namespace RalnoVan.WiSpy
{
    /// <summary>
    /// Sweep settings kept within a device's capabilities. After every change the resolution lies
    /// between the device's smallest and largest step and is at least span / (MaxPoints - 1), so a
    /// sweep never holds more points than the device can take; start and stop lie within the
    /// device's range, at least one step apart.
    /// </summary>
    public class SweepSettings : ISweepSettings
    {
        private DeviceCapabilities _capabilities;
        private string _name = string.Empty;
        private float _start;
        private float _stop;
        private float _resolution;
        private uint _filterIndex;

        /// <summary>
        /// Starts as the device's whole range at the finest step it allows there.
        /// </summary>
        public SweepSettings(DeviceCapabilities capabilities)
        {
            _capabilities = capabilities;
            _start = capabilities.MinFrequency;
            _stop = capabilities.MaxFrequency;
            _resolution = capabilities.MinStepSize;
            Constrain();
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public float StartFrequency
        {
            get { return _start; }
            set { _start = value; Constrain(); }
        }

        public float StopFrequency
        {
            get { return _stop; }
            set { _stop = value; Constrain(); }
        }

        public float FreqResolution
        {
            get { return _resolution; }
            set { _resolution = value; Constrain(); }
        }

        public float[] FilterBandwidths
        {
            get { return _capabilities.FilterBandwidths; }
        }

        public uint FilterBandwidthIndex
        {
            get { return _filterIndex; }
            set { _filterIndex = Math.Min(value, (uint)Math.Max(0, FilterBandwidths.Length - 1)); }
        }

        /// <summary>
        /// The number of points in one sweep, start and stop included.
        /// </summary>
        public int FrequencyPoints
        {
            get { return (int)((_stop - _start) / _resolution + 0.001f) + 1; }
        }

        public TimeSpan SweepTime
        {
            get { return TimeSpan.FromTicks(_capabilities.PointTime.Ticks * FrequencyPoints); }
        }

        public void IncrementStepSize()
        {
            FreqResolution = _resolution + _capabilities.StepSizeIncrement;
        }

        public void DecrementStepSize()
        {
            FreqResolution = _resolution - _capabilities.StepSizeIncrement;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        private void Constrain()
        {
            DeviceCapabilities caps = _capabilities;
            _resolution = Clamp(_resolution, caps.MinStepSize, caps.MaxStepSize);
            _start = Clamp(_start, caps.MinFrequency, caps.MaxFrequency - _resolution);
            _stop = Clamp(_stop, _start + _resolution, caps.MaxFrequency);

            // Too many points for the span: a coarser step, and if even the coarsest is too fine,
            // a shorter span.
            float widest = caps.MaxStepSize * (caps.MaxPoints - 1);
            if (_stop - _start > widest)
            {
                _stop = _start + widest;
            }
            _resolution = Math.Max(_resolution, (_stop - _start) / (caps.MaxPoints - 1));
        }

        private static float Clamp(float value, float min, float max)
        {
            return Math.Max(min, Math.Min(max, value));
        }
    }

    /// <summary>
    /// The settings of a Wi-Spy 2.4x, kept apart from the other models' when they are saved.
    /// </summary>
    public class SweepSettings24x : SweepSettings
    {
        public SweepSettings24x(DeviceCapabilities capabilities) : base(capabilities)
        {
        }
    }
}
