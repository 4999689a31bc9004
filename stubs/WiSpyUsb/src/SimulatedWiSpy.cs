// Stand-in for a USB Wi-Spy DBx, the two-band (2.4 and 5 GHz) analyzer. While open it sweeps its
// current SweepSettings: one level per point from start to stop at the resolution, as an index on
// the amplitude scale of its capabilities (dBm = offset + index x resolution), taken as a noise
// floor around -97 dBm plus a few Wi-Fi-like 20 MHz bursts that come and go at random and now and
// then move to another channel; each sweep is time-stamped from the clock when it is done, one
// sweep time apart (about five a second over the 2.4 GHz band).
using System;
using System.Threading;

using RalnoVan.Core.IO;

namespace RalnoVan.WiSpy.Usb
{
    public class SimulatedWiSpy : Device
    {
        private static readonly float[] ChannelCentersMhz = { 2412, 2422, 2437, 2452, 2462, 5180, 5200, 5240, 5745, 5785 };

        private Random _random = new Random();
        private float[] _networkCentersMhz = { 2412, 2437, 2462, 5180, 5745 };
        private Thread _thread;
        private ManualResetEvent _closing = new ManualResetEvent(false);

        /// <summary>
        /// version is the model the analyzer reports; it sweeps as a DBx whatever it is.
        /// </summary>
        public SimulatedWiSpy(HardwareVersion version, string description)
            : this(Guid.NewGuid(), description, DbxCapabilities(version))
        {
        }

        private SimulatedWiSpy(Guid id, string description, DeviceCapabilities capabilities)
            : base(id, description, FileType.Device, capabilities, SweepSettingsFactory.Create24FullBandSettings(capabilities))
        {
        }

        private static DeviceCapabilities DbxCapabilities(HardwareVersion version)
        {
            DeviceCapabilities caps = new DeviceCapabilities();
            caps.Version = version;
            caps.IsConfigurable = true;
            caps.MinFrequency = 2400e6f;
            caps.MaxFrequency = 5850e6f;
            caps.MinStepSize = 50e3f;
            caps.MaxStepSize = 2e6f;
            caps.StepSizeIncrement = 25e3f;
            caps.MaxPoints = 512;
            caps.FilterBandwidths = new float[] { 58, 140, 420 };
            caps.PointTime = TimeSpan.FromTicks(8000);
            caps.AmplitudeOffset = -110000;
            caps.AmplitudeResolution = 500;
            caps.AmplitudeLevels = 256;
            return caps;
        }

        public override void Open()
        {
            lock (this)
            {
                if (_thread != null)
                {
                    return;
                }
                _closing.Reset();
                _thread = new Thread(Sweep);
                _thread.IsBackground = true;
                _thread.Start(SweepSettings);
            }
        }

        /// <summary>
        /// Returns once the last sweep has been reported.
        /// </summary>
        public override void Close()
        {
            lock (this)
            {
                if (_thread == null)
                {
                    return;
                }
                _closing.Set();
                _thread.Join();
                _thread = null;
            }
        }

        private void Sweep(object state)
        {
            ISweepSettings settings = (ISweepSettings)state;
            int points = (int)((settings.StopFrequency - settings.StartFrequency) / settings.FreqResolution + 1.001f);
            TimeSpan sweepTime = TimeSpan.FromMilliseconds(Math.Max(100, settings.SweepTime.TotalMilliseconds));
            float resolution = Capabilities.AmplitudeResolution / 1000f;
            float offset = Capabilities.AmplitudeOffset / 1000f;
            while (!_closing.WaitOne(sweepTime))
            {
                float[] burstDbm = new float[_networkCentersMhz.Length];
                for (int n = 0; n < burstDbm.Length; n++)
                {
                    if (_random.Next(50) == 0)
                    {
                        _networkCentersMhz[n] = ChannelCentersMhz[_random.Next(ChannelCentersMhz.Length)];
                    }
                    burstDbm[n] = _random.Next(3) == 0 ? -45 - _random.Next(30) : -200;
                }

                byte[] levels = new byte[points];
                for (int i = 0; i < points; i++)
                {
                    float mhz = (settings.StartFrequency + i * settings.FreqResolution) / 1e6f;
                    float dbm = -100 + (float)_random.NextDouble() * 6;
                    for (int n = 0; n < burstDbm.Length; n++)
                    {
                        // Flat over the middle 18 MHz, falling off 3 dB a MHz beyond.
                        float away = Math.Abs(mhz - _networkCentersMhz[n]);
                        float burst = burstDbm[n] - 3 * Math.Max(0, away - 9) - (float)_random.NextDouble() * 4;
                        dbm = Math.Max(dbm, burst);
                    }
                    levels[i] = (byte)Math.Max(0, Math.Min(Capabilities.AmplitudeLevels - 1, (dbm - offset) / resolution));
                }
                OnSweepReceived(new SweepData(DateTime.Now, levels));
            }
        }
    }
}
