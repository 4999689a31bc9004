using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Threading;

using RalnoVan.Core.IO;
using RalnoVan.Utils;
using RalnoVan.WiSpy;

namespace Chanalyzer
{
	/// <summary>
	/// All the Chanalyzer Data. Everything is inside this class -
	/// I figure it makes life easier.
	/// </summary>
	public partial class ApplicationModel
	{
		// Time between updates to ViewableDataBounds.
		private static TimeSpan LiveHeadMaxGapTimeSpan = TimeSpan.FromSeconds(1);
		private static TimeSpan ViewableBoundsAdjustPeriod = TimeSpan.FromSeconds(5);
		private static TimeSpan MIN_SPECTRAL_SCAN_TIMESPAN = TimeSpan.FromMilliseconds(500);

		// Maximum number of spectral lines to maintain.
		public const int MAX_SPECTRAL_LINES_IN_LIST = 600;

		private const int FileHeaderLength = 34;
		private const int TimeStampLength = 8;
		private const int PAUSE_TAIL_TOLERANCE_NUM_TICKS = 2500000;
		private const int ThreadTimeout = 2000;

		/// <summary>
		/// Notification when SweepData are done processing for the model.
		/// </summary>
		public event DataBoundsChangedHandler ViewableDataBoundsChanged;

		/// <summary>
		/// Notification when the time being viewed changes in the file.
		/// </summary>
		public event TimeChangedHandler ViewTimesChanged;

		/// <summary>
		/// Notification when the time file bounds change in the file.
		/// </summary>
		public event TimeChangedHandler FileTimesChanged;

		/// <summary>
		/// Notification when spectral lines are added.
		/// </summary>
		public event SpectralDataAddedHandler SpectralDataAdded;
		public event SpectralDataResetHandler SpectralDataReset;
		public event PlaySpeedChangedHandler PlaySpeedChanged;
		public event TimeFrameResetHandler TimeFrameResetEvent;

		/// <summary>
		/// Notification that a note has been added.
		/// </summary>
		public event EventHandler<NoteEventArgs> NoteAddedEvent;

		/// <summary>
		/// How often to publish updates. We can't update the GUI more often than ~10 Hz, and updates can be quite expensive for a low
		/// play speed (we need to rescan the spectral data each time we update). To insure the GUI stays snappy, don't update the model
		/// more often than once every _updateFrequency; we'll do more data in one go.
		/// </summary>
		private TimeSpan _updateFrequency = TimeSpan.FromMilliseconds(250);

		/// <summary>
		/// Monitor file changes and acts accordingly.
		/// </summary>
		private Thread _fileThread;
		private Mutex viewDataLock = new Mutex();

		/// <summary>
		/// Data concerning time-bounds being viewed and in the file.
		/// </summary>
		private TimeControl timeControl;

		/// <summary>
		/// Hood up the appropriate file for data retrieval.
		/// </summary>
		private Stream _file;

		/// <summary>
		/// Reads the header and sweeps from the file.
		/// </summary>
		private BinaryReader _reader;

		// Name of file being viewed.
		private string _fileName;
		private Speed _desiredPlaySpeed = Speed.Play;
		private DateTime _desiredViewHeadTime = DateTime.MinValue;
		private DateTime _desiredViewTailTime = DateTime.MinValue;

		// The timespan of the spectral scan.  I.e., the amount of time it takes for an entire sweep from start to finish.
		private TimeSpan _spectralScanTimeSpan = MIN_SPECTRAL_SCAN_TIMESPAN;
		private float _noiseFloorPointOccurrencesPerSweep = 1;
		private DateTime _lastNoiseFloorUpdate = DateTime.MinValue;

		private DateTime _segmentFileHeadTime;
		private DateTime _segmentRealStartTime;
		private TimeSpan _realTimeClockAdjustment;
		private long _fileViewNextSweepPosition = 0;
		private long _fileViewOldestSweepPosition = 0;
		private bool _isAtEnd;
		private Speed _currentSpeed;
		private bool _liveHead;
		private int _sweepsInView = 0;

		private uint[,] topoData;
		private List<SpectralLine> spectralList;
		private SpectralLine _headSpectralLine;
		private SpectralLine _tailSpectralLine;

		// The RSSI of the current (most recent) sweep.
		private ushort[] currentRssi;

		// A maximum value is computed per point.
		private ushort[] maxRssi;

		// Flags telling whether or not the entire topo needs to be checked to obtain
		// the correct maximum value
		private bool[] _checkMax;
		private ushort _amplitudePts = 1;

		// Power in mW for each RSSI value.
		private double[] _powerLookup;

		// Total power in mW in a point.
		private double[] _totalPower;

		// Average power in RSSI in a point - used for drawing.
		private float[] _averagePower;
		private int _currentMaxRssi = 0;
		private int _noiseFloor = 0;
		private object modelLock = new object();

		// Used for header information.
		private uint _fileVersion;
		private HardwareVersion _hardwareVersion;

		private float _freqOffsetMhz;
		private float _freqResMhz;
		private ushort _freqPts;

		private float _amplitudeOffset;
		private float _amplitudeRes;
		private long _startingNotePosition;
		private long _bytesInSweep;
		private FileType _fileType;

		private WaitHandle[] _waitProcessHandles;
		private ManualResetEvent _terminateEvent;
		private ManualResetEvent _clearTimeEvent;

		public enum Speed : int
		{
			Rewind4 = -4,
			Rewind3 = -3,
			Rewind2 = -2,
			Pause = 0,
			Play = 1,
			Fast2 = 2,
			Fast3 = 3,
			Fast4 = 4
		}

		public ApplicationModel(String fileName, FileType fileType)
		{
			this.timeControl = new TimeControl();
			this._fileName = fileName;
			this._fileType = fileType;

			IFile file = Singleton<FileManager>.Instance.FindFile(this._fileName);
			if (file != null)
			{
				this._file = file.CreateStream(false, true);

				if (this._file != null)
				{
					this._reader = new BinaryReader(this._file);

					// Wait for the file to have enough data in it to read.
					// This should not be encountered on regular WSUs as the file already has to exist prior to it being laoded.
					// This matters on the WSW where the file gets created and data populated asynchronously.
					// A recording never grows, so a short one is read as it is and fails below.
					while (this._file.Length < FileHeaderLength && this._fileType != FileType.Recording) { }

					// Retrieve the file version. Usually will be 0 in LS.
					this._fileVersion = (uint)IPAddress.NetworkToHostOrder((Int32)this._reader.ReadUInt32());

					// Retrieve the hardware version.
					ushort hardware = (ushort)IPAddress.NetworkToHostOrder((Int16)this._reader.ReadUInt16());
					switch (hardware)
					{
						case 1:
							this._hardwareVersion = HardwareVersion.WSPY_VERSION;
							break;
						case 2:
							this._hardwareVersion = HardwareVersion.MOTOROLA_VERSION;
							break;
						case 3:
							this._hardwareVersion = HardwareVersion.SPECTRUM_ANALYZER_VERSION;
							break;
						case 4:
							this._hardwareVersion = HardwareVersion.WI_SPY_2400;
							break;
						default:
							this._hardwareVersion = (HardwareVersion)hardware;
							break;
					}

					// Retrieve the frequency offset, resolution, and total frequency points.
					this._freqOffsetMhz = (float)((uint)IPAddress.NetworkToHostOrder((Int32)this._reader.ReadUInt32()))/1000;
					this._freqResMhz = (float)((uint)IPAddress.NetworkToHostOrder((Int32)this._reader.ReadUInt32()))/1000000;
					this._freqPts = (ushort)IPAddress.NetworkToHostOrder((Int16)this._reader.ReadUInt16());

					// Retrieve the amplitude offset, resolution, and the amplitude depth.
					this._amplitudeOffset = (float)IPAddress.NetworkToHostOrder((Int32)this._reader.ReadInt32())/1000;
					this._amplitudeRes = (float)IPAddress.NetworkToHostOrder((Int32)this._reader.ReadInt32())/1000;
					this._amplitudePts = (ushort)IPAddress.NetworkToHostOrder((Int16)this._reader.ReadUInt16());
					// A depth of 0 becomes 1 so the topo and lookup arrays are never empty.
					if (this._amplitudePts == 0)
					{
						this._amplitudePts = 1;
					}

					// Read the starting notes position.
					this._startingNotePosition = IPAddress.NetworkToHostOrder((Int64)this._reader.ReadInt64());
					// An out-of-range note offset is taken as "no notes"; data then runs to the
					// end of the file.
					if (this._startingNotePosition < FileHeaderLength || this._startingNotePosition > this._file.Length)
					{
						this._startingNotePosition = this._file.Length;
					}

					// Get bytes in a sweep.
					this._bytesInSweep = this._freqPts + 8;

					// Initialize the topographical map.
					topoData = new uint[_freqPts, _amplitudePts];
					maxRssi = new ushort[_freqPts];
					currentRssi = new ushort[_freqPts];
					_totalPower = new double[_freqPts];
					_averagePower = new float[_freqPts];
					_checkMax = new bool[_freqPts];

					// Initialize the spectral data list.
					this.spectralList = new List<SpectralLine>();

					// Setup the time control - because we can't use our internal functions yet (we're in the constructor), we'll read it manually.
					if (this._fileType == FileType.Recording)
					{
						// File starts where it says it does.
						this._file.Position = FileHeaderLength;
						uint seconds = (uint)IPAddress.NetworkToHostOrder((Int32)this._reader.ReadUInt32());
						uint microSeconds = (uint)IPAddress.NetworkToHostOrder((Int32)this._reader.ReadUInt32());
						this.timeControl.fileTailTime = SweepData.Epoch.AddSeconds(seconds).AddMilliseconds(microSeconds / 1000);

						// File ends (has data) where it says it does.
						this._file.Position = this._startingNotePosition - this._freqPts - TimeStampLength;
						seconds = (uint)IPAddress.NetworkToHostOrder((Int32)this._reader.ReadUInt32());
						microSeconds = (uint)IPAddress.NetworkToHostOrder((Int32)this._reader.ReadUInt32());
						this.timeControl.fileHeadTime = SweepData.Epoch.AddSeconds(seconds).AddMilliseconds(microSeconds / 1000);
					}

					// Start up the process thread. It will automatically grab the file header (already in memory) and cause events
					// telling you the times the file has and the initial data to be fired.
					this._terminateEvent = new ManualResetEvent(false);
					this._clearTimeEvent = new ManualResetEvent(false);
					this._waitProcessHandles = new WaitHandle[] { this._terminateEvent, this._clearTimeEvent };

					_powerLookup = new double[_amplitudePts];
					for (int i = 0; i < _amplitudePts; i++)
					{
						// Pre-computes mW per RSSI bin: 10^((offset + i*res)/10). Example: offset
						// -100, res 0.5, i = 40 gives 10^-8 mW.
						_powerLookup[i] = Math.Pow(10, (this._amplitudeOffset + (i * this._amplitudeRes)) / 10);
					}

					this._fileThread = new Thread(new ThreadStart(this.processData));
					this._fileThread.IsBackground = true;
					this._fileThread.Priority = ThreadPriority.Highest;
					this._fileThread.Start();
				}
			}
		}

		public void Close()
		{
			this._terminateEvent.Set();
			if (!this._fileThread.Join(ApplicationModel.ThreadTimeout))
			{
				this._fileThread.Abort();
				this._fileThread = null;
			}
			this._terminateEvent.Reset();
			this._file.Flush();
			this._file.Close();
		}

		public void ClearTimeFrame()
		{

			this._clearTimeEvent.Set();
		}
		#region proprties

		// Fields needed for sweeps and file.
		public TimeControl TimeControl
		{
			get
			{
				return this.timeControl;
			}
		}
		public float[] AveragePower
		{
			get
			{
				return this._averagePower;
			}
		}

		public double[] TotalPower
		{
			get
			{
				return this._totalPower;
			}
		}

		public ushort[] MaxRssi
		{
			get
			{
				return this.maxRssi;
			}
		}
		public ushort[] CurrentRssi
		{
			get
			{
				return this.currentRssi;
			}
		}

		public List<SpectralLine> SpectralList
		{
			get
			{
				return this.spectralList;
			}
		}
		public uint[,] TopoData
		{
			get
			{
				return this.topoData;
			}
		}

		public Speed PlaySpeed
		{
			get
			{
				return this._desiredPlaySpeed;
			}
			set
			{
				// Ignore fast play requests for live files.
				if (value <= Speed.Play || this._liveHead == false)
				{
					this._desiredPlaySpeed = value;
				}
			}
		}

		public String ShortFileName
		{
			get
			{
				string[] splitStr = this._fileName.Split('\\');
				return splitStr[splitStr.Length - 1];
			}
		}

		public UInt32 FileVersion
		{
			get
			{
				return this._fileVersion;
			}
		}
		public HardwareVersion HardwareVersion
		{
			get
			{
				return this._hardwareVersion;
			}
		}

		public FileType Type
		{
			get
			{
				return this._fileType;
			}
		}

		public float FreqOffsetMhz
		{
			get
			{
				return this._freqOffsetMhz;
			}
		}
		public float FreqResMhz
		{
			get
			{
				return this._freqResMhz;
			}
		}
		public ushort FreqPts
		{
			get
			{
				return this._freqPts;
			}
		}
		public int SweepsInView
		{
			get
			{
				return this._sweepsInView;
			}
		}

		public float AmplitudeOffset
		{
			get
			{
				return this._amplitudeOffset;
			}
		}

		public float AmplitudeRes
		{
			get
			{
				return this._amplitudeRes;
			}
		}

		public ushort AmplitudePts
		{
			get
			{
				return this._amplitudePts;
			}
		}


		public DateTime FileStartTime
		{
			get
			{
				return this.TimeControl.fileTailTime;
			}
		}

		public DateTime FileEndTime
		{
			get
			{
				if (this._fileType == FileType.Recording)
				{
					return this.TimeControl.fileHeadTime;
				}
				else if (DateTime.Now + this._realTimeClockAdjustment - this.TimeControl.fileHeadTime < ApplicationModel.LiveHeadMaxGapTimeSpan)
				{
					return this.TimeControl.fileHeadTime;
				}
				else
				{
					return DateTime.Now + this._realTimeClockAdjustment - ApplicationModel.LiveHeadMaxGapTimeSpan;
				}
			}
		}

		public String FileName
		{
			get
			{
				return this._fileName;
			}
		}

		/// <summary>
		/// Returns the time of the newest sweep in view.
		/// </summary>
		public DateTime ViewHeadTime
		{
			get
			{
				return this.TimeControl.viewHeadTime;
			}
		}

		public DateTime ViewTailTime
		{
			get
			{
				return this.TimeControl.viewTailTime;
			}
		}

		public bool TimeSpanLocked
		{
			get
			{
				return this.TimeControl.timeSpanLocked;
			}
			set
			{
				this.TimeControl.timeSpanLocked = value;
				this.AdjustPlayTailTime(this.TimeControl.viewTailTime);
			}
		}

		public long FileSize
		{
			get
			{
				if (this._file != null)
				{
					return this._file.Length;
				}
				else
				{
					return 0;
				}
			}
		}

		public TimeSpan TotalTime
		{
			get
			{
				return this.FileEndTime - this.TimeControl.fileTailTime;
			}
		}

		public TimeSpan ElapsedTime
		{
			get
			{
				return this.TimeControl.viewHeadTime - this.TimeControl.fileTailTime;
			}
		}

		public TimeSpan TimeInView
		{
			get
			{
				return this.TimeControl.viewHeadTime - this.TimeControl.viewTailTime;
			}
		}

		public TimeSpan SpectralScanTimeSpan
		{
			get
			{
				return this._spectralScanTimeSpan;
			}
		}

		public bool IsAtEnd
		{
			get
			{
				return this._isAtEnd;
			}
		}

		public float NoiseFloorPtOccPerSweep
		{
			get
			{
				return this._noiseFloorPointOccurrencesPerSweep;
			}
		}

		public float ActualSpeed
		{
			get
			{
				switch (this._currentSpeed)
				{
					case Speed.Rewind4:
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
				}
				return 0;
			}
		}

		/// <summary>
		/// Converts an RSSI to it's corresponding power based on
		/// our oscillators offset and resolution.
		/// </summary>
		/// <param name="rssi"></param>
		/// <returns></returns>
		public double RssiToPower(float rssi)
		{
			return Math.Pow(10, (this._amplitudeOffset + (rssi * this._amplitudeRes)) / 10);
		}

		/// <summary>
		/// Converts a power to its corresponding power in dbM.
		/// </summary>
		/// <param name="power"></param>
		/// <returns></returns>
		public float PowerToDbm(double power)
		{
			return (float)Math.Log10(power) * 10;
		}

		private float PowerToRssi(double power)
		{
			return ((((float)Math.Log10(power)) * 10) - this.AmplitudeOffset) / this.AmplitudeRes;
		}

		/// <summary>
		/// Converts an RSSI to it's corresponding dbM value.
		/// </summary>
		/// <param name="rssi"></param>
		/// <returns></returns>
		public float RssiToDbm(float rssi)
		{
			return (this._amplitudeOffset + (rssi * this._amplitudeRes));
		}

		/// <summary>
		/// Converts a dBM value to an RSSI.
		/// </summary>
		/// <param name="dBM"></param>
		/// <remarks>Warning, if the dbM is higher than you can stand, your RSSI
		/// will end up negative (wierd fudging going on in firmware).</remarks>
		/// <returns></returns>
		public float DbmToRssi(float dbm)
		{
			return (dbm - this._amplitudeOffset) / this._amplitudeRes;
		}

		/// <summary>
		/// Converts a point to its frequency in Mhz. Starts at 0.
		/// </summary>
		/// <param name="pt"></param>
		/// <returns></returns>
		public float PointToFrequency(int pt)
		{
			return this.FreqOffsetMhz + (pt * this.FreqResMhz);
		}

		public bool UnsavedRecording
		{
			get
			{
				return ((this._fileType == FileType.Device ||
						this._fileType == FileType.Network) &&
					this.TotalTime > Properties.Settings.Default.MinTimeSpanToSave);
			}
		}

		private long endOfDataPosition
		{
			get
			{
				if (this._fileType == FileType.Recording)
				{
					return this._startingNotePosition;
				}
				return this._file.Length;
			}
		}
		#endregion
		#region workers
		public bool UpdateNotesInRecording(NoteCollection notes)
		{
			bool success = true;
			if (notes.Modified)
			{
				success = false;
				IFile file = Singleton<FileManager>.Instance.FindFile(this._fileName);
				if (file != null && file.FileType == FileType.Recording)
				{
					try
					{
						Stream stream = file.CreateStream(false);
						if (stream != null)
						{
							BinaryReader reader = new BinaryReader(stream);
							BinaryWriter writer = new BinaryWriter(stream);

							// Offset 26 is the 8-byte note position field inside the 34-byte
							// header (4+2+4+4+2+4+4+2).
							stream.Position = 26;

							long startingNotePosition = IPAddress.NetworkToHostOrder((Int64)reader.ReadInt64());
							// An out-of-range note offset means the file has no notes yet; they
							// are appended after the sweep data and the header offset is set.
							if (startingNotePosition < FileHeaderLength || startingNotePosition > stream.Length)
							{
								startingNotePosition = stream.Length;
								stream.Position = 26;
								writer.Write(IPAddress.HostToNetworkOrder(startingNotePosition));
							}
							stream.Position = startingNotePosition;
							foreach (Note note in notes)
							{
								char[] str = note.Description.ToCharArray();
								writer.Write((Byte)ApplicationModel.NoteType.Bookmark);
								// The length field counts the 8-byte timestamp plus the
								// description characters.
								writer.Write((UInt16)IPAddress.HostToNetworkOrder((Int16)(str.Length + TimeStampLength)));
								TimeSpan timeStamp = note.TimeStamp - SweepData.Epoch;
								writer.Write((UInt32)IPAddress.HostToNetworkOrder((Int32)timeStamp.TotalSeconds));
								writer.Write((UInt32)IPAddress.HostToNetworkOrder((Int32)(timeStamp.Milliseconds * 1000)));
								writer.Write(note.Description.ToCharArray());
							}

							// Truncates any old notes that ran past the rewritten block.
							if (stream.Position != stream.Length)
							{
								stream.SetLength(stream.Position);
							}

							reader.Close();
							writer.Close();
							stream.Close();
							success = true;
						}
					}
					catch (UnauthorizedAccessException)
					{
					}
				}
			}
			return success;
		}


		public void AdjustPlayHeadTime(DateTime headTime, bool manageTail)
		{
			this._desiredViewHeadTime = headTime;

			if (manageTail && !this.TimeControl.timeSpanLocked && this.TimeControl.viewTailTime != this.TimeControl.fileTailTime)
			{
				this.AdjustPlayTailTime(headTime - this.TimeControl.viewTimeSpan);
			}
		}

		public void AdjustPlayTailTime(DateTime tailTime)
		{
			if (this.TimeControl.timeSpanLocked)
			{
				DateTime viewHead = this.TimeControl.viewHeadTime;
				if (this._desiredViewHeadTime != DateTime.MinValue)
				{
					viewHead = this._desiredViewHeadTime;
				}

				TimeSpan newTimeSpan = viewHead - tailTime;
				if (newTimeSpan.TotalSeconds != 0)
				{
					// A locked span is rounded down: under 5 s it becomes 5 s, under 5 min to
					// whole multiples of 5 s (e.g. 137 s becomes 135 s), otherwise to whole
					// minutes. A zero span is left as is.
					if (newTimeSpan.TotalSeconds < 5)
					{
						newTimeSpan = TimeSpan.FromSeconds(5);
					}
					else if (newTimeSpan.TotalMinutes < 5)
					{
						newTimeSpan = TimeSpan.FromSeconds((int)(newTimeSpan.TotalSeconds / 5) * 5);
					}
					else
					{
						newTimeSpan = TimeSpan.FromMinutes((int)newTimeSpan.TotalMinutes);
					}
				}
				this._desiredViewTailTime = viewHead - newTimeSpan;
			}
			else
			{
				this._desiredViewTailTime = tailTime;
			}
		}

		public void ReadNotesInRecording()
		{
			BinaryReader reader = null;
			IFile file = Singleton<FileManager>.Instance.FindFile(this._fileName);
			if (file != null)
			{
				Stream stream = file.CreateStream(false, true);
				try
				{
					reader = new BinaryReader(stream);

					// Reading is skipped when the note position equals the header length or the
					// stream length, which means the file has no notes.
					if (_startingNotePosition != FileHeaderLength && _startingNotePosition != stream.Length)
					{
						stream.Position = this._startingNotePosition;

						while (stream.Position < stream.Length - TimeStampLength - 3)
						{
							Byte type = reader.ReadByte();
							if (type == (int)ApplicationModel.NoteType.Bookmark)
							{
								int len = IPAddress.NetworkToHostOrder((Int16)(reader.ReadUInt16()));

								uint seconds = (uint)(IPAddress.NetworkToHostOrder((Int32)reader.ReadUInt32()));
								uint microSeconds = (uint)(IPAddress.NetworkToHostOrder((Int32)reader.ReadUInt32()));
								DateTime timeStamp = SweepData.Epoch.AddSeconds(seconds).AddMilliseconds(microSeconds / 1000);

								// The length field includes the 8-byte timestamp, so the
								// description is len - 8 characters.
								char[] desc = reader.ReadChars(len - 8);
								String descString = new String(desc);

								Note note = new Note(timeStamp, descString);
								this.OnNoteAdded(note);
							}
						}
					}
				}
				catch (Exception) { }
				finally
				{
					if (reader != null)
					{
						reader.Close();
					}
					if (stream != null)
					{
						stream.Close();
					}
				}
			}
		}
		#endregion

		#region pastToFuture

		private void resetTimeFrame(DateTime startTime)
		{
			startTime = SeekToTime(startTime);

			// File pointers are used to make look up more efficient during data collection.
			this._fileViewOldestSweepPosition = this._file.Position;
			this._fileViewNextSweepPosition = this._file.Position;

			// Clear spectral lines and start off new ones.
			this._headSpectralLine = new SpectralLine(startTime, this._freqPts);
			this._tailSpectralLine = new SpectralLine(startTime, this._freqPts);

			// Reset view tail time.
			this.TimeControl.viewTailTime = startTime;
			this.TimeControl.viewHeadTime = startTime;
			this._lastNoiseFloorUpdate = System.DateTime.MinValue;

			// Reset the view data - this wipes out all historical data and starts us off with a new frame.
			this.resetViewData();

			// Fire off the data resets and time changes.
			this.OnViewTimesChanged();
			this.OnSpectralDataReset();
			OnTimeFrameReset();
		}

		/// <summary>
		/// We hold 600 spectral points in our grid. Here, we figure out the optimal time span that a spectral line should represent.  We
		/// multiply our minimum time span by two until we get a time span at least 600 times larger than targetTimeSpan.
		/// </summary>
		private TimeSpan calculateOptimalSpectralScanTimeSpan(TimeSpan targetTimeSpan)
		{
			TimeSpan optimalSpanToUse = ApplicationModel.MIN_SPECTRAL_SCAN_TIMESPAN;
			// Doubles from 0.5 s until 600 lines cover the target. Example: a 20 min (1200 s)
			// target gives 0.5, 1, 2 s; 2 s * 600 = 1200 s stops the loop.
			while (optimalSpanToUse.TotalSeconds * ApplicationModel.MAX_SPECTRAL_LINES_IN_LIST < targetTimeSpan.TotalSeconds)
			{
				optimalSpanToUse += optimalSpanToUse;
			}
			return optimalSpanToUse;
		}

		private DateTime SeekToTime(DateTime desiredTime)
		{
			// Create the lower and upper bounds for our search.
			long lowerBound = 0;
			long upperBound = NumberOfSweeps() - 1;
			if (upperBound < 0)
			{
				// No complete sweep: the position is left at the first sweep and local time is
				// returned.
				SeekToSweep(0);
				return DateTime.Now;
			}

			// Binary search for the value.
			DateTime currentLabelTime;
			// Lower-bound search: finds the first sweep whose time is at or after desiredTime, or
			// the last sweep if none is.
			while (lowerBound < upperBound)
			{
				// Compute midpoint between upper and lower bounds.
				long mid = (lowerBound + upperBound) / 2;

				// Read the time at the mid point.
				SeekToSweep(mid);
				currentLabelTime = ReadTime();

				// Shift bounds to look at upper or lower half.
				if (currentLabelTime < desiredTime)
				{
					lowerBound = mid + 1;
				}
				else
				{
					upperBound = mid;
				}
			}

			// Go to the last position found - in the situation where the lower/upper bound were not
			// equal from the start, we need to go back to the last position.
			SeekToSweep(lowerBound);
			currentLabelTime = ReadTime();
			SeekToSweep(lowerBound);

			return currentLabelTime;
		}

		private DateTime ReadTime()
		{
			// grab the first uint of time in seconds, and the following uint in microseconds
			uint seconds = (uint)IPAddress.NetworkToHostOrder((Int32)this._reader.ReadUInt32());
			uint microSeconds = (uint)IPAddress.NetworkToHostOrder((Int32)this._reader.ReadUInt32());

			// add time values to the epoch to get a datetime object.
			DateTime lastTime = SweepData.Epoch.AddSeconds(seconds).AddMilliseconds(microSeconds / 1000);

			return lastTime;
		}

		private void SeekToSweep(long i)
		{
			long pos = FileHeaderLength + (i * (TimeStampLength + this._freqPts));
			this._file.Position = pos;
		}

		/// <summary>
		/// Computes the number of sweeps there are in the file.
		/// </summary>
		/// <returns></returns>
		private long NumberOfSweeps()
		{
			long i = (this._file.Length - FileHeaderLength) / (TimeStampLength + this._freqPts);
			return i;
		}

		private void adjustViewableRssiBounds()
		{
			// Start above any valid RSSI so the first average power read replaces it.
			float noiseFloor = this._amplitudePts;
			int maxRSSI = 0;
			for (int i = 0; i < this._freqPts; ++i)
			{
				if (this.AveragePower[i] < noiseFloor)
				{
					noiseFloor = this.AveragePower[i];
				}

				if (this.maxRssi[i] > maxRSSI)
				{
					maxRSSI = this.maxRssi[i];
				}
			}

			if ((this._noiseFloor != noiseFloor) ||
				maxRSSI != this._currentMaxRssi)
			{
				this._noiseFloor = (int)noiseFloor;
				uint hitsWithinSweep = 0;
				for (int i = 0; i < this._freqPts; ++i)
				{
					hitsWithinSweep += topoData[i, _noiseFloor];
				}
				// Average hits per sweep in the noise-floor bin across all points. Example: 300
				// hits over 100 sweeps gives 3.
				this._noiseFloorPointOccurrencesPerSweep = ((float)hitsWithinSweep) / this._sweepsInView;
				this._currentMaxRssi = maxRSSI;

				this.OnViewableDataBoundsChanged(this._noiseFloor, this._currentMaxRssi);
			}
		}

		/// <summary>
		/// Clears all data on a full frame reset. Synchronizes with the data
		/// lock.
		/// </summary>
		private void resetViewData()
		{
			// Reset view tail time, head time and sweep total
			this._sweepsInView = 0;

			this.SpectralList.Clear();

			// Assume goin to default settings, lock and clear out memory.
			lock (this.modelLock)
			{
				for (int i = 0; i < this._freqPts; ++i)
				{
					this.MaxRssi[i] = 0;
					this.CurrentRssi[i] = 0;
					this.TotalPower[i] = 0;
					this.AveragePower[i] = 0;
					for (int j = 0; j < this._amplitudePts; ++j)
					{
						this.TopoData[i, j] = 0;
					}
				}
			}
		}

		private void compressSpectralData()
		{
			// Merges line i with line i+1 and removes i+1, so Count shrinks as i grows and the
			// list ends at about half its size.
			for (int i = 0; i < SpectralList.Count - 1; ++i)
			{
				SpectralList[i].SweepsInLine += SpectralList[i + 1].SweepsInLine;
				for (int j = 0; j < this._freqPts; ++j)
				{
					SpectralList[i].TotalPower[j] += SpectralList[i + 1].TotalPower[j];
				}
				SpectralList[i].ComputeAveragePower(this._amplitudeOffset, this._amplitudeRes);

				SpectralList.RemoveAt(i + 1);
			}
			// Adjacent pairs were merged, so each remaining line now spans twice as long.
			this._spectralScanTimeSpan = this._spectralScanTimeSpan + this._spectralScanTimeSpan;
		}

		/// <summary>
		/// Thread process to monitor the file.
		/// </summary>
		private void processData()
		{
			// Polls until the file holds at least one complete sweep.
			while (this.NumberOfSweeps() == 0)
			{
				Thread.Sleep(100);
			}

			// Start at the beginning of the file.
			this._file.Position = FileHeaderLength;

			// First time stamp is the first thing in the file.
			uint seconds = (uint)IPAddress.NetworkToHostOrder((Int32)this._reader.ReadUInt32());
			uint microSeconds = (uint)IPAddress.NetworkToHostOrder((Int32)this._reader.ReadUInt32());

			// Seek back for our file properties.
			_file.Position = FileHeaderLength;

			// View starts off where the file starts.
			this._fileViewNextSweepPosition = this._file.Position;

			// There is only one sweep - the oldest and newest sweep are the same.
			this._fileViewOldestSweepPosition = this._fileViewNextSweepPosition;

			// Time of the most current sweep we have analyzed.
			this.TimeControl.viewHeadTime = SweepData.Epoch.AddSeconds(seconds).AddMilliseconds(microSeconds / 1000);

			// Get tail time in order to initialize timeControl fields.
			this.TimeControl.viewTailTime = this.TimeControl.viewHeadTime;

			this._segmentFileHeadTime = this.TimeControl.viewHeadTime;
			this.TimeControl.fileTailTime = this.TimeControl.viewHeadTime;
			if (this._fileType != FileType.Recording)
			{
				// This will be incorrect if we don't read the end-time from the file and update it.
				this.TimeControl.fileHeadTime = this.TimeControl.viewHeadTime;
			}

			// Fire off the new time controls.
			this.OnFileTimesChanged();

			// Remember what time it was when we read it.
			this._segmentRealStartTime = DateTime.Now;

			// We'll need to remember this for live files - gives us a reference point of the delta between real time and computer time.
			if (this._fileType != FileType.Recording)
			{
				// Offset between the recording clock and the local clock, taken at first read;
				// adding it to DateTime.Now estimates the current recorded time on a live file.
				this._realTimeClockAdjustment = this.TimeControl.fileTailTime - this._segmentRealStartTime;
			}

			// We can now initialize the spectral lines - we were waiting until we had the freqPts value.
			this._headSpectralLine = new SpectralLine(this.TimeControl.viewTailTime, this._freqPts);
			this._tailSpectralLine = new SpectralLine(this.TimeControl.viewTailTime, this._freqPts);

			if (this._fileType != FileType.Recording)
			{
				this._liveHead = true;
			}

			while (true)
			{
				// Wait for failure or termination.
				int waitVal = WaitHandle.WaitAny(this._waitProcessHandles, this._updateFrequency, false);

				// We terminated the process; time to die.
				if (waitVal == 0)
				{
					return;
				}
				else if (1 == waitVal)
				{
					// A clear request restarts the frame at the current head, discarding the
					// history before it.
					this.resetTimeFrame(this.TimeControl.viewHeadTime);
					this._clearTimeEvent.Reset();
					continue;
				}

				// Playhead.
				DateTime viewHeadEnd = this.TimeControl.viewHeadTime;
				DateTime viewTailEnd = this.TimeControl.viewTailTime;

				// Assume no time change option.
				bool timeChanged = false;

				// Have we changed the play headTime.
				if (this._desiredViewHeadTime != DateTime.MinValue)
				{
					viewHeadEnd = this._desiredViewHeadTime;
					timeChanged = true;

					// Update the desired bit.
					this._desiredViewHeadTime = DateTime.MinValue;

					// A jump within 1 s of the live file's end while playing forward resumes live
					// tracking at normal speed.
					if (this._fileType != FileType.Recording && viewHeadEnd > this.TimeControl.fileHeadTime - LiveHeadMaxGapTimeSpan && this._currentSpeed >= Speed.Play)
					{
						// Time change puts viewer at head - we are live and in sync again.
						this._liveHead = true;
						this.PlaySpeed = Speed.Play;
					}
					else
					{
						// Time change makes us move passed the live head if we are live... no more sync
						this._liveHead = false;
					}

					// If it is time span locked, it will do a relative seek.
					if (this.TimeControl.timeSpanLocked)
					{
						// With a locked span, the head is kept at least one span after the file
						// start.
						if (viewHeadEnd - this.TimeControl.viewTimeSpan < this.TimeControl.fileTailTime)
						{
							viewHeadEnd = this.TimeControl.fileTailTime + this.TimeControl.viewTimeSpan;
						}
						// With a locked span, a jump that takes the whole window outside the
						// current view is reset at the new tail; an overlapping jump moves
						// incrementally.
						if ((viewHeadEnd - this.TimeControl.viewTimeSpan) > this.TimeControl.viewHeadTime || viewHeadEnd < this.TimeControl.viewTailTime)
						{
							this.resetTimeFrame(viewHeadEnd - this.TimeControl.viewTimeSpan);
						}
					}
				}

				// Update playSpeed.
				if (this._currentSpeed != this._desiredPlaySpeed)
				{
					this._currentSpeed = this._desiredPlaySpeed;
					timeChanged = true;

					// Drop out of live sync unless we are playing forward.
					if (this.ActualSpeed < 1)
					{
						this._liveHead = false;
					}

					this.OnPlaySpeedChanged(this._currentSpeed);
				}

				// Desired tail time has changed (user set new time).
				if (this._desiredViewTailTime != DateTime.MinValue)
				{
					if (this.TimeControl.timeSpanLocked)
					{
						this.TimeControl.viewTimeSpan = this.TimeControl.viewHeadTime - this._desiredViewTailTime;
					}
					else
					{
						viewTailEnd = this._desiredViewTailTime;

						if (viewTailEnd > this.TimeControl.viewHeadTime)
						{
							this.resetTimeFrame(viewTailEnd);
						}
					}

					this._desiredViewTailTime = DateTime.MinValue;
				}

				// We might not read this value correctly if it's not perfectly aligned, but at worst it will miss a
				// sweep by a fractional amount, which will perfect.
				try
				{
					if (this._fileType != FileType.Recording)
					{
						// Align to the start of the newest complete sweep: the remainder of
						// (Length - header) over the sweep size is a partly written sweep. Example
						// with 100 points (108-byte sweeps), header 34, Length 400: remainder 366
						// % 108 = 42, so position = 400 - 108 - 42 = 250 = 34 + 2*108, i.e. the
						// third sweep.
						this._file.Position = this._file.Length - (TimeStampLength + this._freqPts) - ((this._file.Length - 34) % (TimeStampLength + this._freqPts));
						this.TimeControl.fileHeadTime = this.ReadTime();

						// If we are live, the view will always extend with the file.
						if (this._liveHead == true)
						{
							viewHeadEnd = this.TimeControl.fileHeadTime;
						}
					}
				}
				catch (EndOfStreamException)
				{
					// Never mind, head didn't update (yet).
					continue;
				}

				// Synchronously know whether we are at the end of the tape or reached the
				// head.
				if ((this.TimeControl.timeSpanLocked) && viewHeadEnd < this.TimeControl.viewHeadTime)
				{
					DateTime temptail = viewHeadEnd - this.TimeControl.viewTimeSpan;
					if (temptail < this.TimeControl.fileTailTime)
					{
						viewHeadEnd = this.TimeControl.fileTailTime + this.TimeControl.viewTimeSpan;
					}
				}

				// We need to adjust this initial time where the head time was initialized - mostly for live files, since they are not "constant".
				if (timeChanged)
				{
					// Re-anchor the playback clock whenever the head or the speed changes, so the
					// next advance is measured from the new position and speed.
					this._segmentFileHeadTime = viewHeadEnd;
					this._segmentRealStartTime = DateTime.Now;
				}

				// If file is not live, but we are playing at speed, update file at fixed rate
				if (!this._liveHead && viewHeadEnd == this.TimeControl.viewHeadTime && (int)this._currentSpeed != 0)
				{
					// Playback clock: head = segment start + real elapsed time * speed. At Fast3
					// (6x), 2 s of wall time moves the head 12 s; a negative speed moves it
					// backwards.
					viewHeadEnd = this._segmentFileHeadTime + TimeSpan.FromMilliseconds((DateTime.Now - this._segmentRealStartTime).TotalMilliseconds * this.ActualSpeed);
				}

				if (this.TimeControl.timeSpanLocked)
				{
					viewTailEnd = viewHeadEnd - this.TimeControl.viewTimeSpan;

					// Adjust for file tail.
					if (viewTailEnd < this.TimeControl.fileTailTime)
					{
						viewTailEnd = this.TimeControl.fileTailTime;
					}
					else if (this._currentSpeed == Speed.Pause)
					{
						//Stop jitter when less than 2500000 ticks.
						if (Math.Abs(this.TimeControl.viewTailTime.Ticks - viewTailEnd.Ticks) < PAUSE_TAIL_TOLERANCE_NUM_TICKS)
						{
							viewTailEnd = this.TimeControl.viewTailTime;
						}
					}
				}

				// Check if either head has changed or the tail time has changed.
				if (viewHeadEnd != this.TimeControl.viewHeadTime || viewTailEnd != this.TimeControl.viewTailTime)
				{
					// Change in time span.
					TimeSpan newTimeSpan = viewHeadEnd - viewTailEnd;

					// Check if we can drag data forward with velvet brush (avoid incrementally shifting through the spectral lines,
					// which would be very, very slow if we have to skip ahead more than 2/3 through our list of spectral lines).
					if (this.SpectralScanTimeSpan > MIN_SPECTRAL_SCAN_TIMESPAN)
					{
						// When the new view span is under a third of the spectral list's time
						// capacity, rebuild from scratch at a finer line span instead of stepping
						// sweep by sweep. Example: 2 s lines * 600 / 3 = 400 s; a 300 s span
						// rebuilds.
						if (newTimeSpan.TotalSeconds < this.SpectralScanTimeSpan.TotalSeconds * MAX_SPECTRAL_LINES_IN_LIST / 3)
						{
							this.resetViewData();
							this.OnSpectralDataReset();

							if (viewTailEnd != this.TimeControl.viewTailTime)
							{
								this.TimeControl.viewTailTime = this.SeekToTime(viewTailEnd);
								this._fileViewOldestSweepPosition = this._file.Position;
							}
							this.TimeControl.viewHeadTime = this.SeekToTime(this.TimeControl.viewTailTime);
							this._fileViewNextSweepPosition = this._file.Position;
							this._spectralScanTimeSpan = this.calculateOptimalSpectralScanTimeSpan(newTimeSpan);

							// Reset (discarding data) the two edge lines.
							this._headSpectralLine = new SpectralLine(this.TimeControl.viewTailTime, this._freqPts);
							this._tailSpectralLine = new SpectralLine(this.TimeControl.viewTailTime, this._freqPts);

							// No data no head change.
							this._isAtEnd = this.moveHead(viewHeadEnd);

							// The frame was rebuilt from the new tail, so moveTail,
							// finalizeProcessedData and the view-time event are skipped this pass.
							continue;
						}
					}

					if (viewTailEnd != this.TimeControl.viewTailTime)
					{
						this.moveTail(viewTailEnd);
					}

					if (viewHeadEnd != this.TimeControl.viewHeadTime)
					{
						this._isAtEnd = this.moveHead(viewHeadEnd);
					}

					// Finalize topo processing.
					this.finalizeProcessedData();

					// Rewind stops (Pause) when the head meets the tail, or, with a locked span,
					// when the tail reaches the file start.
					if (this.ActualSpeed < 0 &&
							((!this.TimeControl.timeSpanLocked && this.TimeControl.viewHeadTime <= this.TimeControl.viewTailTime) ||
							(this.TimeControl.timeSpanLocked && this.TimeControl.viewTailTime <= this.TimeControl.fileTailTime)))
					{
						this._desiredPlaySpeed = Speed.Pause;
					}

					this.OnViewTimesChanged();
				}
				else if (this._fileType != FileType.Recording)
				{
					// File Times changed and not view times.
					this.OnFileTimesChanged();
				}

				// Adjust the play speed if we are at the end for a live file.
				if (this._isAtEnd)
				{
					if (this._fileType == FileType.Recording)
					{
						if (this._currentSpeed != Speed.Pause && this._currentSpeed != Speed.Rewind2)
						{
							// We reached an end when trying to go backwards or forwards,
							// so switch home.
							this._desiredPlaySpeed = Speed.Pause;
						}
					}
					else if (this._currentSpeed >= Speed.Play)
					{
						// If we are moving forward live at the end, then turn the file live (i.e. velvet brush).
						this._desiredPlaySpeed = Speed.Play;
						this._liveHead = true;
					}
				}

				// Take our pause off if we are at an edge on a live file in a pseudo pause and need to read data again.
				if (this.PlaySpeed == Speed.Pause && this._fileType != FileType.Recording)
				{
					// Live files in pause clear the end flag so reading resumes once the file
					// grows.
					this._isAtEnd = false;
				}

				if (this.TimeControl.viewHeadTime >= this._lastNoiseFloorUpdate + ApplicationModel.ViewableBoundsAdjustPeriod)
				{
					// Noise-floor and max bounds are recomputed at most every 5 s of view time,
					// and only after more than 3 sweeps.
					if (this._sweepsInView > 3)  // Skip the first few sweeps when the toppo data is small
					{
						this._lastNoiseFloorUpdate = this.TimeControl.viewHeadTime;
						this.adjustViewableRssiBounds();
					}
				}
			}
		}
		#endregion

		#region futureToPast

		private void moveTail(DateTime time)
		{
			byte[] rssis;
			uint seconds;
			uint microSeconds;

			// Save the old timestamp; if we don't adjust the time stamp, we'll fix it later.
			DateTime oldTime = this.TimeControl.viewTailTime;

			int numNewLinesToInsert = 0;
			bool needtoresize = false;

			// READING DIRECTION: FORWARD
			if (this.TimeControl.viewTailTime < time)
			{
				// Add a new record with every new time stamp.
				while (this.TimeControl.viewTailTime <= time && this.TimeControl.viewTailTime < this.TimeControl.viewHeadTime)
				{
					// Check and save the old timestamp
					oldTime = this.TimeControl.viewTailTime;

					try
					{
						// Take care of the oldest sweep issue first.
						if (this._file.Position != this._fileViewOldestSweepPosition)
						{
							this._file.Position = this._fileViewOldestSweepPosition;
						}
						//	read the oldest sweep - a useless trip around... still need to check for time bounds.
						seconds = (uint)IPAddress.NetworkToHostOrder((Int32)this._reader.ReadUInt32());
						microSeconds = (uint)IPAddress.NetworkToHostOrder((Int32)this._reader.ReadUInt32());
						rssis = this._reader.ReadBytes(this._freqPts);
						this.limitRssis(rssis);

						// Get the time in datetime format.
						this.TimeControl.viewTailTime = SweepData.Epoch.AddSeconds(seconds).AddMilliseconds(microSeconds / 1000);

						// Return if the time stamp has passed the desired tail time.
						if (this.TimeControl.viewTailTime > time)
						{
							//Restore the original timestamp
							this.TimeControl.viewTailTime = oldTime;
							break;
						}

						this._fileViewOldestSweepPosition = this._file.Position;
					}
					catch (IOException)
					{
						this._file.Position = this._fileViewOldestSweepPosition;

						//Restore the original timestamp
						this.TimeControl.viewTailTime = oldTime;

						break;
					}

					// Adjust remaining viewable bounds.
					lock (this.modelLock)
					{
						this._sweepsInView--;
						if (this._sweepsInView < 0)
						{
							this._sweepsInView = 0;
						}
						for (int i = 0; i < this._freqPts; i++)
						{
							this.TotalPower[i] -= this._powerLookup[rssis[i]];

							if (this.TopoData[i, rssis[i]] > 0)
							{
								this.TopoData[i, rssis[i]]--;
							}

							// Removing a value at or above the cached maximum may lower it; the
							// actual maximum is recomputed from TopoData in finalizeProcessedData.
							if (rssis[i] >= this.MaxRssi[i])
							{
								this._checkMax[i] = true;
							}
						}
					}
				}

				// Insert new line or lines as required.
				int lastSpectralLine = 0;
				// Counts the leading lines that end before the new tail time; the last line is
				// never counted, so at least one line always remains.
				for (; lastSpectralLine < SpectralList.Count - 1 && SpectralList[lastSpectralLine].StartTime + this.SpectralScanTimeSpan < this.TimeControl.viewTailTime; ++lastSpectralLine);

				// Add a new data line to the beginning of the vector.
				if (lastSpectralLine > 0)
				{
					this._tailSpectralLine = new SpectralLine(SpectralList[lastSpectralLine].StartTime, this._freqPts);
					SpectralList.RemoveRange(0, lastSpectralLine);
					this.OnSpectralDataAdded(0, 0);
				}
			}

			// READING DIRECTION: REVERSE
			else if (this.TimeControl.viewTailTime > time)
			{
				while (this.TimeControl.viewTailTime >= time && this.TimeControl.viewTailTime >= this.TimeControl.fileTailTime && this._file.Position > FileHeaderLength)
				{
					try
					{
						// Take care of the oldest sweep issue first.
						if (this._file.Position != this._fileViewOldestSweepPosition - this._bytesInSweep)
						{
							this._file.Position = this._fileViewOldestSweepPosition - this._bytesInSweep;
						}

						// Backwards head time will be adjusted with new node.
						seconds = (uint)IPAddress.NetworkToHostOrder((Int32)this._reader.ReadUInt32());
						microSeconds = (uint)IPAddress.NetworkToHostOrder((Int32)this._reader.ReadUInt32());
						rssis = this._reader.ReadBytes(this._freqPts);
						this.limitRssis(rssis);

						// Look back: doing nodes takes time.
						this._file.Position -= this._bytesInSweep;

						// Obtain new time in from epoch time.
						oldTime = this.TimeControl.viewTailTime;
						this.TimeControl.viewTailTime = SweepData.Epoch.AddSeconds(seconds).AddMilliseconds(microSeconds / 1000);

						if (this.TimeControl.viewTailTime < time)
						{
							//Restore the original timestamp
							this.TimeControl.viewTailTime = oldTime;
							
							break;
						}
					}
					catch (ArgumentOutOfRangeException)
					{
						this.SeekToTime(this.TimeControl.viewTailTime);
						this._fileViewOldestSweepPosition = this._file.Position;
						break;
					}

					// We already grabbed the next (one in front) sweep... or the current one.
					this._fileViewOldestSweepPosition = this._file.Position;

					lock (modelLock)
					{
						this._sweepsInView++;
						// Increase the current spectral line sweeps in line
						this._tailSpectralLine.SweepsInLine++;
						for (int i = 0; i < this._freqPts; i++)
						{
							this.TopoData[i, rssis[i]]++;
							this.TotalPower[i] += this._powerLookup[rssis[i]];

							// Update the spectral linear sweep line.
							this._tailSpectralLine.TotalPower[i] += this._powerLookup[rssis[i]];
							if (rssis[i] >= this.MaxRssi[i])
							{
								this.MaxRssi[i] = rssis[i];
								this._checkMax[i] = false;

								if (rssis[i] > this._currentMaxRssi)
								{
									this._currentMaxRssi = rssis[i];
									this.OnViewableDataBoundsChanged(this._noiseFloor, this._currentMaxRssi);
								}
							}
						}
					}
					// Take away all the sweep times & adjust bounds!
					if (this.TimeControl.viewTailTime < this._tailSpectralLine.StartTime)
					{
						this._tailSpectralLine.ComputeAveragePower(this._amplitudeOffset, this._amplitudeRes);
						while (true)
						{
							this.SpectralList.Insert(0, this._tailSpectralLine);
							if (SpectralList.Count >= MAX_SPECTRAL_LINES_IN_LIST)
							{
								this.compressSpectralData();
								needtoresize = true;
								numNewLinesToInsert = 0;
							}
							else
							{
								++numNewLinesToInsert;
							}

							// Create the next tail spectral line.
							this._tailSpectralLine = new SpectralLine(this._tailSpectralLine.StartTime - this._spectralScanTimeSpan, this._freqPts);

							// Make this spectral line a copy of the previous line if we skipped over one, and loop around so the start time is correct.
							if (this.TimeControl.viewTailTime < this._tailSpectralLine.StartTime)
							{
								// When the tail skips past a whole line interval with no sweeps,
								// the empty line takes a copy of the previous line's values so the
								// display shows no gap. The loop repeats until the tail line's
								// start reaches the tail time.
								Array.Copy(this.SpectralList[0].AveragePower, this._tailSpectralLine.AveragePower, this._freqPts);
								Array.Copy(this.SpectralList[0].TotalPower, this._tailSpectralLine.TotalPower, this._freqPts);
								this._tailSpectralLine.SweepsInLine = this.SpectralList[0].SweepsInLine;
							}
							else
							{
								break;
							}
						}
					}
				}
				if (needtoresize)
				{
					this.OnSpectralDataReset();
				}
				else if (numNewLinesToInsert > 0)
				{
					this.OnSpectralDataAdded(0, numNewLinesToInsert);
				}
			}
		}

		private bool moveHead(DateTime time)
		{
			byte[] rssis;
			uint seconds;
			uint microSeconds;

			// Save the old timestamp; if we don't adjust the time stamp, we'll fix it later.
			DateTime oldTime;

			int numNewLinesToInsert = 0;
			bool needtoresize = false;
			bool hitEndOfFile = false;

			// READING DIRECTION: FORWARD
			if (this.TimeControl.viewHeadTime < time)
			{
				while (this.TimeControl.viewHeadTime < time)
				{
					// Check and save the old timestamp
					oldTime = this.TimeControl.viewHeadTime;

					// Don't overstep the file bounds.
					try
					{
						// If position moved because of jump in time.
						if (this._file.Position != this._fileViewNextSweepPosition)
						{
							this._file.Position = this._fileViewNextSweepPosition;
						}

						long expectedNewPosition = this._file.Position + TimeStampLength + this._freqPts;
						// Only a complete sweep is read; a partly written trailing sweep in a live
						// file is left until more data arrives.
						if (expectedNewPosition > this._file.Length)
						{
							hitEndOfFile = true;
							break;
						}

						// Read the new time stamp.
						seconds = (uint)IPAddress.NetworkToHostOrder((Int32)this._reader.ReadUInt32());
						microSeconds = (uint)IPAddress.NetworkToHostOrder((Int32)this._reader.ReadUInt32());
						rssis = this._reader.ReadBytes(this._freqPts);
						this.limitRssis(rssis);

						// If recording we may not be at the end of the master file.
						this.TimeControl.viewHeadTime = SweepData.Epoch.AddSeconds(seconds).AddMilliseconds(microSeconds / 1000);
						if (this.TimeControl.viewHeadTime > time)
						{
							//Restore the original timestamp
							this.TimeControl.viewHeadTime = oldTime;
							
							break;
						}
						else if (this._file.Position <= endOfDataPosition)
						{
							this._fileViewNextSweepPosition = this._file.Position;
						}
						else
						{
							//Restore the original timestamp
							hitEndOfFile = true;
							this._file.Position = this._fileViewNextSweepPosition;
							this.TimeControl.viewHeadTime = oldTime;
							
							break;
						}
					}
					catch (IOException)
					{
						this._file.Position = this._fileViewNextSweepPosition;

						//Restore the original timestamp
						this.TimeControl.viewHeadTime = oldTime;
						
						hitEndOfFile = true;

						break;
					}

					// Adjust remaining viewable bounds.
					lock (modelLock)
					{
						this._sweepsInView++;
						// Increase the current spectral line sweeps in line
						this._headSpectralLine.SweepsInLine++;
						for (int i = 0; i < rssis.Length; i++)
						{
							this.TopoData[i, rssis[i]]++;
							this.TotalPower[i] += this._powerLookup[rssis[i]];

							//	Update the spectral linear sweep line.
							this._headSpectralLine.TotalPower[i] += this._powerLookup[rssis[i]];
							this.CurrentRssi[i] = rssis[i];

							if (rssis[i] >= this.MaxRssi[i])
							{
								this.MaxRssi[i] = rssis[i];
								this._checkMax[i] = false;

								if (rssis[i] > this._currentMaxRssi)
								{
									this._currentMaxRssi = rssis[i];
									this.OnViewableDataBoundsChanged(this._noiseFloor, this._currentMaxRssi);
								}
							}
						}
					}

					// If the time has changed such that it can be considered a new line,
					// create a new one.
					if (this.TimeControl.viewHeadTime >= this._headSpectralLine.StartTime + this._spectralScanTimeSpan)
					{
						this._headSpectralLine.ComputeAveragePower(this._amplitudeOffset, this._amplitudeRes);
						while (true)
						{
							this.SpectralList.Add(this._headSpectralLine);
							if (SpectralList.Count >= MAX_SPECTRAL_LINES_IN_LIST)
							{
								this.compressSpectralData();
								needtoresize = true;
								numNewLinesToInsert = 0;
							}
							else
							{
								++numNewLinesToInsert;
							}

							// Create the new head spectral line.
							this._headSpectralLine = new SpectralLine(this._headSpectralLine.StartTime + this._spectralScanTimeSpan, this._freqPts);

							// Update to the the previous line if the new head spectral line needs to skip, and update the number of sweeps in line.
							if (this._headSpectralLine.StartTime + this._spectralScanTimeSpan < this.TimeControl.viewHeadTime)
							{
								// Gap filling works as in moveTail: each skipped interval takes a
								// copy of the last added line until the head line covers the head
								// time.
								Array.Copy(this.SpectralList[this.SpectralList.Count - 1].AveragePower, this._headSpectralLine.AveragePower, this._freqPts);
								Array.Copy(this.SpectralList[this.SpectralList.Count - 1].TotalPower, this._headSpectralLine.TotalPower, this._freqPts);
								this._headSpectralLine.SweepsInLine = this.SpectralList[this.SpectralList.Count - 1].SweepsInLine;
							}
							else
							{
								break;
							}
						}
					}
				}

				if (needtoresize)
				{
					this.OnSpectralDataReset();
				}
				else if (numNewLinesToInsert > 0)
				{
					this.OnSpectralDataAdded(this.SpectralList.Count - numNewLinesToInsert, numNewLinesToInsert);
				}
			}

			// READING DIRECTION: REVERSE
			else if (time < this.TimeControl.viewHeadTime)
			{
				while (this.TimeControl.viewHeadTime > time && this.TimeControl.viewHeadTime > this.TimeControl.fileTailTime && this.TimeControl.viewHeadTime > this.TimeControl.viewTailTime)
				{
					try
					{
						// Will get corrected to the back when the timer has changed.
						this._file.Position = this._fileViewNextSweepPosition - this._bytesInSweep;
						seconds = (uint)IPAddress.NetworkToHostOrder((Int32)this._reader.ReadUInt32());
						microSeconds = (uint)IPAddress.NetworkToHostOrder((Int32)this._reader.ReadUInt32());
						rssis = this._reader.ReadBytes(this._freqPts);
						this.limitRssis(rssis);
						// After the read the position is one sweep past the sweep just read; step
						// back so the position points at its start, which then becomes the
						// next-sweep position.
						this._file.Position -= this._bytesInSweep;

						// Obtain new time in from epoch time.
						oldTime = this.TimeControl.viewHeadTime;
						this.TimeControl.viewHeadTime = SweepData.Epoch.AddSeconds(seconds).AddMilliseconds(microSeconds / 1000);

						if (this.TimeControl.viewHeadTime < time)
						{
							//Restore the original timestamp
							this.TimeControl.viewHeadTime = oldTime;

							break;
						}
					}
					catch (ArgumentOutOfRangeException)
					{
						this.SeekToTime(this.TimeControl.viewHeadTime);
						this._fileViewNextSweepPosition = this._file.Position;
						break;
					}

					// Playback is moving - it is no longer at the end.
					this._fileViewNextSweepPosition = this._file.Position;
					this._isAtEnd = false;

					// Adjust remaining viewable bounds.
					lock (this.modelLock)
					{
						this._sweepsInView--;
						if (this._sweepsInView < 0)
						{
							this._sweepsInView = 0;
						}

						for (int i = 0; i < this._freqPts; i++)
						{
							this.TotalPower[i] -= this._powerLookup[rssis[i]];
							if (this.TopoData[i, rssis[i]] > 0)
							{
								this.TopoData[i, rssis[i]]--;
							}

							if (rssis[i] >= this.MaxRssi[i])
							{
								this._checkMax[i] = true;
							}

							this.CurrentRssi[i] = rssis[i];
						}
					}
				}

				// Remove spectral lines if needed.
				int lastSpectralLine = this.SpectralList.Count - 1;
				for (; lastSpectralLine >= 0 && this.SpectralList[lastSpectralLine].StartTime > this.TimeControl.viewHeadTime; --lastSpectralLine) ;

				// Add a new data line to the beginning of the vector.
				if (lastSpectralLine != (this.SpectralList.Count - 1))
				{
					// The head line restarts at the first removed line's start time, so later
					// forward reads refill that interval.
					this._headSpectralLine = new SpectralLine(this.SpectralList[lastSpectralLine + 1].StartTime, this._freqPts);

					int numSpectralLinesToRemove = this.SpectralList.Count - 1 - lastSpectralLine;
					this.SpectralList.RemoveRange(lastSpectralLine + 1, numSpectralLinesToRemove);
					this.OnSpectralDataAdded(lastSpectralLine, 0);
				}
			}

			return hitEndOfFile;
		}

		private void limitRssis(byte[] rssis)
		{
			// Clamps each byte to amplitudePts - 1, so every RSSI is a valid index into TopoData
			// and _powerLookup.
			int max = this._amplitudePts - 1;
			for (int i = 0; i < rssis.Length; i++)
			{
				if (rssis[i] > max)
				{
					rssis[i] = (byte)max;
				}
			}
		}

		private void finalizeProcessedData()
		{
			// Compute average amp per point.
			for (int i = 0; i < this._freqPts; ++i)
			{
				// Compute maximum value if necessary.
				if (this._checkMax[i] == true)
				{
					this.MaxRssi[i] = 0;
					// Scans from the top bin down and stops at index 1, so a point whose only hits
					// are in bin 0 keeps a maximum of 0.
					for (int j = this._amplitudePts - 1; j > 0; j--)
					{
						// If a value has shown up at least once, shift in to this as the max value.
						if (this.TopoData[i, j] > 0)
						{
							this.MaxRssi[i] = (ushort)j;
							break;
						}
					}
					this._checkMax[i] = false;
				}

				// Compute the average amplitude.
				if (this._sweepsInView > 0)
				{
					this.AveragePower[i] = this.PowerToRssi(this.TotalPower[i] / this.SweepsInView);
				}
				else
				{
					this.CurrentRssi[i] = 0;
					this.AveragePower[i] = 0;
				}
			}
		}
		#endregion

		#region eventDelegaetes
		// Helper function to send an event outside of the class.
		// I.e., it allows the subscriber to know about this class.
		private void OnTimeFrameReset()
		{
			if (TimeFrameResetEvent != null)
			{
				TimeFrameResetEvent(this, new EventArgs());
			}
		}

		private void OnViewableDataBoundsChanged(int noiseFloor, int maxRssi)
		{
			if (this.ViewableDataBoundsChanged != null)
			{
				this.ViewableDataBoundsChanged(noiseFloor, maxRssi);
			}
		}
		private void OnViewTimesChanged()
		{
			if (this.ViewTimesChanged != null)
			{
				this.ViewTimesChanged(this.TimeControl);
			}
		}

		private void OnFileTimesChanged()
		{
			if (this.FileTimesChanged != null)
			{
				this.FileTimesChanged(this.TimeControl);
			}
		}

		private void OnSpectralDataAdded(int index, int count)
		{
			if (this.SpectralDataAdded != null)
			{
				this.SpectralDataAdded(index, count);
			}
		}

		private void OnSpectralDataReset()
		{
			if (this.SpectralDataReset != null)
			{
				this.SpectralDataReset();
			}
		}

		private void OnPlaySpeedChanged(Speed speed)
		{
			if (this.PlaySpeedChanged != null)
			{
				this.PlaySpeedChanged(speed);
			}
		}

		private void OnNoteAdded(Note note)
		{
			if (this.NoteAddedEvent != null)
			{
				this.NoteAddedEvent(this, new NoteEventArgs(note, true));
			}
		}

		#endregion				
	}
}
