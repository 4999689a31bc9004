/*
 * Describes one wireless network found by a scan, with the values shown in a table and the style
 * used to draw it. Each new instance takes a sequential id from a static counter, and that id
 * picks its line colour from a fixed palette and turns on dashed drawing once the palette has been
 * used up. Create builds an instance from a WirelessDetails result, and later scans can update the
 * signal, channel and last-seen time through the setters. Data flattens an instance into one row
 * of eleven values.
 */
using System;
using System.Drawing;

namespace Chanalyzer
{
    internal class ScannerNetwork
    {
        #region Static fields
        /// <summary>
        /// Shared by all instances: each constructor takes the current value and then increments
        /// it. ResetNextId sets it back to 0, so the next network again gets id 0 and the first
        /// colour.
        /// </summary>
        private static uint nextId = 0;

        /// <summary>
        /// Eleven colours picked by id modulo the array length; for example, id 13 gives 13 % 11 =
        /// 2, the third colour.
        /// </summary>
        internal static Color[] networkColors = new Color[]{Color.FromArgb(0xff,0x00,0x00),
                                                            Color.FromArgb(0x2e,0xce,0x0c),
                                                            Color.FromArgb(0xce,0x0c,0x82),
                                                            Color.FromArgb(0xfe,0xe7,0x00),
                                                            Color.FromArgb(0x15,0x34,0xce),
                                                            Color.FromArgb(0x99,0x99,0x99),
                                                            Color.FromArgb(0xff,0x99,0x00),
                                                            Color.FromArgb(0x0c,0x99,0xce),
                                                            Color.FromArgb(0x73,0x4e,0x00),
                                                            Color.FromArgb(0xba,0xe8,0x06),
                                                            Color.FromArgb(0x7f,0x0c,0xce)};
        #endregion

        #region Instance fields
        private uint _id;
        private String _ssid;
        private UInt32 _channel;
        private int _signal;
        private String _security;
        private String _networkType;
        private float _speed;
        private String _speedString;
        private DateTime _lastSeenTimeStamp;
        private DateTime _firstSeenTimeStamp;
        private bool _dashedLine;
        private bool _stripedLine;
        /// <summary>
        /// Replaced in the constructor by the palette colour for the id.
        /// </summary>
        internal Color LineColor = Color.Red;
        private bool _visible;
        private MacAddress _macAddress;
        #endregion

        internal static void ResetNextId()
        {
            nextId = 0;
        }

        #region Constructors
        private ScannerNetwork()
        {
        }

        internal ScannerNetwork(String SSID, 
                               MacAddress macAddress,
                               DateTime     timeStamp)
        {
            // Post-increment: the first network gets id 0, the next id 1.
            _id                 = nextId++;
            _ssid               = SSID;
            _macAddress         = macAddress;
            _firstSeenTimeStamp = timeStamp;
            _lastSeenTimeStamp  = timeStamp;

            // Ids past the palette reuse colours, so those networks are drawn dashed to tell them
            // apart; id 11 gets the first colour again, dashed.
            if(_id >= networkColors.Length)
                _dashedLine = true;
            
            LineColor = networkColors[_id % networkColors.Length];

        }
        #endregion

        #region Public properties
        /// <summary>
        /// Row order is id, visible, MAC, SSID, channel, signal, security, type, speed, first seen,
        /// last seen. The SSID goes through the property so blank names show the localised
        /// "Unknown", and both times are long time strings.
        /// </summary>
        internal object[] Data
        {
            get
            {
                object [] data = new object[11];
                data[0] = _id;
                data[1] = _visible;
                data[2] = _macAddress.ToString();
                data[3] = SSID;
                data[4] = _channel;
                data[5] = _signal;
                data[6] = _security;
                data[7] = _networkType;
                data[8] = _speed;
                data[9] = _firstSeenTimeStamp.ToLongTimeString();
                data[10] = _lastSeenTimeStamp.ToLongTimeString();
                
                return data;
            }
        }

        internal bool DashedLine
        {
            get { return _dashedLine; }
        }

        internal bool StripedLine
        {
            get { return _stripedLine; }
        }

        internal uint ID
        {
            get { return _id; }
        }
        internal MacAddress MacAddress
        {
            get { return _macAddress; }
        }
        internal String MACAddressStringXX
        {
            get { return _macAddress.ToString(); }
        }
        internal String SSID
        {
            get 
            {
                // An empty name, or one whose first character is NUL, counts as unknown.
                if (_ssid.Length > 0 && _ssid[0] != 0)
                    return _ssid;
                else
                    return Localizer.GetString("Unknown");
            }
        }
        internal UInt32 Channel
        {
            get { return _channel; }
            set { _channel = value; }
        }
        public uint FrequencyMHz
        {
            get
            {
                // Channels 1 to 13 step 5 MHz from 2412, so channel 6 gives 6 * 5 + 2407 = 2437.
                // Channel 14 is fixed at 2484, and channel 36 and above map to 5000 + 5 * channel,
                // so 36 gives 5180. Channels 0 and 15 to 35 give 0.
                if (_channel >= 1 && _channel <= 13)
                {
                    //2412 chan 1, 2417 chan 2... 
                    return (_channel * 5) + 2407;
                }
                else if (_channel == 14)
                {
                    return 2484;
                }
                else if (_channel >= 36)
                {
                    return (_channel * 5) + 5000;
                }
                else return 0;
                
            }

        }
        internal int Signal
        {
            get { return _signal; }
            set { _signal = value; }
        }
        internal String Security
        {
            get { return _security; }
            set { _security = value; }
        }
        internal String NetworkType
        {
            get { return _networkType; }
            set 
            {
                // The value "Infrastructure" is replaced with the localised access-point text; any
                // other value is stored as given.
                if(value == "Infrastructure")
                    _networkType = Localizer.GetString("AccessPoint");
                else
                    _networkType = value;
            }
        }
        internal Single Speed
        {
            get { return _speed; }
            set { _speed = value; }
        }
        internal String SpeedString
        {
            get { return _speedString; }
            set { _speedString = value; }
        }
        internal DateTime LastSeenTimeStamp
        {
            get { return _lastSeenTimeStamp; }
            set { _lastSeenTimeStamp = value; }
        }
        internal DateTime FirstSeenTimeStamp
        {
            get { return _firstSeenTimeStamp; }
        }
        internal bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }
        #endregion

        #region Public static functions
        /// <summary>
        /// Both first and last seen start at timeStamp, and Visible stays false. NetworkType goes
        /// through its setter, so the access-point mapping applies. Speed is the last entry in
        /// Rates, or 0 when the list is empty: rates 1, 2, 5.5, 11 give 11. SpeedString joins all
        /// of them with "/", giving "1/2/5.5/11".
        /// </summary>
        public static ScannerNetwork Create(WirelessDetails detailItem,
                                                  DateTime timeStamp)
        {
            ScannerNetwork scannerNetwork = new ScannerNetwork(detailItem.Ssid,
                                                          detailItem.MacAddress,
                                                          timeStamp);
            scannerNetwork.NetworkType = detailItem.InfrastructureMode;
            scannerNetwork.Signal = detailItem.Rssi;
            scannerNetwork.Channel = detailItem.Channel;

            if (detailItem.Rates.Count > 0)
                scannerNetwork.Speed  = (float)detailItem.Rates[detailItem.Rates.Count - 1];
            else
                scannerNetwork.Speed  = 0;
            scannerNetwork.SpeedString = detailItem.BuildRateString();
            scannerNetwork.Security = detailItem.Privacy;

            return scannerNetwork;
        }
        #endregion
    }
}
