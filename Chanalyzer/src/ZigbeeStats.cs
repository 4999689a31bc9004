/*
 * Builds the Zigbee channel table of 16 channels with IDs 11 through 26 and kHz edges. It then has
 * the shared statistics base map each edge to a sweep point index and mark the channels the
 * hardware's range covers.
 */
namespace Chanalyzer
{
    /// <summary>
    /// Provides statistics for Zigbee channels.
    /// </summary>
    public class ZigbeeStats : Statistics
    {
        /// <summary>
        /// Initializes statistics for the Zigbee channels.
        /// </summary>
        /// <param name="data"></param>
        public ZigbeeStats(ApplicationModel data)
            : base(data, ChannelType.Zigbee)
        {
            Channels = new Channel[16];
            // Each entry is 3000 kHz wide, centred on 2405000 kHz for ID 11 and stepping 5000 kHz
            // per ID, so channels never overlap.
            Channels[0] = new Channel(11, 2403500, 2406500);
            Channels[1] = new Channel(12, 2408500, 2411500);
            Channels[2] = new Channel(13, 2413500, 2416500);
            Channels[3] = new Channel(14, 2418500, 2421500);
            Channels[4] = new Channel(15, 2423500, 2426500);
            Channels[5] = new Channel(16, 2428500, 2431500);
            Channels[6] = new Channel(17, 2433500, 2436500);
            Channels[7] = new Channel(18, 2438500, 2441500);
            Channels[8] = new Channel(19, 2443500, 2446500);
            Channels[9] = new Channel(20, 2448500, 2451500);
            Channels[10] = new Channel(21, 2453500, 2456500);
            Channels[11] = new Channel(22, 2458500, 2461500);
            Channels[12] = new Channel(23, 2463500, 2466500);
            Channels[13] = new Channel(24, 2468500, 2471500);
            Channels[14] = new Channel(25, 2473500, 2476500);
            Channels[15] = new Channel(26, 2478500, 2481500);
            // Runs last because it reads every entry in Channels.
            InitializeChannels();
        }
    }
}
