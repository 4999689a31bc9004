// Stand-in for the NDIS wireless queries (DeviceIoControl on a Windows network adapter's driver),
// which do not exist here. There is no wireless card here: the network interface named in the
// environment variable WIFI_ADAPTER (e.g. WIFI_ADAPTER=lo) acts as a simulated wireless adapter.
// The variable is read at each query, so clearing it removes the card. That adapter lists the
// BSSID-list query among its supported OIDs; each scan it is asked for hears a few access points
// (each its own address, name, channel, rates and security) at a signal that varies from scan to
// scan, and the BSSID list holds what the last scan heard. Every other adapter answers no OIDs, as
// a wired one does.
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Text;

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
        /// <summary>
        /// 1 when the network needs encryption.
        /// </summary>
        public uint Privacy;
        public int Rssi;
        public uint NetworkTypeInUse;
        public NdisConfiguration Configuration;
        public uint InfrastructureMode;
        public byte[] SupportedRates;
        /// <summary>
        /// The beacon's information elements (id, length, data), which tell WPA from WPA2.
        /// </summary>
        public byte[] IEs;
    }

    /// <summary>
    /// Thrown when the adapter can no longer be opened, for example once it is removed.
    /// </summary>
    public class OpenDeviceException : Exception
    {
    }

    public class IoctlNdis
    {
        public const string AdapterVariable = "WIFI_ADAPTER";

        private const uint OID_802_11_BSSID_LIST_SCAN = 0x0D01011A;
        private const uint OID_802_11_BSSID_LIST = 0x0D010217;

        private static readonly byte[] Rates11g = { 0x82, 0x84, 0x8B, 0x96, 0x0C, 0x12, 0x18, 0x24, 0x30, 0x48, 0x60, 0x6C };
        private static readonly byte[] Rates11a = { 0x8C, 0x12, 0x98, 0x24, 0xB0, 0x48, 0x60, 0x6C };
        private static readonly byte[] WpaIE = { 221, 4, 0x00, 0x50, 0xF2, 0x01 };
        private static readonly byte[] Wpa2IE = { 48, 2, 0x01, 0x00 };

        /// <summary>
        /// The access points around the simulated adapter: name, channel centre in kHz, network
        /// type (1 DS, 2 5-GHz OFDM, 3 2.4-GHz OFDM), privacy, information elements and mean RSSI.
        /// </summary>
        private static readonly object[][] AccessPoints =
        {
            new object[] { "office", 2437000u, 3u, 1u, Wpa2IE, -48 },
            new object[] { "guest", 2412000u, 3u, 0u, new byte[0], -67 },
            new object[] { "lab-old", 2462000u, 1u, 1u, new byte[0], -74 },
            new object[] { "printer", 2422000u, 3u, 1u, WpaIE, -81 },
            new object[] { "office-5g", 5180000u, 2u, 1u, Wpa2IE, -58 },
        };

        private static readonly Random _random = new Random();
        private static readonly Dictionary<string, NdisWlanBssidEx[]> _lastScan = new Dictionary<string, NdisWlanBssidEx[]>();

        private static bool IsWireless(NetworkInterface networkInterface)
        {
            return networkInterface != null && networkInterface.Name == Environment.GetEnvironmentVariable(AdapterVariable);
        }

        public uint[] QuerySupportedOids(NetworkInterface networkInterface)
        {
            return IsWireless(networkInterface) ? new uint[] { OID_802_11_BSSID_LIST_SCAN, OID_802_11_BSSID_LIST } : null;
        }

        /// <summary>
        /// Asks the adapter to scan: it hears every access point again at a new signal level.
        /// </summary>
        public bool ScanBssidList(NetworkInterface networkInterface)
        {
            if (!IsWireless(networkInterface))
            {
                throw new OpenDeviceException();
            }
            NdisWlanBssidEx[] heard = new NdisWlanBssidEx[AccessPoints.Length];
            lock (_lastScan)
            {
                for (int i = 0; i < AccessPoints.Length; i++)
                {
                    object[] ap = AccessPoints[i];
                    byte[] ssid = Encoding.ASCII.GetBytes((string)ap[0]);
                    heard[i].MacAddress = new byte[] { 0x00, 0x1A, 0x2B, 0x3C, 0x4D, (byte)(0x10 + i) };
                    heard[i].Ssid = new byte[32];
                    Array.Copy(ssid, heard[i].Ssid, ssid.Length);
                    heard[i].SsidLength = (uint)ssid.Length;
                    heard[i].Configuration.DSConfig = (uint)ap[1];
                    heard[i].NetworkTypeInUse = (uint)ap[2];
                    heard[i].SupportedRates = (uint)ap[2] == 2 ? Rates11a : (uint)ap[2] == 1 ? new byte[] { 0x82, 0x84, 0x8B, 0x96 } : Rates11g;
                    heard[i].Privacy = (uint)ap[3];
                    heard[i].IEs = (byte[])ap[4];
                    heard[i].InfrastructureMode = 1;
                    heard[i].Rssi = (int)ap[5] + _random.Next(-6, 7);
                }
                _lastScan[networkInterface.Name] = heard;
            }
            return true;
        }

        /// <summary>
        /// The networks the adapter heard in its last scan (it scans once by itself when first
        /// asked).
        /// </summary>
        public NdisWlanBssidEx[] QueryBssidList(NetworkInterface networkInterface)
        {
            NdisWlanBssidEx[] heard;
            lock (_lastScan)
            {
                if (!_lastScan.TryGetValue(networkInterface.Name, out heard) || !IsWireless(networkInterface))
                {
                    ScanBssidList(networkInterface);
                    heard = _lastScan[networkInterface.Name];
                }
            }
            return heard;
        }

        /// <summary>
        /// "WPA2" or "WPA" when the beacon carries an RSN or WPA element, else "WEP" for an
        /// encrypted network and "None" for an open one.
        /// </summary>
        public string GetPrivacyString(NdisWlanBssidEx network)
        {
            string privacy = network.Privacy != 0 ? "WEP" : "None";
            byte[] ies = network.IEs ?? new byte[0];
            for (int i = 0; i + 1 < ies.Length; i += 2 + ies[i + 1])
            {
                if (ies[i] == 48)
                {
                    return "WPA2";
                }
                if (ies[i] == 221 && i + 5 < ies.Length && ies[i + 2] == 0x00 && ies[i + 3] == 0x50 && ies[i + 4] == 0xF2 && ies[i + 5] == 0x01)
                {
                    privacy = "WPA";
                }
            }
            return privacy;
        }
    }
}
