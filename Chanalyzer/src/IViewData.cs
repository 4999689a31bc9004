namespace Chanalyzer
{
    using System;
    using System.Collections.Generic;

    using Ralnovan.WiSpy;

    /// <summary>
    /// An interface used to supply the data to be viewed to the Chart Viewer class
    /// </summary>
    public interface IViewData
    {
        /// <summary>
        /// Occurs when the set of spectral data available for
        /// examination has been grown by addition of more near
        /// the front of the queue.
        /// </summary>
        event SpectralDataAddedHandler SpectralDataAdded;

        /// <summary>
        /// This event will occur when the set of data to be graphed
        /// is completely changed.
        /// </summary>
        event SpectralDataResetHandler SpectralDataReset;

        /// <summary>
        /// Occurs when the extent of the set of data has changed,
        /// such as when playing back a file.
        /// </summary>
        event DataBoundsChangedHandler ViewableDataBoundsChanged;

        /// <summary>
        /// The speed at which replay data is provided to be viewed.
        /// </summary>        
        ViewData.Speed PlaySpeed { get; set; }

        /// <summary>
        /// A double indicating the current speed relative to normal
        /// speed. 1X would mean the rate of data reaching view equals
        /// the rec data time vs real world time at record. If paused
        /// ActualSpeed should be 0. If double time, the value should
        /// be 2. If half the time, the value should be 0.5.     
        /// </summary>        
        float ActualSpeed { get; }

        /// <summary>
        /// Occurs when the playback speed of the viewer has changed.
        /// </summary>
        event PlaySpeedChangedHandler PlaySpeedChanged;

        /// <summary>
        /// This event indicates that the Time Frame of spectral data
        /// has been reset. A function handling this event should
        /// clear its currently held data, since the UI has indicated
        /// a new time frame to be examined.
        /// </summary>
        event TimeFrameResetHandler TimeFrameResetEvent;

        /// <summary>
        /// Occurs when time in view has changed
        /// </summary>
        event TimeChangedHandler ViewTimesChanged;

        /// <summary>
        /// Occurs when the time ranges in the recorded file have changed, via record changing.
        /// </summary>
        event TimeChangedHandler FileTimesChanged;

        /// <summary>
        /// Occurs when the viewer has received and added a new note from the recording.
        /// </summary>
        event EventHandler<NoteEventArgs> NoteAddedEvent;
       
        /// <summary>
        /// The time head of the current Timeframe/playing versus recorded data.
        /// </summary>
        DateTime ViewHeadTime { get; }

        /// <summary>
        /// The time tail of the current Timeframe/playing versus recorded data.
        /// </summary>
        DateTime ViewTailTime { get;  }

        /// <summary>
        /// The time frame of the currently displayed data.
        /// </summary>
        TimeSpan TimeInView { get; }

        /// <summary>
        /// Sets a lock on changing the TimeSpan.
        /// </summary>
        bool TimeSpanLocked { get; set; }

        /// <summary>
        /// The version of the file being played back.
        /// </summary>
        uint FileVersion { get; }

        /// <summary>
        /// The start time of the spectral data in the recording played back.
        /// </summary>
        DateTime FileStartTime { get; }

        /// <summary>
        /// The end time of the spectral data in the recording played back.
        /// </summary>
        DateTime FileEndTime { get; }

        /// <summary>
        /// Retrieves the time of the spectrum recorded.
        /// </summary>
        TimeSpan TotalTime { get; }
            
        /// <summary>
        /// The full file name of the played back recording, if any.
        /// </summary>
        string FileName { get; }

        /// <summary>
        /// Just the filename of the file played back, if any.
        /// </summary>
        string ShortFileName { get; }

        /// <summary>
        /// The size of the file played back, if any.
        /// </summary>
        long FileSize { get; }

        /// <summary>
        /// Indicates whether the view has recordings data that hasn't been saved.
        /// </summary>
        bool UnsavedRecording { get; }

        /// <summary>
        /// The HardwareVersion of the Wi-Spy that did the data recording.
        /// </summary>
        HardwareVersion HardwareVersion { get; }

        /// <summary>
        /// The time it took to get a spectral report.
        /// </summary>
        TimeSpan SpectralScanTimeSpan { get; }

        /// <summary>
        /// The total sweeps collected in the view.
        /// </summary>
        int SweepsInView { get; }
		
		/// <summary>
		/// Accesses the TimeControl instance the data object
		/// uses so outsiders may gain a reference to it.
		/// </summary>
		TimeControl TimeControl { get; }

        /// <summary>
        /// The maximum RSSI sweep in the current view.
        /// </summary>
        ushort[] MaxRssi { get; }

        /// <summary>
        /// The average RSSI of the current view.
        /// </summary>
        float[] AverageRssi { get; }

        /// <summary>
        /// The percent occupancy of the noise floor.
        /// </summary>
        float NoiseFloorPtOccPerSweep { get; }
        
        /// <summary>
        /// Provides the most current, live sweep of the spectrum.
        /// </summary>
        ushort[] CurrentRssi { get; }

        /// <summary>
        /// The list of spectral lines.
        /// </summary>
        List<ViewData.SpectralLine> SpectralList { get; }

        /// <summary>
        /// The starting amplitude in dBm of the spectrum.
        /// </summary>
        float AmplitudeOffset { get; }

        /// <summary>
        /// The resultion of the vertical amplitude in dBm of
        /// the spectrum.
        /// </summary>
        float AmplitudeRes { get; }

        /// <summary>
        /// The number of points/bins of the amplitude.
        /// </summary>
        ushort AmplitudePts { get; }

        /// <summary>
        /// The starting frequency in Mhz of the spectrum.
        /// </summary>
        float FreqOffsetMhz { get; }

        /// <summary>
        /// The resolution in Mhz of frequency.
        /// </summary>
        float FreqResMhz { get; }

        /// <summary>
        /// The number of points/bins of the frequency.
        /// </summary>
        ushort FreqPts { get; }

        /// <summary>
        /// Used for 3-d mode in the chart viewer.
        /// </summary>
        uint[,] TopoData { get; }

        /// <summary>
        /// Indicates whether the data is at the end.
        /// </summary>
        bool IsAtEnd { get; }

        /// <summary>
        /// The elapsed time.
        /// </summary>
        System.TimeSpan ElapsedTime { get; }
		
		#region methods

		/// <summary>
		/// Moves the head of the time window that ViewHeadTime reports. manageTail tells the
		/// implementation whether it may also move the tail, as opposed to leaving the tail where
		/// it is. Callers that have set TimeSpanLocked should expect the window length to be kept
		/// in mind when the head moves.
		/// </summary>
		void AdjustPlayHeadTime(DateTime headTime, bool manageTail);

		/// <summary>
		/// Moves only the tail of the time window that ViewTailTime reports. There is no flag here,
		/// so any change to the head has to go through AdjustPlayHeadTime.
		/// </summary>
		void AdjustPlayTailTime(DateTime tailTime);


        /// <summary>
        /// Used to close a file opened for play back, and in general to carry out
        /// shutdown functions.
        /// </summary>
        void Close();

        /// <summary>
        /// Converts a frequency point to a frequency.
        /// </summary>
        float PointToFrequency(int pt);
        
        #region Scan Frame methods

        /// <summary>
        /// Clears out the scan frame of spectral data.
        /// </summary>
        void ClearTimeFrame();

        #endregion

        #region Rssi to amplitude conversion		

		/// <summary>
		/// Converts from the raw RSSI scale used by MaxRssi and CurrentRssi into dBm. It takes a
		/// float rather than a ushort so that fractional values such as AverageRssi can also be
		/// converted.
		/// </summary>
		float RssiToDbm( float rssi );

        /// <summary>
        /// The reverse of RssiToDbm, used when a dBm value such as an axis position or threshold
        /// must be compared against raw sweep data. The result is a float and may fall between
        /// integer RSSI steps, so callers comparing it with ushort sweep values must choose their
        /// own rounding.
        /// </summary>
        float DbmToRssi(float dbm);

		#endregion
		#region Update/Read in Recording File
		/// <summary>
		/// Add a collection of notes to the recording in a Chanalyzer format file
		/// </summary>
		bool UpdateNotesInRecording(NoteCollection notes);

		/// <summary>
		/// Load all the note objects from the recording file into the object's collection.
		/// </summary>
		void ReadNotesInRecording();
        #endregion
		#endregion
    }

    #region delegates for events

    /// <summary>
    /// A delegate for the occurance of new spectral data, indicating the spectral center frequency under which
    /// the data is found, and the range of indeces of that data available.
    /// </summary>
    public delegate void SpectralDataAddedHandler( uint spectralCenterFreq, int startIdx, int numSweeps);

    /// <summary>
    /// A delegate for the occurance of the display range being changed when playing back recorded data.
    /// </summary>
    public delegate void DataBoundsChangedHandler();

    /// <summary>
    /// A delegate for the event of the Time Frame being reset.
    /// </summary>
    public delegate void TimeFrameResetHandler();

    /// <summary>
    /// A delegate for the event in which the spectral data is reset.
    /// </summary>
    public delegate void SpectralDataResetHandler( );

    /// <summary>
    /// A delegate for the time range of the view being changed.
    /// </summary>
    public delegate void TimeChangedHandler( DateTime currTime );

    /// <summary>
    /// Describes the new speed of the viewer playback of data.
    /// </summary>
    /// <param name="speed">The new speed.</param>
    public delegate void PlaySpeedChangedHandler(  Chanalyzer.ViewData.Speed speed );

    #endregion
}
