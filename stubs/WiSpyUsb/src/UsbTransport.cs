// Stand-in for the USB layer that finds the Wi-Spy analyzers plugged into this computer and hands
// them to the device manager. There is no USB analyzer here: which analyzers are "plugged in" is
// read from the environment variable WISPY_USB when the device manager starts, a comma-separated
// list of models (HardwareVersion names), e.g. WISPY_USB=WiSpyDBx or WISPY_USB=WiSpyDBx,WiSpyDBx.
// Each becomes a SimulatedWiSpy. Without the variable no analyzer is present.
using System;
using System.Collections.Generic;

namespace RalnoVan.WiSpy.Usb
{
    public class UsbTransport : IDisposable
    {
        public const string PluggedVariable = "WISPY_USB";

        private DeviceManager _manager;
        private List<Device> _devices = new List<Device>();

        /// <summary>
        /// Registers every analyzer plugged in (DeviceManager.Start makes the transport).
        /// </summary>
        public UsbTransport(DeviceManager manager)
        {
            _manager = manager;
            string plugged = Environment.GetEnvironmentVariable(PluggedVariable);
            if (string.IsNullOrEmpty(plugged))
            {
                return;
            }
            foreach (string model in plugged.Split(','))
            {
                HardwareVersion version = (HardwareVersion)Enum.Parse(typeof(HardwareVersion), model.Trim(), true);
                Device device = new SimulatedWiSpy(version, model.Trim() + " (USB " + (_devices.Count + 1) + ")");
                _devices.Add(device);
                manager.RegisterDevice(device);
            }
        }

        /// <summary>
        /// The analyzers are gone: each is unregistered and closed (DeviceManager.Stop).
        /// </summary>
        public void Dispose()
        {
            foreach (Device device in _devices)
            {
                _manager.UnregisterDevice(device);
                device.Close();
            }
            _devices.Clear();
        }
    }
}
