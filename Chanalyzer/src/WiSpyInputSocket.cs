namespace Chanalyzer
{
	using System;
	using System.Net.Sockets;
	using System.Threading;

	/// <summary>
	/// Provide the interface to the WiSpy spectrum analyzer device by taking a TCP socket
	/// with supplied hostname and port.
	/// </summary>
	public class WiSpyInputSocket : WiSpyInput
	{
		private const int HEADER_NUM_BYTES = 16;
		private const int PACKET_LENGTH = 100;

		private TcpClient client;
		private NetworkStream clientStream;
		private Thread listenThread;
		private byte[] packetData;
		private sbyte[] freqScan;

		#region Constructors

		public WiSpyInputSocket(string hostname, int port)
		{
			try
			{
				this.client = new TcpClient(hostname, port);
				this.clientStream = this.client.GetStream();
				this.packetData = new byte[PACKET_LENGTH];
				this.freqScan = new sbyte[84];

				listenThread = new Thread(new ThreadStart(GetData));
				listenThread.IsBackground = true;
				listenThread.Priority = ThreadPriority.Highest;
				listenThread.Start();
			}
			catch (Exception)
			{
				// On a failed connect the thread is not started, so the object stays silent.
				this.client = null;
				this.clientStream = null;
			}
		}

		#endregion

		#region Helper Methods

		private void GetData()
		{
			long temp = 0;
			while (true)
			{
				try
				{
					if (this.clientStream.DataAvailable)
					{
						// A packet can arrive in pieces, so reading goes on until it is whole; a
						// read of nothing means the other side has closed the connection.
						for (int read = 0, count; read < PACKET_LENGTH; read += count)
						{
							count = this.clientStream.Read(this.packetData, read, PACKET_LENGTH - read);
							if (count == 0)
								return;
						}

						// Bytes 8 to 15 form a big-endian 64-bit file time stamped by the sender.
						temp = ((long) this.packetData[8] << 56) | ((long) this.packetData[9] << 48) |
						       ((long) this.packetData[10] << 40) | ((long) this.packetData[11] << 32);
						temp = temp | ((long) this.packetData[12] << 24) | ((long) this.packetData[13] << 16) |
						       ((long) this.packetData[14] << 8) | (this.packetData[15]);

						DateTime dtime = DateTime.FromFileTime(temp);

						for (int i = 0; i < 84; i++)
						{
							// The 84 amplitudes follow the 16-byte header and are passed on
							// unscaled, unlike the USB path.
							freqScan[i] = (sbyte)this.packetData[i + HEADER_NUM_BYTES];
						}

						if (IsPlaying)
							processScan(dtime, freqScan, WiSpyInput.minScanFrequency, WiSpyInput.maxScanFrequency);
					}
				}
				catch (ArgumentOutOfRangeException)
				{
					// A packet with a time stamp out of range is dropped; the next one is read.
				}
				catch (Exception)
				{
					// The connection failed or was closed, so the reader stops.
					return;
				}
			}

		}

		#endregion
	}
}
