using System.Collections.ObjectModel;

namespace RalnoVan.WiSpy
{
    /// <summary>
    /// A named sweep configuration: start and stop in MHz, step and filter bandwidth in kHz, and
    /// the reads taken per point. It shows as its name in a list.
    /// </summary>
    public class PresetConfig
    {
        private string _name;
        private float _startMhz;
        private float _stopMhz;
        private float _stepKhz;
        private float _filterBandwidthKhz;
        private int _reads;

        public PresetConfig(string name, float startMhz, float stopMhz, float stepKhz, float filterBandwidthKhz, int reads)
        {
            _name = name;
            _startMhz = startMhz;
            _stopMhz = stopMhz;
            _stepKhz = stepKhz;
            _filterBandwidthKhz = filterBandwidthKhz;
            _reads = reads;
        }

        public string Name { get { return _name; } }
        public float StartFrequencyMhz { get { return _startMhz; } }
        public float StopFrequencyMhz { get { return _stopMhz; } }
        public float StepSizeKhz { get { return _stepKhz; } }
        public float FilterBandwidthKhz { get { return _filterBandwidthKhz; } }
        public int Reads { get { return _reads; } }

        public override string ToString()
        {
            return _name;
        }
    }

    public class PresetConfigCollection : Collection<PresetConfig>
    {
    }
}
