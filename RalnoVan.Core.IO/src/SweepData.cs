using System;
using System.IO;
using System.Net;

namespace RalnoVan.Core.IO
{
    /// <summary>
    /// One sweep of a recording: when it was taken and one level byte per frequency point. In the
    /// file it is a big-endian u32 of seconds and a u32 of microseconds since Epoch, then the levels.
    /// </summary>
    public class SweepData
    {
        /// <summary>
        /// The time the sweep timestamps count from.
        /// </summary>
        public static readonly DateTime Epoch = new DateTime(1970, 1, 1);

        /// <summary>
        /// Bytes of the timestamp in front of the levels.
        /// </summary>
        public const int TimestampLength = 8;

        DateTime _timestamp;
        byte[] _levels;

        public SweepData(DateTime timestamp, byte[] levels)
        {
            _timestamp = timestamp;
            _levels = levels;
        }

        public DateTime Timestamp
        {
            get { return _timestamp; }
        }

        /// <summary>
        /// The level index of each frequency point (dBm = amplitude offset + index * resolution).
        /// </summary>
        public byte[] Levels
        {
            get { return _levels; }
        }

        /// <summary>
        /// Reads a sweep of the given number of points at the reader's position.
        /// </summary>
        public static SweepData Read(BinaryReader reader, int points)
        {
            uint seconds = (uint)IPAddress.NetworkToHostOrder(reader.ReadInt32());
            uint microSeconds = (uint)IPAddress.NetworkToHostOrder(reader.ReadInt32());
            DateTime timestamp = Epoch.AddSeconds(seconds).AddTicks(microSeconds * 10L);
            return new SweepData(timestamp, reader.ReadBytes(points));
        }

        public void Write(BinaryWriter writer)
        {
            long ticks = (_timestamp - Epoch).Ticks;
            writer.Write(IPAddress.HostToNetworkOrder((int)(ticks / TimeSpan.TicksPerSecond)));
            writer.Write(IPAddress.HostToNetworkOrder((int)(ticks % TimeSpan.TicksPerSecond / 10)));
            writer.Write(_levels);
        }
    }
}
