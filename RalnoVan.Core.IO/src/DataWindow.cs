using System;
using RalnoVan.Core;
using RalnoVan.Utils;

namespace RalnoVan.Core.IO
{
    /// <summary>
    /// Represents a sliding window over the RalnoVan data file.  A DataWindow is used
    /// to send a view of the data to various display components.
    /// </summary>
    public class DataWindow : IDisposable
    {
        /// <summary>
        /// This is the func used to signal the head data was added.
        /// </summary>
        /// <param name="sweepData">This will be the data that is available at the head.</param>
        public delegate void DataHandler(SweepData sweepData);

        /// <summary>
        /// This event is fired when data is appended to the head of the data window.
        /// </summary>
        public event EventHandler<DataWindowEventArgs> HeadDataAdded;
        /// <summary>
        /// This event is fired when the data at the head of the data window is removed.
        /// </summary>
        public event EventHandler<DataWindowEventArgs> HeadDataRemoved;
        /// <summary>
        /// This event is fired when data is appended to the tail of the data window.
        /// </summary>
        public event EventHandler<DataWindowEventArgs> TailDataAdded;
        /// <summary>
        /// This event is fired when the data at the tail of the data window is removed.
        /// </summary>
        public event EventHandler<DataWindowEventArgs> TailDataRemoved;

        IFile _dataFile;

        DataReader _reader;

        /// <summary>
        /// Both iterators are created only in Initialize, so members that move or read the window
        /// need Initialize to have run first.
        /// </summary>
        IIterator<SweepData> _head;
        IIterator<SweepData> _tail;

        /// <summary>
        /// These are the requested edge times, which can fall between sweeps; the iterators sit on
        /// the nearest sweeps the stepping methods reach.
        /// </summary>
        DateTime _headTime;
        DateTime _tailTime;

        /// <summary>
        /// While set, window events are dropped and a TimeSpan change repositions the tail without
        /// walking it.
        /// </summary>
        bool _updating = false;
        bool _lockedTimeSpan = true;
        TimeSpan _windowSize = TimeSpan.FromMinutes(1);
        /// <summary>
        /// DateTime.MinValue marks the first sweep time as not yet read.
        /// </summary>
        DateTime _dataStart = DateTime.MinValue;

        object _readerLock = new object();

        TimeSpan _totalTime = TimeSpan.Zero;


        /// <param name="dataFile">The file that the recording data window will
        /// display.</param>
        public DataWindow(IFile dataFile)
        {
            _dataFile = dataFile;
            _reader = new DataReader(_dataFile.CreateStream(false));
        }

        /// <summary>
        /// Returns the header for the file that the DataWindow is displaying.
        /// </summary>
        public DataHeader Header
        {
            get { return _reader.Header; }
        }

        /// <summary>
        /// Returns true if there is data available to show. Returns false if the data window reads
        /// from a spectrum analyzer and has not received any data.
        /// </summary>
        public bool HasData
        {
            get { return _reader.SweepCount > 0; }
        }

        /// <summary>
        /// Gets or sets the width of the data window.  When setting the window 
        /// span, the data window's TailTime changes to match, and the HeadTime 
        /// remains the same.
        /// </summary>
        public TimeSpan TimeSpan
        {
            get { return _windowSize; }
            set
            {
                // A zero or negative width is rejected.
                if (value <= TimeSpan.Zero)
                    throw new ArgumentOutOfRangeException("WindowSize");

                if (value != _windowSize)
                {
                    // Outside an update the tail is walked sweep by sweep, raising tail events;
                    // during an update it jumps straight to its new sweep. Either way the window
                    // becomes locked.
                    if (!_updating)
                        AdjustToWindow(value);
                    else
                        SetWindowSize(value);
                }
            }
        }


        /// <summary>
        /// Determines the last sweep time in the backing file.
        /// </summary>
        public DateTime DataEndTime
        {
            get
            {
                // After Dispose the reader is null and DateTime.MinValue is returned, so every
                // HeadTime set then fails the range check.
                DateTime endTime = DateTime.MinValue;

                if (_reader != null)
                {
                    try
                    {
                        int lastSweep = _reader.SweepCount - 1;
                        if (lastSweep >= 0)
                        {
                            endTime = _reader.ReadDateTime(lastSweep);
                        }
                        else
                        {
                            // With no sweeps yet, the end is taken as the current time, so a live
                            // source's window may reach up to now.
                            endTime = DateTime.Now;
                        }
                    }
                    catch (NullReferenceException)
                    {
                        //This _reader issue is for the spectrum analyzer device
                    }

                    catch (ObjectDisposedException)
                    {
                        //ignore
                    }
                }
                return endTime;
            }
        }

        /// <summary>
        /// Gets or sets the time of the data window's leading edge
        /// (newer than TailTime).
        /// </summary>
        public DateTime HeadTime
        {
            get { return _headTime; }
            set
            {
                DateTime newTailTime;

                // Locked, the tail shifts by the same amount: head 10:00:30 and tail 10:00:00 with
                // head set to 10:00:45 gives tail 10:00:15.
                if (_lockedTimeSpan)   // keeps HeadTime - TailTime the same
                {
                    TimeSpan timeDiff = value - _headTime;
                    newTailTime = _tailTime.Add(timeDiff);
                }
                else   // doesn't keep HeadTime - TailTime the same
                {
                    newTailTime = _tailTime;
                }

                bool out_of_range = false;

                // Check new head value is within range
                if ((value < newTailTime) ||
                    (value > DataEndTime) ||
                    (newTailTime < DataStartTime))
                {
                    out_of_range = true;
                }

                // The head and tail iterators jump straight to their sweeps here, so no window
                // events are raised.
                if (!out_of_range)
                {
                    // find & set new head sweep position
                    long position = FindSweepPosition(value);
                    if (position >= 0)
                    {
                        _headTime = value;
                        _head.Position = (int)position;
                    }
                    else
                    {
                        out_of_range = true;
                    }

                    if (!out_of_range && _lockedTimeSpan)
                    {
                        // find & set new tail sweep position
                        position = FindSweepPosition(newTailTime);
                        if (position >= 0)
                        {
                            _tailTime = newTailTime;
                            _tail.Position = (int)position;
                        }
                        else
                        {
                            out_of_range = true;
                        }
                    }
                }

                if (out_of_range)
                {
                    throw new ArgumentOutOfRangeException("HeadTime");
                }
            }
        }

        /// <summary>
        /// Gets the start time of the recording data window.
        /// </summary>
        public DateTime DataStartTime
        {
            get
            {
                if (_dataStart.Equals(DateTime.MinValue))
                    _dataStart = _reader.ReadDateTime(0);

                return _dataStart;
            }
        }

        /// <summary>
        /// Gets or sets the time of the data window's trailing edge
        /// (older than HeadTime).
        /// </summary>
        public DateTime TailTime
        {
            get { return _tailTime; }
            set
            {
                if (_lockedTimeSpan)   // keeps HeadTime - TailTime the same
                {
                    // Locked, both edges move through HeadTime so they shift together under the
                    // same range checks; a failure is then reported as HeadTime.
                    var diffTime = value - _tailTime;
                    HeadTime = _headTime + diffTime;
                }
                else
                {
                    bool out_of_range = false;

                    // Check new value is within range
                    if (value > _headTime ||
                        value < DataStartTime)
                    {
                        out_of_range = true;
                    }
                    else
                    {
                        long position = FindSweepPosition(value);
                        if (position >= 0)
                        {
                            _tailTime = value;
                            _tail.Position = (int)position;
                        }
                        else
                        {
                            out_of_range = true;
                        }
                    }

                    if (out_of_range)
                    {
                        throw new ArgumentOutOfRangeException("TailTime");
                    }
                }
            }
        }

        /// <summary>
        /// Indicates whether the head and tail move together or independently.
        /// </summary>
        public bool Locked
        {
            get { return _lockedTimeSpan; }
            set
            {
                _lockedTimeSpan = value;
                // Locking takes the current edge distance as the width that later moves keep.
                if (_lockedTimeSpan)
                    _windowSize = _headTime.Subtract(_tailTime);
            }
        }

        /// <summary>
        /// Keeps the data window events from being fired while updating the data window.
        /// </summary>
        public void BeginUpdate()
        {
            // Calls do not nest; a single EndUpdate re-enables events however many BeginUpdate
            // calls came before.
            _updating = true;
        }

        /// <summary>
        /// This sets the _updating flag to false, so the data window events are fired again.
        /// </summary>
        public void EndUpdate()
        {
            _updating = false;
        }

        /// <summary>
        /// Moves the Head and Tail either forward or backward by the specified 
        /// amount.
        /// </summary>
        /// <param name="amount">The amount of time to move the Head and Tail.</param>
        public void Move(TimeSpan amount)
        {
            // A negative amount moves back by its magnitude; zero goes through MoveForward and
            // changes nothing.
            if (amount < TimeSpan.Zero)
                MoveBack(-amount);
            else
                MoveForward(amount);
        }

        /// <summary>
        /// Called when the associated component is linked or paired to the view.  Subsequent
        /// calls before calling dispose will result in undefined behavior.
        /// </summary>

        public void Initialize()
        {
            // The window starts at zero width on the first sweep, and only that sweep is reported,
            // as head data.
            if (HasData)
            {
                _tail = _reader.GetIterator();
                _tail.Position = 0;
                _tailTime = _tail.Current.Timestamp;

                _head = _reader.GetIterator();
                _head.Position = 0;
                _headTime = _head.Current.Timestamp;

                OnHeadDataAdded(_head.Current);
            }
            else
            {
                throw new ApplicationException("Initialization failed. No data available." );
            }
        }


        void MoveForward(TimeSpan timeToAdd)
        {
            _totalTime += timeToAdd;

            TimeSpan actualTimeToAdd = timeToAdd;

            bool headDone = false;
            bool tailDone = false;

            // advance the head
            DateTime max = _headTime.Add(actualTimeToAdd);

            // The head stops at the last sweep, and the tail then moves only as far as the head
            // did: head 10:00:50, end 10:01:00 and a 30 s move shift both edges by 10 s.
            if (max > DataEndTime)
            {
                max = DataEndTime;
            }

            _headTime = max;

            // The tail stays put until head minus tail reaches the window width, so a window that
            // starts narrower, as after Initialize, grows first.
            if (_lockedTimeSpan && _headTime.Subtract(_tailTime) >= _windowSize)
            {
                // advance the tail, we are keeping the width of the two constant
                _tailTime = _headTime.Subtract(_windowSize);
            }
            else
            {
                //not locked, we need the tail to stay where it is chief
                tailDone = true;
            }

            // Head adds and tail removes alternate one sweep at a time, so listeners see both
            // edges move in step; the loop ends once neither edge can step further.
            while (!headDone || !tailDone)
            {
                if (!headDone)
                    headDone = !AddHeadData();

                if (!tailDone)
                    tailDone = !RemoveTailData();
            }
        }

        void MoveBack(TimeSpan timeToSub)
        {
            TimeSpan actualTimeToSub = timeToSub;

            bool headDone = false;
            bool tailDone = false;

            // we need to move the head and the tail back
            DateTime min = _headTime.Subtract(actualTimeToSub);

            if (!_lockedTimeSpan)
            {
                // the tail stays; don't move the head back past it
                if (min < _tailTime)
                {
                    min = _tailTime;
                    actualTimeToSub = _headTime.Subtract(min);
                }
                tailDone = true;
            }
            else
            {
                // Locked, the tail stops at the first sweep and the head moves back only as far as
                // the tail could: tail 10:00:10, start 10:00:00 and a 30 s move shift both by 10
                // s.
                DateTime newMin = _tailTime.Subtract(actualTimeToSub);
                if (newMin < DataStartTime)
                {
                    newMin = DataStartTime;
                    actualTimeToSub = _tailTime.Subtract(newMin);
                }

                _tailTime = newMin;
            }

            _headTime = _headTime.Subtract(actualTimeToSub);

            // continue to add tail data until 
            // necessary conditions are met
            while (!tailDone || !headDone)
            {
                if (!tailDone)
                    tailDone = !AddTailData();

                if (!headDone)
                    headDone = !RemoveHeadData();
            }
        }

        /// <summary>
        /// Used during an update: the tail iterator is set directly and no events are raised.
        /// </summary>
        void SetWindowSize(TimeSpan windowSize)
        {
            _windowSize = windowSize;
            _lockedTimeSpan = true;

            DateTime min = _headTime.Subtract(windowSize);

            // The tail cannot start before the first sweep, so a width wider than the data leaves
            // the tail on sweep 0.
            if (min < DataStartTime)
            {
                _tailTime = DataStartTime;
                _tail.Position = 0;
            }
            else
            {
                long pos = FindSweepPosition(min);
                _tailTime = min;
                _tail.Position = (int)pos;
            }
        }

        void AdjustToWindow(TimeSpan windowSize)
        {
            _windowSize = windowSize;
            _lockedTimeSpan = true;

            // Taken before _tailTime changes, so this is the old width, compared with the new one
            // to decide which way to walk.
            var windowdiff = _headTime.Subtract(_tailTime);

            DateTime min = _headTime.Subtract(windowSize);
            if (min < DataStartTime)
            {
                _tailTime = DataStartTime;
            }
            else
            {
                _tailTime = min;
            }

            //keep tailing back 
            if (windowdiff < windowSize)
            {
                // All the work is in AddTailData; each pass steps one sweep and raises one tail
                // event.
                while (AddTailData())
                {
                    ;
                }
            }
            //move the tail forward while the window is to large
            else
            {
                if (windowdiff > windowSize)
                {
                    while (RemoveTailData())
                    {
                        ;
                    }
                }
            }
        }
        #region Data Window Data Handlers

        /// <summary>
        /// Steps the head forward one sweep while its sweep is older than _headTime, so it ends on
        /// the first sweep at or after that time: sweeps at 0, 1 and 2 s with _headTime at 1.5 s
        /// leave it on the 2 s sweep. Returns false at the last sweep.
        /// </summary>
        bool AddHeadData()
        {
            bool result = false;

            var headTime = _head.Current.Timestamp;
            if (headTime < _headTime)
            {
                if (_head.MoveNext())
                {
                    OnHeadDataAdded(_head.Current);
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Steps the tail back one sweep while its sweep is newer than _tailTime, so it ends on the
        /// last sweep at or before that time.
        /// </summary>
        bool AddTailData()
        {
            bool result = false;

            DateTime currentTailTime = _tail.Current.Timestamp;
            if (_tailTime < currentTailTime)
            {
                if (_tail.Position > 0)
                {
                    if (_tail.MovePrev())
                    {
                        OnTailDataAdded(_tail.Current);
                        result = true;
                    }
                }
            }

            // At the first sweep the tail time snaps to the data start, so it is never earlier
            // than recorded data.
            if (_tail.Position == 0)
            {
                _tailTime = DataStartTime;
            }

            return result;

        }

        bool RemoveTailData()
        {
            bool result = false;

            DateTime currentTailTime = _tail.Current.Timestamp;
            // The width is measured from the head time to the tail sweep, not from _tailTime.
            TimeSpan currentTime = _headTime.Subtract(currentTailTime);

            if (currentTime > _windowSize)
            {
                SweepData currentSweep = _tail.Current;
                try
                {
                    // The tail never passes the head sweep.
                    if (_tail.Position < _head.Position && _tail.MoveNext())
                    {
                        OnTailDataRemoved(_tail.Current, currentSweep);
                        result = true;
                    }
                }
                catch (ObjectDisposedException)
                {
                    // Ignore iterator calls which happen after an iterator has been disposed.
                }
            }

            return result;
        }

        bool RemoveHeadData()
        {
            bool result = false;
            DateTime currentHeadTime = _head.Current.Timestamp;

            // The head never falls behind the tail sweep.
            if (currentHeadTime > _headTime &&
                _head.Position > _tail.Position)
            {
                SweepData prevCurrent = _head.Current;
                if (_head.MovePrev())
                {
                    OnHeadDataRemoved(_head.Current, prevCurrent);
                    result = true;
                }
            }

            if (_head.Position == 0)
            {
                _headTime = DataStartTime;
            }

            return result;
        }

        void OnHeadDataAdded(SweepData addedData)
        {
            // Events raised while updating are dropped, not queued.
            if (_updating == false &&
                HeadDataAdded != null)
            {
                var args = new DataWindowEventArgs(addedData);
                EventsHelper.FireAsync(HeadDataAdded, this, args);
            }
        }

        void OnHeadDataRemoved(SweepData currentSweep, SweepData removedSweep)
        {
            if (_updating == false &&
                HeadDataRemoved != null)
            {
                var args = new DataWindowEventArgs(currentSweep, removedSweep);
                EventsHelper.FireAsync(HeadDataRemoved, this, args);
            }
        }

        void OnTailDataAdded(SweepData addedData)
        {
            if (_updating == false &&
                TailDataAdded != null)
            {
                var args = new DataWindowEventArgs(addedData);

                EventsHelper.FireAsync(TailDataAdded, this, args);

            }
        }

        void OnTailDataRemoved(SweepData currentSweep, SweepData removedSweep)
        {
            if (_updating == false &&
                TailDataRemoved != null)
            {
                var args = new DataWindowEventArgs(currentSweep, removedSweep);
                EventsHelper.FireAsync(TailDataRemoved, this, args);
            }
        }

        #endregion Data Window Data Handlers

        /// <summary>
        /// Lower-bound binary search over sweep timestamps, which must be non-decreasing. Returns
        /// the first index whose time is at or after the target, the last index if every sweep is
        /// earlier, and -1 with no sweeps: times 0, 10 and 20 s give index 2 for 15 s and for 25 s.
        /// </summary>
        long FindSweepPosition(DateTime desiredTime)
        {
            long lowPosition = 0;
            long highPosition = _reader.SweepCount - 1;
            if (highPosition < 0)
            {
                return -1;
            }

            while (lowPosition < highPosition)
            {
                long midPosition = (lowPosition + highPosition) / 2L;
                DateTime currentTime = _reader.ReadDateTime(midPosition);
                if (currentTime < desiredTime)
                {
                    lowPosition = midPosition + 1;
                }
                else
                {
                    highPosition = midPosition;
                }
            }

            return lowPosition;
        }

        #region IDisposable Members

        public void Dispose()
        {
            // A second call does nothing, since the reader is already null.
            if (_reader != null)
            {
                _reader.Dispose();
                _reader = null;
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// This method allows the client to iterate over the data window
        /// with a DataHandler delegate, from the tail up to the head.
        /// </summary>
        /// <param name="dataHandler">The method to call to iterate over the window.</param>
        public void Enumerate(DataHandler dataHandler)
        {
            if (dataHandler == null)
                throw new ArgumentNullException("dataHandler cannot be null");

            // A separate iterator is used so the head and tail positions are not disturbed.
            IIterator<SweepData> enumerator = _reader.GetIterator();
            enumerator.Position = _tail.Position;
            long endPosition = _head.Position;
            // The end is exclusive: the head sweep is not passed to the handler, and with tail
            // equal to head nothing is.
            while (enumerator.Position < endPosition)
            {
                dataHandler(enumerator.Current);
                if (!enumerator.MoveNext())
                    break;
            }
        }
        #endregion



    }
}
