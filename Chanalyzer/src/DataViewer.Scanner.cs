/*
 * Polls a wireless interface in a loop and merges each scan into the shared `networks` list, keyed
 * by MAC address, then raises `NetworkListChanged`. The handler for that event moves itself onto
 * the UI thread and keeps the scanner grid's rows in step with the list. Grid check-box clicks and
 * the select-all box set each network's `Visible` flag and call `OnDisplayOptionsChanged`. The
 * configuration members turn MHz text into Hz values and pass edits to `_configController`. The
 * apply actions reach the hardware through `_controller`, but only when the data is not a
 * recording.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Net.NetworkInformation;

using System.Collections.Generic;
using System.Threading;

using RalnoVan.Core;
using RalnoVan.Core.IO;
using RalnoVan.WiSpy;
using RalnoVan.Utils;
using RalnoVan.IoctlNdis;
using DevComponents.DotNetBar;

namespace Chanalyzer
{
	public partial class DataViewer : UserControl, IConfigurationView
	{
		#region Scanner Event Handlers

		/// <summary>
		/// Runs until `_terminate` is signalled. A missing interface returns at once and leaves the
		/// scan state as it is.
		/// </summary>
		private void ScanNetworks()
		{
			WirelessInterface wis = GetWirelessInterface(_interface);

			if( wis == null )
			{
				return;
			}

			// `WaitOne` returns true once `_terminate` is set, which ends the loop. Otherwise it
			// waits `NETWORK_SCAN_RATE` before the next pass, so the first pass runs with no
			// delay.
			do
			{
				try
				{
					_lastScanTimeStamp = DateTime.Now;

					// Details are read before the next scan is requested. Each pass therefore
					// reports whatever the interface holds at that moment, stamped with
					// `_lastScanTimeStamp`.
					List<WirelessDetails> wiDetailList = wis.GetWirelessDetails();
					wis.ScanNetworks();

					UpdateNetworkList(wiDetailList);

					// A success resets the counter, so only back-to-back failures stop the scan.
					// For example, fail, success, fail leaves the counter at 1 and the loop goes
					// on.
					_scanFailedCounter = 0;
				}
				catch(OpenDeviceException)
				{
					_scanFailedCounter++;

					// A second failure in a row turns scanning off, tells the user and leaves the
					// loop.
					if( _scanFailedCounter >= 2)
					{
						UpdateNetworkScanState(false);
						MessageBox.Show(Localizer.GetString("WirelessCardRemoved"), Localizer.GetString("Error"));
						
						break;
					}
				}
				catch(System.ComponentModel.Win32Exception e)
				{
					// A `Win32Exception` stops scanning on the first occurrence, with no retry.
					UpdateNetworkScanState(false);
					MessageBox.Show(e.Message, Localizer.GetString("Error"));
					break;
				}
			}
			while(!_terminate.WaitOne(NETWORK_SCAN_RATE, false));
		}


		#endregion
		#region Modifying network list based on scan thread events
		/// <summary>
		/// Updates the network list based on a list of network wireless details retrieved by scanning.
		/// </summary>
		/// <param name="detailList">List of network details</param>
		private void UpdateNetworkList(List<WirelessDetails> detailList)
		{
			ScannerNetwork n;

			foreach(WirelessDetails d in detailList)
			{
				n = FindScannerNetwork(d.MacAddress);

				if( n == null)
				{
					// A MAC address not yet in the list becomes a new entry whose last-seen time
					// is this scan's time.
					n = ScannerNetwork.Create(d, _lastScanTimeStamp);
					lock(networks)
					{
						networks.Add(n);
					}
				}
				else
				{
					// A known network is updated in place. Only signal, last-seen time and channel
					// change here.
					n.Signal = d.Rssi;
					n.LastSeenTimeStamp = _lastScanTimeStamp;
					n.Channel = d.Channel;
				}
			}

			// Raised once per scan, after every detail is merged, even when the scan returned
			// nothing.
			if( NetworkListChanged != null )
			{
				NetworkListChanged();
			}
		}

		/// <summary>
		/// Called from the scan thread. It calls itself again through `Invoke` so the grid is
		/// touched only on the UI thread. An `ObjectDisposedException` during shutdown is
		/// swallowed.
		/// </summary>
		private void OnNetworkListChanged()
		{
			bool rowsVisible = false;
			// This event needs to be invoked using the invoke
			// method since it was generated on a different thread.
			if (this.InvokeRequired)
			{
				NetworkListChangedHandler nlc = new NetworkListChangedHandler(OnNetworkListChanged);
				try
				{
					this.Invoke(nlc);
				}
				catch(ObjectDisposedException)
				{
					
				}
			}
			else
			{
				// A stopped scan thread is cleaned up here, on the UI thread.
				if(_scanThread.ThreadState == ThreadState.Stopped)
				{
					// if the scanner thread crashes, we need to stop it
					StopScanning();
				}

				if(!_closing)
				{
					lock(networks)
					{
						foreach(ScannerNetwork n in networks)
						{
							// Try to locate the existing network information row.
							DataGridViewRow networkInfoRow = FindNetworkDataRow(n.MacAddress.ToString());

							// Network row already exists, just update the items.
							if(networkInfoRow != null)
							{
								networkInfoRow.Cells["channelColumn"].Value = n.Channel;
								networkInfoRow.Cells["securityColumn"].Value = n.Security;
								networkInfoRow.Cells["typeColumn"].Value = n.NetworkType;
								networkInfoRow.Cells["speedColumn"].Value = n.Speed;
								networkInfoRow.Cells["speedColumn"].ToolTipText = n.SpeedString;
								networkInfoRow.Cells["ssidColumn"].ToolTipText = 
										n.MACAddressStringXX + " - " + 
										n.Security + " - " + 
										n.Speed + Localizer.GetString("Mbps");
								
								// The signal is shown only for networks seen within 10 seconds of
								// the latest scan, otherwise -100. Example: last seen 12 s before
								// the latest scan gives 12 > 10, so the cell shows -100.
								TimeSpan t = _lastScanTimeStamp - n.LastSeenTimeStamp;
								if(t.TotalSeconds <= 10)
								{
									networkInfoRow.Cells["signalColumn"].Value = n.Signal;
								} else {
									networkInfoRow.Cells["signalColumn"].Value = -100;
								}
								
								// `rowsVisible` becomes true if any existing or new row is
								// visible. It decides whether the grid or the empty label is
								// shown.
								if(networkInfoRow.Visible) { rowsVisible = true; }
							} else {
								// Network row doesn't exist, so create a new one.
								n.Visible = selectAllNetworksCheckBox.Checked;

								// Creates a new row and its child cells. An underlying datasource is not being used, so
								// this is the way to go to add new rows to the grid view.
								networkInfoRow = new DataGridViewRow();
								networkInfoRow.CreateCells(this.scannerGridView, n.Data);
								
								
								// New rows are shown only when the network's frequency lies
								// strictly inside the sweep, from `FreqOffsetMhz` to
								// `FreqOffsetMhz + (FreqPts - 1) * FreqResMhz`. Example: offset
								// 2400, 100 points and 1 MHz give 2400 < f < 2499, so 2400 itself
								// is hidden.
								if(n.FrequencyMHz > _data.FreqOffsetMhz && n.FrequencyMHz < _data.FreqOffsetMhz + (_data.FreqPts - 1) * _data.FreqResMhz)
								{
									networkInfoRow.Visible = true;
									rowsVisible = true;
								} else {
									networkInfoRow.Visible = false;
								}
								
								// Make sure networks on channel 0 are not visible
								if(n.Channel == 0)
								{
									// Channel 0 overrides the frequency test above.
									networkInfoRow.Visible = false;
								}

								// DataGridView row numbers are used to setting the cell data of a specific column by an index value.
								networkInfoRow.Cells[1].Style.BackColor = n.LineColor;
								// The selection colour is set too, so the network's colour stays
								// when the row is selected.
								networkInfoRow.Cells[1].Style.SelectionBackColor = n.LineColor;
								
								this.scannerGridView.Rows.Add(networkInfoRow);
								// Adding a row can leave it selected, so the selection is cleared.
								networkInfoRow.Selected = false;
							}
						}

						// The network data viewer is empty
						if(rowsVisible)
						{
							// The label and the grid swap, so only one of them shows at a time.
							noNetworksVisibleLabel.Visible = false;
							scannerGridView.Visible = true;
						} else {
							noNetworksVisibleLabel.Visible = true;
							scannerGridView.Visible = false;
						}
					}

					// Rows are re-sorted after each update. The user's sort column and direction
					// are kept, and channel ascending is used when no column is sorted.
					if(this.scannerGridView.SortedColumn != null)
					{
						scannerGridView.Sort(this.scannerGridView.SortedColumn, 
						                     this.scannerGridView.SortOrder == SortOrder.Descending 
						                     ? System.ComponentModel.ListSortDirection.Descending
						                     : System.ComponentModel.ListSortDirection.Ascending);
					} else {
						scannerGridView.Sort(this.scannerGridView.Columns["channelColumn"],
						                     System.ComponentModel.ListSortDirection.Ascending);
					}
				}
			}	
		}
		
		/// <summary>
		/// Locates the DataGridView row that contains network info with a specified MAC address.
		/// </summary>
		/// <param name="macAddress"></param>
		/// <returns>DataGridView row or 'null' if no row exists with the MAC address.</returns>
		private DataGridViewRow FindNetworkDataRow(String macAddress)
		{
			// Checks every row and compares the `macColumn` text with the `ToString` form of the
			// MAC address. The first match wins, and rows with no MAC value are skipped.
			DataGridViewRow networkInfoRow = null;

			foreach(DataGridViewRow r in this.scannerGridView.Rows)
			{
				string rowMacAddress = (string)r.Cells["macColumn"].Value;
				if(	(rowMacAddress != null)	&& rowMacAddress.Equals(macAddress))
				{
					networkInfoRow = r;
					break;
				}
			}

			return networkInfoRow;
			
		}
		
		private ScannerNetwork FindScannerNetwork(MacAddress macAddress)
		{
			// Takes the same lock as the writers, so the scan thread's lookup does not run while
			// the UI thread iterates the list.
			lock(networks)
			{
				foreach( ScannerNetwork network in networks )
				{
					if( network.MacAddress.Equals(macAddress) ){ return network; }
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the first network whose `ID` matches, or null.
		/// </summary>
		private ScannerNetwork getNetworkFromId(UInt32 networkID)
		{
			for(int i = 0;i < networks.Count;i++)
			{
				if(networks[i].ID .Equals(networkID))
				{
					return networks[i];
				}
			}
			
			return null;
		}
		
		#endregion
		
		
		#region Network list events, properties, and methods

		private void scannerGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// A row index of -1 is the header row, which has no network.
			if(e.RowIndex == -1) { return; }
			
			ScannerNetwork n;
			
			switch(e.ColumnIndex)
			{
				// Column 1 is the check box. Only a left click toggles the network, and the new
				// state is copied back into `checkColumn`.
				case 1:					// check box has been clicked
				{
					n = getNetworkFromId((UInt32)scannerGridView.Rows[e.RowIndex].Cells["idColumn"].Value);
					
					if(e.Button == MouseButtons.Left)
					{
						if( n != null )
						{
							n.Visible = !n.Visible;
							scannerGridView.Rows[e.RowIndex].Cells["checkColumn"].Value = n.Visible;
							this.OnDisplayOptionsChanged();
						}
					}
					
					break;
				}
			}
		}

		/// <summary>
		/// Sets every row's check cell and the matching network's `Visible` flag, then sends one
		/// notification. New rows also take this box's state when they are created.
		/// </summary>
		private void selectAllNetworksCheckBox_CheckedChanged(object source, EventArgs e)
		{
			bool newVisible = selectAllNetworksCheckBox.Checked;
			
			ScannerNetwork n;
			
			foreach(DataGridViewRow r in this.scannerGridView.Rows)
			{
				r.Cells["checkColumn"].Value = selectAllNetworksCheckBox.Checked;

				n = getNetworkFromId((UInt32)r.Cells["idColumn"].Value);
				if( n != null )
				{
					n.Visible = newVisible;
				}
			}

			this.OnDisplayOptionsChanged();
		}
		
		/// <summary>
		/// The select-all box is created once, the first time the grid becomes visible. It is
		/// placed over column 1's header cell, offset 4 px right and 3 px down.
		/// </summary>
		private void scannerGridView_VisibleChanged(object sender, EventArgs e)
		{
			if( scannerGridView.Visible && selectAllNetworksCheckBox == null )
			{
				selectAllNetworksCheckBox = new CheckBox();

				Rectangle r = scannerGridView.GetCellDisplayRectangle(1, -1, true);
				selectAllNetworksCheckBox.Size = new Size(18, 18);
				r.X = r.X + 4;
				r.Y = r.Y + 3;
				selectAllNetworksCheckBox.Location = r.Location;
						
				selectAllNetworksCheckBox.CheckedChanged += selectAllNetworksCheckBox_CheckedChanged;
						    				       
				scannerGridView.Controls.Add(selectAllNetworksCheckBox);
			}
		}
		#endregion
		
		#region Configuaration Events 
		//--------------------------Configuaration Events and Methods------------------------------------
		#region Properties from the UI
		public float StartFrequency
		{
			// The frequency properties format Hz as MHz text on set and parse the text back to Hz
			// on get.
			set { freqStartTextBox.Text = HzValueToMhzText(value); }
			get { return MhzTextToHzValue(freqStartTextBox.Text); }
		}
		public float StopFrequency
		{
			set { freqStopTextBox.Text = HzValueToMhzText(value); }
			get { return MhzTextToHzValue(freqStopTextBox.Text); }
		}
		public float CenterFrequency
		{
			set { freqCenterTextBox.Text = HzValueToMhzText(value); }
			get { return MhzTextToHzValue(freqCenterTextBox.Text); }
		}
		public float Span
		{
			set { freqSpanTextBox.Text = HzValueToMhzText(value); }
			get { return MhzTextToHzValue(freqSpanTextBox.Text); }
		}
		public float StepSize
		{
			// The control holds the step divided by 1000. Example: a value of 5 gives `StepSize`
			// 5000.
			set { freqResUpDown.Value = value / 1000; }
			get { return freqResUpDown.Value * 1000; }
		}
		public int FilterBandwidth
		{
			set 
			{ 	
				// The value is an index into the array bound by `BindFilterBandwidth`, not a
				// bandwidth.
				resBwComboBox.SelectedIndex = value;
			}
			get { return resBwComboBox.SelectedIndex; }
		}
		public void BindFilterBandwidth(float[] bandwidths)
		{
			resBwComboBox.DataSource = bandwidths;
		}
		public TimeSpan SweepTime
		{
			// The text is read as seconds, and non-numeric text makes `Double.Parse` throw. The
			// setter writes two decimals, so 1.234 s becomes "1.23".
			get { return TimeSpan.FromSeconds(Double.Parse(sweepTimeTextBox.Text)); }
			set { sweepTimeTextBox.Text = value.TotalSeconds.ToString("f2"); }
		}
		#endregion

		#region UI Events
		private void freqStartTextBox_Leave(object sender, EventArgs e)
		{
			// Start and stop are sent to the controller when their text boxes lose focus.
			_configController.SetStart(MhzTextToHzValue(freqStartTextBox.Text));
		}

		private void freqStopTextBox_Leave(object sender, EventArgs e)
		{
			_configController.SetStop(MhzTextToHzValue(freqStopTextBox.Text));
		}

		private void resBwComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_configController != null)
			{
				_configController.SetFilterBandwidth(resBwComboBox.SelectedIndex);
			}
		}

		private void applyCtrSpanButton_Click(object sender, EventArgs e)
		{
			// Center and span are sent together, and only from this button.
			_configController.SetCenter(MhzTextToHzValue(freqCenterTextBox.Text), MhzTextToHzValue(freqSpanTextBox.Text));
		}

		private void freqStartTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Enter)
			{
				// Enter moves focus from start to stop and then to the step control. Leaving each
				// box triggers its `Leave` commit.
				freqStopTextBox.Focus();
			}
		}

		private void freqStopTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Enter)
			{
				freqResUpDown.Focus();
			}
		}

	
		private void numReadsUpDown_ValueChanged(object sender, EventArgs e)
		{
		}

		private void freqResUpDown_UpDownChanged(object sender, float value)
		{
			if (_configController != null)
			{
				// Sent in the same units that the `StepSize` getter returns.
				_configController.SetStep(freqResUpDown.Value * 1000);
			}
		}

		private void freqResUpDown_UpDownPressed(object sender, bool up)
		{
			// The arrow buttons let the controller pick the next step, instead of sending a typed
			// value.
			if (_configController != null)
			{
				if (up)
				{
					_configController.IncrementStep();
				}
				else
				{
					_configController.DecrementStep();
				}
			}
		}
		#endregion

		private void resetConfigButton_Click(object sender, EventArgs e)
		{
			if (_configController != null)
			{
				// The controller gets a `Clone` of the tab's `SweepSettings`, not the same object.
				_configController.Settings = ((ICloneable)_tab.SweepSettings).Clone() as ISweepSettings;
			}
		}

		private void applyConfigButton_Click(object sender, EventArgs e)
		{
			// The hardware is configured only when the data has a source, that is, when it is
			// not a recording.
			if (_data.Type != FileType.Recording)
			{
				_controller.ConfigureHardware(_data.FileName,
					_configController.Settings);
			}
		}

		private void ConfigureToChannel(int channel)
		{
			// Channel and preset configuration follow the same rule as apply: a recording has no
			// hardware to configure.
			if (_data.Type != FileType.Recording)
			{
				_controller.ConfigureHardwareToWifiChannel(_data.FileName,
					channel);
			}
		}

		private void ConfigureHardware(ApplicationController.HardwareConfigurations configuration)
		{
			if (_data.Type != FileType.Recording)
			{
				_controller.ConfigureHardware(_data.FileName, configuration);
			}
		}

		#endregion
		
		private void _xAxisLabels_MouseClick(object sender, MouseEventArgs e)
		{
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are disposed only when `disposing` is true. The base class is
			// always called.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

	}
}
