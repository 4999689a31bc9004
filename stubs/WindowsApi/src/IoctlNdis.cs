// Stand-in for the NDIS wireless queries (DeviceIoControl on a Windows network adapter), which
// do not exist here. Only what compiling needs for now: every query throws
// PlatformNotSupportedException, so no adapter counts as wireless, as on a machine without NDIS.
// A simulated adapter comes with the Wi-Fi scan work.
using System;
using System.Net.NetworkInformation;

namespace RalnoVan.IoctlNdis
{
    public struct NdisConfiguration
    {
        /// <summary>
        /// The channel's centre frequency in kHz.
        /// </summary>
        public uint DSConfig;
    }

    public struct NdisWlanBssidEx
    {
        public byte[] MacAddress;
        public uint SsidLength;
        public byte[] Ssid;
        public int Rssi;
        public uint NetworkTypeInUse;
        public NdisConfiguration Configuration;
        public uint InfrastructureMode;
        public byte[] SupportedRates;
    }

    /// <summary>
    /// Thrown when the adapter can no longer be opened, for example once it is removed.
    /// </summary>
    public class OpenDeviceException : Exception
    {
    }

    public class IoctlNdis
    {
        public uint[] QuerySupportedOids(NetworkInterface networkInterface)
        {
            throw new PlatformNotSupportedException("NDIS queries need Windows.");
        }

        public bool ScanBssidList(NetworkInterface networkInterface)
        {
            throw new PlatformNotSupportedException("NDIS queries need Windows.");
        }

        public NdisWlanBssidEx[] QueryBssidList(NetworkInterface networkInterface)
        {
            throw new PlatformNotSupportedException("NDIS queries need Windows.");
        }

        public string GetPrivacyString(NdisWlanBssidEx network)
        {
            throw new PlatformNotSupportedException("NDIS queries need Windows.");
        }
    }
}
