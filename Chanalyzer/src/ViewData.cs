using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Net;

using Ralnovan.WiSpy;
using Ralnovan.Core.IO;
using Chanalyzer.Properties;
using RalnoVan.Utils;

namespace Chanalyzer
{
    public class ViewData : IViewData
    {
        #region events and delegates

        public event DataBoundsChangedHandler ViewableDataBoundsChanged;
        public event TimeChangedHandler ViewTimesChanged;
        public event TimeChangedHandler FileTimesChanged;
        public event SpectralDataAddedHandler SpectralDataAdded;
        public event SpectralDataResetHandler SpectralDataReset;
        public event PlaySpeedChangedHandler PlaySpeedChanged;
        public event TimeFrameResetHandler TimeFrameResetEvent;
        public event EventHandler<NoteEventArgs> NoteAddedEvent;

        #endregion events and delegates

        #region constants and enums

        /// <summary>
        /// How old a file head can be before it is <see cref="PlaySpeed"/> considered dead.
        /// </summary>
        private static TimeSpan LiveHeadMaxGapTimeSpan = TimeSpan.FromSeconds(1);
        /// <summary>
        /// Maximum time between changes in viewable rssi bounds ( noise floor and ceiling )
        /// </summary>
        private static TimeSpan ViewableBoundsAdjustPeriod = TimeSpan.FromSeconds(5); // 5 seconds
        /// <summary>
        /// minimum time span of a spectral line representing a row of dots
        /// </summary>
        private static TimeSpan MIN_SPECTRAL_SCAN_TIMESPAN = TimeSpan.FromMilliseconds(500);

        /// <summary>
        /// when more than this count of spectral scans get stored, we compress them
        /// </summary>
        public const int MAX_SPECTRAL_LINES_IN_LIST = 600;

        /// <summary>
        /// The header is 34 bytes, all big-endian: version (4), hardware (2), frequency offset (4),
        /// frequency resolution (4), frequency points (2), amplitude offset (4), amplitude
        /// resolution (4), amplitude points (2), notes position (8). The notes position therefore
        /// sits at offset 26.
        /// </summary>
        private const int FileHeaderLength = 34;
        /// <summary>
        /// Each sweep's time stamp is two big-endian 32-bit values: seconds since SweepData.Epoch,
        /// then a sub-second count that is divided by 1000 to give milliseconds. The note writer
        /// stores Milliseconds * 1000 in that field.
        /// </summary>
        private const int TimeStampLength = 8;
        /// <summary>
        /// when we're moving the tail on a pause, this is the max tolerance in ticks to push it forward
        /// </summary>
        private const int PAUSE_TAIL_TOLERANCE_NUM_TICKS = 2500000; // 250ms

        /// <summary>
        /// Close waits this many milliseconds for processData to return before it aborts the
        /// thread.
        /// </summary>
        private const int ThreadTimeout = 2000; // time to wait for the file thread to join before aborting it.

        public enum NoteType : int
        {
            Bookmark = 1,
            Signature = 2,
        }

        public enum Speed : int
        {
            /// <summary>
            /// These are speed steps, not multiples of playback speed. ActualSpeed maps them, for
            /// example Rewind3 to -6 and Fast4 to 20.
            /// </summary>
            Rewind4 = -4,
            Rewind3 = -3,
            Rewind2 = -2,
            Pause = 0,
            Play = 1,
            Fast2 = 2,
            Fast3 = 3,
            Fast4 = 4,
        }

        #endregion constants and enums

        #region public and private members

        /// <summary>
        /// milliseconds length of time to wait between updates
        /// </summary>
        private TimeSpan _updateFrequency = TimeSpan.FromMilliseconds(250);

        private Thread _fileThread;
        private TimeControl timeControl;

        /// <summary>
        /// This Mutex is not taken anywhere in this class. Fields shared with processData are read
        /// and written without a lock.
        /// </summary>
        private Mutex viewDataLock = new Mutex();
        private Speed _desiredPlaySpeed = Speed.Play;

        System.IO.Stream _file;
        System.IO.BinaryReader _reader;
        string _fileName;
        /// <summary>
        /// Sets the play clock together with _segmentRealStartTime. The expected head time is this
        /// time plus the wall time elapsed since _segmentRealStartTime, scaled by ActualSpeed.
        /// </summary>
        DateTime _segmentFileHeadTime;
        DateTime _segmentRealStartTime;

        /// <summary>
        /// difference between the last sweep time in the file, and the wall clock time.
        /// a positive number means the device's internal clock is ahead of the 
        /// computer's clock.
        /// </summary>
        TimeSpan _realTimeClockAdjustment;

        /// <summary>
        /// DateTime.MinValue means no request is pending. processData consumes a request and then
        /// sets the field back to MinValue.
        /// </summary>
        DateTime _desiredViewHeadTime = DateTime.MinValue;
        DateTime _desiredViewTailTime = DateTime.MinValue;

        DateTime _lastNoiseFloorUpdate = DateTime.MinValue;

        /// <summary>
        /// Byte offset just past the newest sweep in view. moveHead reads forward from here and
        /// steps back from here.
        /// </summary>
        long _fileViewNextSweepPosition;
        /// <summary>
        /// Byte offset of the oldest sweep in view. moveTail reads forward from here and steps back
        /// from here.
        /// </summary>
        long _fileViewOldestSweepPosition;

        bool _isAtEnd;

        Speed _currentSpeed;
        bool _liveHead;

        int _sweepsInView;

        /// <summary>
        /// dot data for all sweeps independent of time
        /// </summary>
        UInt32[,] topoData;

        /// <summary>
        /// list of dot spectra, one for each spectral scan time span in view
        /// </summary>
        List<SpectralLine> _spectralList;

        /// <summary>
        /// holds max rssi for each point in the incoming spectral data until the 
        /// spectral scan time span is reached.
        /// </summary>
        SpectralLine _headSpectralLine, _tailSpectralLine;

        ushort[] currentRssi;
        ushort[] maxRssi;

        /// <summary>
        /// Set when a sweep at or above the current maximum leaves the view. finalizeProcessedData
        /// then rescans topoData for that frequency point.
        /// </summary>
        bool[] _checkMax;

        float[] averageRssi;
        /// <summary>
        /// Running sum of the rssi steps in view for each frequency point. Divided by
        /// _sweepsInView, it gives averageRssi.
        /// </summary>
        long[] _totalRssi;

        int _currentMaxRssi;
        int _noiseFloor;

        #region file data access members

        UInt32 _fileVersion;
        HardwareVersion _hardwareVersion;
        float _freqOffsetMhz, _freqResMhz;
        ushort _freqPts;
        float _amplitudeOffset, _amplitudeRes;
        /// <summary>
        /// Starts at 1 so that topoData always has at least one amplitude column, even before a
        /// header is read.
        /// </summary>
        ushort _amplitudePts = 1;
        long _startingNotePosition;


        /// <summary>
        /// Size of one sweep record: one byte per frequency point plus the 8-byte time stamp. For
        /// example, 256 points give 264 bytes.
        /// </summary>
        long _bytesInSweep;

        #endregion file data access members
        #endregion public and private members

        #region marshalled thread safe members

        /// <summary>
        /// adjust PlaySpeed and call through to pass to model
        /// </summary>
        public Speed PlaySpeed
        {
            get { return _desiredPlaySpeed; }
            set
            {
                // On the live head, the newest sweep is already in view, so speeds above Play are
                // ignored. Rewind and pause are still accepted.
                if ((value > Speed.Play) && _liveHead)
                {
                    // can't go faster than play while sitting on the live head.
                    return;
                }
                _desiredPlaySpeed = value;
            }
        }
        public string ShortFileName
        {
            get
            {
                // Returns the text after the last backslash. A name without a backslash is
                // returned whole.
                string[] pathElements = _fileName.Split('\\');
                return pathElements[pathElements.Length - 1];
            }
        }
        public uint FileVersion { get { return _fileVersion; } }
        public HardwareVersion HardwareVersion { get { return _hardwareVersion; } }
        public float FreqOffsetMhz { get { return _freqOffsetMhz; } }
        public float FreqResMhz { get { return _freqResMhz; } }
        public ushort FreqPts { get { return _freqPts; } }
        public int SweepsInView { get { return _sweepsInView; } }

        /// <summary>
        /// represents the dBm of a zero rssi 
        /// </summary>
        public float AmplitudeOffset { get { return _amplitudeOffset; } }

        /// <summary>
        /// represents the dBm value of a single increment 
        /// </summary>
        public float AmplitudeRes { get { return _amplitudeRes; } }

        public ushort AmplitudePts { get { return _amplitudePts; } }

        public DateTime FileStartTime { get { return TimeControl.fileTailTime; } }
        public DateTime FileEndTime
        {
            get
            {
                if (_fileType == FileType.RecordedData)
                {
                    return TimeControl.fileHeadTime;
                }
                // A live file whose newest sweep is within LiveHeadMaxGapTimeSpan of the adjusted
                // wall clock reports that sweep's time as the end.
                if ((DateTime.Now + _realTimeClockAdjustment - TimeControl.fileHeadTime) < LiveHeadMaxGapTimeSpan)
                    return TimeControl.fileHeadTime;

                // A stalled live file reports the adjusted wall clock minus one second, so the end
                // keeps advancing while no sweeps arrive.
                return DateTime.Now + _realTimeClockAdjustment - LiveHeadMaxGapTimeSpan;
            }
        }
        public string FileName { get { return _fileName; } }

        public DateTime ViewHeadTime { get { return timeControl.viewHeadTime; } }
        public DateTime ViewTailTime { get { return timeControl.viewTailTime; } }
        public TimeSpan SpectralScanTimeSpan { get { return _spectralScanTimeSpan; } }
        public bool TimeSpanLocked
        {
            get { return timeControl.timeSpanLocked; }
            set
            {
                timeControl.timeSpanLocked = value;
                // Re-applies the current tail so that a newly locked span is rounded by
                // AdjustPlayTailTime.
                AdjustPlayTailTime(timeControl.viewTailTime); // move it ahead if need be
            }
        }

        public bool IsAtEnd { get { return _isAtEnd; } }

        public long FileSize { get { if (_file != null) { return _file.Length; } return 0; } }

        /// <summary>
        /// total time in file - set in startup - we don't update in case the file is 
        /// still being recorded
        /// </summary>
        public TimeSpan TotalTime { get { return FileEndTime - timeControl.fileTailTime; } }
        public TimeSpan ElapsedTime { get { return timeControl.viewHeadTime - timeControl.fileTailTime; } }
        public TimeSpan TimeInView { get { return timeControl.viewHeadTime - timeControl.viewTailTime; } }

        public float NoiseFloorPtOccPerSweep { get { return _noiseFloorPointOccurrencesPerSweep; } }
        private float _noiseFloorPointOccurrencesPerSweep = 1;

        /// <summary>
        /// The actual multiple of normal playback speed to which the playback speed corresponds.
        /// </summary>
        public float ActualSpeed
        {
            get
            {
                switch (_currentSpeed)
                {
                    case Speed.Rewind4:
                        // Fixed multipliers per speed step: 2, 6 and 20 in each direction.
                        return -20;
                    case Speed.Rewind3:
                        return -6;
                    case Speed.Rewind2:
                        return -2;
                    case Speed.Play:
                        return 1;
                    case Speed.Pause:
                        return 0;
                    case Speed.Fast2:
                        return 2;
                    case Speed.Fast3:
                        return 6;
                    case Speed.Fast4:
                        return 20;
                    default:
                        return 0;
                }
            }
        }

        #endregion marshalled thread safe members

        #region public methods

        public TimeControl TimeControl { get { return timeControl; } }
        public float[] AverageRssi { get { return averageRssi; } }
        public ushort[] MaxRssi { get { return maxRssi; } }
        public ushort[] CurrentRssi { get { return currentRssi; } }
        public List<SpectralLine> SpectralList { get { return _spectralList; } }
        public UInt32[,] TopoData { get { return topoData; } }

        /// <summary>
        /// creates a new ViewData from the byte array from the file
        /// </summary>
        /// <param name="fileName">file to read from</param>
        /// <param name="fileType">is it being recorded now?</param>
        public ViewData(string fileName, FileType fileType)
        {
            timeControl = new TimeControl();
            _fileName = fileName;
            _fileType = fileType;

            // open file
            UInt32 secs, msecs;
            // Opens the file and parses the header. If the file is not found or no stream can be
            // created, no thread is started and the arrays stay null.
            var file = FileManager.Instance.FindFile(_fileName);
            if (file != null)
            {
                _file = file.CreateStream(false, true);
                if (_file != null)
                {
                    _reader = new BinaryReader(_file);

                    // Spins without sleeping until a recording in progress has written the full
                    // header.
                    while (_file.Length < FileHeaderLength)
                    {
                        // wait for the header to be written to the file.
                    }

                    // All header values are stored big-endian and converted with
                    // NetworkToHostOrder.
                    _fileVersion = (UInt32)IPAddress.NetworkToHostOrder(_reader.ReadInt32());
                    UInt16 hwVersion = (UInt16)IPAddress.NetworkToHostOrder(_reader.ReadInt16());
                    switch (hwVersion)
                    {
                        case 1: _hardwareVersion = HardwareVersion.WiSpyV1; break;
                        case 2: _hardwareVersion = HardwareVersion.WiSpyV2; break;
                        case 3: _hardwareVersion = HardwareVersion.MiniStumbler; break;
                        case 4: _hardwareVersion = HardwareVersion.WiSpyDBx; break;
                        default: break;
                    }

                    // The frequency offset is stored in kHz and the resolution in Hz; both are
                    // converted to MHz. For example, 2400000 becomes 2400 MHz and 328000 becomes
                    // 0.328 MHz.
                    _freqOffsetMhz = ((float)(UInt32)IPAddress.NetworkToHostOrder(_reader.ReadInt32())) / 1000;
                    _freqResMhz = ((float)(UInt32)IPAddress.NetworkToHostOrder(_reader.ReadInt32())) / 1000000;
                    _freqPts = (ushort)IPAddress.NetworkToHostOrder(_reader.ReadInt16());

                    // Amplitude values are stored in thousandths of a dBm. For example, -134000
                    // becomes -134.0.
                    _amplitudeOffset = (((float)IPAddress.NetworkToHostOrder(_reader.ReadInt32())) / 1000);
                    _amplitudeRes = (((float)IPAddress.NetworkToHostOrder(_reader.ReadInt32())) / 1000);
                    _amplitudePts = (ushort)IPAddress.NetworkToHostOrder(_reader.ReadInt16());

                    _startingNotePosition = IPAddress.NetworkToHostOrder(_reader.ReadInt64());
                    // A notes position before the first sweep or beyond the file is treated as "no
                    // notes". Sweep data then runs to the end of the file.
                    if (_startingNotePosition < FileHeaderLength
                        || _startingNotePosition > _file.Length)
                    {
                        _startingNotePosition = _file.Length;
                    }

                    _bytesInSweep = _freqPts + TimeStampLength;

                    // Density map: one counter per frequency point and rssi step. It counts how
                    // many sweeps in view hit that step.
                    topoData = new UInt32[_freqPts, Math.Max((int)_amplitudePts, 1)];
                    maxRssi = new ushort[_freqPts];
                    currentRssi = new ushort[_freqPts];
                    _totalRssi = new long[_freqPts];
                    averageRssi = new float[_freqPts];
                    _checkMax = new bool[_freqPts];
                    _spectralList = new List<SpectralLine>();

                    // For a finished recording, the tail time comes from the first sweep. The head
                    // time comes from the last sweep stored before the notes.
                    if (_fileType == FileType.RecordedData)
                    {
                        _file.Position = FileHeaderLength;
                        secs = (UInt32)IPAddress.NetworkToHostOrder(_reader.ReadInt32());
                        msecs = (UInt32)IPAddress.NetworkToHostOrder(_reader.ReadInt32());
                        timeControl.fileTailTime = SweepData.Epoch.AddSeconds(secs).AddMilliseconds(msecs / 1000);

                        // The last sweep ends where the notes begin, so its record starts one
                        // sweep size before _startingNotePosition.
                        _file.Position = _startingNotePosition - _freqPts - TimeStampLength;
                        secs = (UInt32)IPAddress.NetworkToHostOrder(_reader.ReadInt32());
                        msecs = (UInt32)IPAddress.NetworkToHostOrder(_reader.ReadInt32());
                        timeControl.fileHeadTime = SweepData.Epoch.AddSeconds(secs).AddMilliseconds(msecs / 1000);
                    }

                    _terminateEvent = new ManualResetEvent(false);
                    _clearTimeEvent = new ManualResetEvent(false);
                    // Handle order matters. processData treats index 0 as terminate and index 1 as
                    // clear time frame.
                    _waitProcessHandles = new WaitHandle[] { _terminateEvent, _clearTimeEvent };
                    _fileThread = new Thread(new ThreadStart(this.processData));
                    _fileThread.IsBackground = true;
                    // The reader thread runs at highest priority as a background thread, so it
                    // does not keep the process alive.
                    _fileThread.Priority = ThreadPriority.Highest;
                    _fileThread.Start();
                }//end if
            }
        }//end constructor ViewData [fileName, fileType]

        /// <summary>
        /// converts a rssi in steps into dBm
        /// </summary>
        /// <param name="rssi"></param>
        /// <returns></returns>
        public float RssiToDbm(float rssi)
        {
            // Example: with offset -134 dBm and resolution 0.5, step 40 is -114 dBm.
            return AmplitudeOffset + rssi * AmplitudeRes;
        }

        public float DbmToRssi(float dbm)
        {
            // Inverse of RssiToDbm. The result is fractional and is not clamped to the amplitude
            // range.
            return (dbm - AmplitudeOffset) / AmplitudeRes;
        }

        /// <summary>
        /// converts a point in the current center and span to a frequency.
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public float PointToFrequency(int pt)
        {
            // Example: with offset 2400 MHz and resolution 0.5 MHz, point 10 is 2405 MHz.
            return FreqOffsetMhz + pt * FreqResMhz;
        }

        /// <summary>
        /// gets file type - recorded? minidata now?
        /// </summary>
        public FileType FileType
        {
            get { return _fileType; }
        } FileType _fileType;
        
        /// <summary>
        /// Whether the ViewData represents a recording that might need to be saved.
        /// </summary>
        public bool UnsavedRecording
        {
            get
            {
                // Only local temporary or open recordings longer than the configured minimum count
                // as unsaved.
                return
                    (_fileType == Ralnovan.Core.IO.FileType.LocalTemp || _fileType == Ralnovan.Core.IO.FileType.OpenRecorded)
                    && TotalTime > Settings.Default.MinTimeSpanToSave;
            }
        }

        /// <summary>
        /// end of data to be processed - not necessarily end of file.
        /// </summary>
        private long endOfDataPosition
        {
            get
            {
                // A finished recording stops sweep data at the notes block. A live file treats
                // every byte as possible sweep data.
                if (_fileType == FileType.RecordedData)
                    return _startingNotePosition;
                return _file.Length;
            }
        }

        WaitHandle[] _waitProcessHandles;
        ManualResetEvent _terminateEvent;
        ManualResetEvent _clearTimeEvent;

        /// <summary>
        /// Stop the file thread and close the data file.
        /// </summary>
        public void Close()
        {
            // Signals processData to leave its loop. If it has not finished within ThreadTimeout,
            // the thread is aborted.
            if (_terminateEvent == null || _fileThread == null)
            {
                return;
            }
            _terminateEvent.Set();

            if (!_fileThread.Join(ThreadTimeout))
            {
                _fileThread.Abort();
                _fileThread = null;
            }
            _terminateEvent.Reset();
            _file.Flush();
            _file.Close();
        }//end public void Close

        public void ClearTimeFrame()
        {
            // Handled asynchronously on the next wait of processData, which resets the view around
            // the current head time.
            _clearTimeEvent.Set();
        }

        /// <summary>
        /// saves the notes into the recording if it's a recording.
        /// </summary>
        public bool UpdateNotesInRecording(NoteCollection notes)
        {
            // Returns true when nothing was modified. Returns false if the file is not a
            // recorded-data file or access is denied.
            bool retVal = true;
            if (notes.Modified)
            {
                retVal = false;
                var file = FileManager.Instance.FindFile(_fileName);

                if (file != null && file.FileType == FileType.RecordedData)
                {
                    try
                    {
                        System.IO.Stream fileToUpdate = file.CreateStream(false);
                        if (fileToUpdate != null)
                        {
                            System.IO.BinaryReader reader = new BinaryReader(fileToUpdate);
                            System.IO.BinaryWriter writer = new BinaryWriter(fileToUpdate);

                            // Reads the notes position from header offset 26 and overwrites every
                            // record from there on.
                            fileToUpdate.Position = FileHeaderLength - 8; // 26
                            long startingNotesPosition = IPAddress.NetworkToHostOrder(reader.ReadInt64());
                            if (startingNotesPosition < FileHeaderLength || startingNotesPosition > fileToUpdate.Length)
                            {
                                // No notes block yet: append it after the sweeps and record its position.
                                startingNotesPosition = fileToUpdate.Length;
                                fileToUpdate.Position = FileHeaderLength - 8;
                                writer.Write(IPAddress.HostToNetworkOrder(startingNotesPosition));
                            }
                            fileToUpdate.Position = startingNotesPosition;

                            foreach (Note note in notes)
                            {
                                char[] noteDescriptionArray = note.Description.ToCharArray();
                                // Record layout: type (1 byte), big-endian length (2), seconds
                                // (4), milliseconds times 1000 (4), then the description. The
                                // length covers the 8 time bytes plus the description characters;
                                // for example, "abc" gives 11.
                                writer.Write((byte)NoteType.Bookmark);
                                writer.Write((ushort)IPAddress.HostToNetworkOrder((short)(noteDescriptionArray.Length + 8)));

                                TimeSpan deltaTimeSpan = note.TimeStamp - SweepData.Epoch;
                                writer.Write((UInt32)IPAddress.HostToNetworkOrder((int)deltaTimeSpan.TotalSeconds));
                                writer.Write((UInt32)IPAddress.HostToNetworkOrder(deltaTimeSpan.Milliseconds * 1000));
                                writer.Write(note.Description.ToCharArray());
                            }

                            // it's always possible that the last note is shorter than the length of the current file.
                            // slice it off.
                            if (fileToUpdate.Position != fileToUpdate.Length)
                            {
                                // Truncates leftovers when the new note block is shorter than the
                                // old one.
                                fileToUpdate.SetLength(fileToUpdate.Position);
                            }

                            reader.Close();
                            writer.Close();
                            fileToUpdate.Close();

                            retVal = true;
                        }
                    }
                    catch (System.UnauthorizedAccessException)
                    {
                    }
                }
            }
            return retVal;
        }//end public void updateNotesIfRecording

        /// <summary>
        /// move the view head to a new place
        /// </summary>
        /// <param name="headTime">new time</param>
        /// <param name="manageTail">if the tail should be moved, is it due to moving the point in view, or because the time span changed?</param>
        public void AdjustPlayHeadTime(DateTime headTime, bool manageTail)
        {
            _desiredViewHeadTime = headTime;
            // When unlocked and not pinned to the file tail, the tail follows the head so that the
            // current view span is kept.
            if (manageTail && !this.timeControl.timeSpanLocked
                && this.timeControl.viewTailTime != this.timeControl.fileTailTime)
            {
                AdjustPlayTailTime(headTime - this.timeControl.viewTimeSpan);
            }
        }

        public void AdjustPlayTailTime(DateTime tailTime)
        {
            if (this.timeControl.timeSpanLocked)
            {
                // Measures from a pending head request if there is one; otherwise from the current
                // head.
                DateTime fromTime = this.timeControl.viewHeadTime;
                if (_desiredViewHeadTime != DateTime.MinValue)
                {
                    fromTime = _desiredViewHeadTime;
                }

                TimeSpan newTimeSpan = fromTime - tailTime;
                // adjust timespan so that it has a time per column that can be cleanly displayed to users.
                // i.e. with 564 steps for the x-axis, make time in view a round number when you divide by 564.
                if (newTimeSpan.TotalSeconds != 0)
                {
                    // Rounds the locked span. Under 5 s it becomes 5 s. Under 5 min it is rounded
                    // down to a multiple of 5 s, for example 47 s to 45 s. Otherwise it is rounded
                    // down to whole minutes, for example 7.5 min to 7 min. A zero span is left as
                    // it is.
                    if (newTimeSpan.TotalSeconds < 5)
                    {
                        newTimeSpan = TimeSpan.FromSeconds(5);
                    }
                    else if (newTimeSpan.TotalMinutes < 5)
                    {
                        newTimeSpan = TimeSpan.FromSeconds(((int)(newTimeSpan.TotalSeconds / 5)) * 5);
                    }
                    else
                    {
                        newTimeSpan = TimeSpan.FromMinutes((int)(newTimeSpan.TotalMinutes));
                    }
                }

                _desiredViewTailTime = fromTime - newTimeSpan;
            }
            else
            {
                _desiredViewTailTime = tailTime;
            }
        }

        /// <summary>
        /// retrieves all notes stored within a recording
        /// </summary>
        public void ReadNotesInRecording()
        {
            byte recordType;
            DateTime noteTimeStamp;
            string noteDescription;
            int recordLength;
            System.IO.Stream fileToRead = null;
            System.IO.BinaryReader reader = null;
            UInt32 secs, msecs;
            var file = FileManager.Instance.FindFile(_fileName);

            if (file != null)
            {
                fileToRead = file.CreateStream(false, true);
                try
                {
                    reader = new BinaryReader(fileToRead);
                    // Skips reading when the notes position shows no notes block: at the header
                    // end or at the end of the file.
                    if (_startingNotePosition != FileHeaderLength && _startingNotePosition != fileToRead.Length)
                    {
                        fileToRead.Position = _startingNotePosition;

                        // Keeps reading only while more than 11 bytes (type, length and time
                        // stamp) remain after the current position.
                        while (fileToRead.Position < fileToRead.Length - (sizeof(byte) + sizeof(UInt16) + TimeStampLength))
                        {
                            recordType = reader.ReadByte();

                            // if record type is 1, we have a bookmark note.
                            if (recordType == (int)NoteType.Bookmark)
                            {
                                // The stored length includes the 8 time-stamp bytes, so the
                                // description is length minus 8 characters.
                                recordLength = IPAddress.NetworkToHostOrder(reader.ReadInt16());
                                secs = (UInt32)IPAddress.NetworkToHostOrder(reader.ReadInt32());
                                msecs = (UInt32)IPAddress.NetworkToHostOrder(reader.ReadInt32());
                                noteTimeStamp = SweepData.Epoch.AddSeconds(secs).AddMilliseconds(msecs / 1000);
                                noteDescription = new string(reader.ReadChars(recordLength - TimeStampLength));

                                Note newNote = new Note(noteTimeStamp, noteDescription);
                                // Only bookmark records are parsed. For any other type, just the
                                // type byte is consumed and the scan continues at the next byte.
                                OnNoteAdded(newNote);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                    if (fileToRead != null)
                        fileToRead.Close();
                }
            }
        }//end public void readNotesInRecording()
        
        #endregion public methods

        #region private methods

        private void resetTimeFrame(DateTime startTime)
        {
            // Empties the view and places both head and tail on the first sweep at or after
            // startTime, so the view holds no sweeps.
            startTime = this.SeekToTime(startTime);
            _fileViewOldestSweepPosition = _file.Position;
            _fileViewNextSweepPosition = _file.Position;

            _headSpectralLine = new SpectralLine(startTime, _freqPts);
            _tailSpectralLine = new SpectralLine(startTime, _freqPts);

            timeControl.viewTailTime = startTime;
            timeControl.viewHeadTime = startTime;

            _lastNoiseFloorUpdate = DateTime.MinValue;

            resetViewData();
            OnViewTimesChanged();
            OnSpectralDataReset();
            OnTimeFrameReset();
        }

        /// <summary>
        /// Calculates the timespan for each spectral scan, i.e. each single column displayed at the
        /// top of the plot.
        /// </summary>
        /// <param name="targetTimeSpan"></param>
        private TimeSpan calculateOptimalSpectralScanTimeSpan(TimeSpan targetTimeSpan)
        {
            TimeSpan span = MIN_SPECTRAL_SCAN_TIMESPAN;
            // Doubles the scan span from 0.5 s until 600 lines cover the target. For example, for
            // 3600 s: 0.5, 1, 2, 4, then 8 s, since 8 × 600 = 4800 ≥ 3600.
            while ((span.TotalSeconds * (double)(MAX_SPECTRAL_LINES_IN_LIST)) < targetTimeSpan.TotalSeconds)
            {
                span = span + span;
            }
            return span;
        }

        /// <summary>
        /// positions the file head and returns the time of the sweep the head is on.
        /// ( because the head time and the file position is the same thing, once we have
        ///   a head time we can apply a binary search )
        /// </summary>
        /// <param name="desiredTime"></param>
        /// <returns></returns>
        private DateTime SeekToTime(DateTime desiredTime)
        {
            long minSweepIndex = 0;
            // With no complete sweep, it seeks to the first sweep position and returns the wall
            // clock.
            long maxSweepIndex = (NumberOfSweeps() - 1);
            if (maxSweepIndex < 0)
            {
                SeekToSweep(0);
                return DateTime.Now;
            }

            // Binary search for the first sweep whose time is not earlier than desiredTime. It
            // assumes sweep times never decrease through the file. If every sweep is earlier, it
            // ends on the last sweep.
            while (minSweepIndex < maxSweepIndex)
            {
                long middleSweepIndex = (minSweepIndex + maxSweepIndex) / 2;
                SeekToSweep(middleSweepIndex);
                DateTime middleSweepTime = ReadTime();

                if (middleSweepTime < desiredTime)
                    minSweepIndex = middleSweepIndex + 1;
                else
                    maxSweepIndex = middleSweepIndex;
            }
            SeekToSweep(minSweepIndex);
            DateTime resultTime = ReadTime();
            // Seeks back after reading the time, so the stream is left at the start of the found
            // sweep record.
            SeekToSweep(minSweepIndex);
            return resultTime;
        }
        /// <summary>
        /// Read a time stamp from the file at the current position.
        /// </summary>
        private DateTime ReadTime()
        {
            UInt32 secs = (UInt32)IPAddress.NetworkToHostOrder(_reader.ReadInt32());
            UInt32 msecs = (UInt32)IPAddress.NetworkToHostOrder(_reader.ReadInt32());
            DateTime result =  SweepData.Epoch.AddSeconds(secs).AddMilliseconds(msecs / 1000);
            return result;
        }

        /// <summary>
        /// Read the rssi values of one sweep from the file at the current position,
        /// limited to the amplitude levels held in the density map.
        /// </summary>
        private byte[] readSweepLevels()
        {
            byte[] sweepData = _reader.ReadBytes(_freqPts);
            int levels = topoData.GetLength(1);
            for (int i = 0; i < sweepData.Length; i++)
            {
                // Clamps each rssi to the top density level so it can index topoData. For example,
                // with 100 levels a value of 120 becomes 99.
                if (sweepData[i] >= levels)
                    sweepData[i] = (byte)(levels - 1);
            }
            return sweepData;
        }

        private void SeekToSweep(long i)
        {
            // Sweeps are fixed-size records directly after the header. Sweep i starts at 34 + i ×
            // (8 + points).
            long position = FileHeaderLength + i * (TimeStampLength + _freqPts);
            _file.Position = position;
        }

        private long NumberOfSweeps()
        {
            // Counts only complete sweeps; a partial trailing record is ignored.
            long count = (_file.Length - FileHeaderLength) / (TimeStampLength + _freqPts);
            return count;
        }

        /// <summary>
        /// Updates noise floor and max RSSI bounds.
        /// </summary>
        private void adjustViewableRssiBounds()
        {
            // Noise floor is the lowest per-point average, truncated to a step. The ceiling is the
            // highest per-point maximum.
            float min = _amplitudePts;
            int max = 0;
            for (int i = 0; i < _freqPts; i++)
            {
                if (averageRssi[i] < min) { min = averageRssi[i]; }
                if (maxRssi[i] > max) { max = maxRssi[i]; }
            }
            if (_noiseFloor != min || max != _currentMaxRssi)
            {
                _noiseFloor = (int)min;
                uint totalPtOccs = 0;
                for (int i = 0; i < _freqPts; i++)
                    totalPtOccs += topoData[i, _noiseFloor];

                // Average number of points per sweep at the noise-floor step. The caller only runs
                // this when more than 3 sweeps are in view, so the divisor is not zero.
                _noiseFloorPointOccurrencesPerSweep = (float)totalPtOccs / (float)_sweepsInView;
                _currentMaxRssi = max;
                OnViewableDataBoundsChanged(_noiseFloor, _currentMaxRssi);
            }
        }

        /// <summary>
        /// Initializes data used in controlling the display to represent an empty
        /// time frame.
        /// </summary>
        private void resetViewData()
        {
            _sweepsInView = 0;

            SpectralList.Clear();

            for (int i = 0; i < _freqPts; i++)
            {
                MaxRssi[i] = 0;
                CurrentRssi[i] = 0;
                _totalRssi[i] = 0;
                AverageRssi[i] = 0;

                // Clears all amplitude columns. _amplitudePts equals the second dimension of
                // topoData unless the header gave 0.
                for (int j = 0; j < _amplitudePts; j++)
                {
                    TopoData[i, j] = 0;
                }
            }
        }//end private void resetViewData

        /// <summary>
        /// removes every other spectral line and combines max rssis of the line that got removed
        /// with the surviving spectral line to the left ... then doubles _spectralScanTimeSpan.
        /// </summary>
        private void compressSpectralData()
        {
            // remove every other spectral data array
            for (int i = 0; i < SpectralList.Count - 1; i++)
            {
                // Merges neighbour i+1 into i, keeping the stronger value, and removes it. The
                // next i then skips to the following pair, so 600 lines become 300.
                for (int j = 0; j < _freqPts; j++)
                {
                    // combine by keeping the data in the stronger one
                    if (this.SpectralList[i + 1].MaxRssi[j] > this.SpectralList[i].MaxRssi[j])
                        this.SpectralList[i].MaxRssi[j] = this.SpectralList[i + 1].MaxRssi[j];
                }
                SpectralList.RemoveAt(i + 1);
            }
            // Doubling the span keeps each merged line matching the scan time span.
            _spectralScanTimeSpan += _spectralScanTimeSpan;
        }

        TimeSpan _spectralScanTimeSpan = MIN_SPECTRAL_SCAN_TIMESPAN;

        /// <summary>
        /// Main method of file reader thread
        /// </summary>
        private void processData()
        {
            // Polls every 100 ms until at least one complete sweep exists.
            while (NumberOfSweeps() == 0)
            {
                Thread.Sleep(100);
            }

            _file.Position = FileHeaderLength;

            UInt32 secs = (UInt32)IPAddress.NetworkToHostOrder(_reader.ReadInt32());
            UInt32 msecs = (UInt32)IPAddress.NetworkToHostOrder(_reader.ReadInt32());

            // The first sweep's time becomes both view ends and the file tail. The position is
            // rewound so that the first sweep is read by moveHead.
            _file.Position = FileHeaderLength;
            _fileViewNextSweepPosition = _file.Position;
            _fileViewOldestSweepPosition = _fileViewNextSweepPosition;

            timeControl.viewHeadTime =
                SweepData.Epoch.AddSeconds(secs).AddMilliseconds(msecs / 1000);
            timeControl.viewTailTime =
                SweepData.Epoch.AddSeconds(secs).AddMilliseconds(msecs / 1000);

            _segmentFileHeadTime = timeControl.viewHeadTime;
            timeControl.fileTailTime = timeControl.viewHeadTime;
            if (_fileType != FileType.RecordedData)
                timeControl.fileHeadTime = timeControl.viewHeadTime;
            OnFileTimesChanged();

            _segmentRealStartTime = DateTime.Now;

            if (_fileType != FileType.RecordedData)
            {
                // For live data, records the offset between the device time of the first sweep and
                // the wall clock. FileEndTime uses this offset.
                _realTimeClockAdjustment = timeControl.fileTailTime - _segmentRealStartTime;
            }

            _headSpectralLine = new SpectralLine(timeControl.viewTailTime, _freqPts);
            _tailSpectralLine = new SpectralLine(timeControl.viewTailTime, _freqPts);

            if (_fileType != FileType.RecordedData)
                _liveHead = true;

            bool exitThread = false;

            while (!exitThread)
            {
                //wait on terminate event to expire or processHandle to end
                int signaledEventIndex = WaitHandle.WaitAny(_waitProcessHandles, _updateFrequency, false);

                if (signaledEventIndex == 0)
                {
                    // exit the thread - caller is terminating, probably closing the application
                    exitThread = true;
                }
                else if (signaledEventIndex == 1)
                {
                    // time frame needs to reset - adjust timespan due to new setting
                    this.resetTimeFrame(timeControl.viewHeadTime);
                    // Reset after the work is done, so a clear request made during the reset can
                    // be merged into this one.
                    _clearTimeEvent.Reset();
                }
                else
                {
                    // set desired fixed point
                    DateTime desiredTime = timeControl.viewHeadTime;
                    DateTime desiredTailTime = timeControl.viewTailTime;
                    bool goFast = false;
                    // A pending head request restarts the play clock (goFast). It also decides
                    // whether live data returns to the live head.
                    if (_desiredViewHeadTime != DateTime.MinValue)
                    {
                        desiredTime = _desiredViewHeadTime;
                        goFast = true;
                        _desiredViewHeadTime = DateTime.MinValue;

                        // Live data returns to the live head only when the request lands within
                        // one second of the newest sweep while playing forward.
                        if ((_fileType != FileType.RecordedData) && desiredTime > timeControl.fileHeadTime - LiveHeadMaxGapTimeSpan
                            && _currentSpeed >= Speed.Play)
                        {
                            _liveHead = true;
                            this.PlaySpeed = Speed.Play;
                        }
                        else
                        {
                            _liveHead = false;
                        }//end if

                        if (timeControl.timeSpanLocked)
                        {
                            // With a locked span, the head may not go so far back that the tail
                            // would fall before the file tail.
                            if ((desiredTime - timeControl.viewTimeSpan) < timeControl.fileTailTime)
                            {
                                // snap back to the file tail.
                                desiredTime = timeControl.fileTailTime + timeControl.viewTimeSpan;
                            }

                            // If the request lies entirely outside the current window, the window
                            // is rebuilt instead of stepped sweep by sweep.
                            if ((desiredTime - timeControl.viewTimeSpan) > timeControl.viewHeadTime
                                || desiredTime < timeControl.viewTailTime)
                            {
                                // new time has outrun old time - needs a total reset.
                                this.resetTimeFrame(desiredTime - timeControl.viewTimeSpan);
                            }
                        }
                    }

                    if (_currentSpeed != _desiredPlaySpeed)
                    {
                        // Any speed change restarts the play clock so that elapsed time is scaled
                        // from this moment. Speeds below Play leave the live head.
                        _currentSpeed = _desiredPlaySpeed;
                        goFast = true;
                        if (this.ActualSpeed < 1)
                        {
                            _liveHead = false;
                        }
                        this.OnPlaySpeedChanged(_currentSpeed);
                    }

                    if (_desiredViewTailTime != DateTime.MinValue)
                    {
                        // Locked: the tail request changes the stored span. Unlocked: the tail
                        // moves directly, and a tail ahead of the head rebuilds the window.
                        if (timeControl.timeSpanLocked)
                        {
                            // adjust the view to time span
                            timeControl.viewTimeSpan = (timeControl.viewHeadTime - _desiredViewTailTime);
                        }
                        else{
                        // adjust the time span to the view limits
                            
                            desiredTailTime = _desiredViewTailTime;
                            if (desiredTailTime > timeControl.viewHeadTime)
                            {
                                this.resetTimeFrame(desiredTailTime);
                            }
                        }
                        _desiredViewTailTime = DateTime.MinValue;
                    }

                    try
                    {
                        // adjust the target time to the end of the file if it's being played
                        if (_fileType != FileType.RecordedData)
                        {
                            // Reads the time of a sweep near the end of the live file. A partial
                            // write causes EndOfStreamException, and the tick is retried.
                            _file.Position = _file.Length - (TimeStampLength + _freqPts) - ((_file.Length - FileHeaderLength) % (TimeStampLength + _freqPts));
                            timeControl.fileHeadTime = ReadTime();
                            if (_liveHead)
                            {
                                desiredTime = timeControl.fileHeadTime;
                            }//end if _liveHead == true
                        }//end if _fileType != FileType.RecordedData
                    }
                    catch (System.IO.EndOfStreamException)
                    {
                        // nothing to do; just try again - file's changing probably
                        continue;
                    }

                    // A locked span moving backwards is clamped so the tail stays at or after the
                    // file tail.
                    if (timeControl.timeSpanLocked && desiredTime < timeControl.viewHeadTime)
                    {
                        DateTime timeSpanArgumentForTail = desiredTime - timeControl.viewTimeSpan;
                        if (timeSpanArgumentForTail < timeControl.fileTailTime)
                        {
                            desiredTime = timeControl.fileTailTime + timeControl.viewTimeSpan;
                        }
                    }

                    if (goFast)
                    {
                        _segmentFileHeadTime = desiredTime;
                        _segmentRealStartTime = DateTime.Now;
                    }

                    // If file end, the playback head is moving without user change and not
                    // in pause play speed, move the file head timeframe forward to match (sort of)
                    if (!_liveHead && desiredTime == timeControl.viewHeadTime && _currentSpeed != Speed.Pause)
                    {
                        // fit the sweeps to a timeline using the current % of maximum speed
                        desiredTime = _segmentFileHeadTime + TimeSpan.FromMilliseconds(
                            (DateTime.Now - _segmentRealStartTime).TotalMilliseconds * ActualSpeed);
                    }

                    if (timeControl.timeSpanLocked)
                    {
                        DateTime desiredTailTimePlusTimeSpan = desiredTime - timeControl.viewTimeSpan;
                        if (desiredTailTimePlusTimeSpan < timeControl.fileTailTime)
                        {
                            desiredTailTimePlusTimeSpan = timeControl.fileTailTime;
                        }
                        // when both tail and head are the same, we try to keep the tail the same;
                        // however, a non-zero PlaySpeed keeps adjusting the tail.
                        else if (_currentSpeed == Speed.Pause)
                        {
                            // make sure the tail doesn't drift due to roundoff . . .or else we play
                            // back intermittently when paused!
                            if (Math.Abs((timeControl.viewTailTime.Ticks - desiredTailTimePlusTimeSpan.Ticks)) < PAUSE_TAIL_TOLERANCE_NUM_TICKS)
                            {
                                desiredTailTimePlusTimeSpan = timeControl.viewTailTime;
                            }
                        }
                        desiredTailTime = desiredTailTimePlusTimeSpan;
                    }

                    // if desired time falls outside of the time that we now have, move forward
                    if (desiredTime != timeControl.viewHeadTime || desiredTailTime != timeControl.viewTailTime)
                    {
                        // first figure out if we need to do anything to _spectralList; if the time span is tiny
                        // just give up and reset _spectralList; otherwise we move it incrementally.
                        TimeSpan timeSpan = desiredTime - desiredTailTime;
                        if (SpectralScanTimeSpan > MIN_SPECTRAL_SCAN_TIMESPAN)
                        {
                            // If the new span needs less than a third of the list's capacity, the
                            // list is rebuilt at a finer scan span. For example, with a 4 s scan
                            // span, that is anything under 800 s.
                            if (timeSpan.TotalSeconds < (SpectralScanTimeSpan.TotalSeconds * MAX_SPECTRAL_LINES_IN_LIST) / 3)
                            {
                                // big time span reduction needed - recreate all spectral lines
                                this.resetViewData();
                                this.OnSpectralDataReset();
                                // this only happens if we're locked _and_ we need to update the file head pos.
                                if (desiredTailTime != timeControl.viewTailTime)
                                {
                                    // Rebuild: the tail is placed by seeking, the head starts on
                                    // the tail, and moveHead refills the window up to desiredTime.
                                    timeControl.viewTailTime = SeekToTime(desiredTailTime);
                                    _fileViewOldestSweepPosition = _file.Position; 
                                }
                                timeControl.viewHeadTime = SeekToTime(timeControl.viewTailTime); 
                                _fileViewNextSweepPosition = _file.Position;
                                _spectralScanTimeSpan = calculateOptimalSpectralScanTimeSpan(timeSpan);
                                _headSpectralLine = new SpectralLine(timeControl.viewTailTime, _freqPts);
                                _tailSpectralLine = new SpectralLine(timeControl.viewTailTime, _freqPts);
                                _isAtEnd = moveHead(desiredTime);
                                continue;
                            }
                        }
                        if (desiredTailTime != timeControl.viewTailTime)
                        {
                            this.moveTail(desiredTailTime);
                        }
                        if (desiredTime != timeControl.viewHeadTime)
                        {
                            _isAtEnd = this.moveHead(desiredTime);
                        }

                        // Recomputes averages and any maxima flagged by sweeps that left the view.
                        finalizeProcessedData();
                        // Rewind pauses once the head meets the tail (unlocked) or the tail
                        // reaches the file start (locked).
                        if (this.ActualSpeed < 0 &&
                            ((!timeControl.timeSpanLocked && timeControl.viewHeadTime <= timeControl.viewTailTime) ||
                                (timeControl.timeSpanLocked && timeControl.viewTailTime <= timeControl.fileTailTime)))
                        {
                            _desiredPlaySpeed = Speed.Pause;
                        }

                        OnViewTimesChanged();
                    }
                    else if (_fileType != FileType.RecordedData) //ok to reset non-files more often, it's how we keep time moving in the timeFrame
                    {
                        // keeps the window going - the file times have advanced, so this can change
                        OnFileTimesChanged();
                    }

                    if (_isAtEnd)
                    {
                        if (_fileType == FileType.RecordedData)
                        {
                            // A recording that reaches its end is paused unless it is already
                            // paused or at Rewind2. Live data at the end returns to Play on the
                            // live head.
                            if(_currentSpeed != Speed.Pause && _currentSpeed != Speed.Rewind2)
                            {
                                // When a sweeper stops sweeping (profiling), we want to immediately reset the speed to "paused".
                                _desiredPlaySpeed = Speed.Pause;
                            }
                        }
                        else if (_currentSpeed >= Speed.Play)
                        {
                            _desiredPlaySpeed = Speed.Play;
                            _liveHead = true;
                        }
                    }

                    if (PlaySpeed == Speed.Pause && _fileType != FileType.RecordedData)
                    {
                        // For live data, pausing clears the end flag, since more sweeps may still
                        // arrive.
                        _isAtEnd = false;
                    }

                    // Bounds are recalculated at most every 5 s of view time, and only with more
                    // than 3 sweeps in view.
                    if (timeControl.viewHeadTime >= (_lastNoiseFloorUpdate + ViewableBoundsAdjustPeriod))
                    {
                        if (_sweepsInView > 3)
                        {
                            _lastNoiseFloorUpdate = timeControl.viewHeadTime;
                            adjustViewableRssiBounds();
                        }
                    }
                }//end else
            }//end while (!exitThread)
        }//end private void processData()

        /// <summary>
        /// move the tail end of the data to a new time
        /// </summary>
        /// <param name="time"></param>
        private void moveTail(DateTime time)
        {
            byte[] sweepData;
            UInt32 secs;
            UInt32 msecs;

            DateTime lastTailFrontier = timeControl.viewTailTime;
            int listRemoveStart = 0;
            bool listRemove = false;

            // Forward: drops the oldest sweeps up to time. Each sweep's counts and sums are
            // removed, and the tail never passes the head.
            if (timeControl.viewTailTime < time)
            {
                // This code goes through the sweeps in view one by one until the current amount
                // of error is corrected.  No code correction will happen if the time is too large.
                while (timeControl.viewTailTime <= time && timeControl.viewTailTime < timeControl.viewHeadTime)
                {
                    lastTailFrontier = timeControl.viewTailTime;
                    try
                    {
                        if (_file.Position != _fileViewOldestSweepPosition)
                        {
                            _file.Position = _fileViewOldestSweepPosition;
                        }

                        secs = (UInt32)IPAddress.NetworkToHostOrder(_reader.ReadInt32());
                        msecs = (UInt32)IPAddress.NetworkToHostOrder(_reader.ReadInt32());
                        sweepData = readSweepLevels();

                        DateTime newTailFrontier =
                            SweepData.Epoch.AddSeconds(secs).AddMilliseconds(msecs / 1000);
                        // The sweep after time is read but not removed. The next forward move
                        // re-reads it from _fileViewOldestSweepPosition.
                        if (newTailFrontier > time) { break; }
                        timeControl.viewTailTime = newTailFrontier;

                        _fileViewOldestSweepPosition = _file.Position;
                    }
                    catch (System.IO.IOException)
                    {
                        _file.Position = _fileViewOldestSweepPosition;
                        timeControl.viewTailTime = lastTailFrontier;
                        break;
                    }
                    
                    _sweepsInView--;
                    if (_sweepsInView < 0) { _sweepsInView = 0; } // actually a bug if this becomes true
                    for (int i = 0; i < _freqPts; i++)
                    {
                        // Counts are decremented only when nonzero, so the density map never
                        // underflows.
                        if (topoData[i, sweepData[i]] > 0)
                        {
                            topoData[i, sweepData[i]]--;
                            _totalRssi[i] -= sweepData[i];
                        }

                        if (sweepData[i] >= maxRssi[i]) { _checkMax[i] = true; }
                    }
                }

                // get rid of anything predating the current tail, including the _tailSpectralLine
                int j = 0;
                // Removes spectral lines that ended before the new tail. The last line is always
                // kept.
                for (j = 0; j < SpectralList.Count - 1; j++)
                {
                    if (SpectralList[j].StartTime + SpectralScanTimeSpan >= timeControl.viewTailTime) { break; }
                }
                if (j > 0)
                {
                    this._tailSpectralLine = new SpectralLine(SpectralList[j].StartTime, _freqPts);
                    SpectralList.RemoveRange(0, j);

                    OnSpectralDataAdded(0, 0);
                }
            }
            else if (timeControl.viewTailTime > time)
            {
                // Backward: steps one record before the oldest sweep and adds it to the view until
                // it is earlier than time or the file start is reached.
                while (timeControl.viewTailTime >= time
                    && timeControl.viewTailTime >= timeControl.fileTailTime && _file.Position > FileHeaderLength)
                {
                    try
                    {
                        if (_file.Position != _fileViewOldestSweepPosition - _bytesInSweep)
                        {
                            _file.Position = _fileViewOldestSweepPosition - _bytesInSweep;
                        }

                        secs = (UInt32)IPAddress.NetworkToHostOrder(_reader.ReadInt32());
                        msecs = (UInt32)IPAddress.NetworkToHostOrder(_reader.ReadInt32());
                        sweepData = readSweepLevels();
                        // Leaves the stream at the start of the record just read, which becomes
                        // the new oldest position.
                        _file.Position -= _bytesInSweep;

                        lastTailFrontier = timeControl.viewTailTime;

                        DateTime newTailFrontier =
                            SweepData.Epoch.AddSeconds(secs).AddMilliseconds(msecs / 1000);
                        if (newTailFrontier < time) { break; }
                        timeControl.viewTailTime = newTailFrontier;
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        // A negative seek position ends the backward walk; the tail is re-placed
                        // by searching for its time.
                        SeekToTime(timeControl.viewTailTime);
                        _fileViewOldestSweepPosition = _file.Position;
                        break;
                    }

                    _fileViewOldestSweepPosition = _file.Position;
                    _sweepsInView++;
                    for (int i = 0; i < _freqPts; i++)
                    {
                        topoData[i, sweepData[i]]++;
                        _totalRssi[i] += sweepData[i];

                        if (sweepData[i] > _tailSpectralLine.MaxRssi[i])
                            _tailSpectralLine.MaxRssi[i] = sweepData[i];

                        if (sweepData[i] >= maxRssi[i])
                        {
                            maxRssi[i] = (ushort)sweepData[i];
                            _checkMax[i] = false;
                            if (sweepData[i] > _currentMaxRssi)
                            {
                                _currentMaxRssi = sweepData[i];
                                this.OnViewableDataBoundsChanged(_noiseFloor, _currentMaxRssi);
                            }
                        }
                    }//end for
                    
                    // spectral scan time tracking logic:
                    // 1st condition: if the new tail is within the current scan, do nothing.
                    // 2nd condition: if the new tail has just crossed the boundary between two scans, new scan is created.
                    // 3rd condition: if the new tail has crossed more than one boundary between two scans, repeat 
                    //                step 2 until new scan has been created that matches the new tail time.
                    if (timeControl.viewTailTime < _tailSpectralLine.StartTime)
                    {
                        // its (tail) time for a new step!
                        while (true)
                        {
                            //add the scan to the list before its start time becomes invalid...
                            SpectralList.Insert(0,_tailSpectralLine);

                            if (SpectralList.Count >= MAX_SPECTRAL_LINES_IN_LIST)
                            {
                                this.compressSpectralData();
                                listRemove = true;
                                listRemoveStart = 0;
                            }
                            else { listRemoveStart++; }

                            // Each new tail line starts one scan span before the previous one,
                            // keeping line boundaries on a fixed grid.
                            _tailSpectralLine = new SpectralLine(_tailSpectralLine.StartTime - _spectralScanTimeSpan, _freqPts);

                            // go again if we're still in the wrong scan - however, this should rarely happen
                            if (timeControl.viewTailTime < _tailSpectralLine.StartTime)
                            {
                                // When a sweep skips several lines, the skipped lines copy the
                                // maxima of the line just stored.
                                Array.Copy(SpectralList[0].MaxRssi, this._tailSpectralLine.MaxRssi, _freqPts);
                            }
                            else break;
                        }
                    }//end if (_viewStartTime < _tailSpectralLine.StartTime
                }//end while (_viewStartTime >= time)...
                if (listRemove)
                {
                    // A compression renumbers every line, so a full reset is raised instead of an
                    // added range.
                    OnSpectralDataReset();
                }
                else if (listRemoveStart > 0)
                {
                    OnSpectralDataAdded(0, listRemoveStart);
                }
            }//end if (viewTailTime < time)...
        }//end private void moveTail(DateTime)

        /// <summary>
        /// move the head to a new time
        /// </summary>
        /// <param name="time"></param>
        /// <returns>whether or not the file head is at the end of the file when this is finished</returns>
        private bool moveHead(DateTime time)
        {
            byte[] sweepData;
            UInt32 secs;
            UInt32 msecs;
            DateTime newSweepTime;

            int listRemoveStart = 0;
            bool listRemove = false;

            bool retVal = false;

            if (timeControl.viewHeadTime < time)
            {
                // This code goes through the sweeps in view one by one until the current amount
                // of error is corrected.  No code correction will happen if the time is too large.
                while (timeControl.viewHeadTime < time)
                {
                    DateTime lastHeadFrontier = timeControl.viewHeadTime;
                    try
                    {
                        if (_file.Position != _fileViewNextSweepPosition)
                        {
                            _file.Position = _fileViewNextSweepPosition;
                        }

                        long newPos = _file.Position + TimeStampLength + _freqPts;
                        // Stops at the end when a whole sweep record is not yet in the stream. The
                        // return value true marks the end of data.
                        if (newPos > _file.Length)
                        {
                            retVal = true;
                            break;
                        }

                        secs = (UInt32)IPAddress.NetworkToHostOrder(_reader.ReadInt32());
                        msecs = (UInt32)IPAddress.NetworkToHostOrder(_reader.ReadInt32());
                        sweepData = readSweepLevels();

                        newSweepTime = SweepData.Epoch.AddSeconds(secs).AddMilliseconds(msecs / 1000);
                        // The first sweep later than time is read but not added. The next move
                        // re-reads it from _fileViewNextSweepPosition.
                        if (newSweepTime > time) 
                        {                                                            
                            break; 
                        }

                        // Ok, time has advanced, so the head pos can change
                        timeControl.viewHeadTime = newSweepTime;

                        // All values read successfully, so the head can move.
                        if (_file.Position <= endOfDataPosition)
                        {
                            _fileViewNextSweepPosition = _file.Position;
                        }
                        else
                        {
                            // reached the end of the wild blue yonder
                            retVal = true;
                            _file.Position = _fileViewNextSweepPosition;
                            timeControl.viewHeadTime = lastHeadFrontier;
                            break;
                        }
                    }
                    catch (System.IO.IOException)
                    {
                        _file.Position = _fileViewNextSweepPosition;
                        timeControl.viewHeadTime = lastHeadFrontier;
                        retVal = true;
                        break;
                    }
                    
                    _sweepsInView++;
                    for (int i = 0; i < sweepData.Length; i++)
                    {
                        topoData[i, sweepData[i]]++;
                        _totalRssi[i] += sweepData[i];

                        if (sweepData[i] > _headSpectralLine.MaxRssi[i])
                            _headSpectralLine.MaxRssi[i] = sweepData[i];

                        // The current level of each point is the level in the newest sweep added
                        // to the view.
                        currentRssi[i] = (ushort)sweepData[i];

                        if (sweepData[i] >= maxRssi[i])
                        {
                            maxRssi[i] = (ushort)sweepData[i];
                            _checkMax[i] = false;
                            if (sweepData[i] > _currentMaxRssi)
                            {
                                _currentMaxRssi = sweepData[i];
                                this.OnViewableDataBoundsChanged(_noiseFloor, _currentMaxRssi);
                            }
                        }
                    }//end for
                    
                    // spectral scan time tracking logic:
                    // 1st condition: if the head is within the current scan, do nothing.
                    // 2nd condition: if the head has just crossed the boundary between two scans, new scan is created.
                    // 3rd condition: if the head has crossed more than one boundary between two scans, repeat 
                    //                step 2 until new scan has been created that matches the new head time.
                    if (timeControl.viewHeadTime >= _headSpectralLine.StartTime + _spectralScanTimeSpan)
                    {
                        // its (head) time for a new dotDensity spectral line!
                        while (true)
                        {
                            //add the scan to the list before its start time becomes invalid...
                            SpectralList.Add(_headSpectralLine);

                            if (SpectralList.Count >= MAX_SPECTRAL_LINES_IN_LIST)
                            {
                                this.compressSpectralData();
                                listRemove = true;
                                listRemoveStart = 0;
                            }
                            else { listRemoveStart++; }

                            // create the new scan, beginning where the last one ended
                            this._headSpectralLine = new SpectralLine(_headSpectralLine.StartTime + _spectralScanTimeSpan, _freqPts);

                            // new line: go again if we're still in the wrong scan - however this should rarely happen
                            if (_headSpectralLine.StartTime + _spectralScanTimeSpan < timeControl.viewHeadTime)
                            {
                                Array.Copy(SpectralList[SpectralList.Count - 1].MaxRssi, _headSpectralLine.MaxRssi, _freqPts);
                            }
                            else break;
                        }
                    }//end if
                }//end while
                if (listRemove)
                {
                    this.OnSpectralDataReset();
                }
                else if (listRemoveStart > 0)
                {
                    // Reports the range of lines appended in this call, counted from the end of
                    // the list.
                    this.OnSpectralDataAdded(this.SpectralList.Count - listRemoveStart, listRemoveStart);
                }
            }
            else if (time < timeControl.viewHeadTime)
            {
                // This code goes through the sweeps in view one by one until the current amount
                // of error is corrected.  No code correction will happen if the time is too large.
                while (timeControl.viewHeadTime > time 
                    && (timeControl.viewHeadTime > timeControl.fileTailTime && timeControl.viewHeadTime > timeControl.viewTailTime))
                {
                    try
                    {
                        _file.Position = _fileViewNextSweepPosition - _bytesInSweep;

                        secs = (UInt32)IPAddress.NetworkToHostOrder(_reader.ReadInt32());
                        msecs = (UInt32)IPAddress.NetworkToHostOrder(_reader.ReadInt32());
                        sweepData = readSweepLevels();
                        _file.Position -= _bytesInSweep;

                        DateTime newHead = SweepData.Epoch.AddSeconds(secs).AddMilliseconds(msecs / 1000);
                        if (newHead < time) { break; }
                        timeControl.viewHeadTime = newHead;
                    }
                    catch (System.ArgumentOutOfRangeException)
                    {
                        this.SeekToTime(timeControl.viewHeadTime);
                        _fileViewNextSweepPosition = _file.Position;
                        break;
                    }
                    
                    _fileViewNextSweepPosition = _file.Position;
                    _isAtEnd = false;
                    _sweepsInView--;
                    if (_sweepsInView < 0) { _sweepsInView = 0; } // actually a bug if this becomes true
                    for (int i = 0; i < _freqPts; i++)
                    {
                        if (topoData[i, sweepData[i]] > 0)
                        {
                            topoData[i, sweepData[i]]--;
                            _totalRssi[i] -= sweepData[i];
                        }
                        if (sweepData[i] >= maxRssi[i]) { _checkMax[i] = true; }
                        // After stepping back, the current level becomes the level in the sweep
                        // just removed.
                        currentRssi[i] = (ushort)sweepData[i];
                    }
                }//end while

                // get rid of anything later than new head, including the _headSpectralLine
                int j = 0;
                // Finds the last line starting at or before the head. Lines after it are dropped
                // and rebuilt from the head.
                for (j = this.SpectralList.Count - 1; j >= 0; j--)
                {
                    if (this.SpectralList[j].StartTime <= timeControl.viewHeadTime) { break; }
                }
                if (j != SpectralList.Count - 1)
                {
                    this._headSpectralLine = new SpectralLine(SpectralList[j + 1].StartTime, _freqPts);
                    SpectralList.RemoveRange(j + 1, SpectralList.Count - 1 - j);

                    OnSpectralDataAdded(j, 0);
                }
            }

            return retVal;
        }//end private void moveHead(DateTime)

        /// <summary>
        /// Convert spectral data from points in the rssi array to actual numerical max values.
        /// </summary>
        private void finalizeProcessedData()
        {
            for (int i = 0; i < _freqPts; i++)
            {
                if (_checkMax[i])
                {
                    maxRssi[i] = 0;
                    // Rescans from the top step down to step 1. When no counts are found, the
                    // maximum stays 0.
                    for (int j = _amplitudePts - 1; j > 0; j--)
                    {
                        if (topoData[i, j] > 0)
                        {
                            maxRssi[i] = (ushort)j;
                            break;
                        }
                    }
                    _checkMax[i] = false;
                }

                if (_sweepsInView > 0)
                {
                    // Average rssi step over the sweeps in view. An empty view sets both the
                    // average and the current level to 0.
                    averageRssi[i] = (float)_totalRssi[i] / (float)_sweepsInView;
                }
                else
                {
                    averageRssi[i] = 0;
                    currentRssi[i] = 0;
                }
            }//end for
        }//end private void finalizeProcessedData()
        
        #endregion private methods

        #region event invocators
        private void OnTimeFrameReset()
        {
            if (TimeFrameResetEvent != null)
                TimeFrameResetEvent(this, new EventArgs());
        }

        private void OnViewableDataBoundsChanged(int noiseFloor, int maxRssi)
        {
            if (ViewableDataBoundsChanged != null)
                ViewableDataBoundsChanged(noiseFloor, maxRssi);
        }

        private void OnViewTimesChanged()
        {
            if (ViewTimesChanged != null)
                ViewTimesChanged(timeControl);
        }

        private void OnFileTimesChanged()
        {
            if (FileTimesChanged != null)
                FileTimesChanged(timeControl);
        }

        private void OnSpectralDataAdded(int index, int count)
        {
            if (SpectralDataAdded != null)
                SpectralDataAdded(index, count);
        }

        private void OnSpectralDataReset()
        {
            if (SpectralDataReset != null)
                SpectralDataReset();
        }

        private void OnPlaySpeedChanged(Speed speed)
        {
            if (PlaySpeedChanged != null)
                PlaySpeedChanged(speed);
        }

        private void OnNoteAdded(Note note)
        {
            if (NoteAddedEvent != null)
                NoteAddedEvent(this, new NoteEventArgs(note, true));
        }
        #endregion event invocators

        /// <summary>
        /// Maximum rssi for each frequency point over one scan span, starting at StartTime.
        /// </summary>
        public class SpectralLine
        {
            public DateTime StartTime
            {
                get { return _startTime; }
            }
            private DateTime _startTime;

            public byte[] MaxRssi
            {
                get { return _maxRssi; }
                set { _maxRssi = value; }
            }
            private byte[] _maxRssi;

            public SpectralLine(DateTime startTime, int steps)
            {
                _maxRssi = new byte[steps];
                this._startTime = startTime;
            }
        }
    }//end class ViewData
}
