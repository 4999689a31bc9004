/*
 * Reports nearby wireless networks by querying one network adapter through NDIS ioctl calls. The
 * constructor rejects a null adapter, and any adapter whose supported-OID list lacks the
 * BSSID-list OID, so later calls can assume BSSID queries are available. ScanNetworks asks the
 * driver to start a scan. GetWirelessDetails then reads the driver's BSSID list and turns each
 * entry into a WirelessDetails, mapping numeric network and infrastructure types to display text
 * through small lookup tables.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Text;
using RalnoVan.IoctlNdis;

namespace Chanalyzer
{
    public class NdisWirelessInterface : WirelessInterface
    {

        /// <summary>
        /// Pairs a numeric driver value with its display text; FindValueString searches tables of
        /// these in order.
        /// </summary>
        private struct ValueString
        {
            internal int value;
            internal string text;

            internal ValueString(int val, string txt)
            {
                value = val;
                text = txt;
            }

        }

        private const uint OID_802_11_BSSID_LIST = 0x0D010217;

        /// <summary>
        /// Display text for each numeric authentication mode value.
        /// </summary>
        static readonly ValueString[] _authModeText = new ValueString[]
        {
            new ValueString(0, "Open"),
            new ValueString(1, "Shared"),
            new ValueString(2, "Auto Switch"),
            new ValueString(3, "WPA"),
            new ValueString(4, "WPAPSK"),
            new ValueString(5, "None")
        };

        static readonly ValueString[] _networkTypeText = new ValueString[]
        {
            new ValueString(3, "2.4-GHz OFDM"),
            new ValueString(2, "5-GHz OFDM"),
            new ValueString(1, "DS (direct-sequence spread-spectrum)")  
        };

        static readonly ValueString[] _infrastructureText = new ValueString[]
        {
            new ValueString(1, "Access Point"),
            new ValueString(0, "Ad Hoc"),
            new ValueString(2, "Auto or unknown")  
        };

        private NetworkInterface _interface;
        private IoctlNdis _ndisWlan;

        /// <summary>
        /// Returns the text of the first entry whose value matches, or null when none does, so an
        /// unrecognised driver value leaves the detail field null. Example: value 2 in the
        /// network-type table gives the 5-GHz OFDM text.
        /// </summary>
        private string FindValueString(ValueString[] strings, int value)
        {
            for(int i=0; i<strings.Length; i++)
            {
                if(strings[i].value.Equals(value))
                {
                    return strings[i].text;
                }
            }
            return null;
        }


        /// <summary>
        /// Returns true only if the driver's supported-OID list contains the BSSID list OID; a null
        /// list counts as unsupported.
        /// </summary>
        private bool SupportsBssidList(NetworkInterface networkInterface)
        {
            bool supports = false;
            uint[] oids = _ndisWlan.QuerySupportedOids(networkInterface);
            if(oids != null)
            {
                foreach(uint oid in oids)
                {
                    if(OID_802_11_BSSID_LIST == oid)
                    {
                        supports = true;
                        break;
                    }
                }
            }
            return supports;
        }


        public NdisWirelessInterface(NetworkInterface networkInterface)
        {
            _interface = networkInterface;
            if(_interface == null)
            {
                throw new ArgumentNullException(Localizer.GetString("InvalidNetworkInterface"));
            }

            // Must be created before the support check below, because SupportsBssidList queries
            // through it.
            _ndisWlan = new IoctlNdis();

            if(!SupportsBssidList(_interface))
            {
                throw new ApplicationException(Localizer.GetString("NoBssidQueries"));
            }
        }

        /// <summary>
        /// Start a network scan. Check the Module properties
        /// for the scan status and other details.
        /// </summary>
        public override void ScanNetworks()
        {
            // Scan results are collected separately by GetWirelessDetails.
            bool result = _ndisWlan.ScanBssidList(_interface);
        }

        /// <summary>
        /// Get the network/device discovery results.
        /// Check the Module properties for the scan status.
        /// </summary>
        /// <returns></returns>
        public override List<WirelessDetails> GetWirelessDetails()
        {
            List<WirelessDetails> detailList = new List<WirelessDetails>();

            // A null result from the driver produces an empty list rather than null.
            NdisWlanBssidEx[] networkList = _ndisWlan.QueryBssidList(_interface);
            if(networkList != null)
            {
                NdisWlanBssidEx network;

                foreach(NdisWlanBssidEx network1 in networkList)
                {
                    network = network1;
                    
                    WirelessDetails details = new WirelessDetails(network.MacAddress);

                    details.Channel = ConvertToChannel(network.Configuration.DSConfig);
                    ConvertToMbs(network.SupportedRates, details.Rates);
                    details.Rssi = network.Rssi;
                    // Only RSSI comes from the driver; no quality figure is derived here.
                    details.SignalQuality = 0;
                    
                    // Only the first SsidLength bytes of the SSID buffer are decoded as ASCII, and
                    // surrounding whitespace is trimmed.
                    string temp = Encoding.ASCII.GetString(network.Ssid, 0, (int)network.SsidLength);
                    if(temp != null)
                        temp = temp.Trim();
                    details.Ssid = temp;
                    
                    details.Privacy = _ndisWlan.GetPrivacyString(network);
                    // Values that are missing from the lookup tables give null text.
                    details.NetworkType = FindValueString(_networkTypeText, (int)network.NetworkTypeInUse);
                    details.InfrastructureMode = FindValueString(_infrastructureText, (int)network.InfrastructureMode);

                    detailList.Add(details);
                }
            }

            return detailList;
        }
        
    }
}
