/*
 * Exposes the data viewer control's state as properties and holds its public actions. Setting
 * DataModel hands one ApplicationModel to the planar, topo and spectral views and to the x-axis
 * labels, and hooks that model's play-speed and time events. ConfigName, timeSpanLocked,
 * OnDisplayOptionsChanged, ClearView and the send methods use that model without a null check, so
 * DataModel must be set before any of them runs. Appearance setters push a value into the child
 * views and copy it into the user settings in the same step. GraphBitmap stacks whichever views
 * are visible into one image, and the send methods export the viewed time window to a file and
 * attach it to a mail message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Drawing;

using DevComponents.DotNetBar;

using RalnoVan.WiSpy;
using RalnoVan.Utils;

namespace Chanalyzer
{
	public partial class DataViewer : UserControl, IConfigurationView
	{
		#region Properties

		/// <summary>
		/// The DataModel property keeps references of the AppModel and SourceModels that are
        /// available.
		/// </summary>
		[Category("Data")]
		public ApplicationModel DataModel
		{
			// The model is handed to every child view before the event handlers are attached, so
			// the views already hold it when the first speed or time change arrives. The band
			// shown by the signature viewer comes from the frequency offset. For example, 900
			// gives 0.9, 2400 gives 2.4 and 5150 gives 5. An offset above 2495 and up to 4900
			// matches no branch and leaves Band as it was.
			set
			{
				_data = value;
				_planarView.DataModel = _data;
				_topoView.DataModel = _data;
				_spectralView.DataModel = _data;
				_xAxisLabels.DataModel = _data;

				_data.PlaySpeedChanged += OnPlaySpeedChanged;
				_data.ViewTimesChanged += OnViewTimesChanged;
				_data.FileTimesChanged += OnFileTimesChanged;

				if (_data.FreqOffsetMhz < 1000)
					signatureViewer.Band = 0.9f;
				else if (_data.FreqOffsetMhz <= 2495)
					signatureViewer.Band = 2.4f;
				else if (_data.FreqOffsetMhz > 4900)
					signatureViewer.Band = 5f;
			}
			get
			{
				return _data;
			}
		}

		/// <summary>
		/// The name of the configuration as it is displayed in the combobox.
		/// </summary>
		public string ConfigName
		{
			// The offset picks which of the two preset combo boxes shows the name. Below 3000 MHz
			// the first box is used, and from 3000 MHz up the second. Only the box's text is set
			// here; its item list is not changed.
			set
			{
				_configName = value;
				// A Preset is being show, update the combobox to indicate this Preset
				if (_data.FreqOffsetMhz < 3000)
				{
					this.preset1ConfigComboBox.Text = value;
				}
				else
				{
					this.preset2ConfigComboBox.Text = value;
				}
			}
			get { return _configName; }
		}

		/// <summary>
		/// This method is used if the Recording that is loaded has a file name.
		/// We check the value of FileName against null to decide whether it is valid.
		/// </summary>
		public string RecordingFileName
		{
			// Path.GetFileName returns null for a null path, so this property is null while no
			// recording file name is held.
			get { return Path.GetFileName(_recordingFullName); }
		}

		[Category("Data")]
		public List<WiFiChannelInfo> WifiChannels
		{
			// Returns the control's own list, not a copy, so ColorScheme's recoloring of its
			// entries is seen by every holder of this reference.
			get { return _wifiChannels; }
		}

		[Category("Appearance")]
		public DeviceSignature SelectedSignature
		{
			get { return _selectedSignature; }
		}

		[Category("Data")]
		public WiFiChannelInfo.Regions WifiRegion
		{
			get { return _wifiRegion; }
			set { _wifiRegion = value; }
		}

		[Category("Misc")]
        public float PixelsPerMHz
		{
			get { return _pixelsPerMHz; }
		}
		[Category("Misc")]
        public float PixelsPerStep
		{
			get { return _pixelsPerStep; }
		}
		[Category("Misc")]
        public float PixelsPerHalfStep
		{
			get { return _pixelsPerHalfStep; }
		}

		[Category("Appearance")]
		public int MinFrequencyLabelMhz
		{
			get { return _minFrequencyLabel; }
		}

		[Category("Appearance")]
		public int MaxFrequencyLabelMhz
		{
			get { return _maxFrequencyLabel; }
		}

		[Category("Appearance")]
		public int FrequencyLabelSpacingMhz
		{
			get { return _frequencyLabelSpacing; }
		}

		[Category("Appearance")]
		public Image LegendImage
		{
			get
			{
				// The color scheme's numeric value is used as the index into the image list, so
				// the images must stay in the same order as the ColorSchemes values.
				return legendImageList.Images[(int)ColorScheme];
			}
		}

		[Category("Appearance")]
		public ImageList PlanarLegendImages
		{
			get
			{
                // Only Rainbow selects the rainbow legend set; every other scheme falls through to
                // the purple set.
                if (ColorScheme == ColorSchemes.Rainbow)
                {
                    return planarRainbowLegendImageList;
                }
                else
                {
                    return planarPurpleLegendImageList;
                }
			}
		}

		[Category("Appearance")]
		public bool SideBarExpanded
		{
			set
			{
				// The value saved is read back from the panel after the assignment, so the setting
				// records the state the panel actually took.
				infoPanel.Expanded = value;
				Properties.Settings.Default.SidebarExpanded = infoPanel.Expanded;
			}
			get
			{
				return infoPanel.Expanded;
			}
		}
        
		[Category("Appearance")]
		public int SelectedSideBarTabIndex
		{
			set
			{
				// A hidden tab can't be selected. Setting its index leaves both the current tab
				// and the saved setting unchanged.
				if (sideBarTabControl.Tabs[value].Visible)
				{
					sideBarTabControl.SelectedTabIndex = value;
					Properties.Settings.Default.SidebarTab = sideBarTabControl.SelectedTabIndex;
				}
			}
			get
			{
				return sideBarTabControl.SelectedTabIndex;
			}
		}

		public ApplicationModel.Speed PlaySpeed
		{
			get
			{
				// With no model attached, the speed reads as Pause and setting it does nothing.
				if (_data != null)
				{
					return _data.PlaySpeed;
				}
				else
				{
					return ApplicationModel.Speed.Pause;
				}
			}
			set
			{
				if (_data != null)
				{
					_data.PlaySpeed = value;
				}
			}
		}

		[Category("Appearance")]
        public int ChannelHovered
		{
			set
			{
				// The display options event is raised on every assignment, even when the hovered
				// channel has not changed.
				_channelHovered = value;
				this.OnDisplayOptionsChanged();
			}
			get
			{
				return _channelHovered;
			}
		}

		[Category("Appearance")]
		public XAxisType XAxisLabelType
		{
			get { return _xAxisType;  }
			set
			{
                // A Wi-Fi or Zigbee axis can only be chosen while that protocol's stats report it
                // in view; otherwise the request becomes Frequency. For example, asking for Wifi
                // with no Wi-Fi band in view stores and checks Frequency instead.
                if ((!_wifiStats.InView && value == XAxisType.Wifi) ||
                    (!_zigbeeStats.InView && value == XAxisType.Zigbee))
                {
                    value = XAxisType.Frequency;
                }
				// Listeners are told only when the axis type really changes, while the preference
				// and the radio buttons below are refreshed on every call.
				if (_xAxisType != value)
				{
					_xAxisType = value;
					OnDisplayOptionsChanged();
				}
				Preferences.XAxisLabel = value;

				// Exactly one radio button ends up checked, so the buttons always match the stored
				// axis type.
				switch (value)
				{
					case XAxisType.Frequency:
						mhzRadioButton.Checked = true;
						wifiRadioButton.Checked = false;
                        zigbeeRadioButton.Checked = false;
						break;

					case XAxisType.Wifi:
						mhzRadioButton.Checked = false;
						wifiRadioButton.Checked = true;
                        zigbeeRadioButton.Checked = false;
                        break;
                    case XAxisType.Zigbee:
                        mhzRadioButton.Checked = false;
                        wifiRadioButton.Checked = false;
                        zigbeeRadioButton.Checked = true;
						break;
				}
			}
		}

		[Category("Appearance")]
		public bool SpectralViewVisible
		{
			set
			{
				// A call from a thread other than the UI thread is ignored without error, and
				// neither the splitter nor the setting changes. The visibility and trace setters
				// below follow the same rule.
				if (!InvokeRequired)
				{
					spectralTopoExpandableSplitter.Expanded = value;
					Properties.Settings.Default.SpectralViewVisible = value;
					updateViewHeightDimensions();
				}
			}
			get { return spectralTopoExpandableSplitter.Expanded; }
		}

		[Category("Appearance")]
		public bool TopoViewVisible
		{
			set
			{
				if (!InvokeRequired)
				{
					_topoView.Visible = value;
					// With the topo view shown, the planar view docks to the bottom; with it
					// hidden, the planar view fills the space the topo view left.
					if (value)
					{
						_planarView.Dock = DockStyle.Bottom;
					}
					else
					{
						_planarView.Dock = DockStyle.Fill;
					}
					Properties.Settings.Default.TopoViewVisible = value;
					updateViewHeightDimensions();
				}
			}
			get { return _topoView.Visible; }
		}

		[Category("Appearance")]
		public bool PlanarViewVisible
		{
			set
			{
				if (!InvokeRequired)
				{
					topoPlanarExpandableSplitter.Expanded = value;
					Properties.Settings.Default.PlanarViewVisible = value;
					updateViewHeightDimensions();
				}
			}
			// The setter drives the splitter, but the getter reports the planar view's own Visible
			// flag.
			get { return _planarView.Visible; }
		}

		[Category("Appearance")]
		public bool PlanarDisplayCurrent
		{
			set
			{
				if (!InvokeRequired)
				{
					_planarView.DisplayCurrentTrace = value;
					Properties.Settings.Default.DisplayCurrentTrace = value;
				}
			}
			get { return _planarView.DisplayCurrentTrace; }
		}

		[Category("Appearance")]
		public bool PlanarDisplayAverage
		{
			set
			{
				if (!InvokeRequired)
				{
					_planarView.DisplayAverageTrace = value;
					Properties.Settings.Default.DisplayAverageTrace = value;
				}
			}
			get { return _planarView.DisplayAverageTrace; }
		}

		[Category("Appearance")]
		public bool PlanarDisplayMaximum
		{
			set
			{
				if (!InvokeRequired)
				{
					_planarView.DisplayMaxTrace = value;
					Properties.Settings.Default.DisplayMaxTrace = value;
				}
			}
			get { return _planarView.DisplayMaxTrace; }
		}


		[Category("Appearance")]
		public bool DisplayWifiOverlays
		{
			get { return _displayWifiOverlay; }
		}

		[Category("Appearance")]
		public bool WifiInView
		{
			// A missing stats object counts as not in view, so this can be read before any stats
			// exist.
			get { return _wifiStats != null && _wifiStats.InView; }
		}

        [Category("Appearance")]
        public bool ZigbeeInView
        {
            get { return _zigbeeStats != null && _zigbeeStats.InView; }
        }

		[Category("Appearance")]
		public bool WifiReportVisible
		{
			get { return _wifiReportForm != null && _wifiReportForm.Visible; }
			set
			{
				if (value)
				{
					// The report form is created once, on first show, and is then hidden and shown
					// again rather than rebuilt. It keeps the stats object and source name it was
					// created with.
					if (_wifiReportForm == null)
						_wifiReportForm = new ReportForm(_wifiStats, _tab.SourceName);
					_wifiReportForm.Show();
				}
				else
                {
                    _wifiReportForm.Hide();
                }
			}
		}

        [Category("Appearance")]
        public bool ZigbeeReportVisible
		{
			get { return _zigbeeReportForm != null && _zigbeeReportForm.Visible; }
			set
			{
				if (value)
				{
					if (_zigbeeReportForm == null)
                        _zigbeeReportForm = new ReportForm(_zigbeeStats, _tab.SourceName);
                    _zigbeeReportForm.Show();
				}
				else
                {
                    _zigbeeReportForm.Hide();
                }
			}
		}

		[Category("Appearance")]
		public ColorSchemes ColorScheme
		{
			get { return _colorScheme; }
			set
			{
				if (!InvokeRequired)
				{
					// Values outside the Rainbow to Purple range are ignored, and the views,
					// colors and field all keep their previous scheme.
					if (value >= ColorSchemes.Rainbow && value <= ColorSchemes.Purple)
					{
						_colorScheme = value;
						_planarView.ColorScheme = value;
						_topoView.ColorScheme = value;
						_spectralView.ColorScheme = value;

						switch (value)
						{
							// The list must hold at least five channels, because the first five
							// are indexed directly. Channels from index 5 on reuse the color of
							// index i % 5, so the colors repeat in groups of five. For example,
							// index 7 takes index 2's green and index 10 takes index 0's red.
							case ColorSchemes.Rainbow:
								int i;
								_wifiChannels[0].HighlightColor = Color.FromArgb(150, 250, 25, 0);      // red
								_wifiChannels[1].HighlightColor = Color.FromArgb(150, 225, 225, 0);     // yellow
								_wifiChannels[2].HighlightColor = Color.FromArgb(150, 0, 150, 0);       // green
								_wifiChannels[3].HighlightColor = Color.FromArgb(150, 25, 150, 250);    // blue
								_wifiChannels[4].HighlightColor = Color.FromArgb(150, 200, 0, 200);     // purple
								for (i = 5; i < _wifiChannels.Count; i++)
								{
									// apply the same color pattern to all other channels
									_wifiChannels[i].HighlightColor = _wifiChannels[i % 5].HighlightColor;
								}
								break;

							// These colors have no alpha argument, so they are fully opaque,
							// unlike the Rainbow colors. Channels from index 3 on repeat the first
							// three colors, so index 4 takes index 1's color and index 5 takes
							// index 2's.
							case ColorSchemes.Purple:
								_wifiChannels[0].HighlightColor = Color.FromArgb(255, 255, 255);     // light gray
								_wifiChannels[1].HighlightColor = Color.FromArgb(150, 150, 150);     // darker gray
								_wifiChannels[2].HighlightColor = Color.FromArgb(197, 0, 123);       // pink

								for (i = 3; i < _wifiChannels.Count; i++)
								{
									// apply the same color pattern to all other channels
									_wifiChannels[i].HighlightColor = _wifiChannels[i % 3].HighlightColor;
								}
								break;
						}

						// The control is redrawn so that channel highlights appear in the new
						// colors.
						Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Use the GraphBitmap propery to retrieve Planar, Topo, and Spectral (and XAxis)
		/// views as a bitmap
		/// </summary>
		[Category("Appearance")]
		public Bitmap GraphBitmap
		{
			get
			{
				Bitmap bmp;
				// The branches cover the seven combinations with at least one view visible.
				// Visible views are always stacked in the order spectral, topo, planar, with the
				// x-axis labels last. The top VIEW_TOP_MARGIN pixels are left for the details
				// drawn by AddDetailsToBitmap. For example, with spectral 200 high, planar 300 and
				// labels 20, the image is 520 plus the margin tall. The planar view is drawn at
				// 200 plus the margin and the labels at 500 plus the margin.
				if (!_spectralView.Visible && !_topoView.Visible && _planarView.Visible)
				{
					// The image width comes from the x-axis label control, so every view image is
					// drawn at its own width from x = 0.
					bmp = new Bitmap(_xAxisLabels.Width, _planarView.Height + _xAxisLabels.Height + VIEW_TOP_MARGIN);
					Graphics g = Graphics.FromImage(bmp);
					g.Clear(Color.FromArgb(36, 36, 36));

					AddDetailsToBitmap(g);
					g.DrawImageUnscaled(_planarView.GraphBitMap, 0, VIEW_TOP_MARGIN);

					g.DrawImageUnscaled(_xAxisLabels.GraphBitMap, 0, _planarView.Height + VIEW_TOP_MARGIN);
				}
				else if (!_spectralView.Visible && _topoView.Visible && !_planarView.Visible)
				{
					bmp = new Bitmap(_xAxisLabels.Width, _topoView.Height + _xAxisLabels.Height + VIEW_TOP_MARGIN);
					Graphics g = Graphics.FromImage(bmp);
					g.Clear(Color.FromArgb(36, 36, 36));

					AddDetailsToBitmap(g);
					g.DrawImageUnscaled(_topoView.GraphBitmap, 0, VIEW_TOP_MARGIN);

					g.DrawImageUnscaled(_xAxisLabels.GraphBitMap, 0, _topoView.Height + VIEW_TOP_MARGIN);
				}
				else if (!_spectralView.Visible && _topoView.Visible && _planarView.Visible)
				{
					bmp = new Bitmap(_xAxisLabels.Width, _topoView.Height + _planarView.Height + _xAxisLabels.Height + VIEW_TOP_MARGIN);
					Graphics g = Graphics.FromImage(bmp);
					g.Clear(Color.FromArgb(36, 36, 36));

					AddDetailsToBitmap(g);
					g.DrawImageUnscaled(_topoView.GraphBitmap, 0, VIEW_TOP_MARGIN);
					g.DrawImageUnscaled(_planarView.GraphBitMap, 0, _topoView.Height + VIEW_TOP_MARGIN);

					g.DrawImageUnscaled(_xAxisLabels.GraphBitMap,
						0,
						_topoView.Height + _planarView.Height + VIEW_TOP_MARGIN);
				}
				else if (_spectralView.Visible && !_topoView.Visible && !_planarView.Visible)
				{
					bmp = new Bitmap(_xAxisLabels.Width, _spectralView.Height + _xAxisLabels.Height + VIEW_TOP_MARGIN);
					Graphics g = Graphics.FromImage(bmp);
					g.Clear(Color.FromArgb(36, 36, 36));

					AddDetailsToBitmap(g);
					g.DrawImageUnscaled(_spectralView.GraphBitMap, 0, VIEW_TOP_MARGIN);

					g.DrawImageUnscaled(_xAxisLabels.GraphBitMap, 0, _spectralView.Height + VIEW_TOP_MARGIN);
				}
				else if (_spectralView.Visible && !_topoView.Visible && _planarView.Visible)
				{
					bmp = new Bitmap(_xAxisLabels.Width, _spectralView.Height + _planarView.Height + _xAxisLabels.Height + VIEW_TOP_MARGIN);
					Graphics g = Graphics.FromImage(bmp);
					g.Clear(Color.FromArgb(36, 36, 36));

					AddDetailsToBitmap(g);
					g.DrawImageUnscaled(_spectralView.GraphBitMap, 0, VIEW_TOP_MARGIN);
					g.DrawImageUnscaled(_planarView.GraphBitMap, 0, _spectralView.Height + VIEW_TOP_MARGIN);

					g.DrawImageUnscaled(_xAxisLabels.GraphBitMap,
						0,
						_spectralView.Height + _planarView.Height + VIEW_TOP_MARGIN);
				}
				else if (_spectralView.Visible && _topoView.Visible && !_planarView.Visible)
				{
					bmp = new Bitmap(_xAxisLabels.Width, _spectralView.Height + _topoView.Height + _xAxisLabels.Height + VIEW_TOP_MARGIN);
					Graphics g = Graphics.FromImage(bmp);
					g.Clear(Color.FromArgb(36, 36, 36));

					AddDetailsToBitmap(g);
					g.DrawImageUnscaled(_spectralView.GraphBitMap, 0, VIEW_TOP_MARGIN);
					g.DrawImageUnscaled(_topoView.GraphBitmap, 0, _spectralView.Height + VIEW_TOP_MARGIN);

					g.DrawImageUnscaled(_xAxisLabels.GraphBitMap,
						0,
						_spectralView.Height + _topoView.Height + VIEW_TOP_MARGIN);
				}
				else if (_spectralView.Visible && _topoView.Visible && _planarView.Visible)
				{
					bmp = new Bitmap(_xAxisLabels.Width,
						_spectralView.Height + _topoView.Height + _planarView.Height + _xAxisLabels.Height +
						VIEW_TOP_MARGIN);
					Graphics g = Graphics.FromImage(bmp);
					g.Clear(Color.FromArgb(36, 36, 36));

					AddDetailsToBitmap(g);
					g.DrawImageUnscaled(_spectralView.GraphBitMap, 0, VIEW_TOP_MARGIN);
					g.DrawImageUnscaled(_topoView.GraphBitmap, 0, _spectralView.Height + VIEW_TOP_MARGIN);
					g.DrawImageUnscaled(_planarView.GraphBitMap, 0, _spectralView.Height + _topoView.Height + VIEW_TOP_MARGIN);

					g.DrawImageUnscaled(_xAxisLabels.GraphBitMap,
						0,
						_spectralView.Height + _topoView.Height + _planarView.Height + VIEW_TOP_MARGIN);
				}
				else
				{
					// With no view visible there is nothing to stack, so the caller gets null and
					// must check for it.
					bmp = null;
				}
				return bmp;
			}
		}

        public InspectorViews InspectorView { get { return _inspectorView; } }

        public NoteCollection Notes { get { return _notes; } }
        public bool NotesModified { get { return _notes.Modified; } }

		[Category("Appearance")]
		public bool timeSpanLocked
		{
			// Reads the model directly, so it needs DataModel to be set first.
			get
			{
				return _data.TimeSpanLocked;
			}
			set
			{
				_data.TimeSpanLocked = value;
				// Image 0 of the lock label shows the locked state and image 1 the unlocked state,
				// so the icon always follows the model's flag.
				if (value)
				{
					lockLabel.ImageIndex = 0;
				}
				else
				{
					lockLabel.ImageIndex = 1;
				}
			}
		}
        #endregion Properties

		#region Helper Methods



		/// <summary>
		/// Appends the full-band preset, then three sub-band presets, then one preset per channel,
		/// in that order, to the existing list. Earlier entries are kept, so the list order is the
		/// order of these calls.
		/// </summary>
		private void add5GhzConfigs()
		{
			_deviceConfigs.Add(new PresetConfig("Full 5 GHz Band", 5160, 5835, 1497.07f, 428, 4));
			_deviceConfigs.Add(new PresetConfig("Channels 36-64", 5150, 5350, 748.535f, 428, 4));
			_deviceConfigs.Add(new PresetConfig("Channels 100-140", 5470, 5725, 1122.07f, 428, 4));
			_deviceConfigs.Add(new PresetConfig("Channels 149-165", 5725, 5835, 375, 428, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 36", 5170, 5190.1f, 104, 140, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 40", 5190, 5210.1f, 104, 140, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 44", 5210, 5230.1f, 104, 140, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 48", 5230, 5250.1f, 104, 140, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 52", 5250, 5270.1f, 104, 140, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 56", 5270, 5290.1f, 104, 140, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 60", 5290, 5310.1f, 104, 140, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 64", 5310, 5330.1f, 104, 140, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 100", 5490, 5510.1f, 104, 140, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 104", 5510, 5530.1f, 104, 140, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 108", 5530, 5550.1f, 104, 140, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 112", 5550, 5570.1f, 104, 140, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 116", 5570, 5590.1f, 104, 140, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 120", 5590, 5610.1f, 104, 140, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 124", 5610, 5630.1f, 104, 140, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 128", 5630, 5650.1f, 104, 140, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 132", 5650, 5670.1f, 104, 140, 4));            
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 136", 5670, 5690.1f, 104, 140, 4));
			_deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 140", 5690, 5710.1f, 104, 140, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 149", 5735, 5755.1f, 104, 140, 4)); 
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 153", 5755, 5775.1f, 104, 140, 4)); 
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 157", 5775, 5795.1f, 104, 140, 4)); 
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 161", 5795, 5815.1f, 104, 140, 4)); 
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 165", 5815, 5835.1f, 104, 140, 4)); 
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// This function is used to set the flag that indicates we are
		/// closing the application. freeResources() will do nothing
		/// unless this flag is set.
		/// </summary>
		public void Close()
		{
			_closing = true;
			// A network scan still running ends with the view, so it no longer reports to it.
			if (_scanThread != null && _scanThread.IsAlive)
			{
				StopScanning();
			}
		}

		/// <summary>
		/// The marker grid is refreshed here only while playback is paused. The event is raised
		/// only when a handler is attached, which avoids a null delegate call.
		/// </summary>
		public void OnDisplayOptionsChanged()
		{
			if (_data.PlaySpeed == ApplicationModel.Speed.Pause)
			{
				UpdateMarkerGrid();
			}
			if (DisplayOptionsChanged != null)
			{
                DisplayOptionsChanged();
			}
		}

		/// <summary>
		/// Returns an index into WifiChannels, not a channel number, or -1 when no channel center
		/// lies within 11 MHz. The nearest center wins, and on a tie the earlier index is kept
		/// because the comparison is strict. For example, with centers 2412 and 2417 and an input
		/// of 2415, the distances are 3 and 2, so the result is 1. The starting distance of 100
		/// never limits the result, because the 11 MHz test is tighter.
		/// </summary>
		public int FreqMhzToWiFiChannel(float freq)
		{
			int channel = -1;
            float min_dist = 100;
			for (int i = 0; i < _wifiChannels.Count; i++)
			{
				float dist = System.Math.Abs(_wifiChannels[i].Freq - freq);
                if (dist < 11.0 && dist < min_dist)
				{
					channel = i;
					min_dist = System.Math.Abs(_wifiChannels[i].Freq - freq);
				}
			}
			return channel;
		}



		/// <summary>
		/// method to save notes to recording, should only be called explicitly from GUI
		/// </summary>
		/// <returns>false if results were not successfully saved (can be from a file target being read-only)</returns>
		public bool UpdateNotesInRecording()
		{
			// Whether the save succeeded is passed through from the model unchanged.
			return _data.UpdateNotesInRecording(_notes);
		}

		public void ClearView()
		{
			// Head and tail are both moved to the file's end time, so the viewed span shrinks to
			// nothing at the newest data before the time frame is cleared. The lock is released
			// first through the property, so the lock icon changes along with the model's flag.
			DateTime capture_start_time;

			capture_start_time = _data.FileEndTime;
			timeSpanLocked = false;
			_data.AdjustPlayHeadTime(capture_start_time, false);
			_data.AdjustPlayTailTime(capture_start_time);
			_data.ClearTimeFrame();
		}

		public void SendRecordingToLibrary()
		{
			this.Cursor = Cursors.WaitCursor;
			try
			{
				string recording_file;
				// Without a known recording path, the export goes to a fixed file name in the temp
				// directory, which must end with a path separator for this concatenation to form a
				// valid path. Each send overwrites the previous temp file.
				if (!string.IsNullOrEmpty(_recordingFullName))
				{
					recording_file = _recordingFullName;
				}
				else
				{
					recording_file = Preferences.TempDirectory + "recording.wsr";
				}

				// Only the viewed window, from tail time to head time, is exported, together with
				// the current notes. The export runs before the message is built, so the file
				// already exists when it is attached.
				RecordingExporter export = new RecordingExporter(_data.FileName, recording_file, _data.ViewTailTime, _data.ViewHeadTime, Notes);
				export.SaveRecording();

				string body = Localizer.GetString("UploadDescription");
				body += "\r\n[Description]\r\n\r\n\r\n\r\n";
				body += "[Name] " + Path.GetFileName(recording_file) + "\r\n" +
						"[Time] " + _data.TotalTime + "\r\n" +
						"[Version] " + Application.ProductVersion + "\r\n";

				// Each supported hardware version adds one tagged line to the body. Any other
				// version adds no hardware line, and the body still ends with the End tag.
				switch (_data.HardwareVersion)
				{
					case HardwareVersion.WiSpy_900x:
						body += "[Hardware] Wi-Spy v1\r\n";
						break;
					case HardwareVersion.WiSpy_24x:
						body += "[Hardware] Wi-Spy 2.4x\r\n";
						break;
					case HardwareVersion.WiSpy_DBx:
						body += "[Hardware] Wi-Spy DBx\r\n";
						break;
					case HardwareVersion.WiSpy_900x_v2:
						body += "[Hardware] Wi-Spy 900x\r\n";
						break;
				}

				body += "[End]\r\n";

				// create email with specified subject and body and additional headers
				MapiMailMessage message = new MapiMailMessage("Wi-Spy Recording", body);

				message.Recipients.Add("recordings@recording-library.example");
				message.Files.Add(recording_file);
			    message.ShowDialog(false);
			}
			finally
			{
				// The wait cursor is restored in the finally block, so an exception from the
				// export or the mail dialog does not leave it showing.
				this.Cursor = Cursors.Default;
			}
		}

		public void SendRecordingViaEmail()
		{
			this.Cursor = Cursors.WaitCursor;
			try
			{
				string recording_file;
				if (!String.IsNullOrEmpty(_recordingFullName))
				{
					recording_file = _recordingFullName;
				}
				else
				{
					recording_file = Preferences.TempDirectory + "recording.wsr";
				}

				// Uses the same export step as the library upload, but the message has a localized
				// subject and body and no preset recipient.
				RecordingExporter export = new RecordingExporter(_data.FileName, recording_file, _data.ViewTailTime, _data.ViewHeadTime, Notes);
				export.SaveRecording();

				string body = Localizer.GetString("EmailFriendBody");
				MapiMailMessage message = new MapiMailMessage(Localizer.GetString("WiSpyRecording"), body);
				message.Files.Add(recording_file);

				message.ShowDialog(false);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}


		#endregion
		#region Playback Methods


		#region Inspector Tab



		private InspectorViews inspectorView
		{
			set
			{
				// Nothing happens when the view is unchanged. Each case sets only some of the
				// labels, and labels it does not touch keep their previous state. For example,
				// Spectral does not set the maximum labels or the average unit label. The Planar
				// case sets the average unit to dBm and the Topo case sets it to the percent
				// symbol.
				if (_inspectorView != value)
				{
					_inspectorView = value;

					switch (_inspectorView)
					{
						case InspectorViews.None:
							inspectorFreqTextLabel.Visible = false;
							inspectorFreqLabel.Visible = false;
							inspectorFreqUnitLabel.Visible = false;

							inspectorCurrentTextLabel.Visible = false;
							inspectorCurrentLabel.Visible = false;
							inspectorCurrentUnitLabel.Visible = false;

							inspectorAverageTextLabel.Visible = false;
							inspectorAverageLabel.Visible = false;
							inspectorAverageUnitLabel.Visible = false;

							inspectorMaxTextLabel.Visible = false;
							inspectorMaxLabel.Visible = false;
							inspectorMaxUnitLabel.Visible = false;
							break;

						case InspectorViews.Spectral:
							inspectorFreqTextLabel.Visible = true;
							inspectorFreqLabel.Visible = true;
							inspectorFreqUnitLabel.Visible = true;

							inspectorCurrentTextLabel.Text = Localizer.GetString("Amplitude") + ":";
							inspectorCurrentTextLabel.Visible = true;
							inspectorCurrentLabel.Visible = true;
							inspectorCurrentUnitLabel.Visible = true;

							inspectorAverageTextLabel.Text = Localizer.GetString("Time") + ":";
							inspectorAverageTextLabel.Visible = true;
							inspectorAverageLabel.Visible = true;
							break;

						case InspectorViews.Planar:
							inspectorFreqTextLabel.Visible = true;
							inspectorFreqLabel.Visible = true;
							inspectorFreqUnitLabel.Visible = true;

							inspectorCurrentTextLabel.Text = Localizer.GetString("Current") + ":";
							inspectorCurrentTextLabel.Visible = true;
							inspectorCurrentLabel.Visible = true;
							inspectorCurrentUnitLabel.Visible = true;

							inspectorAverageTextLabel.Text = Localizer.GetString("Average") + ":";
							inspectorAverageTextLabel.Visible = true;
							inspectorAverageUnitLabel.Text = Localizer.GetString("dBm");
							inspectorAverageLabel.Visible = true;
							inspectorAverageUnitLabel.Visible = true;

							inspectorMaxTextLabel.Visible = true;
							inspectorMaxLabel.Visible = true;
							inspectorMaxUnitLabel.Visible = true;
							break;

						case InspectorViews.Topo:
							inspectorFreqTextLabel.Visible = true;
							inspectorFreqLabel.Visible = true;
							inspectorFreqUnitLabel.Visible = true;

							inspectorCurrentTextLabel.Text = Localizer.GetString("Amplitude") + ":";
							inspectorCurrentTextLabel.Visible = true;
							inspectorCurrentLabel.Visible = true;
							inspectorCurrentUnitLabel.Visible = true;

							inspectorAverageTextLabel.Text = Localizer.GetString("Popularity") + ":";
							inspectorAverageTextLabel.Visible = true;
							inspectorAverageLabel.Visible = true;
							inspectorAverageUnitLabel.Text = Localizer.GetString("PercentSymbol");
							inspectorAverageUnitLabel.Visible = true;
							break;
					}
				}
			}
			get
			{
				return _inspectorView;
			}
		}

		private int inspectorPoint
		{
			set
			{
				// Points outside 0 to FreqPts - 1 are ignored, and the previous point is kept, so
				// the stored index is always inside the model's frequency range.
				if (value >= 0 && value < _data.FreqPts)
				{
					_inspectorPoint = value;
				}
			}
			get
			{
				return _inspectorPoint;
			}
		}
		private int inspectorRssi
		{
			set
			{
				// Values outside 0 to AmplitudePts - 1 are ignored and the previous value is kept.
				if (value >= 0 && value < _data.AmplitudePts)
				{
					_inspectorRssi = value;
				}
			}
			get
			{
				return _inspectorRssi;
			}
		}
		private int inspectorSweep
		{
			set
			{
				// Unlike the point and amplitude indexes, the sweep is stored without a range
				// check.
				_inspectorSweep = value;
			}
			get
			{
				return _inspectorSweep;
			}
		}

		#endregion

		#endregion
	}
}
