using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using RalnoVan.WiSpy;
using DevComponents.DotNetBar;
using Microsoft.Win32;

namespace Chanalyzer
{
    public partial class DataViewer : UserControl, IConfigurationView
    {
        #region Public Static Data Members

        public enum ColorSchemes
        {
            /// <summary>
            /// Standard color scheme (rainbow).
            /// </summary>
            Rainbow = 0,

            /// <summary>
            /// This color scheme uses shades of purple exclusively.  This is useful
            /// when overlaying channel information graphics.
            /// </summary>
            Purple = 1,

            /// <summary>
            /// The last scheme.
            /// </summary>
            Color = Purple,

            /// <summary>
            /// The number of schemes.
            /// </summary>
            COLORSCHEME_MAX = 2
        };

        #endregion

        #region Class WiFiChannelInfo

        public class WiFiChannelInfo
        {
            /// <summary>
            /// Values are bit flags, so a channel can belong to several regions at once; ALL is US
            /// | EU | JP (0x01 | 0x02 | 0x04 = 0x07), and adding a region means extending ALL to
            /// match. ROW, the rest of the world, is every region but the US.
            /// </summary>
            public enum Regions
            {
                US = 0x01,
                EU = 0x02,
                JP = 0x04,
                ROW = EU | JP,
                ALL = 0x07
            }

            private int _channel;
            private int _freq;
            /// <summary>
            /// Defaults to ALL, but the only constructor always overwrites it with the caller's
            /// region.
            /// </summary>
            private Regions _region = Regions.ALL;

            /// <summary>
            /// The highlight color for this WiFi channel.  This way different WiFi
            /// channels can be highlighted in different colors.
            /// </summary>
            private Color _highlightColor = Color.Red;

            /// <summary>
            /// Whether or not this WiFi channel is highlighted.
            /// </summary>
            private bool _highlighted;

            /// <summary>
            /// Half the width of the rectangle that is WiFi Channel N - 0.25
            /// to N + 0.25
            /// </summary>
            private int _halfChannelWidth;

            /// <summary>
            /// Channel, frequency, region and half width are fixed once set here; only the
            /// highlight colour and highlighted state can change afterwards.
            /// </summary>
            public WiFiChannelInfo(int channel, int freq, Regions region, int halfChannelWidth)
            {
                _channel = channel;
                _freq = freq;
                _region = region;
                _halfChannelWidth = halfChannelWidth;
            }

            public int Channel
            {
                get { return (_channel); }
            }

            public int Freq
            {
                get { return (_freq); }
            }

            public Regions Region
            {
                get { return (_region); }
            }

            public Color HighlightColor
            {
                get { return (_highlightColor); }
                set { _highlightColor = value; }
            }

            public bool Highlighted
            {
                get { return (_highlighted); }
                set { _highlighted = value; }
            }

            /// <summary>
            /// Half the drawn width of the channel rectangle, so the full span is twice this value,
            /// centred on the channel.
            /// </summary>
            public int HalfChannelWidth
            {
                get { return (_halfChannelWidth); }
            }
        };

        public enum InspectorViews
        {
            None = 0,
            Planar = 1,
            Topo = 2,
            Spectral = 3
        };

        #endregion

        #region Enums

        /// <summary>
        /// The numeric values are explicit, so reordering the members does not change the value
        /// each name maps to.
        /// </summary>
        public enum XAxisType
        {
            Frequency = 0,
            Wifi = 1,
            Zigbee = 2
        };

        /// <summary>
        /// Values are used as positions in an image list, so they must stay 0-based and contiguous,
        /// in the list's order.
        /// </summary>
        private enum ImageIndex
        {
            Unselected = 0,
            Selected = 1,
            Selected2 = 2,
            Selected3 = 3
        };

        #endregion
    };
}
