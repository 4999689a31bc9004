namespace Chanalyzer
{
    /// <summary>
    /// ZigBee (IEEE 802.15.4) in the 2.4 GHz band.
    /// </summary>
    public static class ZigbeeModule
    {
        /// <summary>
        /// The 2.4 GHz DSSS channel numbers, 11 to 26, 5 MHz apart from 2405 MHz; _24GHz27 is the
        /// edge above channel 26, so 11 to 27 runs over every channel boundary.
        /// </summary>
        public enum DsssChannels
        {
            _24GHz11 = 11,
            _24GHz27 = 27
        }
    }
}
