/*
 * Collects spectrum scans of 84 amplitude values each and turns them into three view models:
 * planar current, max and average per bin; topo occurrence counts per amplitude; and spectral
 * scan-line histories at eight time scales. Scans come either live, through a small ring buffer
 * filled by AddSpectrumScan and drained by a background shuttle thread that also writes them to
 * the file when recording, or from a recorded file that the same thread reads and paces to its
 * original timing. Every 10 seconds of scan time a Waypoint snapshot is appended with the file
 * position, running totals and per-segment statistics, so FinalizeSkip can jump anywhere and
 * rebuild all three models from waypoints instead of rereading scans. A second thread polls the
 * viewsToUpdate bits and passes them to the registered delegates. dataSemaphore guards the models
 * and fileSemaphore guards the shared stream position; FinalizeSkip holds both, taken in that
 * order.
 */
using System;
using System.IO;
using System.Collections;
using System.Threading;

namespace Chanalyzer
{
	public class WiSpyData
	{

		#region Constants
		public const int TOPO_NUM_TIME_SCALES = 6; // number of topo time scales
		public const int SPECTRAL_NUM_TIME_SCALES = 8; // num spectral time scales
		/// <summary>
		/// Every scale shows this many lines; FinalizeSkip's per-scale look-back is sized so a
		/// rebuild fills exactly this count, e.g. 16 waypoints of 50 lines each for the 200 ms
		/// scale.
		/// </summary>
		public const int SPECTRAL_NUM_SCAN_LINES = 800; // scan lines per view
		/// <summary>
		/// Written into the header's scan-count field by OpenFile and nowhere else; the waypoint
		/// list is not bounded by it.
		/// </summary>
		private const int NUM_WAYPOINTS = 1000;
		/// <summary>
		/// Waypoint spacing; the skip methods and the playback branch of UpdateViewModel also use a
		/// literal 10, so a change here must be made there too.
		/// </summary>
		private const int WAYPOINT_TIME_SPAN_SECONDS = 10; // 10 seconds
		private const uint FILE_VERSION = 2;
		private const ushort DEVICE_VERSION = 1;
		/// <summary>
		/// Bytes per record after the timestamp: 84 amplitudes plus one delimiter byte;
		/// ReadDataPacket reads the same count with a literal 85.
		/// </summary>
		private const int DATA_SCAN_SIZE = 85;
		/// <summary>
		/// Timestamp is two big-endian uints: seconds since Epoch, then microseconds.
		/// </summary>
		private const int TIMESTAMP_SIZE = 8;
		/// <summary>
		/// Records start at this offset; OpenFile writes only the first 16 header bytes and then
		/// seeks here.
		/// </summary>
		private const int NUM_BYTES_IN_HEADER = 8816;
		//  |----------------------------------------|
		//  | FILE_VERSION | DEVICE_VERSION | NUM_SCANS |
		//  |  4 bytes     |   2 bytes      |  2 bytes  |
		//  |----|----|----|----|-----------|-----------|
		//  | START_FREQ   |   END_FREQ    |
		//  |  4 bytes     |   4 bytes     |
		//  |--------------|---------------|
		private const int NUM_CHARS_IN_DESC = 80;
		
		private const uint START_FREQUENCY = 2400000;
		private const uint END_FREQUENCY = 2483000;
		private const ushort FREQUENCY_RESOLUTION = 1000;
		/// <summary>
		/// Ring buffer slots; one slot always stays empty so a full buffer can be told from an
		/// empty one, leaving at most 19 queued scans. The same value is reused as a 20 ms pacing
		/// margin for playback.
		/// </summary>
		private const int PROCESS_ARRAY_SIZE = 20;
		private const int NUM_SCANS_IN_ARRAY = 100;
		#endregion

		#region Delegate Declarations
		/// <summary>
		/// Bit 1 is planar, bit 2 topo, bit 4 spectral; UpdateViewModel and FinalizeSkip set bits,
		/// UpdateViews copies and clears them.
		/// </summary>
		byte viewsToUpdate; // notifiction bits to be read by UI thread
		/// <summary>
		/// Multicast delegate; AddDataDelegate and RemoveDataDelegate combine into and remove from
		/// it, and UpdateViews invokes it.
		/// </summary>
		DataUpdateDelegate dataUpdate; // call when data updated
		#endregion

		#region Thread and Semaphore Declarations
		/// <summary>
		/// Held around UpdateViewModel, the three Clear methods and FinalizeSkip, so readers of the
		/// public arrays can take the same lock.
		/// </summary>
		Semaphore dataSemaphore; // protects data
		/// <summary>
		/// Held while a ring buffer slot and head or tail index are updated.
		/// </summary>
		Semaphore processSemaphore; // protects temporary storage of data
		/// <summary>
		/// Held around each seek plus read or write, because reading and writing share one
		/// FileStream position.
		/// </summary>
		Semaphore fileSemaphore; // protects critical io operations
		Thread dataShuttleThread; // loop continuously
		Thread updateViewThread; // continuously updates views if needed
		#endregion

		#region Planar Member Variables
		/// <summary>
		/// Sum of amplitudes since the last planar clear or skip; divided by planarNumScans for
		/// AverageAmplitude. An int sum of values near -100 would overflow after about 21 million
		/// scans, so it is a long.
		/// </summary>
		long[] accumulativeAmplitude;
		// total number of scans take since file start - only used in planar
		// to keep a constantly running average
		int planarNumScans;
		/// <summary>
		/// Either the latest scan or, when PlanarViewDrawn is false, the per-bin maximum of scans
		/// since the view last reported drawing.
		/// </summary>
		public int[] CurrentAmplitude;
		public int[] MaxAmplitude;
		public float[] AverageAmplitude;
		/// <summary>
		/// Live-stream totals set aside while older data is viewed; FinalizeSkip swaps them with
		/// the planar totals when leaving and returning to live.
		/// </summary>
		long[] realTimeAccumulativeAmplitude;
		int[] realTimeMaxAmplitude;
		#endregion

		#region Spectrum Member Variables
		/// <summary>
		/// Indexed [time scale, bin, amplitude + 100]; each scale counts only the waypoints in its
		/// own window.
		/// </summary>
		public int[,,] TopoOccurences;
		public int TopoTimeScale;
		/// <summary>
		/// Scans counted in each topo window; TopoNumScans exposes the one for TopoTimeScale.
		/// </summary>
		int[] topoNumScans;
		int topoHeadWaypointNumber;
		int[] topoTailWaypointNumber;// tail for each time scale
		/// <summary>
		/// Window lengths in waypoints; at 10 s per waypoint, 60 is 10 minutes and 2880 is 8 hours.
		/// </summary>
		int[] topoWaypointSpan; // number of waypoints for each time scale
		/// <summary>
		/// Indexed [scale, line, bin]; the line at SpectralCurrentScanIndex holds the running max
		/// of the open line and is primed to -100 when it becomes current.
		/// </summary>
		public int[,,] SpectralMaxHistory; // max value

		public int[,,] SpectralAverageHistory;
		public bool SpectralDisplayAverage;
		/// <summary>
		/// Line currently being filled per scale; SpectralCompletedScanIndex is the last finished
		/// line (-1 for none) and SpectralHasLooped marks that writing wrapped past 800 lines.
		/// </summary>
		public int[] SpectralCurrentScanIndex;
		public int[] SpectralCompletedScanIndex;
		public bool[] SpectralHasLooped;
		/// <summary>
		/// Only this scale raises the spectral update bit when a line finishes; 2 selects the 1
		/// second lines.
		/// </summary>
		public int SpectralTimeScale = 2;
		/// <summary>
		/// Scans and their amplitude sum in each scale's open line, reset whenever that line
		/// closes.
		/// </summary>
		int[] SpectralNumScans; // counter for scans in spectral view
		int[,] SpectralCumulativeAmplitude; // for calc averages over waypoint spans
		/// <summary>
		/// Start time of each scale's open line; advanced on a fixed grid of SpectralTimeSpan
		/// steps.
		/// </summary>
		DateTime[] SpectralScanLineStartTime;
		TimeSpan[] SpectralTimeSpan;
		/// <summary>
		/// First row in a Waypoint's spectral history for scales 0-4: 50 lines of 200 ms, 20 of 500
		/// ms, 10 of 1 s, 5 of 2 s and 2 of 5 s fill 10 seconds, using rows 0-86. -1 marks scales
		/// rebuilt from segment statistics instead.
		/// </summary>
		int[] StartingWaypointSpectralScan;
		/// <summary>
		/// Rows already filled per scale in the waypoint BuildWaypoints is building; reset at each
		/// waypoint boundary.
		/// </summary>
		int[] CurrentWaypointSpectralScan;
		#endregion

		#region File Input/Output Member Variables
		/// <summary>
		/// A single stream serves both reader and writer; the writer exists only when OpenFile
		/// created a new file.
		/// </summary>
		FileStream file;
		BinaryWriter writer;
		BinaryReader reader;
		/// <summary>
		/// Set by OpenFile for a new file and cleared by CloseFile; the shuttle writes scans only
		/// while it is true.
		/// </summary>
		bool writable;
		/// <summary>
		/// Set by ReadDataPacket when a timestamp cannot be read; ReadDataPacket then reads nothing
		/// until OpenFile or FinalizeSkip clears it.
		/// </summary>
		bool endOfFile; // indicates end of file reached in reading file.
		string fileShortName; // abbreviated filename no path included

		/// <summary>
		/// Static and reassigned with the same value by every instance's InitializeVariables;
		/// DataPacket and Waypoint read it to convert timestamps.
		/// </summary>
		public static DateTime Epoch; // Jan 1 1970
		#endregion

		#region Waypoint Member Variables
		/// <summary>
		/// Index into waypoints of the waypoint the model is at; lastWaypointNumber is the index of
		/// the newest one appended.
		/// </summary>
		int currentWaypointNumber;
		int lastWaypointNumber;
		/// <summary>
		/// Holds Waypoint objects; list index is the waypoint number, with 0 marking the start of
		/// data.
		/// </summary>
		ArrayList waypoints;
		/// <summary>
		/// currentWaypoint is the one the model fills or was skipped to; realTimeWaypoint collects
		/// the live stream and is the same object as currentWaypoint while live.
		/// </summary>
		Waypoint currentWaypoint;
		Waypoint realTimeWaypoint;
		/// <summary>
		/// The first scan at or after this time closes the open waypoint.
		/// </summary>
		DateTime nextWaypointMinTimeStamp;
		int numScansSincePrevWaypoint;
		#endregion

		#region Live Collection Member Variables
		/// <summary>
		/// Ring buffer: the producer advances processHead then fills that slot, the consumer
		/// advances processTail then reads it; equal indexes mean empty.
		/// </summary>
		DateTime[] toProcessTimeStamp;
		sbyte[][] toProcessAmplitude;
		int processTail, processHead;
		/// <summary>
		/// Bound to AddSpectrumScan in InitializeVariables and exposed by ScanDelegate for the scan
		/// producer.
		/// </summary>
		public SpectrumScanDelegate scanDelegate;
		#endregion

		/// <summary>
		/// For a recording this is when OpenFile created the file; for playback it is the first
		/// record's time.
		/// </summary>
		DateTime fileStartTime;
		DateTime fileEndTime;
		TimeSpan fileTimeSpan;
		/// <summary>
		/// UpdateViews sleeps 1000 / this milliseconds between checks: 5 ms at 200.
		/// </summary>
		int maxFramesPerSecond = 200;
		public SpectrumScanDelegate ScanDelegate { get { return scanDelegate; } }

		// Playback Variables
		bool isPlaying; // are we playing back file or live data stream?
		/// <summary>
		/// Playback clock: a record with timestamp t is due when t - segmentStartTime equals the
		/// real time elapsed since realStartTime.
		/// </summary>
		DateTime realStartTime;
		DateTime segmentStartTime;
		/// <summary>
		/// Records appended since the file was opened for recording.
		/// </summary>
		int totalScansInFile; // total number of timestamps (scans)
		/// <summary>
		/// Separate read and write offsets; every operation seeks to its own offset first because
		/// both share one stream position.
		/// </summary>
		long readPosition;
		long writePosition;
		// The position (aka fp in C which is file pointer) is the
		// index  the byte  in the file. 
		DataPacket packet;
		/// <summary>
		/// Subtracted from every playback wait so each record is handled 20 ms early rather than
		/// late.
		/// </summary>
		TimeSpan minInterPacketTimeSpan;

		/// <summary>
		/// Set by FinalizeSkip after a rebuild and exposed through RedrawSpectrogram.
		/// </summary>
		bool redrawSpectrogram;
		DateTime ts1;
		TimeSpan testSpan;

		/// <summary>
		/// liveData: the model is fed by incoming scans rather than file records and flips on
		/// skips. realTimeDataStream: set only by the constructors, true for live input.
		/// </summary>
		private bool liveData = true;
		private bool realTimeDataStream = true;
		// Use to update views. Planar flat layered bit.
		private bool planarViewDrawn = true;

		// Constructor for playing back saved file with no live input
		public WiSpyData( string fileName )
		{
			// The threads start inside InitializeVariables, but isPlaying stays false until the
			// end of this constructor, so the shuttle only sleeps until the file is opened and
			// indexed.
			InitializeVariables();
			liveData = realTimeDataStream = false;
			OpenFile( fileName, false );
			// Reads every record once to build the waypoint list, then rewinds to the first
			// record.
			BuildWaypoints();
			for( int spectralLine = 0; spectralLine < SPECTRAL_NUM_TIME_SCALES;
				spectralLine++ )
			{
				// Aligns every scale's first line with the first record's time rather than the
				// wall clock.
				SpectralScanLineStartTime[ spectralLine ] = fileStartTime;
			}
			isPlaying = true;
		}


		// Constructor for initializing live data collection
		public WiSpyData()
		{
			InitializeVariables();
			liveData = realTimeDataStream = true;
			// Waypoint 0 is a placeholder with -100 histories, standing for no data before the
			// stream began; skipping to 0 restores these values.
			currentWaypoint = new Waypoint( DateTime.Now );
			for( int amp = 0; amp < 84; amp++ )
			{
				// mark the histories of the first waypoint as not existing yet
				currentWaypoint.TotalAverageAmplitude[ amp ] = -100f;
				currentWaypoint.TotalMaxAmplitude[ amp ] = -100;
				currentWaypoint.SegmentAverageAmplitude[ amp ] = -100f;
				currentWaypoint.SegmentMaxAmplitude[ amp ] = -100;
			}
			waypoints.Add( currentWaypoint );//Add this in the beginning
			// The second waypoint collects incoming scans and serves as both currentWaypoint and
			// realTimeWaypoint.
			currentWaypoint = new Waypoint( DateTime.Now );
			realTimeWaypoint = currentWaypoint;
			// First boundary is 10 s after this waypoint was created.
			nextWaypointMinTimeStamp =
				currentWaypoint.TimeStamp.AddSeconds( WAYPOINT_TIME_SPAN_SECONDS ); //will be 10 s later
			isPlaying = true;
		}

		// Sets all initial variables
		private void InitializeVariables()
		{
			// Each semaphore has one slot and is used as a mutex; unlike a lock it may be released
			// by a thread other than the one that took it.
			dataSemaphore =
				new Semaphore( 1, 1 );
			processSemaphore = new Semaphore( 1, 1 );
			fileSemaphore = new Semaphore( 1, 1 );

			Epoch = new DateTime( 1970, 1, 1, 0, 0, 0 );
			waypoints = new ArrayList( 1000 );

			accumulativeAmplitude = new long[ 84 ];
			CurrentAmplitude = new int[ 84 ];
			MaxAmplitude = new int[ 84 ];
			AverageAmplitude = new float[ 84 ];
			realTimeAccumulativeAmplitude = new long[ 84 ];
			realTimeMaxAmplitude = new int[ 84 ];
			// Producers call this delegate to queue a scan for the shuttle thread.
			scanDelegate = new SpectrumScanDelegate( AddSpectrumScan );

			for( uint amp = 0; amp < 84; amp++ )
			{
				// MinValue is allowed to be -100 bec of "0 scan" separator at
				// end of real valid data.
				// Guaranteed that -97 is NOT a valid value.
				MaxAmplitude[ amp ] = CurrentAmplitude[ amp ] = -97;
				AverageAmplitude[ amp ] = -97f;
			}

			TopoOccurences = new int[ TOPO_NUM_TIME_SCALES, 84,
				55 ]; // -45 to -100 # of data scans
			topoTailWaypointNumber = new int[ TOPO_NUM_TIME_SCALES ];
			topoNumScans = new int[ TOPO_NUM_TIME_SCALES ];
			// Set up topo waypoint span array
			topoWaypointSpan = new int[ TOPO_NUM_TIME_SCALES ]
				{ 60, 180, 360, 720, 1440, 2880 };

			SpectralMaxHistory =
				new int[ SPECTRAL_NUM_TIME_SCALES, SPECTRAL_NUM_SCAN_LINES,
					84 ];
			SpectralAverageHistory =
				new int[ SPECTRAL_NUM_TIME_SCALES, SPECTRAL_NUM_SCAN_LINES,
					84 ];
			SpectralScanLineStartTime = new DateTime[ SPECTRAL_NUM_TIME_SCALES ];
			SpectralCurrentScanIndex = new int[ SPECTRAL_NUM_TIME_SCALES ];
			SpectralCompletedScanIndex = new int[ SPECTRAL_NUM_TIME_SCALES ];
			SpectralNumScans = new int[ SPECTRAL_NUM_TIME_SCALES ];
			SpectralCumulativeAmplitude =
				new int[ SPECTRAL_NUM_TIME_SCALES, 84 ];
			SpectralHasLooped = new bool[ SPECTRAL_NUM_TIME_SCALES ];

			for( int spectral = 0; spectral < SPECTRAL_NUM_TIME_SCALES; spectral++ )
			{
				// Lines start at the wall clock here; playback overwrites this with the first
				// record's time.
				SpectralScanLineStartTime[ spectral ] = DateTime.Now;
				SpectralCurrentScanIndex[ spectral ] = 0;
				// -1 means no line of this scale has finished yet.
				SpectralCompletedScanIndex[ spectral ] = -1;
				SpectralNumScans[ spectral ] = 0;
				SpectralHasLooped[ spectral ] = false;
				// Initialize SpectralMaxHistory
				for( int y = 0; y < 84; y++ )
				{
					for( int timeIndex = 0; timeIndex < SPECTRAL_NUM_SCAN_LINES;
						timeIndex++ )
					{
						// -100 lets the first scan win every max comparison;
						// SpectralAverageHistory is left at zero.
						SpectralMaxHistory[ spectral, timeIndex, y ] = -100;
					}
				}
			}
			// Time span of one scan line for each spectral time scale
			SpectralTimeSpan = new TimeSpan[ SPECTRAL_NUM_TIME_SCALES ];
			// Line length per scale. Against a 10 s waypoint this gives 50, 20, 10, 5, 2 and 1
			// lines per waypoint, then 3 and 6 waypoints per line for the last two scales.
			SpectralTimeSpan[ 0 ] = new TimeSpan( 0, 0, 0, 0, 200 );
			SpectralTimeSpan[ 1 ] = new TimeSpan( 0, 0, 0, 0, 500 );
			SpectralTimeSpan[ 2 ] = new TimeSpan( 0, 0, 1 );
			SpectralTimeSpan[ 3 ] = new TimeSpan( 0, 0, 2 );
			SpectralTimeSpan[ 4 ] = new TimeSpan( 0, 0, 5 );
			SpectralTimeSpan[ 5 ] = new TimeSpan( 0, 0, 10 );
			SpectralTimeSpan[ 6 ] = new TimeSpan( 0, 0, 30 );
			SpectralTimeSpan[ 7 ] = new TimeSpan( 0, 1, 0 );
			StartingWaypointSpectralScan = new int[ SPECTRAL_NUM_TIME_SCALES ];
			StartingWaypointSpectralScan[ 0 ] = 0;//200ms
			StartingWaypointSpectralScan[ 1 ] = 50;//500ms
			StartingWaypointSpectralScan[ 2 ] = 70;//1sec
			StartingWaypointSpectralScan[ 3 ] = 80;//2sec
			StartingWaypointSpectralScan[ 4 ] = 85;//5sec
			StartingWaypointSpectralScan[ 5 ] = -1;//10sec
			StartingWaypointSpectralScan[ 6 ] = -1;//30
			StartingWaypointSpectralScan[ 7 ] = -1;//60
			CurrentWaypointSpectralScan = new int[ SPECTRAL_NUM_TIME_SCALES ];

			//Live collection stuff
			toProcessTimeStamp = new DateTime[ PROCESS_ARRAY_SIZE ];// 20
			toProcessAmplitude = new sbyte[ PROCESS_ARRAY_SIZE ][];

			// PROCESS_ARRAY_SIZE reused as a millisecond count: a 20 ms margin.
			minInterPacketTimeSpan = new TimeSpan( 0, 0, 0, 0, PROCESS_ARRAY_SIZE );
			packet = new DataPacket();
			dataShuttleThread = new Thread( new ThreadStart( DataShuttle ) );
			dataShuttleThread.IsBackground = true;
			// Background threads do not keep the process alive; the shuttle runs at the highest
			// priority to drain the ring buffer.
			dataShuttleThread.Priority = ThreadPriority.Highest;
			// Go and spawn thread now we can process data
			dataShuttleThread.Start();
			updateViewThread = new Thread( new ThreadStart( UpdateViews ) );
			updateViewThread.IsBackground = true;
			updateViewThread.Start();
		}

		/// <summary>
		/// One pass over every record that builds the waypoint list used for seeking and playback.
		/// Each waypoint after the first holds the position and time of the first record past a 10
		/// s boundary, running totals of all earlier scans, and the segment since the previous
		/// waypoint: scan count, occurrences, segment average and max, and its 200 ms to 5 s
		/// spectral lines. Needs OpenFile to have set reader; leaves the stream at the first record
		/// and currentWaypointNumber at 0.
		/// </summary>
		private void BuildWaypoints()
		{
			DateTime ts1 = DateTime.Now;
			int[] currentMaxAmplitude = new int[ 84 ];
			int[] currentAccumulativeAmplitude = new int[ 84 ];
			int[] totalMaxAmplitude = new int[ 84 ];
			int[] totalAccumulativeAmplitude = new int[ 84 ];
			sbyte[] amplitude = new sbyte[ 84 ];
			// Reads the first timestamp to anchor the waypoint grid; microSeconds / 1000 truncates
			// to milliseconds, so 123456 becomes 123 ms.
			file.Seek( NUM_BYTES_IN_HEADER, SeekOrigin.Begin );
			uint seconds = FlipEndian( reader.ReadUInt32() );
			uint microSeconds = FlipEndian( reader.ReadUInt32() );
			DateTime time = Epoch.AddSeconds( seconds );
			DateTime firstTimeStamp = time.AddMilliseconds( microSeconds / 1000 );
			nextWaypointMinTimeStamp = firstTimeStamp.AddSeconds(
				WAYPOINT_TIME_SPAN_SECONDS );
			// Steps back 8 bytes so the loop reads the first record again in full.
			file.Seek( -TIMESTAMP_SIZE, SeekOrigin.Current );
			currentWaypoint = new Waypoint( firstTimeStamp );
			for( int amp = 0; amp < 84; amp++ )//clean the histories
			{
				currentWaypoint.TotalAverageAmplitude[ amp ] = -100;
				currentWaypoint.TotalMaxAmplitude[ amp ] = -100;
				currentWaypoint.SegmentAverageAmplitude[ amp ] = -100;
				currentWaypoint.SegmentMaxAmplitude[ amp ] = -100;
			}

			currentWaypointNumber = 0;
			currentWaypoint.Position = file.Position;
			waypoints.Add( currentWaypoint );

			for( int amp = 0; amp < 84; amp++ )//to determine max/avg
			{
				// Running max over all scans so far, never reset between waypoints.
				currentMaxAmplitude[ amp ] = totalMaxAmplitude[ amp ] = -100;
			}

			for( int spectralLine = 0; spectralLine < SPECTRAL_NUM_TIME_SCALES;
				spectralLine++ )
			{
				SpectralScanLineStartTime[ spectralLine ] = firstTimeStamp;
			}

			numScansSincePrevWaypoint = 0;
			int scanLineNumber = 0;
			fileStartTime = currentWaypoint.TimeStamp;
			// Waypoint being filled; its DateTime.Now time is replaced when Seconds and
			// MicroSeconds are set at closing.
			currentWaypoint = new Waypoint( DateTime.Now );
			while( true )//Reads till the end of file.
			{
				try
				{
					// An EndOfStreamException on either read ends the pass, so a partial timestamp
					// at the end is dropped.
					seconds = FlipEndian( reader.ReadUInt32() );
					microSeconds = FlipEndian( reader.ReadUInt32() );
					ts1 = Epoch.AddSeconds( seconds ).AddMilliseconds( microSeconds / 1000 );
				}
				catch( EndOfStreamException )
				{
					break;//Reach end of file.
				}
				// This record crosses the boundary: the open waypoint is closed with statistics of
				// the scans before it and the position and time of this record.
				if( ts1 >= nextWaypointMinTimeStamp )
				{
					for( int amp = 0; amp < 84; amp++ )
					{
						currentWaypoint.SegmentAverageAmplitude[ amp ] = (float)currentAccumulativeAmplitude[ amp ] /
							(float)numScansSincePrevWaypoint;
						// scanLineNumber is the number of scans before this record, so this is the
						// average over all earlier scans.
						currentWaypoint.TotalAverageAmplitude[ amp ] = (float)totalAccumulativeAmplitude[ amp ] / (float)
							scanLineNumber;
						currentWaypoint.TotalMaxAmplitude[ amp ] = currentMaxAmplitude[ amp ];
						currentAccumulativeAmplitude[ amp ] = 0;//Reset
					}
					// Setting Seconds and MicroSeconds clears the cached DateTime, so TimeStamp is
					// rebuilt from the file time.
					currentWaypoint.Seconds = seconds;
					currentWaypoint.MicroSeconds = microSeconds;
					currentWaypoint.NumScans = numScansSincePrevWaypoint;
					currentWaypoint.ScanLineNumber = scanLineNumber;
					// Position of this record's timestamp, 8 bytes back from the current offset.
					currentWaypoint.Position = file.Position - TIMESTAMP_SIZE;

					currentWaypointNumber++;
					waypoints.Add( currentWaypoint );//Add this waypoint to the list, and make a new one.
					currentWaypoint = new Waypoint( DateTime.Now );
					numScansSincePrevWaypoint = 0;

					// Boundaries stay on a fixed 10 s grid from the first timestamp, not from this
					// record's time.
					nextWaypointMinTimeStamp =
						nextWaypointMinTimeStamp.AddSeconds( WAYPOINT_TIME_SPAN_SECONDS );
					//increment time for next waypoint
					for( int sTime = 0; sTime < TOPO_NUM_TIME_SCALES; sTime++ )
					{
						// Restarts the per-waypoint row counters so the next waypoint's lines
						// begin at each scale's first row.
						CurrentWaypointSpectralScan[ sTime ] = 0;
					}
				}

				for( int amp = 0; amp < 84; amp++ )
				{
					try
					{
						amplitude[ amp ] = reader.ReadSByte();
					}
					catch( EndOfStreamException )
					{
						break;
					}
					currentAccumulativeAmplitude[ amp ] += amplitude[ amp ];
					totalAccumulativeAmplitude[ amp ] += amplitude[ amp ];
					if( amplitude[ amp ] > currentWaypoint.SegmentMaxAmplitude[ amp ] )
					{
						currentWaypoint.SegmentMaxAmplitude[ amp ] = amplitude[ amp ];
					}
					if( amplitude[ amp ] > currentMaxAmplitude[ amp ] )
					{
						currentMaxAmplitude[ amp ] = amplitude[ amp ];
					}
					// Occurrence bin is amplitude + 100, so -100 dBm counts in bin 0.
					currentWaypoint.Occurences[ amp,
						( amplitude[ amp ] + 100 ) ]++;
				}
				// skip the delimiter byte
				try
				{
					// The delimiter byte is discarded; a record missing it at the end is not
					// counted.
					reader.ReadSByte();
				}
				catch( EndOfStreamException )
				{
					break;
				}
				// Counters advance only after a complete record.
				numScansSincePrevWaypoint++;
				scanLineNumber++;
				// Only scales with a starting row (0-4) are stored per waypoint here.
				for( int s = 0; ( s < SPECTRAL_NUM_TIME_SCALES ); s++ )
				{
					if( StartingWaypointSpectralScan[ s ] >= 0 )  // stop @ -1
					{
						for( int x = 0; x < 84; x++ )
						{
							if( SpectralMaxHistory[ s, 0, x ] < amplitude[ x ] )
								SpectralMaxHistory[ s, 0, x ] = amplitude[ x ];
							SpectralCumulativeAmplitude[ s, x ] += amplitude[ x ];
						}
						SpectralNumScans[ s ]++;
						TimeSpan tsTest = ts1 - SpectralScanLineStartTime[ s ];//timespan

						if( tsTest >= SpectralTimeSpan[ s ] )
						{
							// Within one to two spans the start moves by exactly one span to stay
							// on the grid; after a longer gap it jumps to this scan. With 1 s
							// lines starting at 10.0 s, a scan at 11.3 s moves the start to 11.0
							// s; one at 13.4 s moves it to 13.4 s.
							if( tsTest < SpectralTimeSpan[ s ].Add( SpectralTimeSpan[ s ] ) )
								SpectralScanLineStartTime[ s ] += SpectralTimeSpan[ s ];
							else SpectralScanLineStartTime[ s ] = ts1;

							// Take cumulative and determine the average 
							// and max value for each freq.
							for( int x = 0; x < 84; x++ )
							{
								// Row in the waypoint for this line, e.g. the third 500 ms line
								// goes to row 50 + 2 = 52.
								int waypointLine = StartingWaypointSpectralScan[ s ] +
									CurrentWaypointSpectralScan[ s ];
								if( SpectralNumScans[ s ] > 0 )
								{
									// Integer division truncates toward zero: a sum of -8050 over
									// 100 scans stores -80.
									currentWaypoint.SpectralAverageHistory[
										waypointLine, x ] = SpectralCumulativeAmplitude[ s, x ] /
										SpectralNumScans[ s ];
								}
								else //should never happen
								{
									currentWaypoint.SpectralAverageHistory[
										waypointLine, x ] = -100;
								}
								currentWaypoint.SpectralMaxHistory[ StartingWaypointSpectralScan[ s ] +
									CurrentWaypointSpectralScan[ s ], x ]
									= SpectralMaxHistory[ s, 0, x ];

								SpectralCumulativeAmplitude[ s, x ] = 0;
								SpectralMaxHistory[ s, 0, x ] = -100;
							}// for
							SpectralNumScans[ s ] = 0;
							CurrentWaypointSpectralScan[ s ]++;
						}
					} // if consider this time scale for the current waypoint
				}// for
			}// while - no more scans to pull from file

			// Rewind so playback starts reading at the first record.
			file.Seek( NUM_BYTES_IN_HEADER, SeekOrigin.Begin );  // rewind file
			readPosition = file.Position;  // now set for reading data for playback
			// currentWaypointNumber was incremented once per appended waypoint, so it equals the
			// last index.
			lastWaypointNumber = currentWaypointNumber;
			currentWaypointNumber = 0;
			// Fresh waypoint at the first record's time for the playback model to fill.
			currentWaypoint = new Waypoint( firstTimeStamp );//clear for new data
			fileEndTime = ts1;
			fileTimeSpan = fileEndTime - fileStartTime;
			realStartTime = DateTime.Now;
			// Prefetch the first time stamp for next waypoint
			if( waypoints.Count > 1 )
			{
				// In playback the next boundary is waypoint 1's time, so UpdateViewModel advances
				// currentWaypointNumber as records reach each waypoint.
				nextWaypointMinTimeStamp =
					( ( Waypoint )waypoints[ 1 ] ).TimeStamp;
			}
		}

		/// <summary>
		/// Endless loop on the shuttle thread. While playing a file, it applies the buffered packet
		/// to the model and reads the next one. It then drains the ring buffer: each scan is
		/// written when recording, then either fed to the model when live or only added to
		/// realTimeWaypoint while older data is viewed. Finally it sleeps to pace playback, or 70
		/// ms between live polls, and 200 ms while not playing.
		/// </summary>
		private void DataShuttle()
		{
			bool firstStart = true;
			realStartTime = DateTime.Now;
			endOfFile = false;
			TimeSpan waitTime;
			DateTime tempTS;
			sbyte[] sending = new sbyte[ 84 ];

			while( true )
			{
				if( isPlaying )
				{
					if( !liveData )
					{
						// Loads the first record and anchors the playback clock so that record's
						// time maps to now.
						if( firstStart )
						{
							fileSemaphore.WaitOne();
							ReadDataPacket( packet );
							fileSemaphore.Release();
							firstStart = false;
							segmentStartTime = packet.TimeStamp - ( DateTime.Now - realStartTime );
						}
						// In a live stream, reaching the end of recorded data jumps to the last
						// waypoint, which switches back to live; a plain file simply stops
						// playing.
						if( endOfFile )
						{
							if( realTimeDataStream )
							{
								endOfFile = false;
								FinalizeSkip( lastWaypointNumber );
								continue;
							}
							isPlaying = false;
							continue;
						}
						dataSemaphore.WaitOne();
						// liveData is checked again under the lock because a skip on another
						// thread can switch to live in between.
						if( !liveData )
							UpdateViewModel( packet.TimeStamp, packet.Amplitude, false );
						dataSemaphore.Release();

						fileSemaphore.WaitOne();
						if( !liveData ) ReadDataPacket( packet );
						fileSemaphore.Release();
					}
					while( processTail != processHead )
					{// until queued data gets caught up on.
						processSemaphore.WaitOne();
						// Advances the tail before reading, mirroring the producer, which advances
						// the head before writing.
						processTail++;
						processTail %= PROCESS_ARRAY_SIZE;
						tempTS = toProcessTimeStamp[ processTail ];
						ts1 = DateTime.Now;
						// Copied so the slot can be refilled by the producer once the semaphore is
						// released.
						sending = ( sbyte[] )toProcessAmplitude[ processTail ].Clone();
						testSpan = DateTime.Now - ts1;
						processSemaphore.Release();

						if( writable )
						{ // Write .sdf
							try
							{
								// Whole seconds since Epoch and milliseconds times 1000, so the
								// microsecond field carries millisecond precision: 1000.345 s
								// gives 1000 and 345000.
								TimeSpan msSpan = tempTS - Epoch;
								uint Upper = ( uint )msSpan.TotalSeconds;
								uint Lower = ( uint )( msSpan.Milliseconds * 1000 );

								fileSemaphore.WaitOne();
								// Seeks to the write offset because playback reads may have moved
								// the shared position.
								file.Seek( writePosition, SeekOrigin.Begin );
								writer.Write( FlipEndian( Upper ) ); // time stamp
								writer.Write( FlipEndian( Lower ) );// microseconds

								for( int x = 0; x < 84; x++ )
								{
									writer.Write( sending[ x ] ); //Amp
								}
								// Each record ends with a -97 delimiter byte after the 84
								// amplitudes.
								writer.Write( ( sbyte )( -97 ) );
								//  Delimiter;
								writePosition = file.Position;
								fileSemaphore.Release();
							}
							catch( ObjectDisposedException )
							{ // Lost stream
								fileSemaphore.Release();
								return;
							}
							totalScansInFile++;
						}
						// While viewing older data of a live stream, incoming scans only extend
						// realTimeWaypoint so live history keeps being indexed.
						if( liveData )
						{
							dataSemaphore.WaitOne();
							UpdateViewModel( tempTS, sending, true );
							dataSemaphore.Release();
						}
						else
						{//Just record new waypoints.
							UpdateRealTimeWaypoint( tempTS, sending );
						}
					}// while - queue caught up on

					if( !liveData )
					{
						// Sync to real time playback of data, loaded from file..
						waitTime = packet.TimeStamp - segmentStartTime -
							( DateTime.Now - realStartTime ) - minInterPacketTimeSpan;
						if( waitTime > TimeSpan.Zero )
						{
							Thread.Sleep( waitTime );
						}
						else
						{
							Thread.Sleep( 0 );
						}
					}
					else
					{// Otherwise scans are arriving quick, reduce polling of queue
						// With 19 usable slots per 70 ms poll, scans arriving faster than about
						// 271 per second are dropped by AddSpectrumScan.
						Thread.Sleep( 70 );
					}
				}
				else
				{ // not playing now.. nothing to do but wait
					Thread.Sleep( 200 );
				}
			}
		}

		// setup the model from real time descriptor scans
		// UpdateViewModel() does from file scans
		#region Real Time Input

		public void AddSpectrumScan( DateTime timeStamp, sbyte[] amplitude,
			int minScanFrequency, int maxScanFrequency )
		{
			// Full when the head is one slot behind the tail; the scan is dropped without notice.
			// The frequency range arguments play no part.
			if( ( processHead + 1 ) % PROCESS_ARRAY_SIZE == processTail )
			{
				// don't write to shared resource with complete queue
				return;
			}
			processSemaphore.WaitOne();
			processHead++;
			processHead %= PROCESS_ARRAY_SIZE;
			toProcessTimeStamp[ processHead ] = timeStamp;
			// Copied so the caller can reuse its array.
			toProcessAmplitude[ processHead ] = ( sbyte[] )amplitude.Clone();
			processSemaphore.Release();
		}

		/// <summary>
		/// Used while a live stream is viewed at an older position: adds incoming scans to
		/// realTimeWaypoint and the live totals without touching the view models, and appends a
		/// waypoint at each boundary so FinalizeSkip can return to live with up-to-date history.
		/// </summary>
		public void UpdateRealTimeWaypoint( DateTime timeStamp, sbyte[] amplitude )
		{
			realTimeWaypoint.NumScans++;
			realTimeWaypoint.ScanLineNumber++;
			for( int amp = 0; amp < 84; amp++ )
			{
				realTimeAccumulativeAmplitude[ amp ] += amplitude[ amp ];
				if( amplitude[ amp ] > realTimeMaxAmplitude[ amp ] )
				{
					realTimeMaxAmplitude[ amp ] = amplitude[ amp ];
				}
				realTimeWaypoint.Occurences[ amp,
					( amplitude[ amp ] + 100 ) ]++;
			}
			if( timeStamp >= nextWaypointMinTimeStamp )
			{
				int amp;
				for( amp = 0; amp < 84; amp++ )
				{
					// ScanLineNumber carries across waypoints, so this averages every live scan so
					// far.
					realTimeWaypoint.TotalAverageAmplitude[ amp ] =
						( float )realTimeAccumulativeAmplitude[ amp ] / ( float )
						realTimeWaypoint.ScanLineNumber;
					realTimeWaypoint.TotalMaxAmplitude[ amp ] = realTimeMaxAmplitude[ amp ];
				}
				// writePosition is where the next record will be written, which is where this
				// waypoint's segment ends.
				realTimeWaypoint.Position = writePosition;
				realTimeWaypoint.TimeStamp = timeStamp;
				waypoints.Add( realTimeWaypoint );
				lastWaypointNumber++;
				int oldScanLineNumber = realTimeWaypoint.ScanLineNumber;
				realTimeWaypoint = new Waypoint( DateTime.Now );
				// Carries the scan total into the next waypoint.
				realTimeWaypoint.ScanLineNumber = oldScanLineNumber;
				// Boundaries are anchored to realStartTime: after waypoint 3 the next closes at
				// realStartTime + 40 s.
				nextWaypointMinTimeStamp = realStartTime.AddSeconds(
					( lastWaypointNumber + 1 ) * WAYPOINT_TIME_SPAN_SECONDS );
			}
		}
		#endregion

		#region Playback  Waypoint Data to Panels (logic)
       
		// Adds the amplitude data from a single scan to the total model
		// This method in used in playback & live real time imports
		// and therefore it brings flexibility to the UI thread support of
		// live and playback.
		private void UpdateViewModel( DateTime timeStamp, sbyte[] amplitude,
			bool liveData )
		{
			// update the waypoint segment data
			if( liveData ) // differentiate realTime from replay.
			{
				// Applies one scan to the planar, topo and spectral models and closes a waypoint
				// when its boundary is reached. Only live scans bump waypoint counts and
				// occurrences; in playback the waypoints from BuildWaypoints already hold them.
				currentWaypoint.NumScans++;
				currentWaypoint.ScanLineNumber++;
			}
			currentWaypoint.TimeStamp = timeStamp;
			planarNumScans++;

			for( int amp = 0; amp < 84; amp++ )
			{
				accumulativeAmplitude[ amp ] += amplitude[ amp ];
				// Running average: after scans of -80 and -90, the sum -170 over 2 gives -85.
				AverageAmplitude[ amp ] = ( float )accumulativeAmplitude[ amp ] /
					( float )planarNumScans;
				if( amplitude[ amp ] > MaxAmplitude[ amp ] )
				{
					MaxAmplitude[ amp ] = amplitude[ amp ];
				}
				// When the view has drawn, the latest scan replaces CurrentAmplitude; otherwise
				// each bin keeps the highest value since the last draw, so peaks between frames
				// are not lost.
				if( planarViewDrawn )
				{
					CurrentAmplitude[ amp ] = amplitude[ amp ];
				}
				else if( amplitude[ amp ] > CurrentAmplitude[ amp ] )
				{
					CurrentAmplitude[ amp ] = amplitude[ amp ];
				}
			}

			// Stays false until PlanarViewDrawn is set true again.
			planarViewDrawn = false;
			viewsToUpdate |= 1; // turns on planar bit

			// update Topo data
			if( liveData ) // livedata from realTime scans / playback are mutually exclusive
				for( int amp = 0; amp < 84; amp++ )
				{
					// update the waypoint segment data
					int data = amplitude[ amp ] + 100; // -100 dBm maps to 0
					// Topo bin is amplitude + 100, with -100 dBm in bin 0.
					currentWaypoint.Occurences[ amp, data ]++;
				}

			// Every topo scale counts the scan; old waypoints leave each window at waypoint
			// boundaries below.
			for( int timeScale = 0; timeScale < TOPO_NUM_TIME_SCALES; timeScale++ )
			{
				for( int amp = 0; amp < 84; amp++ )
				{
					TopoOccurences[ timeScale, amp,
						amplitude[ amp ] + 100 ]++;
				}
				topoNumScans[ timeScale ]++;
			}
			viewsToUpdate = ( byte )( viewsToUpdate | 2 ); // turns on topo bit

			// Real & Non-Real time Spectral data accumulation
			for( int s = 0; s < SPECTRAL_NUM_TIME_SCALES; s++ )
			{
				for( int x = 0; x < 84; x++ )
				{
					// Open line keeps the per-bin maximum of its scans.
					if( SpectralMaxHistory[ s, SpectralCurrentScanIndex[ s ], x ] <
						amplitude[ x ] )
						SpectralMaxHistory[ s, SpectralCurrentScanIndex[ s ], x ] =
							amplitude[ x ];
					SpectralCumulativeAmplitude[ s, x ] += amplitude[ x ];
				}// for
				SpectralNumScans[ s ]++;

				TimeSpan tsTest = timeStamp - SpectralScanLineStartTime[ s ];

				// The open line has lasted its full span and closes; the start time advances as in
				// BuildWaypoints.
				if( tsTest >= SpectralTimeSpan[ s ] )
				{ // dispalying another line
					if( tsTest < SpectralTimeSpan[ s ].Add( SpectralTimeSpan[ s ] ) )
						SpectralScanLineStartTime[ s ] += SpectralTimeSpan[ s ];
					else SpectralScanLineStartTime[ s ] = timeStamp;

					// Take cumulative and determine the average for each freq.
					if( SpectralNumScans[ s ] > 0 )
					{
						for( int x = 0; x < 84; x++ )
						{
							// Integer average cast to sbyte before storing.
							SpectralAverageHistory[ s, SpectralCurrentScanIndex[ s ], x ] =
								( sbyte )( SpectralCumulativeAmplitude[ s, x ] /
								SpectralNumScans[ s ] );
							SpectralCumulativeAmplitude[ s, x ] = 0;
						}	// for
						SpectralNumScans[ s ] = 0;
					}
					// Only the displayed scale raises the spectral bit.
					if( SpectralTimeScale == s )
					{ //redrawing scan line
						viewsToUpdate |= 4; // turns on spectrum bit
					}
					SpectralCompletedScanIndex[ s ] = SpectralCurrentScanIndex[ s ];

					SpectralCurrentScanIndex[ s ]++;// increment to draw next one.
					if( SpectralCurrentScanIndex[ s ] >= SPECTRAL_NUM_SCAN_LINES )
					{
						SpectralHasLooped[ s ] = true;// bec endpoint looped.
						SpectralCurrentScanIndex[ s ] = 0;// start over
					}
					// Prepare for next iteration
					for( int x = 0; x < 84; x++ )
					{
						// The new open line is primed to -100 for its max; its average row keeps
						// its old value until the line closes.
						SpectralMaxHistory[ s,
							SpectralCurrentScanIndex[ s ], x ] = -100;
					}
				} // spectral
			}// for
			// Time to write Waypoint
			if( timeStamp >= nextWaypointMinTimeStamp )
			{
				// Kept so the scan total carries into the next waypoint.
				int scanLineNumber = currentWaypoint.ScanLineNumber;
				if( liveData )
				{
					for( int amp = 0; amp < 84; amp++ )
					{
						// Live waypoints take the planar totals since the last clear or skip.
						currentWaypoint.TotalAverageAmplitude[ amp ] = AverageAmplitude[ amp ];
						currentWaypoint.TotalMaxAmplitude[ amp ] = MaxAmplitude[ amp ];
					}
					currentWaypoint.Position = writePosition;
					waypoints.Add( currentWaypoint );

					lastWaypointNumber++;
					// Same anchored grid as UpdateRealTimeWaypoint, so both paths agree on the
					// next boundary.
					nextWaypointMinTimeStamp = realStartTime.AddSeconds(
						( lastWaypointNumber + 1 ) * WAYPOINT_TIME_SPAN_SECONDS );
					for( int sT = 0; sT < SPECTRAL_NUM_TIME_SCALES; sT++ )
					{
						CurrentWaypointSpectralScan[ sT ] = 0;
					}
				}
				else // playback from file
				{ 
					// Playback: the next boundary is 10 s past the current waypoint's time;
					// currentWaypointNumber advances at the end of this block.
					nextWaypointMinTimeStamp =
						( ( Waypoint )waypoints[ currentWaypointNumber ] ).TimeStamp.AddSeconds( 10 );
				}
				// New waypoint starts at this scan's time.
				currentWaypoint = new Waypoint( timeStamp );
				if( liveData )
					realTimeWaypoint = currentWaypoint;
				currentWaypoint.ScanLineNumber = scanLineNumber;

				// if the head waypoint is past the tail - throw away topo data
				topoHeadWaypointNumber = currentWaypointNumber;

				// When the head is more than span waypoints past the tail, the tail waypoint's
				// occurrences and scans are subtracted and the tail moves up by one. Span 60, head
				// 61, tail 0: waypoint 0 is removed and the tail becomes 1.
				for( int nTimeTopoClock = 0; nTimeTopoClock < TOPO_NUM_TIME_SCALES;
					nTimeTopoClock++ )
				{ // drops off the tail
					if( topoHeadWaypointNumber - topoTailWaypointNumber[ nTimeTopoClock ] >
						topoWaypointSpan[ nTimeTopoClock ] )
					{
						for( int amp = 0; amp < 84; amp++ )
						{
							for( int iHeight = 0; iHeight < 55; iHeight++ )
							{
								TopoOccurences[ nTimeTopoClock, amp, iHeight ] -=
									( ( Waypoint )waypoints[
									topoTailWaypointNumber[ nTimeTopoClock ] ] ).Occurences[ amp, iHeight ];
							}
						}
						topoNumScans[ nTimeTopoClock ] -= ( ( Waypoint )waypoints[
							topoTailWaypointNumber[ nTimeTopoClock ] ] ).NumScans;
						topoTailWaypointNumber[ nTimeTopoClock ]++;
					}
				}
				currentWaypointNumber++;
			}
		}

		/// <summary>
		/// Polls on its own background thread; the delegates run on this thread. The bits are
		/// copied and cleared before the call, so bits set during the callback are kept for the
		/// next pass.
		/// </summary>
		private void UpdateViews()
		{
			while( true )
			{
				if( dataUpdate != null && viewsToUpdate != 0 )
				{
					byte whatChanged = viewsToUpdate;
					viewsToUpdate = 0;
					dataUpdate( whatChanged );
				}
				Thread.Sleep( 1000 / maxFramesPerSecond );
			}
		}
		#endregion

		#region  View Data Clear Methods
		//
		// Reset data based upon key presses.
		//
		// PLANAR KEY is hit
		public void ClearPlanarData()
		{
			// Resets the planar sums, max and average under the data lock; CurrentAmplitude keeps
			// its values.
			dataSemaphore.WaitOne();
			for( int amp = 0; amp < 84; amp++ )
			{
				accumulativeAmplitude[ amp ] = 0;
				MaxAmplitude[ amp ] = -97;
				AverageAmplitude[ amp ] = -97;
			}
			planarNumScans = 0;
			dataSemaphore.Release();
		}
		//TOPO
		public void ClearTopoData()
		{
			dataSemaphore.WaitOne();
			// Replaces the topo arrays with zeroed ones; topoHeadWaypointNumber is unchanged.
			TopoOccurences = new int[ TOPO_NUM_TIME_SCALES, 84, 55 ];
			topoNumScans = new int[ TOPO_NUM_TIME_SCALES ];
			// Waypoints up to the open one were counted before the clear, so the window restarts
			// after it.
			for( int t = 0; t < TOPO_NUM_TIME_SCALES; t++ )
			{
				topoTailWaypointNumber[ t ] = currentWaypointNumber + 2;
			}
			dataSemaphore.Release();
		}
		//SPECTRAL
		public void ClearSpectralData()
		{
			// Resets every scale to an empty history with lines starting at the current waypoint's
			// time.
			dataSemaphore.WaitOne();
			for( int spectral = 0; spectral < SPECTRAL_NUM_TIME_SCALES;
				spectral++ )
			{
				SpectralCurrentScanIndex[ spectral ] = 0;
				SpectralCompletedScanIndex[ spectral ] = -1;
				SpectralScanLineStartTime[ spectral ] = currentWaypoint.TimeStamp;
				SpectralNumScans[ spectral ] = 0;
				SpectralHasLooped[ spectral ] = false;
				// Initialize SpectralMaxHistory & SpectralAverageHistory
				for( int scan = 0; scan < SPECTRAL_NUM_SCAN_LINES; scan++ )
				{
					for( int x = 0; x < 84; x++ )
					{
						// -100 so the next scan wins every max comparison; averages are zeroed.
						SpectralMaxHistory[ spectral, scan, x ] = -100;
						SpectralAverageHistory[ spectral, scan, x ] = 0;
					}
				}
			}

			for( int spectral = 0; spectral < SPECTRAL_NUM_TIME_SCALES;
				spectral++ )
			{
				for( int i = 0; i < 84; i++ )
				{
					SpectralCumulativeAmplitude[ spectral, i ] = 0;
				}
			}
			dataSemaphore.Release();
		}
		#endregion

		#region Delegate (methods)
		public void AddDataDelegate( DataUpdateDelegate newDelegate )
		{
			// Combines into the multicast delegate invoked by UpdateViews.
			dataUpdate += newDelegate;
		}

		public void RemoveDataDelegate( DataUpdateDelegate oldDelegate )
		{
			dataUpdate -= oldDelegate;
		}
		#endregion

		#region Seek/Skip Logic
		public bool SkipToBeginning()
		{
			// Waypoint 0 is the start of data in both live and file mode.
			FinalizeSkip( 0 );
			return ( true );
		}

		public bool SkipToEnd()
		{
			// The last waypoint; in a live stream FinalizeSkip treats it as going live.
			FinalizeSkip( waypoints.Count - 1 );
			return ( true );
		}
		// incremental Forwarding/Rewind Mode
		public bool SkipFromCurrentPosition( int seconds )
		{
			// While live there is nothing ahead, so forward skips are refused.
			if( liveData && seconds > 0 ) return false;
			// Integer division truncates toward zero: -25 s moves back 2 waypoints, while +5 s
			// moves 0 and returns false.
			int newWaypointNumber = currentWaypointNumber + seconds /
				WAYPOINT_TIME_SPAN_SECONDS;
			if( newWaypointNumber < 0 )
			{
				newWaypointNumber = 0;
			}
			else if( newWaypointNumber > lastWaypointNumber )
			{
				newWaypointNumber = lastWaypointNumber;
			}
			if( newWaypointNumber == currentWaypointNumber ) return false;
			FinalizeSkip( newWaypointNumber );
			return ( true );
		}

		public bool SkipToPercent( float percentage )
		{
			// percentage is taken as a fraction: 0.5 of a 1000 s file rounds to waypoint 50.
			// FinalizeSkip caps values above the last index.
			int newWaypointNumber = ( int )Math.Round(
				fileTimeSpan.TotalSeconds * percentage / 10 );
			if( newWaypointNumber == currentWaypointNumber )
			{
				return ( false );
			}
			FinalizeSkip( newWaypointNumber );
			return ( true );
		}

		// *** Syncs a timestamp in dataSource to a waypoint.
		public bool SkipToTime( DateTime newTimeStamp )
		{
			// Times before the file start are clamped to the start; 125 s in maps to waypoint 12.
			TimeSpan currentTimeSpan = newTimeStamp - fileStartTime;
			if( currentTimeSpan < TimeSpan.Zero )
				currentTimeSpan = TimeSpan.Zero;
			int newWaypointNumber = ( int )currentTimeSpan.TotalSeconds /
				10;
			if( newWaypointNumber == currentWaypointNumber )
				return ( false );
			FinalizeSkip( newWaypointNumber );
			return ( true );
		}

		/// <summary>
		/// Moves the model to a waypoint and rebuilds planar, topo and spectral state from the
		/// waypoint list. Both semaphores are held throughout, data first then file.
		/// </summary>
		private void FinalizeSkip( int newWaypointNumber )
		{
			int scanIndex;
			dataSemaphore.WaitOne();
			fileSemaphore.WaitOne();
			// Requests past the end are capped to the last waypoint index.
			currentWaypointNumber = waypoints.Count - 1;
			if( newWaypointNumber <= currentWaypointNumber )
			{
				currentWaypointNumber = newWaypointNumber;
			}
			// Three cases: returning to live at the last waypoint, leaving live for older data, or
			// moving between points in recorded data.
			if( realTimeDataStream &&
				currentWaypointNumber == lastWaypointNumber )
			{ // go to live
				liveData = true;
				// Resumes filling the live waypoint and restores the live totals set aside when
				// live was left.
				currentWaypoint = realTimeWaypoint;
				for( int amp = 0; amp < 84; amp++ )
				{
					accumulativeAmplitude[ amp ] = realTimeAccumulativeAmplitude[ amp ];
					MaxAmplitude[ amp ] = realTimeMaxAmplitude[ amp ];
				}
			}
			else if( realTimeDataStream && liveData )
			{
				// middle of realtime stream skip
				liveData = false;
				// While live, currentWaypoint is the live waypoint, so it and the live totals are
				// set aside here.
				realTimeWaypoint = currentWaypoint;
				currentWaypoint = ( ( Waypoint )waypoints[ currentWaypointNumber ] );
				for( int amp = 0; amp < 84; amp++ )
				{
					realTimeAccumulativeAmplitude[ amp ] = accumulativeAmplitude[ amp ];
					realTimeMaxAmplitude[ amp ] = MaxAmplitude[ amp ];
				}
			}
			else
			{        // from file to file skipping
				liveData = false;
				currentWaypoint = ( ( Waypoint )waypoints[ currentWaypointNumber ] );
			}
			// ReadDataPacket reads nothing while endOfFile is set, so it must be cleared before
			// the read below.
			if( !realTimeDataStream &&
				currentWaypointNumber < lastWaypointNumber )
			{
				endOfFile = false;
			}

			readPosition = currentWaypoint.Position;
			// readPosition is the file position of the current waypoint
			if( !liveData )
			{

				// Loads the first record at the waypoint so the shuttle applies it next.
				file.Seek( readPosition, SeekOrigin.Begin );
				endOfFile = !ReadDataPacket( packet );
				readPosition = file.Position;
				if( !realTimeDataStream )
				{
					nextWaypointMinTimeStamp =
						currentWaypoint.TimeStamp.AddSeconds( WAYPOINT_TIME_SPAN_SECONDS );
				}

			}

			// Planar totals come from the waypoint's stored totals over all earlier scans.
			planarNumScans = currentWaypoint.ScanLineNumber;

			if( !( realTimeDataStream && liveData ) )
			{
				for( int amp = 0; amp < 84; amp++ )
				{
					MaxAmplitude[ amp ] = currentWaypoint.TotalMaxAmplitude[ amp ];
					AverageAmplitude[ amp ] = currentWaypoint.TotalAverageAmplitude[ amp ];
					// Sum recovered from the average: -80.5 over 200 scans gives -16100.
					accumulativeAmplitude[ amp ] = ( int )( currentWaypoint.TotalAverageAmplitude
						[ amp ] * planarNumScans );
				}

			}

			// Recalculate Topo data
			topoHeadWaypointNumber = currentWaypointNumber;
			// Each topo window becomes waypoints max(0, head - span) through head inclusive.
			TopoOccurences = new int[ TOPO_NUM_TIME_SCALES, 84, 55 ];
			for( int t = 0; t < TOPO_NUM_TIME_SCALES; t++ )
			{
				if( topoHeadWaypointNumber < topoWaypointSpan[ t ] )
				{
					topoTailWaypointNumber[ t ] = 0;
				}
				else
				{
					topoTailWaypointNumber[ t ] =
						topoHeadWaypointNumber - topoWaypointSpan[ t ];
				}
				topoNumScans[ t ] = 0;
				for( scanIndex = topoTailWaypointNumber[ t ];
					scanIndex <= topoHeadWaypointNumber; scanIndex++ )
				{
					Waypoint wp = ( Waypoint )waypoints[ scanIndex ];
					for( int amp = 0; amp < 84; amp++ )
					{
						for( int i = 0; i < 55; i++ )
						{
							TopoOccurences[ t, amp, i ] += wp.Occurences[ amp, i ];
						}
					}
					topoNumScans[ t ] += wp.NumScans;
				}
				// In a live stream, scans of the open live waypoint are added on top.
				if( realTimeDataStream && liveData )
				{
					for( int amp = 0; amp < 84; amp++ )
					{
						for( int i = 0; i < 55; i++ )
						{
							TopoOccurences[ t, amp, i ] += realTimeWaypoint.Occurences[ amp, i ];
						}
					}
					topoNumScans[ t ] += realTimeWaypoint.NumScans;
				}// if..
			} // for
			// Rebuild the spectral history for each time scale
			for( int s = 0; s < SPECTRAL_NUM_TIME_SCALES; s++ )
			{
				// Look-back is 800 lines divided by lines per waypoint: 16 × 50, 40 × 20, 80 × 10,
				// 160 × 5, 400 × 2, 800 × 1, while 2400 and 4800 give 800 lines of 3 and 6
				// waypoints.
				int startWaypointNumber;
				switch( s )
				{
				case 0:
					startWaypointNumber = currentWaypointNumber - 16;
					break;
				case 1:
					startWaypointNumber = currentWaypointNumber - 40;
					break;
				case 2:
					startWaypointNumber = currentWaypointNumber - 80;
					break;
				case 3:
					startWaypointNumber = currentWaypointNumber - 160;
					break;
				case 4:
					startWaypointNumber = currentWaypointNumber - 400;
					break;
				case 5:
					startWaypointNumber = currentWaypointNumber - 800;
					break;
				case 6:
					startWaypointNumber = currentWaypointNumber - 2400;
					break;
				case 7:
					startWaypointNumber = currentWaypointNumber - 4800;
					break;
				default:
					startWaypointNumber = -1;//dummmy
					break;
				}
				if( startWaypointNumber < 0 )
				{
					startWaypointNumber = 0;
				}
				Waypoint wp = ( Waypoint )waypoints[ startWaypointNumber ];
				int targetIndex = 0;
				// Walks waypoints from start + 1 through the current one, writing lines from index
				// 0.
				while( startWaypointNumber < currentWaypointNumber )
				{
					switch( s )
					{
					case 0:
						startWaypointNumber++;
						wp = ( Waypoint )waypoints[ startWaypointNumber ];

						for( int y = 0; y < 50; y++ )
						{
							// Only rows whose first-bin average is below -45 are copied; rows
							// never filled stay at 0 and are skipped. The 200 ms scale uses rows
							// 0-49.
							if( wp.SpectralAverageHistory[ y, 0 ] < -45 )
							{
								for( int x = 0; x < 84; x++ )
								{
									SpectralAverageHistory[ s,
										targetIndex, x ] = wp.SpectralAverageHistory[ y, x ];
									SpectralMaxHistory[ s,
										targetIndex, x ] = wp.SpectralMaxHistory[ y, x ];
								}
								targetIndex++;
							}
						}
						break;
					case 1:
						startWaypointNumber++;
						wp = ( Waypoint )waypoints[ startWaypointNumber ];
						// 500 ms lines use rows 50-69.
						for( int y = 50; y < 70; y++ )
						{
							if( wp.SpectralAverageHistory[ y, 0 ] < -45 )
							{
								for( int x = 0; x < 84; x++ )
								{
									SpectralAverageHistory[ s,
										targetIndex, x ] = wp.SpectralAverageHistory[ y, x ];
									SpectralMaxHistory[ s,
										targetIndex, x ] = wp.SpectralMaxHistory[ y, x ];
								}
								targetIndex++;
							}
						}
						break;
					case 2:
						startWaypointNumber++;
						wp = ( Waypoint )waypoints[ startWaypointNumber ];
						// 1 s lines use rows 70-79.
						for( int y = 70; y < 80; y++ )
						{
							if( wp.SpectralAverageHistory[ y, 0 ] < -45 )
							{
								for( int x = 0; x < 84; x++ )
								{
									SpectralAverageHistory[ s,
										targetIndex, x ] = wp.SpectralAverageHistory[ y, x ];
									SpectralMaxHistory[ s,
										targetIndex, x ] = wp.SpectralMaxHistory[ y, x ];
								}
								targetIndex++;
							}
						}
						break;
					case 3:
						startWaypointNumber++;
						wp = ( Waypoint )waypoints[ startWaypointNumber ];
						// 2 s lines use rows 80-84.
						for( int y = 80; y < 85; y++ )
						{
							if( wp.SpectralAverageHistory[ y, 0 ] < -45 )
							{
								for( int x = 0; x < 84; x++ )
								{
									SpectralAverageHistory[ s,
										targetIndex, x ] = wp.SpectralAverageHistory[ y, x ];
									SpectralMaxHistory[ s,
										targetIndex, x ] = wp.SpectralMaxHistory[ y, x ];
								}
								targetIndex++;
							}
						}
						break;
					case 4:
						startWaypointNumber++;
						wp = ( Waypoint )waypoints[ startWaypointNumber ];
						// 5 s lines use rows 85-86.
						for( int y = 85; y < 87; y++ )
						{
							if( wp.SpectralAverageHistory[ y, 0 ] < -45 )
							{
								for( int x = 0; x < 84; x++ )
								{
									SpectralAverageHistory[ s,
										targetIndex, x ] = wp.SpectralAverageHistory[ y, x ];
									SpectralMaxHistory[ s,
										targetIndex, x ] = wp.SpectralMaxHistory[ y, x ];
								}
								targetIndex++;
							}
						}
						break;
					case 5:
						startWaypointNumber++;
						wp = ( Waypoint )waypoints[ startWaypointNumber ];
						// 10 s lines: one waypoint per line, taken from its segment average and
						// max.
						for( int x = 0; x < 84; x++ )
						{
							SpectralAverageHistory[ s, targetIndex, x ] =
								( int )wp.SegmentAverageAmplitude[ x ];
							SpectralMaxHistory[ s, targetIndex, x ] =
								wp.SegmentMaxAmplitude[ x ];
						}
						targetIndex++;
						break;

					case 6:
						// 30 s lines: three waypoints per line, averaged by weighting each segment
						// average with its scan count.
						SpectralScanLineStartTime[ s ] = wp.TimeStamp;
						startWaypointNumber++;
						wp = ( Waypoint )waypoints[ startWaypointNumber ];
						for( int x = 0; x < 84; x++ )
						{
							SpectralCumulativeAmplitude[ s, x ] =
								( int )wp.SegmentAverageAmplitude[ x ] * ( int )wp.NumScans;
							SpectralMaxHistory[ s, targetIndex, x ] =
								wp.SegmentMaxAmplitude[ x ];
						}
						SpectralNumScans[ s ] = wp.NumScans;
						for( int y = 1; y < 3; y++ )
						{
							startWaypointNumber++;
							// Stops grouping at the current waypoint, leaving a partial last line.
							if( startWaypointNumber > currentWaypointNumber )
							{
								break;
							}
							wp = ( Waypoint )waypoints[ startWaypointNumber ];
							for( int x = 0; x < 84; x++ )
							{
								SpectralCumulativeAmplitude[ s, x ] +=
									( int )wp.SegmentAverageAmplitude[ x ] * ( int )wp.NumScans;
								if( wp.SegmentMaxAmplitude[ x ] > SpectralMaxHistory[ s, targetIndex, x ] )
									SpectralMaxHistory[ s, targetIndex, x ] = wp.SegmentMaxAmplitude[ x ];
							}
							SpectralNumScans[ s ] += wp.NumScans;
						}
						for( int x = 0; x < 84; x++ )
						{
							// Weighted average: -80 over 100 scans and -90 over 50 give (-8000 -
							// 4500) / 150 = -83.
							SpectralAverageHistory[ s, targetIndex, x ] =
								SpectralCumulativeAmplitude[ s, x ] / SpectralNumScans[ s ];
						}
						targetIndex++;
						break;
					case 7:
						// 60 s lines: six waypoints per line, built the same way as the 30 s
						// lines.
						SpectralScanLineStartTime[ s ] = wp.TimeStamp;
						startWaypointNumber++;
						wp = ( Waypoint )waypoints[ startWaypointNumber ];
						for( int x = 0; x < 84; x++ )
						{
							SpectralCumulativeAmplitude[ s, x ] =
								( int )wp.SegmentAverageAmplitude[ x ] * ( int )wp.NumScans;
							SpectralMaxHistory[ s, targetIndex, x ] =
								wp.SegmentMaxAmplitude[ x ];
						}
						SpectralNumScans[ s ] = wp.NumScans;
						for( int y = 1; y < 6; y++ )
						{
							startWaypointNumber++;
							if( startWaypointNumber > currentWaypointNumber )
							{
								break;
							}
							wp = ( Waypoint )waypoints[ startWaypointNumber ];
							for( int x = 0; x < 84; x++ )
							{
								SpectralCumulativeAmplitude[ s, x ] +=
									( int )wp.SegmentAverageAmplitude[ x ] * ( int )wp.NumScans;
								if( wp.SegmentMaxAmplitude[ x ] > SpectralMaxHistory[ s, targetIndex, x ] )
									SpectralMaxHistory[ s, targetIndex, x ] = wp.SegmentMaxAmplitude[ x ];
							}
							SpectralNumScans[ s ] += wp.NumScans;
						}
						for( int x = 0; x < 84; x++ )
						{
							SpectralAverageHistory[ s, targetIndex, x ] =
								SpectralCumulativeAmplitude[ s, x ] / SpectralNumScans[ s ];
						}
						targetIndex++;
						break;
					}
				}
				// minus one for the next after the last spectral scan line.
				if( targetIndex > 1 )
				{
					// Last line written; with fewer than two lines, index 0 is reported.
					SpectralCompletedScanIndex[ s ] = targetIndex - 1;
				}
				else
				{
					SpectralCompletedScanIndex[ s ] = 0;
				}
				if( targetIndex >= SPECTRAL_NUM_SCAN_LINES )
				{
					// Wraps the next-line index and marks the scale as looped.
					targetIndex %= SPECTRAL_NUM_SCAN_LINES;
					SpectralHasLooped[ s ] = true;
				}
				else
				{
					SpectralHasLooped[ s ] = false;
				}
				SpectralCurrentScanIndex[ s ] = targetIndex;
				if( s <= 4 )
				{
					// Scales 0-4 restart their open line at the current waypoint's time with empty
					// sums; scales 5-7 keep the sums and start time from their last grouped
					// waypoint.
					SpectralScanLineStartTime[ s ] = currentWaypoint.TimeStamp;

					for( int i = 0; i < 84; i++ )
					{
						SpectralCumulativeAmplitude[ s, i ] = 0;
					}
					SpectralNumScans[ s ] = 0;
				}

			}
			// Update display
			viewsToUpdate = 7;
			// All three view bits were set just above; this also asks for a full spectrogram
			// redraw.
			RedrawSpectrogram = true;

			if( realTimeDataStream )
			{
				// Live stream: shifts segmentStartTime so the waypoint's time maps to now, keeping
				// realStartTime, which anchors the live waypoint grid.
				segmentStartTime = currentWaypoint.TimeStamp - ( DateTime.Now - realStartTime );
			}
			else
			{
				// Recorded file: restarts the playback clock at the waypoint.
				segmentStartTime = currentWaypoint.TimeStamp;
				realStartTime = DateTime.Now;
			}
			fileSemaphore.Release();
			dataSemaphore.Release();
		}
		#endregion

		private string currentTimeToString()
		{
			// Slashes and colons are replaced by underscores, so the result contains no path
			// separators or colons.
			string currentTime = DateTime.Now.ToString();
			currentTime = currentTime.Replace( '/', '_' );
			currentTime = currentTime.Replace( ':', '_' );
			return currentTime;
		}
		#region Property Acccessors
		/// <summary>
		/// Scans in the topo window of the selected scale.
		/// </summary>
		public int TopoNumScans { get { return topoNumScans[ TopoTimeScale ]; } }

		public bool IsRealTimeStream { get { return ( realTimeDataStream ); } }

		public bool IsRecording { get { return ( writable ); } }

		public bool IsPlaying
		{
			get { return ( isPlaying ); }
			set
			{
				// Repeated sets have no effect, so the clock is re-anchored only on a real change.
				if( isPlaying == value )
				{
					return;
				}
				isPlaying = value;
				if( isPlaying )
				{
					// Resuming re-anchors the playback clock at the current waypoint, so the
					// paused time does not count toward pacing.
					segmentStartTime = currentWaypoint.TimeStamp;
					realStartTime = DateTime.Now;
				}
			}
		}

		public bool IsLive { get { return ( liveData ); } }

		public bool RedrawSpectrogram
		{
			set { redrawSpectrogram = value; }
			get { return ( redrawSpectrogram ); }
		}

		public bool PlanarViewDrawn
		{
			// Set true once the planar view has drawn, so the next scan replaces CurrentAmplitude
			// instead of taking its max.
			set { planarViewDrawn = value; }
			get { return ( planarViewDrawn ); }
		}

		public int MaxFramesPerSecond
		{
			get { return ( maxFramesPerSecond ); }
			// Also stored in Preferences.
			set { maxFramesPerSecond = value; Preferences.MaxFramesPerSecond = value; }
		}
		#endregion
		#region Time accessors
		public DateTime CurrentTime { get { return ( currentWaypoint.TimeStamp ); } }

		public TimeSpan CurrentElapsedTime
		{
			get
			{
				// A live stream not being recorded measures from realStartTime; otherwise time is
				// measured from fileStartTime.
				if( realTimeDataStream && !writable )
				{
					return ( currentWaypoint.TimeStamp - realStartTime );
				}
				else
				{
					return ( currentWaypoint.TimeStamp - fileStartTime );
				}
			}
		}

		public TimeSpan TotalElapsedTime
		{
			get
			{
				// A live stream grows with the wall clock; a file has its fixed span.
				if( realTimeDataStream )
				{
					return ( DateTime.Now - realStartTime );
				}
				else
				{
					return fileTimeSpan;
				}
			}
		}

		public DateTime StartTime
		{
			get
			{
				// Same choice of start as CurrentElapsedTime.
				if( realTimeDataStream && !writable )
				{
					return ( realStartTime );
				}
				return ( fileStartTime );
			}
		}

		public DateTime EndTime
		{
			get
			{
				// A live stream ends now; a file ends at its last record.
				if( realTimeDataStream )
				{
					return ( DateTime.Now );
				}
				else
				{
					return ( fileEndTime );
				}
			}
		}
		#endregion

		#region File Support:
		/// <summary>
		/// Reads the record at readPosition into packet and advances readPosition past it. Returns
		/// false and sets endOfFile when the timestamp cannot be read; once endOfFile is set it
		/// returns false without reading until the flag is cleared.
		/// </summary>
		bool ReadDataPacket( DataPacket packet )
		{
			// read a packet from the active file.
			if( endOfFile )
			{
				return ( false );
			}

			bool ok = true;
			byte[] amp;
			try
			{
				file.Seek( readPosition, SeekOrigin.Begin );
				packet.Seconds = FlipEndian( reader.ReadUInt32() );
				packet.MicroSeconds = FlipEndian( reader.ReadUInt32() );
			}
			catch( Exception )
			{
				endOfFile = true;
				ok = false;
			}
			if( !endOfFile )
			{
				// 85 bytes: 84 amplitudes plus the delimiter, which is not copied.
				amp = reader.ReadBytes( 85 );
				for( int i = 0; i < 84; i++ )
				{
					packet.Amplitude[ i ] = ( sbyte )amp[ i ];
				}
				readPosition = file.Position;
			}
			return ( ok );
		}

		// Opens a scan file for recording or playback
		public bool OpenFile( string fileName, bool newFile )
		{
			// Opens a new file for recording, writing its header, or an existing one for playback;
			// either way readPosition is left at the first record. fileSemaphore is held while the
			// stream is replaced and is released even if opening throws, in which case the
			// exception propagates.
			endOfFile = false;
			// Short name is the text after the last backslash.
			string[] temp = fileName.Split( new char[] { '\\' } );
			fileShortName = temp[ temp.Length - 1 ];
			fileSemaphore.WaitOne();
			try
			{
			if( newFile )
			{	 // Init output file to record*.sdf  (writefile)
				// OpenOrCreate keeps an existing file's length; writing starts at offset 0.
				file = new FileStream( fileName,
				FileMode.OpenOrCreate,
				FileAccess.ReadWrite );
				writer = new BinaryWriter( file );
				reader = new BinaryReader( file );

				// Writes the header in big-endian format.
				writer.Write( FlipEndian( FILE_VERSION ) );// 4 bytes
				writer.Write( FlipEndian( DEVICE_VERSION ) );//2 bytes
				writer.Write( FlipEndian( ( ushort )NUM_WAYPOINTS ) );//2 bytes
				writer.Write( FlipEndian( START_FREQUENCY ) ); // 4 bytes
				writer.Write( FlipEndian( END_FREQUENCY ) );// 4 bytes

				// skip the first 8816 bytes for header info
				file.Seek( NUM_BYTES_IN_HEADER, SeekOrigin.Begin );
				writePosition = file.Position;
				readPosition = file.Position;
				fileStartTime = DateTime.Now;
			}
			else
			{	// Init input file  - read in
				file = new FileStream( fileName,
					FileMode.Open,
					FileAccess.Read );
				// Read-only, so no writer is created.
				reader = new BinaryReader( file );
				// skip the first 8816 bytes for header info
				file.Seek( NUM_BYTES_IN_HEADER, SeekOrigin.Begin );
				currentWaypointNumber = 0;
				readPosition = file.Position;
			}

			writable = newFile;
			}
			finally
			{
				fileSemaphore.Release();
			}

			return ( true );
		}

		public void CloseFile()
		{
			// Closes under the file lock; a shuttle write after this throws and ends the shuttle
			// thread.
			fileSemaphore.WaitOne();
			if( reader != null ) reader.Close();
			if( writer != null ) writer.Close();
			if( file != null ) file.Close();
			writable = false;
			fileSemaphore.Release();
		}
		#endregion

		#region Bit Manipulation
		/// <summary>
		/// Reverses byte order: 0x11223344 becomes 0x44332211. File fields are big-endian, while
		/// BinaryReader and BinaryWriter use little-endian.
		/// </summary>
		private uint FlipEndian( uint input )
		{
			uint temp = ( input & 0xFF ) << 24;
			temp |= ( ( input & 0xFF00 ) << 8 );
			temp |= ( input & 0xFF0000 ) >> 8;
			temp |= input >> 24;
			return ( temp );
		}

		private ushort FlipEndian( ushort input )
		{
			// 0x1234 becomes 0x3412.
			ushort temp = ( ushort )( ( input & 0xFF ) << 8 );
			temp |= ( ushort )( ( input >> 8 ) & 0xFF );
			return ( temp );
		}
		#endregion
		#region WiSpyData Datapacket Class
		// DataPacket
		private class DataPacket
		{
			/// <summary>
			/// One file record: 84 amplitudes and the raw timestamp fields.
			/// </summary>
			public sbyte[] Amplitude;
			private uint seconds;
			private uint microSeconds;
			private bool timeStampSet;
			private DateTime timeStamp;

			public DataPacket()
			{
				Amplitude = new sbyte[ 84 ];
			}

			public DataPacket( uint seconds, uint microSeconds )
			{
				Amplitude = new sbyte[ 84 ];
				this.seconds = seconds;
				this.microSeconds = microSeconds;
			}

			public uint Seconds
			{
				get { return ( seconds ); }
				// Setting either time field clears the cached DateTime so TimeStamp is rebuilt on
				// the next read.
				set
				{
					seconds = value;
					timeStampSet = false;
				}
			}

			public uint MicroSeconds
			{
				get { return ( microSeconds ); }
				set
				{
					microSeconds = value;
					timeStampSet = false;
				}
			}

			public DateTime TimeStamp
			{
				get
				{
					if( !timeStampSet )
					{
						// Microseconds are truncated to whole milliseconds.
						timeStamp = Epoch.AddSeconds( seconds );
						timeStamp = timeStamp.AddMilliseconds( microSeconds / 1000 );
						timeStampSet = true;
					}
					return ( timeStamp );
				}
				set
				{
					timeStamp = value;
				}
			}
		}
		#endregion
		#region WiSpyData Waypoint Class
		// Waypoint
		private class Waypoint
		{
			/// <summary>
			/// Room for the 87 rows used by scales 0-4.
			/// </summary>
			public const int NUM_SPECTRAL_SCANS = 88;
			public long position;
			/// <summary>
			/// Scans before this waypoint in the file; for live waypoints, the running total
			/// carried between waypoints.
			/// </summary>
			public int ScanLineNumber;
			uint seconds;
			uint microSeconds;
			DateTime time;
			bool timeStampSet;
			/// <summary>
			/// Scans in this waypoint's segment; topo windows add and subtract it.
			/// </summary>
			public int NumScans;
			public float[] TotalAverageAmplitude;
			public int[] TotalMaxAmplitude;
			public float[] SegmentAverageAmplitude;
			public int[] SegmentMaxAmplitude;
			// counts per frequency bin and amplitude (index 0 = -100 dBm)
			public int[,] Occurences;

			/// <summary>
			/// Rows grouped per scale as given by StartingWaypointSpectralScan; unfilled rows stay
			/// 0.
			/// </summary>
			public int[,] SpectralAverageHistory;
			public int[,] SpectralMaxHistory;
			/// <summary>
			/// Derives the seconds and microsecond fields from the DateTime, keeping millisecond
			/// precision.
			/// </summary>
			public Waypoint( DateTime timeStamp )
			{
				TotalAverageAmplitude = new float[ 84 ];
				TotalMaxAmplitude = new int[ 84 ];
				SegmentAverageAmplitude = new float[ 84 ];
				SegmentMaxAmplitude = new int[ 84 ];
				Occurences = new int[ 84, 55 ];

				for( int i = 0; i < 84; i++ )
				{
					TotalMaxAmplitude[ i ] = -100;
					SegmentMaxAmplitude[ i ] = -100;
				}
				SpectralMaxHistory = new int[ NUM_SPECTRAL_SCANS, 84 ];
				SpectralAverageHistory = new int[ NUM_SPECTRAL_SCANS, 84 ];
				time = timeStamp;
				TimeSpan span = ( time - Epoch );
				seconds = ( uint )span.TotalSeconds;
				microSeconds = ( uint )span.Milliseconds * 1000;
				timeStampSet = true;
			}

			/// <summary>
			/// The DateTime is not set here; timeStampSet stays false, so TimeStamp is computed
			/// from the fields.
			/// </summary>
			public Waypoint( uint seconds, uint microSeconds )
			{
				this.seconds = seconds;
				this.microSeconds = microSeconds;
				TotalAverageAmplitude = new float[ 84 ];
				TotalMaxAmplitude = new int[ 84 ];
				SegmentAverageAmplitude = new float[ 84 ];
				SegmentMaxAmplitude = new int[ 84 ];
				Occurences = new int[ 84, 55 ];

				SpectralMaxHistory = new int[ NUM_SPECTRAL_SCANS, 84 ];
				SpectralAverageHistory = new int[ NUM_SPECTRAL_SCANS, 84 ];

				for( int i = 0; i < 84; i++ )
				{
					TotalMaxAmplitude[ i ] = -100;
					SegmentMaxAmplitude[ i ] = -100;
				}
			}

			public long Position
			{
				get { return ( position ); }
				set { position = value; }
			}

			public uint Seconds
			{
				get { return ( seconds ); }
				set
				{
					seconds = value;
					timeStampSet = false;
				}
			}

			public uint MicroSeconds
			{
				get { return ( microSeconds ); }
				set
				{
					microSeconds = value;
					timeStampSet = false;
				}
			}

			public DateTime TimeStamp
			{
				get
				{
					// Rebuilt from the fields after Seconds or MicroSeconds changed.
					if( !timeStampSet )
					{
						time = Epoch.AddSeconds( seconds );
						time = time.AddMilliseconds( microSeconds / 1000 );
						timeStampSet = true;
					}
					return ( time );
				}
				set
				{
					// Keeps the fields consistent with the new DateTime, storing milliseconds
					// times 1000.
					time = value;
					TimeSpan span = ( time - Epoch );
					seconds = ( uint )span.TotalSeconds;
					microSeconds = ( uint )span.Milliseconds * 1000;
					timeStampSet = true;
				}
			}
		}
		#endregion
	}
}
