/*
 * Hosts one tab's data in a user control: the spectral, topo and planar views, the x-axis labels,
 * the playback bar and side panels for inspector, markers, notes, Wi-Fi scanning and device
 * configuration. The full constructor stores the tab and controller, builds the designer controls,
 * attaches the model and then calls InitializeResources. InitializeResources points every view
 * back at this control and routes their inspector events, marker changes and model note events
 * into handlers here. It also builds a Wi-Fi channel table and a list of preset sweep
 * configurations chosen by hardware model. A static palette table, shared by every instance, is
 * computed once from a few anchor colours per scheme.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using DevComponents.DotNetBar;

using RalnoVan;
using RalnoVan.WiSpy;
using RalnoVan.Core;
using RalnoVan.Core.IO;
using RalnoVan.Utils;

namespace Chanalyzer
{
    public partial class DataViewer : UserControl, IConfigurationView
    {
        #region Grahic Constants
        public const int VIEW_LEFT_MARGIN = 55;
        public const int VIEW_RIGHT_MARGIN = 10;
        public const int VIEW_TOP_MARGIN = 20;
        public const int VIEW_BOTTOM_MARGIN = 10;
        private const int VIEW_MIN_HEIGHT = 120;
        public const float MinNoiseFloor = -110;
        private const int PLAYBACK_RIGHT_MARGIN = 244;
        private const int UPDATE_HIGHLIGHT_INTERVAL = 50;
        private const int NETWORK_SCAN_RATE = 2500;
        #endregion

        #region palette
        /// <summary>
        /// Palette length per scheme: index 0 plus 50 ramp steps, so CreateViewColors spreads the
        /// anchors over NUM_COLORS - 2 = 49 intervals between the first and last ramp entries.
        /// </summary>
        internal const int NUM_COLORS = 51;
        #endregion

        #region Class constants
        private const int MAX_SCAN_FAIL_COUNT = 2;
        #endregion

        #region Events
        public static string ModuleName;
        public event DisplayOtionsChangedHandler DisplayOptionsChanged;
        public event NetworkListChangedHandler NetworkListChanged;
        #endregion

        #region Class variables
        private WiFiChannelInfo.Regions _wifiRegion = WiFiChannelInfo.Regions.US;
        private InspectorViews _inspectorView;

        private float _pixelsPerMHz = 10;
        /// <summary>
        /// The starting values keep the half-step at exactly half of the step width, 2 and 1.
        /// </summary>
        private float _pixelsPerStep = 2;
        private float _pixelsPerHalfStep = 1;

        private int _inspectorPoint;
        private int _inspectorRssi;
        private int _inspectorSweep;
        private int _frequencyLabelSpacing = 5;
        private int _channelHovered = -1;

        private bool _closing;

        #endregion

        #region Instance variables

        // State
        private ApplicationModel _data;
        private ViewerTab _tab;
        private ApplicationController _controller;

        // Control
        private System.Windows.Forms.CheckBox selectAllNetworksCheckBox;

        // Data
        internal MarkerCollection markers;
        private NoteCollection _notes;

        internal List<ScannerNetwork> networks = new List<ScannerNetwork>();

        private AutoResetEvent _terminate = new AutoResetEvent(false);
        private DateTime _lastScanTimeStamp = DateTime.MinValue;

        private int _minFrequencyLabel;
        private int _maxFrequencyLabel;
        private string _recordingFullName = String.Empty;

        private string _configName = String.Empty;

        private ColorSchemes _colorScheme;

        /// <summary>
        /// One row per colour scheme. Entry 0 is the empty graph; entries 1..50 ramp from the
        /// quietest to the loudest level (rainbow: dark blue to red, purple: dark to light).
        /// </summary>
        internal static Color[,] viewColors = CreateViewColors();

        /// <summary>
        /// Builds the palette by linear interpolation. For each ramp index i, pos maps i = 1..50
        /// onto 0..(anchor count - 1); its integer part picks a pair of neighbouring anchors and
        /// its fraction blends their RGB channels. It runs once, from the static field initializer,
        /// so the table exists before any instance draws.
        /// </summary>
        private static Color[,] CreateViewColors()
        {
            // The position of each anchor set is the palette row it fills, so the sets must stay
            // in the same order as the scheme values.
            Color[][] anchors = {
                new Color[] { Color.FromArgb(0, 0, 96), Color.Blue, Color.Cyan, Color.Lime, Color.Yellow, Color.Red },
                new Color[] { Color.FromArgb(32, 0, 48), Color.FromArgb(230, 200, 255) } };
            // Rows are indexed by scheme and columns by palette index; the loop below fills one
            // row per anchor set.
            Color[,] colors = new Color[(int)ColorSchemes.COLORSCHEME_MAX, NUM_COLORS];
            for (int scheme = 0; scheme < anchors.Length; scheme++)
            {
                colors[scheme, 0] = Color.Black;
                for (int i = 1; i < NUM_COLORS; i++)
                {
                    // The integer product (i - 1) * (anchors - 1) is divided by a float, so pos
                    // keeps its fraction. Rainbow example: i = 25 gives 24 * 5 / 49 ≈ 2.449.
                    float pos = (i - 1) * (anchors[scheme].Length - 1) / (float)(NUM_COLORS - 2);
                    // The clamp keeps k + 1 inside the anchor array at the top entry: for i = 50,
                    // pos is exactly 5, so k becomes 4 and f becomes 1, giving pure Red instead of
                    // reading past the sixth anchor. With the two purple anchors, k is always 0.
                    int k = Math.Min((int)pos, anchors[scheme].Length - 2);
                    Color a = anchors[scheme][k], b = anchors[scheme][k + 1];
                    float f = pos - k;
                    // Each channel moves from a toward b by f and is truncated to int. Continuing
                    // i = 25: a is Cyan (0,255,255), b is Lime (0,255,0) and f ≈ 0.449, so blue
                    // becomes 255 - 114.5 = 140.5 → 140, giving (0,255,140). For i = 1, f is 0 and
                    // the first anchor comes out exactly.
                    colors[scheme, i] = Color.FromArgb((int)(a.R + (b.R - a.R) * f), (int)(a.G + (b.G - a.G) * f), (int)(a.B + (b.B - a.B) * f));
                }
            }
            return colors;
        }

        private List<WiFiChannelInfo> _wifiChannels;
        private WiFiStats _wifiStats;
        private ZigbeeStats _zigbeeStats;
        private ReportForm _wifiReportForm;
        private ReportForm _zigbeeReportForm;
        private DeviceSignature _selectedSignature;
        private XAxisType _xAxisType;
        private List<NoteViewer> noteViews;
        private DeleteNoteHandler deleteNoteHandler;
        private NoteDoubleClickedHandler noteDoubleClickedHandler;
        private NetworkInterface _interface;
        private Thread _scanThread;
        private bool _displayWifiOverlay;
        private IConfigurationController _configController;
        private int _scanFailedCounter;
        private PresetConfigCollection _deviceConfigs;

        #endregion

        #region Designer controls
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel backgroundPanel;
        private System.Windows.Forms.Panel leftPanel;
        private System.Windows.Forms.Panel controlPanel;
        private System.Windows.Forms.Panel labelPanel;
        private System.Windows.Forms.Panel footerPanel;
        private System.Windows.Forms.Label timeStampLabel;
        private PlayTrackBar playbackTrackBar;
        private System.Windows.Forms.Panel viewPanel;
        private SpectralView _spectralView;
        private PlanarView _planarView;
        private TopoView _topoView;
        private XAxisLabels _xAxisLabels;
        private System.Windows.Forms.Label footerStartTimeLabel;
        private System.Windows.Forms.Label FastButtonLabel;
        private System.Windows.Forms.Label playButtonLabel;
        private System.Windows.Forms.Label rewindButtonLabel;
        private System.Windows.Forms.Label pauseButtonLabel;
        private DevComponents.DotNetBar.PanelEx statusPanel;
        private System.Windows.Forms.Label footerEndTimeLabel;
        private System.Windows.Forms.ImageList rewindImageList;
        private System.Windows.Forms.ImageList pauseImageList;
        private System.Windows.Forms.ImageList playImageList;
        private System.Windows.Forms.ImageList play2xImageList;
        private DevComponents.DotNetBar.ExpandableSplitter spectralTopoExpandableSplitter;
        private System.Windows.Forms.Label timeFrameNameLabel;
        private System.Windows.Forms.ImageList legendImageList;
        private System.Windows.Forms.ImageList planarRainbowLegendImageList;
        private System.Windows.Forms.ImageList planarPurpleLegendImageList;
        private System.Windows.Forms.Panel xAxisControlPanel;
        private System.Windows.Forms.RadioButton zigbeeRadioButton;
        private System.Windows.Forms.RadioButton wifiRadioButton;
        private System.Windows.Forms.RadioButton mhzRadioButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label timeFrameLabel;
        private System.Windows.Forms.Panel topoPlanarPanel;
        private DevComponents.DotNetBar.ExpandableSplitter topoPlanarExpandableSplitter;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private DevComponents.DotNetBar.TabControl sideBarTabControl;
        private System.Windows.Forms.Label inspectorFreqLabel;
        private System.Windows.Forms.Label inspectorFreqTextLabel;
        private System.Windows.Forms.Label inspectorMaxLabel;
        private System.Windows.Forms.Label inspectorMaxTextLabel;
        private System.Windows.Forms.Label inspectorAverageLabel;
        private System.Windows.Forms.Label inspectorAverageTextLabel;
        private System.Windows.Forms.Label inspectorCurrentLabel;
        private System.Windows.Forms.Label inspectorCurrentTextLabel;
        private DevComponents.DotNetBar.PanelEx inspectorPanel;
        private DevComponents.DotNetBar.TabControlPanel inspectorTabControlPanel;
        private DevComponents.DotNetBar.TabItem inspectorTabItem;
        private DevComponents.DotNetBar.TabControlPanel wifiTabControlPanel;
        private DevComponents.DotNetBar.TabItem wifiTabItem;
        private DevComponents.DotNetBar.TabControlPanel notesTabControlPanel;
        private DevComponents.DotNetBar.TabItem notesTabItem;
        private DevComponents.DotNetBar.ExpandablePanel infoPanel;
        private System.Windows.Forms.FlowLayoutPanel notesPanel;
        private DevComponents.DotNetBar.ButtonX newNoteButton;
        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.ButtonX deleteNoteButton;
        private System.Windows.Forms.Panel xAxisBufferPanel;
        private System.Windows.Forms.ImageList cartoucheImageList;
        private System.Windows.Forms.Label label3;
        private DevComponents.DotNetBar.TabControlPanel deviceSigControlPanel;
        private DevComponents.DotNetBar.TabItem deviceSigTabItem;
        private DevComponents.DotNetBar.LabelX sigHelpLabel;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.LabelX labelX4;
        private System.Windows.Forms.Label lockLabel;
        private SignatureViewer signatureViewer;
        private System.Windows.Forms.ImageList lockImageList;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ComboBox networkInterfaceList;
        private DevComponents.DotNetBar.ButtonX startScanningWiFiButton;
        private System.Windows.Forms.DataGridView scannerGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn idColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn checkColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn macColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ssidColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn channelColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn signalColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn securityColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn typeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn speedColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn firstSeenColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lastSeenColumn;
        private System.Windows.Forms.DataGridView markerGridView;
        private System.Windows.Forms.Label inspectorMaxUnitLabel;
        private System.Windows.Forms.Label inspectorAverageUnitLabel;
        private System.Windows.Forms.Label inspectorCurrentUnitLabel;
        private System.Windows.Forms.Label inspectorFreqUnitLabel;
        private System.Windows.Forms.Label noNetworksVisibleLabel;
        private DevComponents.DotNetBar.TabControlPanel configTabControlPanel;
        private DevComponents.DotNetBar.TabItem configTabItem;
        private System.Windows.Forms.Label numReadsLabel;
        private System.Windows.Forms.NumericUpDown numReadsUpDown;
        private System.Windows.Forms.Label recommendedResLabel;
        private System.Windows.Forms.TextBox sweepTimeTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox freqStopTextBox;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox freqCenterTextBox;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox resBwComboBox;
        private System.Windows.Forms.TextBox freqSpanTextBox;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox freqStartTextBox;
        private System.Windows.Forms.Label label19;
        private DevComponents.DotNetBar.ButtonX applyCtrSpanButton;
        private DevComponents.DotNetBar.ButtonX resetConfigButton;
        private DevComponents.DotNetBar.ButtonX applyConfigButton;
        private StepSizeUpDown freqResUpDown;
        private System.Windows.Forms.ComboBox preset1ConfigComboBox;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label preset2ConfigLabel;
        private System.Windows.Forms.ComboBox preset2ConfigComboBox;
        private System.Windows.Forms.Label preset1ConfigLabel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn MarkerColor;
        private System.Windows.Forms.DataGridViewTextBoxColumn Frequency;
        private System.Windows.Forms.DataGridViewTextBoxColumn Current;
        private System.Windows.Forms.DataGridViewTextBoxColumn Average;
        private System.Windows.Forms.DataGridViewTextBoxColumn Max;
        private System.Windows.Forms.DataGridViewTextBoxColumn Duty;
        #endregion

        /// <summary>
        /// Builds only the designer controls; _tab, _controller and _data are not assigned by this
        /// overload.
        /// </summary>
        internal DataViewer()
        {
            InitializeComponent();
            // This overload never sets DataModel, so InitializeResources, which reads _data, is
            // left to the one that does.
            timeSpanLocked = false;
        }

        #region Constructor

        /// <summary>
        /// Order matters here. _tab and _controller are stored before InitializeComponent, and the
        /// model is attached and the track bar bound to its time control before InitializeResources
        /// reads _data and _tab. Notes are read only after InitializeResources has subscribed
        /// OnNoteAdded.
        /// </summary>
        internal DataViewer(ApplicationModel data ,ViewerTab tab, ApplicationController controller)
        {
            _tab = tab;
            _controller = controller;
            InitializeComponent();
            DataModel = data;
            playbackTrackBar.Time = data.TimeControl;

            // Any tab type other than Recording, such as a Device tab, puts the track bar into
            // real-time mode.
            playbackTrackBar.RealTime = tab.Type != FileType.Recording;

            InitializeResources();

            // InitializeResources has already attached OnNoteAdded to the model's NoteAddedEvent,
            // so any note events raised while reading reach OnNoteAdded.
            _data.ReadNotesInRecording();

            // Blocks the constructing thread for half a second before the footer labels are
            // filled.
            Thread.Sleep(500);

            if (Chanalyzer.Properties.Settings.Default.DisplayTimeAsDuration)
            {
                footerStartTimeLabel.Text = ReadableTimeSpan(TimeSpan.Zero);
                // Duration mode shows the span from zero to the total time, truncated to whole
                // seconds by the int cast; for example, 93.7 s becomes 93 s.
                footerEndTimeLabel.Text = ReadableTimeSpan(TimeSpan.FromSeconds((int)_data.TotalTime.TotalSeconds));
            }
            else
            {
                // Clock mode shows the end as a time only, while the start also carries the date,
                // joined by a comma.
                footerEndTimeLabel.Text = _data.FileEndTime.ToLongTimeString();
                footerStartTimeLabel.Text = _data.FileStartTime.ToShortDateString() + ", " + _data.FileStartTime.ToLongTimeString();
            }
            UpdateRecordingInfo();

            timeSpanLocked = false;

            // If we are attached to a device
            if (tab.Type == FileType.Device && Chanalyzer.Properties.Settings.Default.UseWifiRadio)
            {
                // and we have a wifi capable device
                if (_data.HardwareVersion == HardwareVersion.CaptureWiFi || _data.HardwareVersion == HardwareVersion.CaptureWiFiTwoBand)
                {
                    // than show the scan button and load the network interface list
                    wifiTabItem.Visible = true;

                    // Reached only for device tabs with the UseWifiRadio setting on and a
                    // CaptureWiFi or CaptureWiFiTwoBand model. Every other combination skips this
                    // block, leaving the Wi-Fi tab's visibility and the interface list as they
                    // were.
                    LoadNetworkInterfaceList();

                    // The viewer subscribes to its own NetworkListChanged event, and only when
                    // this Wi-Fi block runs.
                    this.NetworkListChanged += new NetworkListChangedHandler(OnNetworkListChanged);
                }
            }
        }
        #endregion

        /// <summary>
        /// Wires this control to its model. It reads _data.FreqPts, HardwareVersion and Type as
        /// well as _tab.SweepSettings, so it must run after DataModel and _tab are set. It also
        /// builds the fixed Wi-Fi channel table and the preset configuration list that fills the
        /// two preset combo boxes.
        /// </summary>
        private void InitializeResources()
        {
            // select all check box in scanner
            this.selectAllNetworksCheckBox = new System.Windows.Forms.CheckBox();
            // Row index -1 addresses the column header, so this is the display rectangle of column
            // 1's header cell. The 18 by 18 box is placed 4 px right and 3 px down from its
            // corner, computed once here.
            Rectangle headerCellLocation = scannerGridView.GetCellDisplayRectangle(1, -1, true);
            this.selectAllNetworksCheckBox.Size = new Size(18, 18);
            headerCellLocation.X += 4;
            headerCellLocation.Y += 3;
            this.selectAllNetworksCheckBox.Location = headerCellLocation.Location;
            this.selectAllNetworksCheckBox.CheckedChanged += new EventHandler(selectAllNetworksCheckBox_CheckedChanged);
            // Added as a child of the grid, so Location is in the grid's coordinates, the same
            // space GetCellDisplayRectangle returned.
            scannerGridView.Controls.Add(this.selectAllNetworksCheckBox);

            // give views their "handle" to data
            _spectralView.DataViewer = this;
            // Each view and the axis labels get a back-reference to this control. All three views
            // then report cursor moves through the one OnInspectorChanged handler below.
            _topoView.DataViewer = this;
            _planarView.DataViewer = this;
            _xAxisLabels.DataViewer = this;

            // listen for cursor movement
            _planarView.InspectorEvent += OnInspectorChanged;
            _topoView.InspectorEvent += OnInspectorChanged;
            _spectralView.InspectorEvent += OnInspectorChanged;

            // build list of Wi-Fi channels
            // format: Number, Center (MHz), 2.4GHz / 5GHz, Regions
            _wifiChannels = new List<WiFiChannelInfo>(36);

            // 2.4 GHz channels
            _wifiChannels.Add(new WiFiChannelInfo((int)1, (int)2412, WiFiChannelInfo.Regions.ALL, 11));
            // Channels 1 to 13 sit 5 MHz apart, with center = 2407 + 5 × n; channel 6 gives 2407 +
            // 30 = 2437.
            _wifiChannels.Add(new WiFiChannelInfo((int)2, (int)2417, WiFiChannelInfo.Regions.ALL, 11));
            _wifiChannels.Add(new WiFiChannelInfo((int)3, (int)2422, WiFiChannelInfo.Regions.ALL, 11));
            _wifiChannels.Add(new WiFiChannelInfo((int)4, (int)2427, WiFiChannelInfo.Regions.ALL, 11));
            _wifiChannels.Add(new WiFiChannelInfo((int)5, (int)2432, WiFiChannelInfo.Regions.ALL, 11));
            _wifiChannels.Add(new WiFiChannelInfo((int)6, (int)2437, WiFiChannelInfo.Regions.ALL, 11));
            _wifiChannels.Add(new WiFiChannelInfo((int)7, (int)2442, WiFiChannelInfo.Regions.ALL, 11));
            _wifiChannels.Add(new WiFiChannelInfo((int)8, (int)2447, WiFiChannelInfo.Regions.ALL, 11));
            _wifiChannels.Add(new WiFiChannelInfo((int)9, (int)2452, WiFiChannelInfo.Regions.ALL, 11));
            _wifiChannels.Add(new WiFiChannelInfo((int)10, (int)2457, WiFiChannelInfo.Regions.ALL, 11));
            _wifiChannels.Add(new WiFiChannelInfo((int)11, (int)2462, WiFiChannelInfo.Regions.ALL, 11));
            _wifiChannels.Add(new WiFiChannelInfo((int)12, (int)2467, WiFiChannelInfo.Regions.ROW, 11));
            _wifiChannels.Add(new WiFiChannelInfo((int)13, (int)2472, WiFiChannelInfo.Regions.ROW, 11));
            // Channel 14 breaks the 5 MHz step: it sits 12 MHz above channel 13 (2472 to 2484) and
            // is the only 2.4 GHz entry tagged JP, while 12 and 13 are ROW.
            _wifiChannels.Add(new WiFiChannelInfo((int)14, (int)2484, WiFiChannelInfo.Regions.JP, 11));

            // 5.0 GHz Japan channels
            _wifiChannels.Add(new WiFiChannelInfo((int)184, (int)4920, WiFiChannelInfo.Regions.JP, 10));
            // These centers follow 4000 + 5 × n, e.g. 4000 + 5 × 184 = 4920. Adding them between
            // the 2.4 GHz and 5 GHz blocks keeps the list in ascending center frequency.
            _wifiChannels.Add(new WiFiChannelInfo((int)188, (int)4940, WiFiChannelInfo.Regions.JP, 10));
            _wifiChannels.Add(new WiFiChannelInfo((int)192, (int)4960, WiFiChannelInfo.Regions.JP, 10));
            _wifiChannels.Add(new WiFiChannelInfo((int)196, (int)4980, WiFiChannelInfo.Regions.JP, 10));

            // 5.0 GHz channels
            _wifiChannels.Add(new WiFiChannelInfo((int)36, (int)5180, WiFiChannelInfo.Regions.ALL, 10));
            // The 5 GHz centers follow 5000 + 5 × n: channel 36 gives 5180 and channel 140 gives
            // 5700. The table ends up with 42 entries: 14 at 2.4 GHz, 4 Japan-only, 19 for all
            // regions and 5 US-only.
            _wifiChannels.Add(new WiFiChannelInfo((int)40, (int)5200, WiFiChannelInfo.Regions.ALL, 10));
            _wifiChannels.Add(new WiFiChannelInfo((int)44, (int)5220, WiFiChannelInfo.Regions.ALL, 10));
            _wifiChannels.Add(new WiFiChannelInfo((int)48, (int)5240, WiFiChannelInfo.Regions.ALL, 10));
            _wifiChannels.Add(new WiFiChannelInfo((int)52, (int)5260, WiFiChannelInfo.Regions.ALL, 10));
            _wifiChannels.Add(new WiFiChannelInfo((int)56, (int)5280, WiFiChannelInfo.Regions.ALL, 10));
            _wifiChannels.Add(new WiFiChannelInfo((int)60, (int)5300, WiFiChannelInfo.Regions.ALL, 10));
            _wifiChannels.Add(new WiFiChannelInfo((int)64, (int)5320, WiFiChannelInfo.Regions.ALL, 10));
            _wifiChannels.Add(new WiFiChannelInfo((int)100, (int)5500, WiFiChannelInfo.Regions.ALL, 10));
            _wifiChannels.Add(new WiFiChannelInfo((int)104, (int)5520, WiFiChannelInfo.Regions.ALL, 10));
            _wifiChannels.Add(new WiFiChannelInfo((int)108, (int)5540, WiFiChannelInfo.Regions.ALL, 10));
            _wifiChannels.Add(new WiFiChannelInfo((int)112, (int)5560, WiFiChannelInfo.Regions.ALL, 10));
            _wifiChannels.Add(new WiFiChannelInfo((int)116, (int)5580, WiFiChannelInfo.Regions.ALL, 10));
            _wifiChannels.Add(new WiFiChannelInfo((int)120, (int)5600, WiFiChannelInfo.Regions.ALL, 10));
            _wifiChannels.Add(new WiFiChannelInfo((int)124, (int)5620, WiFiChannelInfo.Regions.ALL, 10));
            _wifiChannels.Add(new WiFiChannelInfo((int)128, (int)5640, WiFiChannelInfo.Regions.ALL, 10));
            _wifiChannels.Add(new WiFiChannelInfo((int)132, (int)5660, WiFiChannelInfo.Regions.ALL, 10));
            _wifiChannels.Add(new WiFiChannelInfo((int)136, (int)5680, WiFiChannelInfo.Regions.ALL, 10));
            _wifiChannels.Add(new WiFiChannelInfo((int)140, (int)5700, WiFiChannelInfo.Regions.ALL, 10));

            // Channels 149 to 165 are tagged US only, and 165 at 5825 MHz is the highest center in
            // the table.
            _wifiChannels.Add(new WiFiChannelInfo((int)149, (int)5745, WiFiChannelInfo.Regions.US, 10));
            _wifiChannels.Add(new WiFiChannelInfo((int)153, (int)5765, WiFiChannelInfo.Regions.US, 10));
            _wifiChannels.Add(new WiFiChannelInfo((int)157, (int)5785, WiFiChannelInfo.Regions.US, 10));
            _wifiChannels.Add(new WiFiChannelInfo((int)161, (int)5805, WiFiChannelInfo.Regions.US, 10));
            _wifiChannels.Add(new WiFiChannelInfo((int)165, (int)5825, WiFiChannelInfo.Regions.US, 10));

            // analyze the recording for zigbee and wifi stats
            _wifiStats = new WiFiStats(_data);
            // Both stats objects are built from the model here. Their InView flags, read further
            // down, decide whether the Wi-Fi and Zigbee radio buttons appear, so the flags must
            // not be read before this point.
            _zigbeeStats = new ZigbeeStats(_data);

            // handle marker events - specific to Chanalyzer
            markers = new MarkerCollection(_data.FreqPts - 1);
            // The collection is constructed with the model's frequency point count minus one (255
            // for 256 points), so FreqPts must already be available. Additions and removals are
            // then forwarded to OnMarkerAdded and OnMarkerRemoved.
            markers.MarkerAdded += OnMarkerAdded;
            markers.MarkerRemoved += OnMarkerRemoved;

            // create note collection
            _notes = new NoteCollection();
            _data.NoteAddedEvent += OnNoteAdded;
            
            // set visibility of views
            _topoView.Visible = Chanalyzer.Properties.Settings.Default.TopoViewVisible;
            // Topo visibility is set directly, while planar and spectral visibility go through
            // their splitters' Expanded state. All three come from saved user settings.
            topoPlanarExpandableSplitter.Expanded = Chanalyzer.Properties.Settings.Default.PlanarViewVisible;
            spectralTopoExpandableSplitter.Expanded = Chanalyzer.Properties.Settings.Default.SpectralViewVisible;

            // Each radio button is shown only when the matching stats object reports InView;
            // otherwise the button is hidden.
            this.zigbeeRadioButton.Visible = this._zigbeeStats.InView;
            this.wifiRadioButton.Visible = this._wifiStats.InView;
            noteViews = new List<NoteViewer>();

            // Using += on the still-null delegate fields yields single-target delegates bound to
            // deleteNote and noteDoubleClicked.
            deleteNoteHandler += deleteNote;
            noteDoubleClickedHandler += noteDoubleClicked;

            // create collection of browsable configurations
            _deviceConfigs = new PresetConfigCollection();

            // The preset list depends on the device model. CaptureNormal gets two sub-GHz bands
            // and a relabelled first preset, CaptureWiFi the 2.4 GHz set, and CaptureWiFiTwoBand
            // both sets plus the second combo. CaptureFFT and any other value add nothing, leaving
            // both combos without items.
            switch (_data.HardwareVersion)
            {
                case HardwareVersion.CaptureNormal:
                    _deviceConfigs.Add(new PresetConfig("862-870 MHz SRD Band", 862, 870.2F, 38, 53.4F, 4));
                    _deviceConfigs.Add(new PresetConfig("902-928 MHz ISM Band", 902, 928, 102, 125, 4));
                    this.preset1ConfigLabel.Text = "900 MHz";
                    break;
                case HardwareVersion.CaptureWiFi:
                    add24GhzConfigs();
                    break;
                case HardwareVersion.CaptureWiFiTwoBand:
                    add24GhzConfigs(); add5GhzConfigs();
                    // Only the two-band model makes the second preset combo and its label visible
                    // in this method; the other cases leave their visibility untouched.
                    this.preset2ConfigComboBox.Visible = true; this.preset2ConfigLabel.Visible = true;
                    break;
                case HardwareVersion.CaptureFFT:
                    break;
            }

            // fill-in combo boxes
            foreach (PresetConfig config in _deviceConfigs)
            {
                // Configs are sorted by StartFrequencyMhz alone. Below 3000 goes to the first
                // combo and above 5000 to the second, while a start from 3000 to 5000 inclusive
                // lands in neither; for example, a StartFrequencyMhz of 2400 goes to the first.
                if (config.StartFrequencyMhz < 3000)
                {   // the goes for both 900 and 2.4 GHz
                    preset1ConfigComboBox.Items.Add(config);
                }
                else if (config.StartFrequencyMhz > 5000)
                {
                    preset2ConfigComboBox.Items.Add(config);
                }
            }
            // Both combos get the same localized prompt as their text after their items are
            // filled.
            preset1ConfigComboBox.Text = Localizer.GetString("SelectConfiguration");
            preset2ConfigComboBox.Text = Localizer.GetString("SelectConfiguration");

            // instanciate the controller only if attatched to a device
            if (_data.Type != FileType.Recording)
            {
                configTabItem.Visible = true;
                // Only tabs whose model is not a Recording get the configuration tab and a
                // controller. The controller receives the result of Clone on the tab's sweep
                // settings, cast with as, so a clone that is not an ISweepSettings arrives as
                // null.
                _configController = new ConfigurationController(this, (_tab.SweepSettings as ICloneable).Clone() as ISweepSettings);
            }
        }

        /// <summary>
        /// Adds the 2.4 GHz presets: two wide entries, then one per channel. In each per-channel
        /// entry the second and third arguments differ by 24 and step by 5 from one channel to the
        /// next. Channel 1's pair, 2400 and 2424, has midpoint 2412, and channel 6's pair, 2425 and
        /// 2449, has midpoint 2437; both match those channels' centers in the Wi-Fi table.
        /// </summary>
        private void add24GhzConfigs()
        {
            _deviceConfigs.Add(new PresetConfig("Channels 1-11", 2400f, 2483.5f, 372.8f, 420f, 4));
            _deviceConfigs.Add(new PresetConfig("Channels 1-14", 2400f, 2495, 372.8f, 420f, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 1", 2400f, 2424f, 104f, 140f, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 2", 2405f, 2429f, 104f, 140f, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 3", 2410f, 2434f, 104f, 140f, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 4", 2415f, 2439f, 104f, 140f, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 5", 2420f, 2444f, 104f, 140f, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 6", 2425f, 2449f, 104f, 140f, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 7", 2430f, 2454f, 104f, 140f, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 8", 2435f, 2459f, 104f, 140f, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 9", 2440f, 2464f, 104f, 140f, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 10", 2445f, 2469f, 104f, 140f, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 11", 2450f, 2474f, 104f, 140f, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 12", 2455f, 2479f, 104f, 140f, 4));
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 13", 2460f, 2484f, 104f, 140f, 4));
            // Channel 14 jumps 12 rather than 5 from channel 13 (2460 to 2472). Its pair, 2472 and
            // 2496, has midpoint 2484, matching the jump in the channel table.
            _deviceConfigs.Add(new PresetConfig("Wi-Fi Channel 14", 2472f, 2496f, 104f, 140f, 4));
        }
    }
}
