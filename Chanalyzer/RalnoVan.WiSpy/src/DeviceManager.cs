using System;
using System.Collections.Generic;

using RalnoVan.Utils;

namespace RalnoVan.WiSpy
{
    /// <summary>
    /// Knows the analyzers and servers that are present and tells listeners when one comes or goes.
    /// A transport registers each device it finds and unregisters it when it is gone. Start starts
    /// the USB transport, an assembly of its own built on this one (UsbTransport), and the network
    /// monitor once it is constructed; Stop stops them and lets the connected servers go.
    /// </summary>
    public class DeviceManager
    {
        private List<Device> _devices = new List<Device>();
        private List<IServerInfo> _servers = new List<IServerInfo>();
        private const string UsbTransport = "RalnoVan.WiSpy.Usb.UsbTransport, RalnoVan.WiSpy.Usb";
        private IDisposable _usb;
        private NetworkMonitor _monitor;
        private List<NetworkServer> _connections = new List<NetworkServer>();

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
            if (_monitor != null)
                _monitor.Start();
        }

        public void Stop()
        {
            if (_usb != null)
                _usb.Dispose();
            _usb = null;
            if (_monitor != null)
                _monitor.Dispose();
            _monitor = null;
            List<NetworkServer> connections;
            lock (_connections)
            {
                connections = new List<NetworkServer>(_connections);
            }
            foreach (NetworkServer connection in connections)
                connection.Dispose();
        }

        /// <summary>
        /// Makes the monitor that listens for servers announcing themselves on the UDP port.
        /// </summary>
        public void ConstructNetworkMonitor(int port)
        {
            if (_monitor == null)
                _monitor = new NetworkMonitor(this, port);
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

        public void UnregisterServer(IServerInfo server)
        {
            bool removed;
            lock (_servers)
            {
                removed = _servers.Remove(server);
            }
            lock (_connections)
            {
                _connections.RemoveAll(connection => connection.Server.Equals(server));
            }
            if (removed)
                EventsHelper.Fire(ServerUnregistered, this, new ServerInfoEventArgs(server));
        }

        /// <summary>
        /// Connects to a server and registers its analyzers. A server that cannot be reached is
        /// unregistered and the error thrown.
        /// </summary>
        public void ServerConnect(IServerInfo server)
        {
            NetworkServer connection;
            try
            {
                connection = new NetworkServer(this, server);
            }
            catch
            {
                UnregisterServer(server);
                throw;
            }
            lock (_connections)
            {
                _connections.Add(connection);
            }
            foreach (Device device in connection.Devices)
                RegisterDevice(device);
            connection.Start();
        }
    }
}
