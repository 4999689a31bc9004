using System;
using System.Collections.Generic;
using System.IO;

using RalnoVan.Core.IO;
using RalnoVan.Utils;

namespace RalnoVan.WiSpy
{
    /// <summary>
    /// Gives each open device one handler that records it into a file the views can read.
    /// </summary>
    public class FileHandlerProvider : IDisposable
    {
        private Dictionary<Guid, DeviceFileHandler> _handlers = new Dictionary<Guid, DeviceFileHandler>();

        /// <summary>
        /// The device's handler, made (and the device opened) if it has none.
        /// </summary>
        public IFileHandler GetHandler(Device device)
        {
            DeviceFileHandler handler;
            lock (_handlers)
            {
                if (_handlers.TryGetValue(device.Id, out handler))
                {
                    return handler;
                }
                handler = new DeviceFileHandler(device);
                _handlers.Add(device.Id, handler);
            }
            handler.Start();
            return handler;
        }

        public void RemoveHandler(Device device)
        {
            DeviceFileHandler handler;
            lock (_handlers)
            {
                if (!_handlers.TryGetValue(device.Id, out handler))
                {
                    return;
                }
                _handlers.Remove(device.Id);
            }
            handler.Dispose();
        }

        public void Dispose()
        {
            List<DeviceFileHandler> handlers;
            lock (_handlers)
            {
                handlers = new List<DeviceFileHandler>(_handlers.Values);
                _handlers.Clear();
            }
            foreach (DeviceFileHandler handler in handlers)
            {
                handler.Dispose();
            }
        }
    }

    /// <summary>
    /// Records a device into DefaultPath + id + ".wsr": the header from the device's sweep
    /// settings at once (readers wait for it), then each sweep as it arrives. The file is known
    /// to the file manager from Start until Dispose, and deleted when it is closed.
    /// </summary>
    internal class DeviceFileHandler : IFileHandler
    {
        private Device _device;
        private IFile _file;
        private BinaryWriter _writer;

        public DeviceFileHandler(Device device)
        {
            _device = device;
            FileManager manager = Singleton<FileManager>.Instance;
            _file = new DataFile(manager.DefaultPath + device.Id.ToString() + ".wsr", device.Type);
            _writer = new BinaryWriter(_file.CreateStream(false));

            ISweepSettings settings = device.SweepSettings;
            DataHeader header = new DataHeader();
            header.Hardware = (ushort)device.Version;
            header.FrequencyOffsetKhz = (uint)Math.Round(settings.StartFrequency / 1000);
            header.FrequencyResolutionHz = (uint)settings.FreqResolution;
            header.FrequencyPoints = (ushort)((settings.StopFrequency - settings.StartFrequency) / settings.FreqResolution + 1.001f);
            header.AmplitudeOffset = device.Capabilities.AmplitudeOffset;
            header.AmplitudeResolution = device.Capabilities.AmplitudeResolution;
            header.AmplitudeLevels = device.Capabilities.AmplitudeLevels;
            header.Write(_writer);
            _writer.Flush();
        }

        public IFile File
        {
            get { return _file; }
            set { _file = value; }
        }

        public void Start()
        {
            _device.SweepReceived += OnSweepReceived;
            _device.Open();
            Singleton<FileManager>.Instance.AddFile(_file);
        }

        public void Dispose()
        {
            _device.SweepReceived -= OnSweepReceived;
            _device.Close();
            Singleton<FileManager>.Instance.RemoveFile(_file);
            lock (_writer)
            {
                _writer.Close();
            }
            _file.Close();
        }

        private void OnSweepReceived(object sender, ReaderEventArgs e)
        {
            lock (_writer)
            {
                e.Sweep.Write(_writer);
                _writer.Flush();
            }
        }
    }
}
