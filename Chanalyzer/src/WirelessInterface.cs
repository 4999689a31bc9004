using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace Chanalyzer
{
    /// <summary>
    /// A wireless adapter that can scan for networks. Create throws when the adapter is not
    /// wireless or the system offers no way to query it.
    /// </summary>
    public abstract class WirelessInterface
    {
        public static WirelessInterface Create(NetworkInterface networkInterface)
        {
            return new NdisWirelessInterface(networkInterface);
        }

        /// <summary>
        /// Starts a scan; its results show in a later GetWirelessDetails.
        /// </summary>
        public abstract void ScanNetworks();

        public abstract List<WirelessDetails> GetWirelessDetails();

        /// <summary>
        /// The Wi-Fi channel of a centre frequency in kHz: 2412000 is channel 1, 2484000 channel 14,
        /// 4920000 channel 184, 5180000 channel 36; 0 when it is no channel.
        /// </summary>
        protected uint ConvertToChannel(uint dsConfigKHz)
        {
            uint mhz = dsConfigKHz / 1000;
            if (mhz == 2484)
            {
                return 14;
            }
            if (mhz >= 2412 && mhz <= 2472)
            {
                return (mhz - 2407) / 5;
            }
            if (mhz >= 4920 && mhz <= 4980)
            {
                return (mhz - 4000) / 5;
            }
            if (mhz >= 5180 && mhz <= 5825)
            {
                return (mhz - 5000) / 5;
            }
            return 0;
        }

        /// <summary>
        /// Adds each supported rate in Mbps. A rate byte counts 500 kbps units, its top bit marks a
        /// basic rate, and a 0 byte ends the list.
        /// </summary>
        protected void ConvertToMbs(byte[] rates, List<double> mbps)
        {
            foreach (byte rate in rates)
            {
                if (rate == 0)
                {
                    break;
                }
                mbps.Add((rate & 0x7F) * 0.5);
            }
        }
    }
}
