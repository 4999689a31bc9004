using System;

using System.ComponentModel;
using System.Drawing;


namespace RalnoVan.Core.Utils
{
    /// <summary>
    /// Represents a WiFi channel
    /// </summary>
    public class Channel
    {
        /// <summary>
        /// Shared by all instances, so Index reflects creation order across every Channel created
        /// in the process.
        /// </summary>
        private static int _counter = 0;

        private int _index;
        private float _minFreqMhz;
        private float _centerFreqMhz;
        private float _maxFreqMhz;
        private int _name;
        private float _average;
        private float _max;
        private float _current;
        
        private bool _graph;
        
        private Color _color;

        /// <summary>
        /// Defaults to the construction time until a reading sets it.
        /// </summary>
        private DateTime _timeStamp = DateTime.Now;

        public Channel(int name, float centerFreqMhz, float channelWidth)
        {
            _name = name;
            _centerFreqMhz = centerFreqMhz;
            // The width is split evenly around the center. For example, center 2412 and width 22
            // give 2401 to 2423.
            _minFreqMhz = _centerFreqMhz - (channelWidth / 2);
            _maxFreqMhz = _centerFreqMhz + (channelWidth / 2);
            _index = _counter++;
        }

        [DisplayName("Name")]
        /// <summary>
        /// Gets the channel index or name
        /// </summary>
        public int Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Hidden from the property grid and from data binding.
        /// </summary>
        [Browsable(false)]
        [Bindable(false)]
        public int Index
        {
            get { return _index; }
        }

        [Browsable(false)]
        /// <summary>
        /// Gets the channel minimum frequency in megahertz.
        /// </summary>
        public float MinFreqMhz
        {
            get { return _minFreqMhz; }
        }

        [Browsable(false)]
        /// <summary>
        /// Gets the channel maximum frequency in megahertz.
        /// </summary>
        public float MaxFreqMhz
        {
            get { return _maxFreqMhz; }
        }
        
        [Browsable(false)]
        /// <summary>
        /// Gets the channel center frequency in megahertz.
        /// </summary>
        public float CenterFreqMhz
        {
            get { return _centerFreqMhz; }
        }

        [Browsable(false)]
        /// <summary>
        /// Gets the channel width in megahertz.
        /// </summary>
        public float ChannelWidthMhz
        {
            // Derived from the stored edges, so it returns the constructor width (22 in the
            // example above), subject to float rounding.
            get { return _maxFreqMhz - _minFreqMhz; }
        }

        [DisplayName("Average")]
        /// <summary>
        /// Gets or sets the average energy value in decibels.
        /// </summary>
        public float Average
        {
            get { return _average; }
            set { _average = value; }
        }

        [DisplayName("Max")]
        /// <summary>
        /// Gets or sets the max energy value in decibels.
        /// </summary>
        public float Max
        {
            get { return _max; }
            set { _max = value; }
        }

        [DisplayName("Current")]
        /// <summary>
        /// Gets or sets the current energy value in decibels.
        /// </summary>
        public float Current
        {
            get { return _current; }
            set { _current = value; }
        }

        [DisplayName("Graph")]
        /// <summary>
        /// Gets or sets a value indicating whether to draw this channel on the graph or not.
        /// </summary>
        public bool Graph
        {
            get { return _graph; }
            set { _graph = value; }
        }

        [DisplayName("Time")]
        [System.ComponentModel.Browsable(false)]
        /// <summary>
        /// Gets or sets the timestamp of the last update the channel received.
        /// </summary>
        public DateTime Timestamp
        {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }

        [DisplayName("Color")]
        [System.ComponentModel.Browsable(false)]
        /// <summary>
        /// Gets or sets the color that represents this channel on the display
        /// </summary>
        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }
    }
}
