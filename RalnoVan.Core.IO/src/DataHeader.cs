using System;
using System.IO;
using System.Net;

namespace RalnoVan.Core.IO
{
    /// <summary>
    /// The 34-byte header at the start of a recording, stored big-endian: u32 version, u16 hardware
    /// code, u32 frequency offset (kHz), u32 frequency resolution (Hz), u16 frequency points, i32
    /// amplitude offset (milli-dBm), i32 amplitude resolution (x1000), u16 amplitude levels and the
    /// i64 offset of the notes that follow the sweeps.
    /// </summary>
    public class DataHeader
    {
        public const int Length = 34;

        public uint Version { get; set; }
        public ushort Hardware { get; set; }
        public uint FrequencyOffsetKhz { get; set; }
        public uint FrequencyResolutionHz { get; set; }
        public ushort FrequencyPoints { get; set; }
        public int AmplitudeOffset { get; set; }
        public int AmplitudeResolution { get; set; }
        public ushort AmplitudeLevels { get; set; }
        /// <summary>
        /// Where the notes start; a value outside the sweep data's end means there are none.
        /// </summary>
        public long NotesOffset { get; set; }

        /// <summary>
        /// Bytes of one sweep: its timestamp and one level byte per point.
        /// </summary>
        public int SweepLength
        {
            get { return SweepData.TimestampLength + FrequencyPoints; }
        }

        public static DataHeader Read(BinaryReader reader)
        {
            DataHeader header = new DataHeader();
            header.Version = (uint)IPAddress.NetworkToHostOrder(reader.ReadInt32());
            header.Hardware = (ushort)IPAddress.NetworkToHostOrder(reader.ReadInt16());
            header.FrequencyOffsetKhz = (uint)IPAddress.NetworkToHostOrder(reader.ReadInt32());
            header.FrequencyResolutionHz = (uint)IPAddress.NetworkToHostOrder(reader.ReadInt32());
            header.FrequencyPoints = (ushort)IPAddress.NetworkToHostOrder(reader.ReadInt16());
            header.AmplitudeOffset = IPAddress.NetworkToHostOrder(reader.ReadInt32());
            header.AmplitudeResolution = IPAddress.NetworkToHostOrder(reader.ReadInt32());
            header.AmplitudeLevels = (ushort)IPAddress.NetworkToHostOrder(reader.ReadInt16());
            header.NotesOffset = IPAddress.NetworkToHostOrder(reader.ReadInt64());
            return header;
        }

        public void Write(BinaryWriter writer)
        {
            writer.Write(IPAddress.HostToNetworkOrder((int)Version));
            writer.Write(IPAddress.HostToNetworkOrder((short)Hardware));
            writer.Write(IPAddress.HostToNetworkOrder((int)FrequencyOffsetKhz));
            writer.Write(IPAddress.HostToNetworkOrder((int)FrequencyResolutionHz));
            writer.Write(IPAddress.HostToNetworkOrder((short)FrequencyPoints));
            writer.Write(IPAddress.HostToNetworkOrder(AmplitudeOffset));
            writer.Write(IPAddress.HostToNetworkOrder(AmplitudeResolution));
            writer.Write(IPAddress.HostToNetworkOrder((short)AmplitudeLevels));
            writer.Write(IPAddress.HostToNetworkOrder(NotesOffset));
        }
    }
}
