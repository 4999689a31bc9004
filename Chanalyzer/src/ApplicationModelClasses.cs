using System;

namespace Chanalyzer
{
	public partial class ApplicationModel
	{
		/// <summary>
		/// Using client object version of note type.
		/// </summary>
		public enum NoteType : int
		{
			Bookmark = 0x01,
			Signature = 0x02
		}

		/// <summary>
		/// Container for memory and time information regarding a spectral line which holds
		/// its total power, average power, sweeps in line, and starting time.
		/// </summary>
		public class SpectralLine
		{
			private DateTime _startTime;
			private double[] _totalPower;
			private float[] _averagePower;
			private int _sweepsInLine;

			public SpectralLine(DateTime startTime, int steps)
			{
				// The arrays have one element per frequency point; the sweep count starts at 0.
				this._totalPower = new double[steps];
				this._averagePower = new float[steps];
				this._startTime = startTime;
			}

			public DateTime StartTime
			{
				get
				{
					return this._startTime;
				}
			}

			public double[] TotalPower
			{
				get
				{
					return this._totalPower;
				}
				set
				{
					this._totalPower = value;

				}
			}

			public float[] AveragePower
			{
				get
				{
					return this._averagePower;
				}
				set
				{
					this._averagePower = value;
				}
			}

			public int SweepsInLine
			{
				get
				{
					return this._sweepsInLine;
				}
				set
				{
					this._sweepsInLine = value;
				}
			}

			public void ComputeAveragePower(float amplitudeOffset, float amplitudeRes)
			{
				for (int i = 0; i < this._averagePower.Length; ++i)
				{
					// Average power back to RSSI units: log10(total/sweeps)*10 gives dBm, then
					// (dBm - offset)/res. A line with 0 sweeps divides by zero here.
					this._averagePower[i] = (((float)Math.Log10(this._totalPower[i] / (float)this._sweepsInLine)) * 10 - amplitudeOffset) / amplitudeRes;
				}
			}
		}
	}
}
