namespace Chanalyzer
{
	using System;
	using System.Threading;
	using WiSpyHID;

	/// <summary>
	/// Provides the interface to the WiSpy spectrum analyzer device by taking a HID.
	/// </summary>
	public class WiSpyDevice : WiSpyInput
	{
		public const int AMPLITUDE_OFFSET = -97;
		public const float AMPLITUDE_MULTIPLIER = 1.5f;
		public const int AMPLITUDE_MIN = -100;
		public const int AMPLITUDE_MAX = -45;
		/// <summary>
		/// Span of the clamp bounds in dB; the lower clamp actually applied is AMPLITUDE_OFFSET
		/// (-97), not AMPLITUDE_MIN.
		/// </summary>
		public const int AMPLITUDE_RANGE = (AMPLITUDE_MAX - AMPLITUDE_MIN);
		public const int FREQUENCY_OFFSET = 2400;
		public const int FREQUENCY_MIN = 0;
		public const int FREQUENCY_MAX = 83;
		/// <summary>
		/// Inclusive count of bins, 0 through 83, so 84 slots; the frequency of bin n is
		/// FREQUENCY_OFFSET + n.
		/// </summary>
		public const int FREQUENCY_RANGE = (FREQUENCY_MAX - FREQUENCY_MIN) + 1;

		private Thread listenThread;
		private MyHidDevice device;
		private sbyte[] freqScan;
		private bool abortThread;

		#region Constructors

		/// <summary>
		/// Opens a WiSpy device and requires a HID instance.
		/// </summary>
		public WiSpyDevice(MyHidDevice device)
		{
			this.device = device;

			freqScan = new sbyte[WiSpyDevice.FREQUENCY_RANGE];
			// Seed every bin with the floor value so a sweep delivered before any report arrives
			// holds no zeros.
			for (int i = 0; i < WiSpyDevice.FREQUENCY_RANGE; i++) freqScan[i] = AMPLITUDE_OFFSET;

			// Reading starts at once, but nothing is read until IsPlaying is set and a handler is
			// attached.
			listenThread = new Thread(new ThreadStart(GetData));
			listenThread.IsBackground = true;
			listenThread.Priority = ThreadPriority.Highest;
			listenThread.Start();
		}

		#endregion

		#region Overridden Methods

		/// <summary>
		/// Terminate the GetData thread gracefully.
		/// </summary>
		public void Close()
		{
			if (listenThread != null)
			{
				if (listenThread.IsAlive)
				{
					// The thread is only flagged, not joined; it leaves its loop on the next pass
					// and clears processScan on the way out.
					this.abortThread = true;
					listenThread = null;
				}
			}
		}

		#endregion

		#region Helper Methods

		private void GetData()
		{
			int feature;

			while (!abortThread)
			{
				if (IsPlaying && processScan != null)
				{
					byte[] report = new byte[9];	

					if (device != null && device.GetFeature(ref report))
					{
						// Byte 1 is the index of the first bin this report carries; bytes 2 to 8
						// hold up to seven amplitudes.
						feature = report[1];

						// first frequency/amplitude data point, send queued data points to UI.
						if (feature == 0)
						{
							// Index 0 marks a new sweep, so the previous sweep is handed over
							// before bin 0 is overwritten. The same array is passed each time and
							// keeps changing afterwards.
							processScan(DateTime.Now, freqScan, WiSpyInput.minScanFrequency, WiSpyInput.maxScanFrequency);
						}

						// parse through frequency/amplitude sweep.
						for (int i = 2; i < report.Length && feature < freqScan.Length; i++)
						{
							// Raw byte read as signed and scaled, e.g. 10 * 1.5 = 15, minus 97
							// gives -82 dB.
							double amplitude = Math.Round((sbyte)report[i] * AMPLITUDE_MULTIPLIER) + AMPLITUDE_OFFSET;

							// set min and max amplitudes
							if (amplitude < AMPLITUDE_OFFSET) amplitude = AMPLITUDE_OFFSET;
							if (amplitude > AMPLITUDE_MAX) amplitude = AMPLITUDE_MAX;
							freqScan[feature] = (sbyte)amplitude;
							feature++;
						}
					}

					// Yields only, so reports are polled as fast as the device answers.
					Thread.Sleep(0);
				}
				else
					Thread.Sleep(200);
			}

			processScan = null;
		}

		#endregion
	}
}
