using System;

using RalnoVan.Core.IO;

namespace RalnoVan.WiSpy
{
    /// <summary>
    /// An analyzer the device manager knows. A transport (USB or network) derives from it: Open
    /// starts sweeping with SweepSettings and reports each sweep through OnSweepReceived, Close
    /// stops it (and may be called when it is already closed).
    /// </summary>
    public abstract class Device
    {
        private Guid _id;
        private string _description;
        private HardwareVersion _version;
        private FileType _type;
        private DeviceCapabilities _capabilities;
        private ISweepSettings _sweepSettings;

        public event EventHandler<ReaderEventArgs> SweepReceived;

        /// <summary>
        /// type is Device for a USB analyzer, Network for one reached through a server.
        /// </summary>
        protected Device(Guid id, string description, FileType type, DeviceCapabilities capabilities, ISweepSettings sweepSettings)
        {
            _id = id;
            _description = description;
            _version = capabilities.Version;
            _type = type;
            _capabilities = capabilities;
            _sweepSettings = sweepSettings;
        }

        public Guid Id { get { return _id; } }
        public string Description { get { return _description; } }
        public HardwareVersion Version { get { return _version; } }
        public FileType Type { get { return _type; } }
        public DeviceCapabilities Capabilities { get { return _capabilities; } }

        /// <summary>
        /// Takes effect the next time the device is opened.
        /// </summary>
        public ISweepSettings SweepSettings
        {
            get { return _sweepSettings; }
            set { _sweepSettings = value; }
        }

        public abstract void Open();

        public abstract void Close();

        protected void OnSweepReceived(SweepData sweep)
        {
            EventHandler<ReaderEventArgs> handler = SweepReceived;
            if (handler != null)
            {
                handler(this, new ReaderEventArgs(sweep));
            }
        }
    }

    public class DeviceEventArgs : EventArgs
    {
        private Device _device;

        public DeviceEventArgs(Device device)
        {
            _device = device;
        }

        public Device Device { get { return _device; } }
    }

    /// <summary>
    /// A server that offers analyzers over the network.
    /// </summary>
    public interface IServerInfo
    {
        System.Net.IPEndPoint EndPoint { get; }
    }

    public class ServerInfoEventArgs : EventArgs
    {
        private IServerInfo _server;

        public ServerInfoEventArgs(IServerInfo server)
        {
            _server = server;
        }

        public IServerInfo Server { get { return _server; } }
    }
}
