using System;
using System.Collections.Generic;
using RalnoVan.Core.IO;
using RalnoVan.WiSpy;
using RalnoVan.Utils;

namespace Chanalyzer
{
	public class ApplicationController : IDisposable
	{
		private IApplicationShell _shell;
		private DeviceManager _deviceManager;
		private FileManager _fileManager;
		private FileHandlerProvider _handlerProvider;
		
		/// <summary>
		/// The configurations hardware can have.
		/// </summary>
		public enum HardwareConfigurations
		{
			Ism850Band,
			Ism915Band,
			Ism24Band,
			Ism5Band,
			Uni1Band,
			Uni2Band,
			Uni3Band,
		}
		
		/// <summary>
		/// Creates a new <see cref="ApplicationController"/> object.
		/// </summary>
		/// <param name="shell">The shell of the application.</param>
		public ApplicationController(IApplicationShell shell)
		{
			_shell = shell;
			_deviceManager = Singleton<DeviceManager>.Instance;
			_fileManager = Singleton<FileManager>.Instance;
			string tempPath = System.IO.Path.GetTempPath();
			// An empty or null temp path keeps the file manager's existing default path.
			if((tempPath != null) && (tempPath != String.Empty))
			{
				 _fileManager.DefaultPath = tempPath;
			}
			_handlerProvider = new FileHandlerProvider();
			RegisterEvents();
		}

		/// <summary>
		/// Currently listened too servers
		/// </summary>
		public List<IServerInfo> Servers
		{
			get
			{
				return _deviceManager.Servers;
			}
		}

		/// <summary>
		/// Starts the monitoring of hardware.
		/// </summary>
		public void StartMonitoring()
		{
			try
			{
				_deviceManager.Start();
			}
			catch(Exception e)
			{
				_shell.ShowErrorMessage(Localizer.GetString("DeviceManagerStartErrorMessage", 
				                                            e.Message));
			}
		}

		/// <summary>
		/// Stops the monitoring of hardware.
		/// </summary>
		public void StopMonitoring()
		{
			_deviceManager.Stop();
		}

		/// <summary>
		/// Starts Listening for remote devices.
		/// </summary>
		public void ListenForRemoteDevices()
		{
			// The network monitor must exist before the server events are hooked and monitoring is
			// started. Calling this twice subscribes the handlers twice.
			_deviceManager.ConstructNetworkMonitor(Chanalyzer.Properties.Settings.Default.BroadcastPort);
			_deviceManager.ServerRegistered += ServerRegistered;
			_deviceManager.ServerUnregistered += ServerUnregistered;
			StartMonitoring();
		}

		/// <summary>
		/// What happens when the user hits open on a device. This pops up a dialog to pick a device,
		/// and then opens up a new view of that device.
		/// </summary>
		public void OpenDeviceCommand()
		{
			try
			{
				// With exactly one device it is opened without asking. With none, nothing happens.
				// Any exception while opening is swallowed, so a failed open shows no message.
				if(_deviceManager.Devices.Count == 1)
				{
					Device device = _deviceManager.Devices[0];
					OpenDevice(device);
				}
				else if(_deviceManager.Devices.Count > 1)
				{
					List<Device> devList = _shell.ShowDeviceForm();
					if (devList != null)
					{
						foreach (Device device in devList)
						{
							OpenDevice(device);
						}
					}
				}
			}
			catch{}
		}			  
		
		/// <summary>
		/// What happens when the user hits open on a file. This either opens a new
		/// view for the file, or finds the view that already has the file open.
		/// </summary>
		public void OpenFile(string fileName)
		{
			IFile dataFile = _fileManager.FindFile(fileName);
			// A file not yet known is only added here. The FileAdded event then opens its view. A
			// file already known gets a further view on the same file object.
			if (dataFile == null)
			{
				// A version 2 recording is first converted to the current format in place, the
				// original kept beside it as a backup. A file that cannot be read is left for its view
				// to report.
				try
				{
					RecordingUpdater updater = new RecordingUpdater(fileName, fileName + ".bak");
					if (updater.fileVersion == 2)
					{
						updater.Update();
					}
					else
					{
						updater.Close();
					}
				}
				catch {}
				dataFile = new DataFile(fileName);
				_fileManager.AddFile(dataFile);
			}
			else
			{
				_shell.OpenView(dataFile, dataFile.Name, string.Empty);
			}
		}

		/// <summary>
		/// Registers a server.
		/// </summary>
		/// <param name="server">A <see cref="IServerInfo"/> object.</param>
		public void RegisterServer(IServerInfo server)
		{
			_deviceManager.RegisterServer(server);
		}

		/// <summary>
		/// What happens when the user hits close on a view. This closes the view.
		/// It also checks to see if that was the last view associated with the
		/// device. It will then clear the buffer so it can be reused for something
		/// else.
		/// </summary>
		/// <param name="view">The <see cref="IDataView"/> of the view to close.</param>
		public void CloseViewCommand(IDataView view)
		{
			_shell.CloseView(view, true);
			
			// Counts the views still open on the same file after the closed one is removed. The
			// match ignores case, so names that differ only in case count as the same file.
			int count = 0;
			foreach (IDataView dataView in _shell.Views)
			{
				if ((dataView.FileName != null) &&
				    dataView.FileName.Equals(view.FileName, 
				                             StringComparison.CurrentCultureIgnoreCase))
				{
					count++;
				}
			}
			
			// The device handler is removed only when no view shows the device any more. A plain
			// recorded file yields no device and nothing is removed.
			if (count == 0)
			{
				Device device = FindDeviceFromFileName(view.FileName);
				if (device != null)
				{
					_handlerProvider.RemoveHandler(device);
				}
			}
		}
		
		/// <summary>
		/// Configures the hardware to a custom wifi channel.
		/// </summary>
		/// <param name="fileName">File name for the device.</param>
		/// <param name="channel">The wifi channel the device should be set to.</param>
		public void ConfigureHardwareToWifiChannel(string fileName, int channel)
		{
			Device device = FindDeviceFromFileName(fileName);
			if ((device != null) && (device.Capabilities.IsConfigurable))
			{
				device.SweepSettings = SweepSettingsFactory.CreateCustomWifiChannelSettings(device.Capabilities, channel);
				RebuildDevice(device);
			}
		}

		/// <summary>
		/// Configures the hardware when when using a DBx or 24x unit.
		/// </summary>
		/// <param name="fileName">File name for the device.</param>
		/// <param name="configuration">The configuration the device should be set to.</param>
		public void ConfigureHardware(string fileName, HardwareConfigurations configuration)
		{
			Device device = FindDeviceFromFileName(fileName);
			if ((device != null) && (device.Capabilities.IsConfigurable))
			{
				// A value outside the enum matches no case. The device is then rebuilt with its
				// current settings.
				switch (configuration)
				{
				case HardwareConfigurations.Ism850Band:
					device.SweepSettings = SweepSettingsFactory.Create850BandSettings(device.Capabilities);
					break;
				case HardwareConfigurations.Ism915Band:
					device.SweepSettings = SweepSettingsFactory.Create915BandSettings(device.Capabilities);
					break;
				case HardwareConfigurations.Ism24Band:
					device.SweepSettings = SweepSettingsFactory.Create24FullBandSettings(device.Capabilities);
					break;
				case HardwareConfigurations.Ism5Band:
					device.SweepSettings = SweepSettingsFactory.Create5FullBandSettings(device.Capabilities);
					break;
				case HardwareConfigurations.Uni1Band:
					device.SweepSettings = SweepSettingsFactory.CreateUni1BandSettings(device.Capabilities);
					break;
				case HardwareConfigurations.Uni2Band:
					device.SweepSettings = SweepSettingsFactory.CreateUni2BandSettings(device.Capabilities);
					break;
				case HardwareConfigurations.Uni3Band:
					device.SweepSettings = SweepSettingsFactory.CreateUni3BandSettings(device.Capabilities);
					break;
				}
				RebuildDevice(device);
			}
		}

		/// <summary>
		/// Whether the device of a view can sweep a whole band: the band lies within the device's
		/// frequency range.
		/// </summary>
		public bool CanConfigureHardware(string fileName, HardwareConfigurations configuration)
		{
			Device device = FindDeviceFromFileName(fileName);
			PresetConfig band = SweepSettingsFactory.Bands[(int)configuration];
			return (device != null) && (band.StartFrequencyMhz * 1e6f >= device.Capabilities.MinFrequency)
				&& (band.StopFrequencyMhz * 1e6f <= device.Capabilities.MaxFrequency);
		}

		/// <summary>
		/// Configures the hardware with the given sweep settings.
		/// </summary>
		/// <param name="fileName">File name for the device.</param>
		/// <param name="settings">The sweep settings the device should be set to.</param>
		public void ConfigureHardware(string fileName, ISweepSettings settings)
		{
			Device device = FindDeviceFromFileName(fileName);
			if ((device != null) && (device.Capabilities.IsConfigurable))
			{
				device.SweepSettings = settings;
				RebuildDevice(device);
			}
		}
		
		/// <summary>
		/// Configures the hardware if it is a preset configuration.
		/// </summary>
		/// <param name="fileName">File name for the device.</param>
		/// <param name="config">The preset configuration the device should be set to.</param>
		public void ConfigureHardware(string fileName, PresetConfig config)
		{
			Device device = FindDeviceFromFileName(fileName);
			// A null preset is ignored rather than passed to the factory.
			if ((device != null) && device.Capabilities.IsConfigurable && (config != null))
			{
				device.SweepSettings = SweepSettingsFactory.CreateSettingsFromPresetConfig(device.Capabilities, config);
				RebuildDevice(device);
			}
		}
		
		/// <summary>
		/// Associates a device's file name with the device.
		/// </summary>
		/// <param name="device">A <see cref="Device"/> object.</param>
		/// <returns>A <see cref="IFile"/> object.</returns>
		private IFile FindDeviceFile(Device device)
		{
			// The file name is the default path joined directly to the device id with a ".wsr"
			// extension and no separator. This only works when DefaultPath ends in a separator, as
			// the value from Path.GetTempPath does.
			string fileName = _fileManager.DefaultPath + device.Id.ToString() + ".wsr";
			IFile dataFile = _fileManager.FindFile(fileName);
			return dataFile;
		}

		/// <summary>
		/// Gets associated device from the file name.
		/// </summary>
		/// <param name="fileName">The name of the file associated with the device.</param>
		/// <returns>the device assocaited with the file, null if there is no match</returns>
		private Device FindDeviceFromFileName(string fileName)
		{
			Device device = null;
			// The file name of a device view is the device id, so the name without directory or
			// extension is parsed back into a Guid. A name that does not parse throws inside the
			// try, and null is returned. A recorded file with a non-Guid name therefore never maps
			// to a device.
			string nameOnly = System.IO.Path.GetFileNameWithoutExtension(fileName);
			try
			{
				Guid uuid = new Guid(nameOnly);
				device = _deviceManager.FindDevice(uuid);
			}
			catch {}
			return device;

		}

		/// <summary>
		/// Gets the configuration in place for a given device.
		/// </summary>
		/// <param name="fileName">The file name of the device from the
		/// detector view.</param>
		/// <returns>The sweep settings of the device associated with a passed fileName.</returns>
		public ISweepSettings GetHardwareConfiguration(string fileName)
		{
			Device device = FindDeviceFromFileName(fileName);
			if (device != null)
			{
				return device.SweepSettings;
			}
			return null;
		}

		/// <summary>
		/// Registers events so that the main window can get events from the device
		/// manager, and the file manager.
		/// </summary>
		private void RegisterEvents()
		{
			_deviceManager.DeviceRegistered += DeviceRegistered;
			_deviceManager.DeviceUnregistered += DeviceUnregistered;
			_fileManager.FileAdded += FileAdded;
			_fileManager.FileRemoved += FileRemoved;
		}

		/// <summary>
		/// Unregisters events so that the main window will not try to handle
		/// an event when the main window should not be listening to those
		/// events anymore.
		/// </summary>
		private void UnregisterEvents()
		{
			_deviceManager.DeviceRegistered -= DeviceRegistered;
			_deviceManager.DeviceUnregistered -= DeviceUnregistered;
			// Server events are subscribed only by ListenForRemoteDevices, but removing a handler
			// that was never added is harmless.
			_deviceManager.ServerRegistered -= ServerRegistered;
			_deviceManager.ServerUnregistered -= ServerUnregistered;
			_fileManager.FileAdded -= FileAdded;
			_fileManager.FileRemoved -= FileRemoved;
		}
		/// <summary>
		/// Handles a server being unregistered.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">The event parameters.</param> 
		private void ServerUnregistered(object sender, ServerInfoEventArgs e)
		{
		}
		
		/// <summary>
		/// Handles initiating connection, etc. when a server is registered.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">The event parameters.</param>
		private void ServerRegistered(object sender, ServerInfoEventArgs e)
		{
			Console.WriteLine("Server registered: " + e.Server);
			_deviceManager.ServerConnect(e.Server);
		}
		
		/// <summary>
		/// Handles file removal from the list at one time. Removes views associated
		/// with the file.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">The event parameters.</param>
		private void FileRemoved(object sender, FileEventArgs e)
		{
			CloseViews(e.File);
		}
		
		/// <summary>
		/// Handles the file that is added and determines which file
		/// it is to make necessary changes to that file.
		/// The file is opened in a new DataFileView.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">The event parameters.</param>
		private void FileAdded(object sender, FileEventArgs e)
		{
			// Device views show the device description and the sweep settings name as titles.
			// Other files show their own name.
			Device device = FindDeviceFromFileName(e.File.FullName);
			if (device == null)
			{
				_shell.OpenView(e.File, e.File.Name, string.Empty);
			}
			else
			{
				_shell.OpenView(e.File, device.Description, device.SweepSettings.Name);
			}
		}

		/// <summary>
		/// Handles a device that is unregistered.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">The event parameters.</param>
		private void DeviceUnregistered(object sender, DeviceEventArgs e)
		{
			_handlerProvider.RemoveHandler(e.Device);
			// The menu stays enabled while any device remains registered.
			_shell.UsbMenuEnable = (_deviceManager.Devices.Count > 0);
		}

		/// <summary>
		/// Handles a device that is registered.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">The event parameters.</param>
		private void DeviceRegistered(object sender, DeviceEventArgs e)
		{
			Device device = e.Device;
			// An unsupported device gets an upgrade notice and is unregistered at once. This
			// raises DeviceUnregistered, which removes its handler and refreshes the menu state.
			if (IsSupportedDevice(device))
			{
				_handlerProvider.GetHandler(device);
				_shell.UsbMenuEnable = (_deviceManager.Devices.Count > 0);
			}
			else
			{
				_shell.ShowUpgradeNotice();
				_deviceManager.UnregisterDevice(device);
			}
		}

		private bool IsSupportedDevice(Device device)
		{
			return device.Version == HardwareVersion.WiSpy24xHR ||
				device.Version == HardwareVersion.WiSpy900x ||
				device.Version == HardwareVersion.WiSpyDBx ||
				device.Version == HardwareVersion.WiSpyDBm;
		}
		
		/// <summary>
		/// Saves the settings for a specific device.
		/// </summary>
		/// <param name="device">The device to save sweep settings to.</param>
		private void SaveSettings(Device device)
		{
			// Only these three versions have their settings persisted. DBm is supported but is not
			// saved here. Each call casts with "as", so a settings object of another type is
			// passed on as null.
			switch (device.Version)
			{
			case HardwareVersion.WiSpy900x:
				ConfigurationUtils.SaveConfiguration900x(device.SweepSettings as SweepSettings);
				break;
			case HardwareVersion.WiSpyDBx:
				ConfigurationUtils.SaveConfigurationDBx(device.SweepSettings as SweepSettings);
				break;
			case HardwareVersion.WiSpy24xHR:
				ConfigurationUtils.SaveConfiguration(device.SweepSettings as SweepSettings24x);
				break;
			}
		}

		/// <summary>
		/// Reconfigures the hardware and creates a new fingerprint
		/// file that asosciates the device with the file name.
		/// </summary>
		/// <param name="device">The device that should be rebuilt.</param>
		private void RebuildDevice(Device device)
		{
			// Settings are applied only if the device manager still tracks this device. A device
			// that has already been unregistered is left unchanged.
			Device handledDevice = _deviceManager.FindDevice(device.Id);
			if (handledDevice == null)
			{
				return;
			}
			
			try
			{	
				// Settings are saved before the device is closed, so they are persisted from the
				// values just assigned by the caller. Getting the handler, removing it, then
				// getting it again leaves one fresh handler for the device whatever state the
				// provider was in before. Any exception from these steps is reported as a single
				// registration error, and the handler may then be missing.
				SaveSettings(device);
				// close the device.
				device.Close();
				_handlerProvider.GetHandler(device);
				_handlerProvider.RemoveHandler(device);
				_handlerProvider.GetHandler(device);
			}
			catch
			{
				_shell.ShowErrorMessage(Localizer.GetString("DeviceRegisterErrorMessage"));
			}
		}
		
		/// <summary>
		/// Opens up the device.
		/// </summary>
		/// <param name="device">The device that is to get opened.</param>
		private void OpenDevice(Device device)
		{
			Device handledDevice = _deviceManager.FindDevice(device.Id);
			if( handledDevice == null)
			{
				return;
			}
			_handlerProvider.GetHandler(handledDevice);
		}
		
		/// <summary>
		/// Closes all views for a given data file.
		/// </summary>
		/// <param name="dataFile">The data file that is associated with those views.</param>
		private void CloseViews(IFile dataFile)
		{
			// Matching views are gathered first and closed afterwards, so the view collection is
			// not changed while it is being enumerated. A failure closing one view does not stop
			// the rest.
			List<IDataView> dataFileViews = new List<IDataView>();
			foreach (IDataView dataView in _shell.Views)
			{
				if ((dataView.FileName != null) && 
				    dataView.FileName.Equals(dataFile.FullName, StringComparison.CurrentCultureIgnoreCase))
				{
					dataFileViews.Add(dataView);
				}
			}

			foreach (IDataView view in dataFileViews)
			{
				try
				{
                    _shell.CloseView(view, false);
				}
				catch {}
			}
		}

		/// <summary>
		/// Stop is called on the shared device manager, which other users also rely on.
		/// </summary>
		public void Dispose() {
			if (_deviceManager != null) {
				_deviceManager.Stop();
				UnregisterEvents();
				_deviceManager = null;
			}
			if (_handlerProvider != null) {
				_handlerProvider.Dispose();
				_handlerProvider = null;
			}
		}
	}
}
