using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using RalnoVan.Core.IO;

namespace RalnoVan.WiSpy
{
    // The network transport: analyzers plugged into another computer, offered there by an analyzer
    // server. A server announces itself by UDP datagrams "WISPY <tcp port>" on the broadcast port;
    // over TCP it first sends the list of its analyzers (count, then for each its description and
    // capabilities), then the sweeps of those the client opened, each tagged with the stream number
    // the client gave when it opened it. The client sends open (1, analyzer, stream, start, stop and
    // step in Hz) and close (0, analyzer). All numbers are little-endian, strings length-prefixed,
    // sweeps as in a recording (SweepData).

    /// <summary>
    /// A server known by its address and TCP port; two infos for the same end point are one server.
    /// </summary>
    public class ServerInfo : IServerInfo
    {
        private IPEndPoint _endPoint;

        public ServerInfo(IPEndPoint endPoint)
        {
            _endPoint = endPoint;
        }

        public IPEndPoint EndPoint { get { return _endPoint; } }

        public override bool Equals(object obj)
        {
            IServerInfo other = obj as IServerInfo;
            return other != null && _endPoint.Equals(other.EndPoint);
        }

        public override int GetHashCode()
        {
            return _endPoint.GetHashCode();
        }

        public override string ToString()
        {
            return _endPoint.ToString();
        }
    }

    /// <summary>
    /// Hears servers announce themselves on a UDP port and registers each at the address it was
    /// heard from; a server on this computer at loopback, the address it is registered at by hand,
    /// so it is one server either way. Other programs on this computer may listen on the same port.
    /// </summary>
    internal class NetworkMonitor : IDisposable
    {
        public const string Announcement = "WISPY ";

        private DeviceManager _manager;
        private int _port;
        private UdpClient _client;

        public NetworkMonitor(DeviceManager manager, int port)
        {
            _manager = manager;
            _port = port;
        }

        public void Start()
        {
            if (_client != null)
            {
                return;
            }
            UdpClient client = new UdpClient();
            client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            client.Client.Bind(new IPEndPoint(IPAddress.Any, _port));
            _client = client;
            Thread thread = new Thread(Listen);
            thread.IsBackground = true;
            thread.Start(client);
        }

        public void Dispose()
        {
            if (_client != null)
            {
                _client.Close();
            }
            _client = null;
        }

        private void Listen(object state)
        {
            UdpClient client = (UdpClient)state;
            IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
            try
            {
                while (true)
                {
                    string text = Encoding.ASCII.GetString(client.Receive(ref sender));
                    int port;
                    if (text.StartsWith(Announcement) && int.TryParse(text.Substring(Announcement.Length), out port))
                    {
                        try
                        {
                            IPAddress address = IsLocal(sender.Address) ? IPAddress.Loopback : sender.Address;
                            _manager.RegisterServer(new ServerInfo(new IPEndPoint(address, port)));
                        }
                        catch (Exception)
                        {
                            // A server heard but not reached is let go again by ServerConnect.
                        }
                    }
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private static bool IsLocal(IPAddress address)
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                foreach (UnicastIPAddressInformation unicast in nic.GetIPProperties().UnicastAddresses)
                {
                    if (unicast.Address.Equals(address))
                        return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// The connection to one server. Its analyzers are NetworkDevices; when the server goes or the
    /// connection is let go they and the server are unregistered.
    /// </summary>
    internal class NetworkServer : IDisposable
    {
        private DeviceManager _manager;
        private IServerInfo _server;
        private TcpClient _client;
        private BinaryReader _reader;
        private BinaryWriter _writer;
        private List<NetworkDevice> _devices = new List<NetworkDevice>();
        private int _streams;
        private int _gone;

        /// <summary>
        /// Connects and reads the server's analyzers; throws if the server cannot be reached.
        /// </summary>
        public NetworkServer(DeviceManager manager, IServerInfo server)
        {
            _manager = manager;
            _server = server;
            _client = new TcpClient(server.EndPoint.AddressFamily);
            _client.Connect(server.EndPoint);
            NetworkStream stream = _client.GetStream();
            _reader = new BinaryReader(stream);
            _writer = new BinaryWriter(stream);
            int count = _reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                string description = _reader.ReadString();
                _devices.Add(new NetworkDevice(this, i, description, ReadCapabilities(_reader)));
            }
        }

        public IServerInfo Server { get { return _server; } }

        public List<NetworkDevice> Devices { get { return _devices; } }

        /// <summary>
        /// Starts receiving the sweeps.
        /// </summary>
        public void Start()
        {
            Thread thread = new Thread(Receive);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Asks for an analyzer's sweeps; returns the stream number they come with.
        /// </summary>
        public int Open(int index, ISweepSettings settings)
        {
            int stream = Interlocked.Increment(ref _streams);
            Send(delegate
            {
                _writer.Write((byte)1);
                _writer.Write(index);
                _writer.Write(stream);
                _writer.Write(settings.StartFrequency);
                _writer.Write(settings.StopFrequency);
                _writer.Write(settings.FreqResolution);
            });
            return stream;
        }

        public void Close(int index)
        {
            Send(delegate
            {
                _writer.Write((byte)0);
                _writer.Write(index);
            });
        }

        public void Dispose()
        {
            if (Interlocked.Exchange(ref _gone, 1) == 1)
            {
                return;
            }
            _client.Close();
            foreach (NetworkDevice device in _devices)
            {
                _manager.UnregisterDevice(device);
                device.Close();
            }
            _manager.UnregisterServer(_server);
        }

        private void Send(ThreadStart write)
        {
            lock (_writer)
            {
                try
                {
                    write();
                    _writer.Flush();
                }
                catch (IOException)
                {
                    // The server is gone: the receiving thread lets its analyzers go.
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        private void Receive()
        {
            try
            {
                while (true)
                {
                    int stream = _reader.ReadInt32();
                    int points = _reader.ReadInt32();
                    SweepData sweep = SweepData.Read(_reader, points);
                    if (sweep.Levels.Length < points)
                    {
                        break;
                    }
                    foreach (NetworkDevice device in _devices)
                    {
                        device.Report(stream, sweep);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            Dispose();
        }

        private static DeviceCapabilities ReadCapabilities(BinaryReader reader)
        {
            DeviceCapabilities caps = new DeviceCapabilities();
            caps.Version = (HardwareVersion)reader.ReadInt32();
            caps.IsConfigurable = reader.ReadBoolean();
            caps.MinFrequency = reader.ReadSingle();
            caps.MaxFrequency = reader.ReadSingle();
            caps.MinStepSize = reader.ReadSingle();
            caps.MaxStepSize = reader.ReadSingle();
            caps.StepSizeIncrement = reader.ReadSingle();
            caps.MaxPoints = reader.ReadInt32();
            caps.FilterBandwidths = new float[reader.ReadInt32()];
            for (int i = 0; i < caps.FilterBandwidths.Length; i++)
            {
                caps.FilterBandwidths[i] = reader.ReadSingle();
            }
            caps.PointTime = TimeSpan.FromTicks(reader.ReadInt64());
            caps.AmplitudeOffset = reader.ReadInt32();
            caps.AmplitudeResolution = reader.ReadInt32();
            caps.AmplitudeLevels = reader.ReadUInt16();
            return caps;
        }
    }

    /// <summary>
    /// An analyzer on a server. It starts on the 2.4 GHz band, as a plugged analyzer does; no sweep
    /// is reported after Close returns, nor one of an earlier opening.
    /// </summary>
    internal class NetworkDevice : Device
    {
        private NetworkServer _server;
        private int _index;
        private int _stream;

        public NetworkDevice(NetworkServer server, int index, string description, DeviceCapabilities capabilities)
            : base(Guid.NewGuid(), description, FileType.Network, capabilities, SweepSettingsFactory.Create24FullBandSettings(capabilities))
        {
            _server = server;
            _index = index;
        }

        public override void Open()
        {
            lock (this)
            {
                if (_stream == 0)
                {
                    _stream = _server.Open(_index, SweepSettings);
                }
            }
        }

        public override void Close()
        {
            lock (this)
            {
                if (_stream != 0)
                {
                    _stream = 0;
                    _server.Close(_index);
                }
            }
        }

        public void Report(int stream, SweepData sweep)
        {
            lock (this)
            {
                if (stream == _stream)
                {
                    OnSweepReceived(sweep);
                }
            }
        }
    }
}
