namespace Chanalyzer
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// A class used to hold details about wireless interfaces
    /// </summary>
    public class WirelessDetails : IComparable 
    {
        #region Private variables

        private String _privacy;
        private MacAddress _macAddress;
        private String _ssid;
        private UInt32 _channel;
        private int _rssi;
        private UInt32 _signalQuality;
        private String _networkType;
        private String _infrastructureMode;
        private List<double> _rates = new List<double>();
        #endregion

        #region Public properties + methods

        public WirelessDetails()
        {

        }

        /// <summary>
        /// The MAC address can only be set here. The parameterless constructor leaves MacAddress
        /// null.
        /// </summary>
        public WirelessDetails(byte[] macAddress)
        {
            _macAddress = new MacAddress(macAddress);
        }
        public String Privacy
        {
            get { return _privacy; }
            set { _privacy = value; }
        }

        public MacAddress MacAddress
        {
            get { return _macAddress; }
        }

        public String Ssid
        {
            get { return _ssid; }
            set { _ssid = value; }
        }

        public uint Channel
        {
            get { return _channel; }
            set { _channel = value; }
        }

        public int Rssi
        {
            get { return _rssi; }
            set { _rssi = value; }
        }

        public uint SignalQuality
        {
            get { return _signalQuality; }
            set { _signalQuality = value; }
        }

        public List<double> Rates
        {
            get { return _rates; }
        }

        /// <summary>
        /// Joins the rates with "/" in list order, so {1, 2, 5.5, 11} gives "1/2/5.5/11" and an
        /// empty list gives "". Numbers use the current culture, so 5.5 may appear as "5,5".
        /// </summary>
        public String BuildRateString()
        {
            StringBuilder rateString = new StringBuilder();
            String separator = "";
            foreach (Double rate in this.Rates)
            {
                rateString.Append( separator );
                rateString.Append(rate);
                separator = "/";
            }
            return rateString.ToString();
        }
        public String NetworkType
        {
            get { return _networkType; }
            set { _networkType = value; }
        }
        public String InfrastructureMode
        {
            get { return _infrastructureMode; }
            set { _infrastructureMode = value; }
        }

        /// <summary>
        /// Compares this object to another WirelessDetails object, sorting based first on channel and
        /// then rssi.
        /// </summary>
        /// <param name="obj">The object being compared to this one</param>
        /// <returns>0 if the objects have the same channel/rssi, a positive number if this object has a greater 
        /// channel or the same channel and a lower rssi, and a negative number otherwise.</returns>
        public int CompareTo(object obj)
        {
            // Any object that is not a WirelessDetails throws InvalidCastException. A null
            // argument throws when Channel is read.
            WirelessDetails wd = (WirelessDetails) obj;

            if (wd == this)
            {
                return 0;
            }
            
            if(wd.Channel == _channel)
            {
                // On the same channel, stronger RSSI sorts first. This at -70 and other at -50
                // gives 20, so this sorts after.
                return wd.Rssi - _rssi;
            }
            else
            {
                // The uint subtraction wraps before the int cast. Channel 1 against 6 gives
                // 4294967291, which casts to -5.
                return (int)(_channel - wd.Channel);
            }
        }
            
        #endregion
    }
}
