// Stand-in for the Wi-Spy analyzer server on another computer, which offers the analyzers plugged
// into it to Chanalyzer over the network. Its analyzers are simulated: one stubs/WiSpyUsb
// SimulatedWiSpy per model named on the command line (HardwareVersion names, comma-separated):
//     mono WiSpyServer.exe <tcp port> [broadcast port, 30569] [models, WiSpyDBx]
// The protocol (the client is RalnoVan.WiSpy's NetworkTransport.cs):
// - Announcement: every second a UDP datagram "WISPY <tcp port>" (ASCII) to 255.255.255.255 on the
//   broadcast port; a listener registers the server at the address it heard it from.
// - TCP, numbers little-endian (BinaryWriter), strings length-prefixed. On connect the server sends
//   int32 count, then for each analyzer: string description, int32 hardware version, bool
//   configurable, float min and max frequency, min and max step, step increment (Hz), int32 max
//   points, int32 n and n floats of filter bandwidths (kHz), int64 point time (ticks), int32
//   amplitude offset (milli-dBm), int32 amplitude resolution (thousandths of a dB), uint16 levels.
//   Client to server: open = byte 1, int32 analyzer, int32 stream, float start, stop, step (Hz);
//   close = byte 0, int32 analyzer. Server to client, for each sweep of an open analyzer: int32
//   stream (the one it was opened with), int32 points, then the sweep as in a recording (big-endian
//   u32 seconds and u32 microseconds since 1970, one level byte per point).
// Each connection gets analyzers of its own; they close when the client goes.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using RalnoVan.Core.IO;
using RalnoVan.WiSpy.Usb;

namespace RalnoVan.WiSpy.Server
{
    public class AnalyzerServer : IDisposable
    {
        private string[] _models;
        private TcpListener _listener;
        private UdpClient _announcer = new UdpClient();
        private Timer _timer;

        /// <summary>
        /// Serves on the TCP port (0: any free one, see Port) and announces itself on the broadcast port.
        /// </summary>
        public AnalyzerServer(int port, int broadcastPort, string[] models)
        {
            _models = models;
            _listener = new TcpListener(IPAddress.Any, port);
            _listener.Start();
            Thread thread = new Thread(Accept);
            thread.IsBackground = true;
            thread.Start();

            _announcer.EnableBroadcast = true;
            byte[] announcement = Encoding.ASCII.GetBytes("WISPY " + Port);
            IPEndPoint to = new IPEndPoint(IPAddress.Broadcast, broadcastPort);
            _timer = new Timer(delegate
            {
                try
                {
                    _announcer.Send(announcement, announcement.Length, to);
                }
                catch (SocketException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }, null, 0, 1000);
        }

        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        public void Dispose()
        {
            _timer.Dispose();
            _announcer.Close();
            _listener.Stop();
        }

        public static void Main(string[] args)
        {
            int port = int.Parse(args[0]);
            int broadcastPort = args.Length > 1 ? int.Parse(args[1]) : 30569;
            string[] models = (args.Length > 2 ? args[2] : "WiSpyDBx").Split(',');
            using (AnalyzerServer server = new AnalyzerServer(port, broadcastPort, models))
            {
                Console.WriteLine("Serving {0} on TCP port {1}, announced on UDP port {2}", string.Join(", ", models), server.Port, broadcastPort);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    Thread thread = new Thread(Serve);
                    thread.IsBackground = true;
                    thread.Start(_listener.AcceptTcpClient());
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(object state)
        {
            TcpClient client = (TcpClient)state;
            BinaryReader reader = new BinaryReader(client.GetStream());
            BinaryWriter writer = new BinaryWriter(client.GetStream());
            SimulatedWiSpy[] analyzers = new SimulatedWiSpy[_models.Length];
            int[] streams = new int[_models.Length];
            try
            {
                writer.Write(analyzers.Length);
                for (int i = 0; i < analyzers.Length; i++)
                {
                    int index = i;
                    string model = _models[i].Trim();
                    analyzers[i] = new SimulatedWiSpy((HardwareVersion)Enum.Parse(typeof(HardwareVersion), model, true), model + " (" + Dns.GetHostName() + " " + (i + 1) + ")");
                    analyzers[i].SweepReceived += delegate(object sender, ReaderEventArgs e)
                    {
                        lock (writer)
                        {
                            try
                            {
                                writer.Write(streams[index]);
                                writer.Write(e.Sweep.Levels.Length);
                                e.Sweep.Write(writer);
                                writer.Flush();
                            }
                            catch (IOException)
                            {
                            }
                        }
                    };
                    WriteAnalyzer(writer, analyzers[i]);
                }
                writer.Flush();

                while (true)
                {
                    byte command = reader.ReadByte();
                    int index = reader.ReadInt32();
                    SimulatedWiSpy analyzer = analyzers[index];
                    analyzer.Close();
                    if (command == 1)
                    {
                        streams[index] = reader.ReadInt32();
                        SweepSettings settings = new SweepSettings(analyzer.Capabilities);
                        settings.StartFrequency = reader.ReadSingle();
                        settings.StopFrequency = reader.ReadSingle();
                        settings.FreqResolution = reader.ReadSingle();
                        analyzer.SweepSettings = settings;
                        analyzer.Open();
                    }
                }
            }
            catch (IOException)
            {
            }
            foreach (SimulatedWiSpy analyzer in analyzers)
            {
                if (analyzer != null)
                {
                    analyzer.Close();
                }
            }
            client.Close();
        }

        private static void WriteAnalyzer(BinaryWriter writer, Device analyzer)
        {
            DeviceCapabilities caps = analyzer.Capabilities;
            writer.Write(analyzer.Description);
            writer.Write((int)caps.Version);
            writer.Write(caps.IsConfigurable);
            writer.Write(caps.MinFrequency);
            writer.Write(caps.MaxFrequency);
            writer.Write(caps.MinStepSize);
            writer.Write(caps.MaxStepSize);
            writer.Write(caps.StepSizeIncrement);
            writer.Write(caps.MaxPoints);
            writer.Write(caps.FilterBandwidths.Length);
            foreach (float bandwidth in caps.FilterBandwidths)
            {
                writer.Write(bandwidth);
            }
            writer.Write(caps.PointTime.Ticks);
            writer.Write(caps.AmplitudeOffset);
            writer.Write(caps.AmplitudeResolution);
            writer.Write(caps.AmplitudeLevels);
        }
    }
}
