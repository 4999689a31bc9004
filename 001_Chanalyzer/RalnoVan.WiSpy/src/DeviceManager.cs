using System;
using System.Collections.Generic;

using RalnoVan.Utils;

namespace RalnoVan.WiSpy
{
    /// <summary>
    /// Knows the analyzers and servers that are present and tells listeners when one comes or goes.
    /// A transport registers each device it finds and unregisters it when it is gone. Start starts
    /// the USB transport, an assembly of its own built on this one (UsbTransport), and Stop stops
    /// it; the network transport that ConstructNetworkMonitor and ServerConnect drive is not built
    /// yet, so those two do nothing.
    /// </summary>
    public class DeviceManager
    {
        private List<Device> _devices = new List<Device>();
        private List<IServerInfo> _servers = new List<IServerInfo>();
        private const string UsbTransport = "RalnoVan.WiSpy.Usb.UsbTransport, RalnoVan.WiSpy.Usb";
        private IDisposable _usb;

        public event EventHandler<DeviceEventArgs> DeviceRegistered;
        public event EventHandler<DeviceEventArgs> DeviceUnregistered;
        public event EventHandler<ServerInfoEventArgs> ServerRegistered;
        public event EventHandler<ServerInfoEventArgs> ServerUnregistered;

        public List<Device> Devices
        {
            get { return _devices; }
        }

        public List<IServerInfo> Servers
        {
            get { return _servers; }
        }

        public void Start()
        {
            if (_usb == null)
                _usb = (IDisposable)Activator.CreateInstance(Type.GetType(UsbTransport, true), this);
        }

        public void Stop()
        {
            if (_usb != null)
                _usb.Dispose();
            _usb = null;
        }

        /// <summary>
        /// Makes the monitor that listens for servers announcing themselves on the UDP port.
        /// </summary>
        public void ConstructNetworkMonitor(int port)
        {
        }

        public void RegisterDevice(Device device)
        {
            lock (_devices)
            {
                if (_devices.Contains(device))
                    return;
                _devices.Add(device);
            }
            EventsHelper.Fire(DeviceRegistered, this, new DeviceEventArgs(device));
        }

        public void UnregisterDevice(Device device)
        {
            bool removed;
            lock (_devices)
            {
                removed = _devices.Remove(device);
            }
            if (removed)
                EventsHelper.Fire(DeviceUnregistered, this, new DeviceEventArgs(device));
        }

        public Device FindDevice(Guid id)
        {
            lock (_devices)
            {
                return _devices.Find(device => device.Id == id);
            }
        }

        public void RegisterServer(IServerInfo server)
        {
            lock (_servers)
            {
                if (_servers.Contains(server))
                    return;
                _servers.Add(server);
            }
            EventsHelper.Fire(ServerRegistered, this, new ServerInfoEventArgs(server));
        }

        /// <summary>
        /// Connects to a server and registers its analyzers.
        /// </summary>
        public void ServerConnect(IServerInfo server)
        {
        }
    }
}
