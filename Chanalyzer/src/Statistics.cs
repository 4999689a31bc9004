using System;

using RalnoVan.WiSpy;

namespace Chanalyzer
{
    /// <summary>
    /// Provides channel statistics about a sweep.
    /// </summary>
    public abstract class Statistics
    {
        /// <summary>
        /// Defines the standards of channels.
        /// </summary>
        public enum ChannelType
        {
            Wifi, Zigbee
        }

        /// <summary>
        /// Holds data about each channel.
        /// </summary>
        private Channel[] _channels;

        /// <summary>
        /// Holds the application data.
        /// </summary>
        private ApplicationModel _data;

        /// <summary>
        /// Holds the type of channel used.
        /// </summary>
        private ChannelType _type;

        /// <summary>
        /// Whether the channels are within range.
        /// </summary>
        private bool _inView = false;


        /// <summary>
        /// Initializes the channel statistics.
        /// </summary>
        /// <param name="data">The application data.</param>
        /// <param name="type">The type of channel used.</param>
        public Statistics(ApplicationModel data, ChannelType type)
        {
            _data = data;
            _type = type;
        }

        /// <summary>
        /// Gets the number of channels.
        /// </summary>
        public int NumChannels
        {
            get { return Channels.Length; }
        }

        /// <summary>
        /// Gets the type of the channel.
        /// </summary>
        public ChannelType Type
        {
            get { return _type; }
        }

        /// <summary>
        /// Gets or sets the channels.
        /// </summary>
        public Channel[] Channels
        {
            get { return _channels; }
            set { _channels = value; }
        }

        /// <summary>
        /// Sets whether the channel is in view.
        /// </summary>
        public bool InView
        {
            get { return _inView; }
            set { _inView = value; }
        }

        /// <summary>
        /// Provides updated statistics about this channel.
        /// </summary>
        public void Update()
        {
            int max;
            double powSum;

            int firstRssiThreshold;

            double totalPts;
            float totalGoodPts;

            float sqElev;

            int numPts;

            float goodPtFactor;
            float mid;

            for (int i = 0; i < Channels.Length; ++i)
            {
                // Channels outside the sweep keep stale amplitude, power and duty cycle values;
                // only the grade is reset, to 0.
                if (!Channels[i].InView) { Channels[i].Grade = 0; continue; }

                max = 0;

                powSum = 0;

                totalPts = 0;
                totalGoodPts = 0;
                
                // The lowest RSSI bin counted toward occupancy depends on the hardware; any
                // unlisted hardware falls through to the same threshold as WiSpyDBx24.
                switch (_data.HardwareVersion)
                {
                    case HardwareVersion.WiSpyDBx:
                        firstRssiThreshold = 8;
                        break;
                    case HardwareVersion.WiSpyDBx24:
                    default:
                        firstRssiThreshold = 98;
                        break;
                }

                for (int j = Channels[i].MinFreqPt; j <= Channels[i].MaxFreqPt; ++j)
                {
                    // Update the duty cycle.  This is where the newest average power is computed, which is used for the duty cycle.
                    powSum += _data.RssiToPower(_data.AveragePower[j]);
                    // Summing the power of each point's max RSSI gives the denominator for the
                    // duty cycle, so the duty cycle is the ratio of average power to peak power
                    // over the channel.
                    totalPts += _data.RssiToPower(_data.MaxRssi[j]);

                    // Update the max amplitude.
                    if (_data.MaxRssi[j] > max)
                        max = _data.MaxRssi[j];

                    // Points nearer the channel centre weigh more: across a 5-point channel from
                    // 10 to 14, the midpoint is 12, the factor is 0.2, and the weight falls from
                    // 1.5 at point 12 to 1.1 at points 10 and 14.
                    goodPtFactor = 1.0F / (Channels[i].MaxFreqPt - Channels[i].MinFreqPt + 1);
                    mid = Channels[i].MinFreqPt + (Channels[i].MaxFreqPt - Channels[i].MinFreqPt) / 2.0F;
                    sqElev = 1.5F - goodPtFactor * (Math.Abs(mid - j));

                    // Each hit in a bin at or above the threshold is weighted more heavily the
                    // higher its amplitude, so strong signals lower the grade more than weak ones.
                    for (int k = firstRssiThreshold; k <= _data.MaxRssi[j]; ++k)
                    {
                        // Calculate the floor elevation factor.
                        float elev = (k - firstRssiThreshold) * _data.AmplitudeRes * 0.03F + 1;

                        // Add to total good points.
                        totalGoodPts += (float)_data.TopoData[j, k] * elev * sqElev;
                    }
                }

                // The point range includes both ends, so a channel that maps to one point still
                // has a count of 1.
                numPts = Channels[i].MaxFreqPt - Channels[i].MinFreqPt + 1;

                Channels[i].MaxAmplitude = _data.RssiToDbm(max);
                Channels[i].AveragePower = _data.PowerToDbm(powSum / numPts);

                // When every max RSSI maps to zero power, totalPts is 0 and the division yields
                // NaN or infinity instead of throwing.
                Channels[i].DutyCycle = (float)(powSum / totalPts);

                // The weighted hit count is averaged per point and per sweep, then turned into a
                // percentage of clear air; heavy use would push it below zero, so it is clamped at
                // 0. With no sweeps in view the float division gives infinity or NaN, not an
                // exception.
                Channels[i].Grade = Math.Max((1 - totalGoodPts / numPts / _data.SweepsInView) * 100F, 0F);
            }
        }

        /// <summary>
        /// Initializes the channel points based on the hardware.
        /// </summary>
        public void InitializeChannels()
        {
            for (int i = 0; i < Channels.Length; ++i)
            {
                // Converts each kHz edge to MHz and then to a sweep point index; the int cast
                // truncates toward zero. For example, 2401000 kHz with a 2400 MHz offset and 0.5
                // MHz resolution gives point 2.
                Channels[i].MinFreqPt = (int)(((float)Channels[i].FreqMinKhz / 1000 - _data.FreqOffsetMhz) / _data.FreqResMhz);
                Channels[i].MaxFreqPt = (int)(((float)Channels[i].FreqMaxKhz / 1000 - _data.FreqOffsetMhz) / _data.FreqResMhz);

                // A channel is in view only when both of its edges fall inside the sweep; channels
                // that partly overlap the sweep are left out. Channels already marked in view stay
                // in view.
                if (Channels[i].MinFreqPt >= 0 && Channels[i].MaxFreqPt < _data.FreqPts)
                {
                    Channels[i].InView = true;
                    // The set-level flag is only ever set to true here, and it becomes true as
                    // soon as any single channel is in view.
                    InView = true;
                }
            }
        }
    }
}
