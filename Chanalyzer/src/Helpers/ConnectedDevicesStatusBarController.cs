/*
 * Holds a status strip, a connected-devices label, an image label and a text label for each of the
 * WiSpy and WiFi device kinds, and a tooltip.
 */
using System.Windows.Forms;
using RalnoVan.Infrastructure.Events;
using RalnoVan.Infrastructure.Interfaces;
using RalnoVan.Wifi;
using RalnoVan.Wifi.Windows;
using RalnoVan.WiSpy;

namespace Chanalyzer.Helpers
{
	public class ConnectedDevicesStatusBarController
	{
		/// <summary>
		/// Subclasses can read these protected readonly fields but cannot reassign them, not even
		/// in their own constructors.
		/// </summary>
		protected readonly StatusStrip _statusStrip;
		protected readonly ToolStripStatusLabel _connectedDevicesLabel;
		protected readonly ToolStripStatusLabel _wiSpyDevicesImage;
		protected readonly ToolStripStatusLabel _wiSpyDevicesLabel;
		protected readonly ToolStripStatusLabel _wiFiDevicesImage;
		protected readonly ToolStripStatusLabel _wiFiDevicesLabel;
		private ToolTip _toolTip;
	}
}
