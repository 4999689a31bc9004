namespace RalnoVan.WiSpy
{
    /// <summary>
    /// The analyzer models. The value is the hardware code a recording's header holds. Names that
    /// stand for the same model share its value: the file layer's names (WSPY_VERSION ...), the
    /// device names (WiSpy24xHR ...), the mail labels (WiSpy_24x ...) and the capture kinds
    /// (CaptureWiFi ...).
    /// </summary>
    public enum HardwareVersion
    {
        WSPY_VERSION = 1,
        WiSpy_900x = WSPY_VERSION,
        MOTOROLA_VERSION = 2,
        SPECTRUM_ANALYZER_VERSION = 3,

        /// <summary>
        /// Two bands, 2.4 and 5 GHz.
        /// </summary>
        WI_SPY_2400 = 4,
        WiSpyDBx = WI_SPY_2400,
        WiSpy_DBx = WI_SPY_2400,
        CaptureWiFiTwoBand = WI_SPY_2400,

        /// <summary>
        /// The 2.4 GHz band.
        /// </summary>
        WiSpy24xHR = 5,
        WiSpy_24x = WiSpy24xHR,
        WiSpyDBx24 = WiSpy24xHR,
        CaptureWiFi = WiSpy24xHR,

        /// <summary>
        /// The 900 MHz band.
        /// </summary>
        WiSpy900x = 6,
        WiSpy_900x_v2 = WiSpy900x,
        CaptureNormal = WiSpy900x,

        WiSpyDBm = 7,
        CaptureFFT = 8,
        AirView = 9
    }
}
