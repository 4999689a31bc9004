/*
 * Builds the Wifi channel table of 37 channels, each with an ID and lower and upper edges in kHz.
 * It then has the shared statistics base map each edge to a sweep point index and mark the
 * channels whose indices fall within the hardware's frequency points. Update later grades only
 * those channels.
 */
namespace Chanalyzer
{
    /// <summary>
    /// Provides statistics for Wifi channels.
    /// </summary>
    public class WiFiStats : Statistics
    {
        /// <summary>
        /// Initializes statistics for the Wifi channels.
        /// </summary>
        /// <param name="data"></param>
        public WiFiStats(ApplicationModel data)
            : base(data, ChannelType.Wifi)
        {
            // Array positions do not match channel IDs (position 14 holds ID 36), so match channel
            // numbers by Id.
            Channels = new Channel[37];
            // The 2.4 GHz entries are 22000 kHz wide and step 5000 kHz apart, so neighbours
            // overlap; ID 14 starts 12000 kHz above ID 13.
            Channels[0]  = new Channel(1,   2401000, 2423000);
            Channels[1]  = new Channel(2,   2406000, 2428000);
            Channels[2]  = new Channel(3,   2411000, 2433000);
            Channels[3]  = new Channel(4,   2416000, 2438000);
            Channels[4]  = new Channel(5,   2421000, 2443000);
            Channels[5]  = new Channel(6,   2426000, 2448000);
            Channels[6]  = new Channel(7,   2431000, 2453000);
            Channels[7]  = new Channel(8,   2436000, 2458000);
            Channels[8]  = new Channel(9,   2441000, 2463000);
            Channels[9]  = new Channel(10,  2446000, 2468000);
            Channels[10] = new Channel(11,  2451000, 2473000);
            Channels[11] = new Channel(12,  2456000, 2478000);
            Channels[12] = new Channel(13,  2461000, 2483000);
            Channels[13] = new Channel(14,  2473000, 2495000);
            // The 5 GHz entries are 20000 kHz wide and abut within each group, e.g. ID 36 ends
            // where ID 40 begins.
            Channels[14] = new Channel(36,  5170000, 5190000);
            Channels[15] = new Channel(40,  5190000, 5210000);
            Channels[16] = new Channel(44,  5210000, 5230000);
            Channels[17] = new Channel(48,  5230000, 5250000);
            Channels[18] = new Channel(52,  5250000, 5270000);
            Channels[19] = new Channel(56,  5270000, 5290000);
            Channels[20] = new Channel(60,  5290000, 5310000);
            Channels[21] = new Channel(64,  5310000, 5330000);
            Channels[22] = new Channel(100, 5490000, 5510000);
            Channels[23] = new Channel(104, 5510000, 5530000);
            Channels[24] = new Channel(108, 5530000, 5550000);
            Channels[25] = new Channel(112, 5550000, 5570000);
            Channels[26] = new Channel(116, 5570000, 5590000);
            Channels[27] = new Channel(120, 5590000, 5610000);
            Channels[28] = new Channel(124, 5610000, 5630000);
            Channels[29] = new Channel(128, 5630000, 5650000);
            Channels[30] = new Channel(132, 5650000, 5670000);
            Channels[31] = new Channel(136, 5670000, 5690000);
            Channels[32] = new Channel(140, 5690000, 5710000);
            Channels[33] = new Channel(149, 5735000, 5755000);
            Channels[34] = new Channel(153, 5755000, 5775000);
            Channels[35] = new Channel(157, 5775000, 5795000);
            Channels[36] = new Channel(161, 5795000, 5815000);
            // Must follow the table, since it loops over Channels; with a 2400 MHz offset and 0.5
            // MHz resolution, ID 1 maps to points 2 through 46.
            InitializeChannels();
        }
    }
}
