using System;

namespace Chanalyzer
{
    /// <summary>
    /// Provides information about a channel.
    /// </summary>
    public class Channel
    {
        /// <summary>
        /// The id of the channel.
        /// </summary>
        private int _id;

        /// <summary>
        /// The minimum edge of the channel, in kHz.
        /// </summary>
        private uint _freqMinKhz;

        /// <summary>
        /// The maximum edge of the channel, in kHz.
        /// </summary>
        private uint _freqMaxKhz;

        /// <summary>
        /// Whether the channel is within range of the current sweep.
        /// </summary>
        private bool _inView;

        /// <summary>
        /// The index of the bottom of the channel.
        /// </summary>
        private int _minFreqPt;

        /// <summary>
        /// The index of the top of the channel.
        /// </summary>
        private int _maxFreqPt;

        /// <summary>
        /// The average power in the channel at the current sweep.
        /// </summary>
        private float _averagePower;

        /// <summary>
        /// The maximum amplitude in the channel at the current sweep.
        /// </summary>
        private float _maxRssi;

        /// <summary>
        /// The duty cycle.
        /// </summary>
        private float _dutyCycle;

        /// <summary>
        /// The channel grade.
        /// </summary>
        private float _grade;

        /// <summary>
        /// Gets the ID of the channel.
        /// </summary>
        public int Id
        {
            get { return _id; }
        }

        /// <summary>
        /// Gets the minimum edge of the channel, in kHz.
        /// </summary>
        public uint FreqMinKhz
        {
            get { return _freqMinKhz; }
        }

        /// <summary>
        /// Gets the maximum edge of the channel, in kHz.
        /// </summary>
        public uint FreqMaxKhz
        {
            get { return _freqMaxKhz; }
        }

        /// <summary>
        /// Gets or sets the bottom of the channel.
        /// </summary>
        public int MinFreqPt
        {
            get { return _minFreqPt; }
            set { _minFreqPt = value; }
        }

        /// <summary>
        /// Gets or sets the top of the channel.
        /// </summary>
        public int MaxFreqPt
        {
            get { return _maxFreqPt; }
            set { _maxFreqPt = value; }
        }

        /// <summary>
        /// Gets or sets the average power of the current sweep measured at this channel.
        /// </summary>
        public float AveragePower
        {

            get { return _averagePower; }
            set { _averagePower = value; }

        }

        /// <summary>
        /// Gets or sets the maximum amplitude of the current sweep measured at this channel.
        /// </summary>
        public float MaxAmplitude
        {
            get { return _maxRssi; }
            set { _maxRssi = value; }
        }

        /// <summary>
        /// Gets or sets the duty cycle of the current sweep at this channel.
        /// </summary>
        public float DutyCycle
        {
            get { return _dutyCycle; }
            set { _dutyCycle = value; }
        }

        /// <summary>
        /// Gets or sets the grade.
        /// </summary>
        public float Grade
        {
            get { return _grade; }
            set { _grade = value; }
        }

        /// <summary>
        /// Gets the grade formatted by grade letter.
        /// </summary>
        public string GradeString
        {
            get
            {
                // The rounded grade is padded with a leading space below 100 so that two-digit
                // grades line up with "100" in a column; a grade of 99.6 rounds to 100 and gets no
                // space.
                string s = (int)Math.Round(_grade) == 100 ? ((int)Math.Round(_grade)).ToString() : " " + (int)Math.Round(_grade);
                // The letter is chosen from the unrounded grade, so 92.6 shows as "93 (A-)" and
                // only values strictly above 93 earn an A. Anything below 60, including a grade of
                // 0 for a channel out of view, is an F.
                if (_grade > 93) s += " (A)";
                else if (_grade >= 90) s += " (A-)";
                else if (_grade >= 87) s += " (B+)";
                else if (_grade >= 83) s += " (B)";
                else if (_grade >= 80) s += " (B-)";
                else if (_grade >= 77) s += " (C+)";
                else if (_grade >= 73) s += " (C)";
                else if (_grade >= 70) s += " (C-)";
                else if (_grade >= 67) s += " (D+)";
                else if (_grade >= 63) s += " (D)";
                else if (_grade >= 60) s += " (D-)";
                else s += " (F)";
                return s;
            }
        }

        /// <summary>
        /// Gets or sets whether the channel is within range of the current sweep.
        /// </summary>
        public bool InView
        {
            get { return _inView; }
            set { _inView = value; }
        }

        /// <summary>
        /// Gets an array of data about this channel.
        /// </summary>
        public object[] Data
        {
            get
            {
                // The order here is Id, grade text, duty cycle, average power, max amplitude;
                // anything that reads these values by position depends on this order.
                object[] dataArray = { Id, GradeString, DutyCycle, AveragePower, MaxAmplitude };
                return dataArray;
            }
        }

        /// <summary>
        /// Initializes the channel.
        /// </summary>
        /// <param name="id">The channel ID.</param>
        /// <param name="minKhz">The minimum edge, in kHz.</param>
        /// <param name="maxKhz">The maximum edge, in kHz.</param>
        public Channel(int id, uint minKhz, uint maxKhz)
        {
            // The kHz edges are fixed here, but the sweep point indexes and InView stay at their
            // defaults until Statistics.InitializeChannels maps them onto the current sweep.
            _id = id;
            _freqMinKhz = minKhz;
            _freqMaxKhz = maxKhz;
        }
    }
}
