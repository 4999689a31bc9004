/*
 * Plots signal strength per frequency point as three traces (maximum, average and current) inside
 * a fixed-margin plot area, with a cached grid overlay, markers and channel highlights drawn on
 * top. Setting DataModel sizes the trace arrays and subscribes to range and time changes.
 * UpdateGraphDimensions derives the scales and x positions, OnNoiseFloorChanged recomputes the
 * visible RSSI range, and OnViewTimesChanged fills in the y positions from the model's arrays.
 * Nothing is painted until both DataModel and DataViewer are set. Mouse handlers map an x position
 * to a frequency point so markers can be dragged, removed or toggled, traces can be toggled from
 * the legend, and InspectorEvent is raised.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using RalnoVan;

namespace Chanalyzer
{
	/// <summary>
	/// Plot geometry is hard-coded throughout: the left edge is at x 55 (50 + 5) and the top at y
	/// 20, with 10 pixels kept free on the right and at the bottom; the axis labels and the legend
	/// sit in these margins.
	/// </summary>
	public class PlanarView : UserControl
	{
		/// <summary>
		/// It is also the Localizer key for the plot title, which DrawGrid draws at the top left.
		/// </summary>
		public static String ModuleName = "PlanarView"; //quick var when doing GetString()

		/// <summary>
		/// Raised with the frequency point under the cursor on every mouse move, and with empty
		/// arguments when the mouse leaves.
		/// </summary>
		public event EventHandler<InspectorEventArgs> InspectorEvent;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private Container components = null;

		#region Fields
		/// <summary>
		/// Dirty flag for _gridBitmap: DrawView rebuilds the grid only while this is set, then
		/// clears it; trace toggles, scale changes, the colour scheme and display options all set
		/// it.
		/// </summary>
		private bool _updateGrid = true;
		/// <summary>
		/// Size of the plotting area in pixels: the control size minus 65 horizontally and 30
		/// vertically, set by UpdateGraphDimensions.
		/// </summary>
		private int _graphWidth, _graphHeight;

		private Bitmap _gridBitmap = null; //show the grid and scales and overlays like highlighted channels
		/// <summary>
		/// DrawData clips the traces to this rectangle so polygon fills stay out of the axis
		/// margins.
		/// </summary>
		private Rectangle _graphRectangle;
		/// <summary>
		/// Vertical pixels per dBm, used for the amplitude labels; _pixelsPerRssi is pixels per raw
		/// RSSI unit, used for the traces.
		/// </summary>
		private float _pixelsPerAmplitude;
		private float _pixelsPerRssi;
		/// <summary>
		/// Raw RSSI range shown from bottom to top, inclusive at both ends; _minRssiInView stays 0
		/// until OnNoiseFloorChanged runs.
		/// </summary>
		private int _minRssiInView;
		private int _maxRssiInView;

		/// <summary>
		/// Left edges of the legend entries, written by DrawGrid and read by the mouse handlers for
		/// legend hit tests; all are 0 until the grid is first drawn.
		/// </summary>
		private float _currentLabelX;
		private float _averageLabelX;
		private float _maxLabelX;

		#region Colors
		private Color _panelBackColor = Color.FromArgb(36, 36, 36);

		/// <summary>
		/// These are only starting values: the constructor's ColorScheme call replaces the data
		/// line, max and average colours with the Rainbow palette.
		/// </summary>
		private Color _dataLineColor = Color.FromArgb(0xCC, 0, 0);
		private Color _dataBackColor = Color.FromArgb(120, Color.White);
		private Color _averageLineColor = Color.FromArgb(160, Color.White);
		private Color _maxLineColor = Color.FromArgb(160, Color.White);

		private Color _averageFillColor = Color.FromArgb(102, 204, 0); 
		private Color _maxFillColor = Color.FromArgb(0x00, 0x33, 0x99); 

		private Color _gridColor = Color.FromArgb(100, Color.Gray);
		private Color _graphBackColor = Color.Black;
		private Color _channelHoverBorderColor = Color.White;
		private Color _channelHoverColor = Color.FromArgb(75, Color.White);
		private Color _markerInsideColor = Color.FromArgb(60, 0,0,0);
		#endregion //colors

		private Color _inactiveTextColor = Color.FromArgb(102, 102, 102);
		/// <summary>
		/// Step in dBm between y-axis labels; UpdateGraphDimensions picks 5, 10 or 20 from the
		/// vertical scale.
		/// </summary>
		private int _amplitudeLabelSpacing = 10;

		private bool _displayCurrentTrace = true;
		private bool _displayAverageTrace = true;
		private bool _displayMaxTrace = true;
		private DataViewer.ColorSchemes _colorScheme;

		//This array holds the y-coordinates.
		private PointF[] _dataTrace = null;
		/// <summary>
		/// Same layout as _dataTrace: sweep points + 2, where the first and last points sit on the
		/// bottom corners of the plot so FillPolygon closes each shape along the floor.
		/// </summary>
		private PointF[] _maxTrace = null;
		private PointF[] _averageTrace = null;

		//Sweep points are the number of y-points
		private int _sweepPoints = 83;

		private ApplicationModel _data;
		private DataViewer _viewer = null;
		#endregion //fields

		#region Constructor
		public PlanarView()
		{
			InitializeComponent();

			//Needed for OnPaint method to work.
			this.SetStyle(ControlStyles.UserPaint |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer, true);

			// Applies the Rainbow palette, overwriting the field initialisers for the line and
			// fill colours, and queues a repaint.
			this.ColorScheme = DataViewer.ColorSchemes.Rainbow;
		}
		#endregion //constructor

		#region Dispose Method
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Code Designer generated
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.BackColor = SystemColors.Control;
			this.Name = "PlanarView";
			this.Size = new System.Drawing.Size(400, 216);
			this.SizeChanged += new System.EventHandler(this.PlanarView_SizeChanged);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PlanarView_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PlanarView_MouseDown);
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PlanarView_MouseClick);
			this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PlanarView_MouseDoubleClick);
			this.MouseLeave += new System.EventHandler(this.PlanarView_MouseLeave);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PlanarView_MouseUp);
			
			this.ResumeLayout(false);
		}
		#endregion //code designer generated

		#region properties
		/// <summary>
		/// set up RSSIMaximums, RSSIAverages, FreqPts and AmplitudePts
		/// </summary>
		[Category("Data")]
		internal ApplicationModel DataModel
		{
			get { return _data; }
			set
			{
				_data = value;
				if (_data == null)
					return;

				// The trace arrays are sized from this value: one point per frequency point plus
				// two floor anchors, so 83 points give arrays of 85.
				_sweepPoints = _data.FreqPts;

				//Init traces
				_dataTrace = new PointF[_sweepPoints + 2];
				_maxTrace = new PointF[_sweepPoints + 2];
				_averageTrace = new PointF[_sweepPoints + 2];

				//set up the RSSI maximum in view
				_maxRssiInView = _data.AmplitudePts;

				// The top of the view starts at AmplitudePts, the model's full scale; bounds
				// changes then rescale the y-axis, and time changes refill the trace heights.
				_data.ViewableDataBoundsChanged += OnNoiseFloorChanged;
				_data.ViewTimesChanged += OnViewTimesChanged;
				UpdateGraphDimensions();
			}
		}

		[Category("Data")]
		internal DataViewer DataViewer
		{
			get { return _viewer; }
			set 
			{
				_viewer = value;
				// Display option changes from the viewer mark the grid dirty and repaint this
				// control.
				_viewer.DisplayOptionsChanged += OnDisplayOptionsChanged;
			}
		}

		[Category("Appearance")]
		public Color GridColor
		{
			get { return _gridColor; }
			set { _gridColor = value; }
		}
		[Category("Appearance")]
		public Color GraphBackColor { get { return _graphBackColor; } }
		[Category("Appearance")]
		public Color CurrentTraceLineColor { get { return _dataLineColor; } }
		[Category("Appearance")]
		public Color AverageTraceFillColor { get { return _averageFillColor; } }
		[Category("Appearance")]
		public Color MaxTraceFillColor { get { return _maxFillColor; } }

		[Category("Appearance")]
		public bool DisplayCurrentTrace
		{
			get { return _displayCurrentTrace; }
			set
			{
				// A real change flags the grid for rebuild because DrawGrid greys out the legend
				// label of a hidden trace.
				if (_displayCurrentTrace != value)
					_updateGrid = true;
				_displayCurrentTrace = value;
			}
		}

		[Category("Appearance")]
		public bool DisplayAverageTrace
		{
			get { return _displayAverageTrace; }
			set 
			{
				if (_displayAverageTrace != value)
					_updateGrid = true;
				_displayAverageTrace = value; 
			}
		}

		[Category("Appearance")]
		public bool DisplayMaxTrace
		{
			get { return _displayMaxTrace; }
			set 
			{
				if (_displayMaxTrace != value)
					_updateGrid = true;
				_displayMaxTrace = value; 
			}
		}

		[Category("Appearance")]
		public Bitmap GraphBitMap
		{
			get
			{
				// Renders the whole view into a new bitmap the size of the control; the bitmap
				// stays blank if DataModel or DataViewer is unset.
				Bitmap bm = new Bitmap(Width, Height);
				Graphics g = Graphics.FromImage(bm);

				DrawView(g);
				return bm;
			}
		}

		#endregion //properties

		#region Public Methods
		[Category("Appearance")]
		public DataViewer.ColorSchemes ColorScheme
		{
			get { return _colorScheme; }
			set
			{
				_colorScheme = value;

				// Only Rainbow and Purple change colours; any other scheme keeps the current ones.
				switch (_colorScheme)
				{
					case DataViewer.ColorSchemes.Rainbow:
						_averageLineColor = Color.FromArgb(160, Color.White);
						_maxLineColor = Color.FromArgb(160, Color.White);

						_dataLineColor = Color.FromArgb(0xFF, 0xCC, 0);
						_maxFillColor = Color.FromArgb(0x00, 0x33, 0x99);

						_averageFillColor = Color.FromArgb(0x59, 0xb3, 0);
						break;

					case DataViewer.ColorSchemes.Purple:
						_dataLineColor = Color.FromArgb(191, 0, 199);
						_averageLineColor = Color.FromArgb(96, 0, 60);
						_maxLineColor = Color.FromArgb(255, 255, 255);
						_averageFillColor = Color.FromArgb(46, 0, 29);
						_maxFillColor = Color.FromArgb(204, 204, 204);
						break;
				}

				_updateGrid = true;
				Invalidate();
			}
		}
		#endregion //PublicMethods
		
		#region EventHandlers
		private void PlanarView_SizeChanged(object sender, System.EventArgs e)
		{
			//whenever the window is changed in size, redo grid completely
			if (Width > 0 && Height > 0)
				_gridBitmap = new Bitmap(Width, Height);
			// For a zero size UpdateGraphDimensions returns early, leaving the previous scales in
			// place.
			UpdateGraphDimensions();

			Invalidate();
		}

		/// <summary>
		/// Recomputes the plot size, vertical scales, label spacing and x positions of every trace
		/// point from the control size and the current RSSI range, then refreshes the y positions.
		/// Example: a 400 x 216 control gives a 335 x 186 plot.
		/// </summary>
		internal void UpdateGraphDimensions()
		{
			if (Height <= 0 || Width <= 0) return;

			_graphWidth = Width - 55 - 10;
			_graphHeight = Height - 20 - 10;

			if (_data != null)
			{
				// Example: min 20, max 120 and AmplitudeRes 0.5 give a range of 101, about 1.84
				// pixels per RSSI unit and 186 / 50.5 ≈ 3.68 pixels per dBm, so labels fall every
				// 5 dBm.
				float range = _maxRssiInView - _minRssiInView + 1;
				_pixelsPerAmplitude = _graphHeight / ( range * _data.AmplitudeRes );
				_pixelsPerRssi = _graphHeight / range;

				// Taller scales get denser labels: above 3 pixels per dBm the step is 5 dBm, above
				// 1.5 it is 10, otherwise 20.
				if (_pixelsPerAmplitude > 3)
					_amplitudeLabelSpacing = 5;
				else if (_pixelsPerAmplitude > 1.5f)
					_amplitudeLabelSpacing = 10;
				else
					_amplitudeLabelSpacing = 20;

				//compute the floor of the trace data
				_dataTrace[0].X = 55;
				_dataTrace[0].Y = 20 + _graphHeight;
				// The last anchor sits one pixel inside the right edge, at 55 + graphWidth - 1.
				_dataTrace[_sweepPoints + 1].X = 55 + _graphWidth - 1;
				_dataTrace[_sweepPoints + 1].Y = _dataTrace[0].Y;

				// The average and max traces share the same floor anchors, so all three polygons
				// close along the same bottom line.
				_averageTrace[0] = _dataTrace[0];
				_averageTrace[_sweepPoints + 1] = _dataTrace[_sweepPoints + 1];

				_maxTrace[0] = _dataTrace[0];
				_maxTrace[_sweepPoints + 1] = _dataTrace[_sweepPoints + 1];

				// Skipped when there are no frequency points, which would make the step infinite.
				if (_data.FreqPts > 0)
				{
					//Compute the X-axis coordinates.
					float step = (float)_graphWidth / (float)_data.FreqPts;
					for (int i = 0; i < _sweepPoints; i++)
					{
						// Each point sits at the centre of its slot: a 335-pixel plot with 83
						// points gives a step of about 4.04, so point 0 lands at x ≈ 57.02 and
						// point 1 at ≈ 61.05.
						_dataTrace[i + 1].X = 55 + i * step + step / 2;
						_averageTrace[i + 1].X = _dataTrace[i + 1].X;
						_maxTrace[i + 1].X = _dataTrace[i + 1].X;
					}

					// The vertical scale may have just changed, so the y positions are recomputed
					// against it.
					OnViewTimesChanged(null);
				}

				_updateGrid = true;
			}

			//compute the wispy view rectangle
			_graphRectangle = new Rectangle(50 + 5, 20, _graphWidth, _graphHeight);
		}

		/// <summary>
		/// Handler for ViewableDataBoundsChanged that fits the visible range to the reported noise
		/// floor and maximum and to the averaged data, then redoes the layout. The top is also
		/// recomputed when the headroom is over 35 % of the signal span: with a top of 150, maxRssi
		/// 80 and noiseFloor 20, 70 / 61 ≈ 1.15, so the view shrinks to maxRssi plus 20 % of its
		/// distance from the bottom.
		/// </summary>
		private void OnNoiseFloorChanged(int noiseFloor, int maxRssi)
		{
			//compute the Min RSSI in view
			
			//get the minimum of either wispy's noise floor or the min of the 
			//averaged data in view
			float minAverage = _data.AmplitudePts;
			// minAverage starts at full scale, so any averaged value can only lower it; only the
			// first FreqPts entries are scanned.
			for (int i = 0; i < _data.FreqPts; i++)
			{
				if (_data.AveragePower[i] < minAverage)
					minAverage = _data.AveragePower[i];
			}

			//pick the smallest value of wispy's reported noise floor or the min
			//of the averaged data in view
			if (noiseFloor < minAverage)
				_minRssiInView = noiseFloor;
			else
				_minRssiInView = (int)minAverage;

			//make sure that the noise floor is at least -110
			_minRssiInView = (int)Math.Max(_data.DbmToRssi(-110), _minRssiInView);

			//compute the Max RSSI in view
			if (maxRssi > _maxRssiInView ||
				(float)(_maxRssiInView - maxRssi) / (maxRssi - noiseFloor + 1) > .35f)
				_maxRssiInView = maxRssi + (int)((maxRssi - _minRssiInView) * 0.2f);

			//make sure that the range is at least 50dBm (50dBm/.5dBm = 100)
			if ((_maxRssiInView - noiseFloor) * _data.AmplitudeRes < 50)
				_maxRssiInView = noiseFloor + (int)(50 / _data.AmplitudeRes);

			//make sure the noise_hi is not exceeding the possible max
			_maxRssiInView = Math.Min(_maxRssiInView, (int)_data.AmplitudePts);

			// Example with AmplitudeRes 0.5, noiseFloor 10, bottom 20, maxRssi 80 and a previous
			// top of 70: the top grows to 80 + 12 = 92, then the 50 dBm minimum span lifts it to
			// 10 + 100 = 110, and finally AmplitudePts caps it.
			UpdateGraphDimensions();
		}

		/// <summary>
		/// Sets each point's height above the floor to (value - _minRssiInView) * _pixelsPerRssi.
		/// Example: with a 186-pixel plot, 1.84 pixels per unit and a bottom of 20, a value of 70
		/// lands at y = 206 - 92 = 114, or 113 for max and average, which are raised one pixel. The
		/// argument is not read, so null is passed from UpdateGraphDimensions.
		/// </summary>
		private void OnViewTimesChanged(TimeControl timeControl)
		{
			//update the y-coordinates of the xy-pairs
			if (_data != null)
			{
				for (int j = 0; j < _sweepPoints; j++)
				{
					_maxTrace[j + 1].Y = 20 + _graphHeight - (_data.MaxRssi[j] - _minRssiInView) * _pixelsPerRssi - 1;
					_averageTrace[j + 1].Y = 20 + _graphHeight - (_data.AveragePower[j] - _minRssiInView) * _pixelsPerRssi - 1;
					_dataTrace[j + 1].Y = 20 + _graphHeight - (_data.CurrentRssi[j] - _minRssiInView) * _pixelsPerRssi;
				}

				Invalidate();
			}
		}

		/// <summary>
		/// Wired to the viewer's DisplayOptionsChanged by the DataViewer setter; it forces a grid
		/// rebuild and a repaint.
		/// </summary>
		internal void OnDisplayOptionsChanged()
		{
			_updateGrid = true;
			Invalidate();
		}

		/// <summary>
		/// Reports the hovered frequency point for the planar inspector; the overload without a
		/// parameter sends empty arguments when the cursor leaves.
		/// </summary>
		private void OnInspectorEvent(int point)
		{
			if (InspectorEvent != null)
				InspectorEvent(this, 
					new InspectorEventArgs(DataViewer.InspectorViews.Planar, point));
		}

		private void OnInspectorEvent()
		{
			if (InspectorEvent != null)
				InspectorEvent(this, new InspectorEventArgs());
		}

		#endregion //eventhandlers

		#region Drawing
		protected override void OnPaint(PaintEventArgs e)
		{
			DrawView(e.Graphics);
		}

		/// <summary>
		/// The layering order matters: background, then the clipped traces, then the grid bitmap,
		/// then markers and channel highlights on top. The grid bitmap is created on first use and
		/// redrawn only when flagged.
		/// </summary>
		private void DrawView(Graphics graphics)
		{
			if (_data == null || _viewer == null) return;

			DrawBackground(graphics);
			DrawData(graphics);

			if (_gridBitmap == null)
			{
				_gridBitmap = new Bitmap(Width, Height);
				_updateGrid = true;
			}
			if (_updateGrid)
			{
				DrawGrid();
				_updateGrid = false;
			}
			//_gridBitmap has transparent color BG, so it is drawn over the data
			graphics.DrawImage(_gridBitmap, 0, 0);

			DrawMarkerHighlight(graphics);
			DrawChannelHighlights(graphics);
		}

		private void DrawBackground(Graphics g)
		{
			SolidBrush backBrush = new SolidBrush(_graphBackColor);
			// Starts one pixel left of and above the plot, matching the border rectangle that
			// DrawGrid draws at (54, 19).
			g.FillRectangle(backBrush, 50 + 4, 19, _graphWidth + 1, _graphHeight);
			backBrush.Dispose();
		}

		/// <summary>
		/// The max trace is filled first and the average is filled over it, so the average area
		/// covers the lower part of the max area; the current trace is a line only, drawn last and
		/// thicker.
		/// </summary>
		private void DrawData(Graphics g)
		{
			Pen pen = new Pen(ForeColor);
			SolidBrush brush = new SolidBrush(_maxFillColor);

			try //to catch an OverflowException thrown by Graphics.IntersectClip(Rectangle). It's infrequent and doesn't really matter.
			{
				g.SetClip(_graphRectangle, CombineMode.Replace);

				if (_displayMaxTrace)
				{
					brush.Color = _maxFillColor;
					g.FillPolygon(brush, _maxTrace);

					pen.Color = _maxLineColor;
					pen.Width = 1;
					g.DrawLines(pen, _maxTrace);
				}

				if (_displayAverageTrace)
				{
					brush.Color = _averageFillColor;
					g.FillPolygon(brush, _averageTrace);

					pen.Color = _averageLineColor;
					pen.Width = 1;
					g.DrawLines(pen, _averageTrace);
				}

				if (_displayCurrentTrace)
				{
					pen.Color = _dataLineColor;
					pen.Width = 1.5f;
					g.DrawLines(pen, _dataTrace);
				}

				g.ResetClip();
			}
			catch (OverflowException) { }
		}

		private void DrawMarkerHighlight(Graphics g)
		{
			Pen pen = new Pen(Color.White);
			// A marker's x comes from the viewer's PixelsPerStep and PixelsPerHalfStep, one pixel
			// right of the point's centre; points outside 0..FreqPts-1 are skipped.
			foreach (Marker marker in _viewer.markers)
			{
				if (marker.FreqPt < 0 || marker.FreqPt >= _data.FreqPts)
					continue;

				int x = (int)(55 + marker.FreqPt * _viewer.PixelsPerStep + _viewer.PixelsPerHalfStep + 1);

				// A dragged marker is drawn 2 pixels wide in full colour; markers at rest are 1
				// pixel wide at alpha 150.
				if (marker.InMotion)
				{
					pen.Width = 2;
					pen.Color = marker.Color;
				}
				else
				{
					pen.Width = 1;
					pen.Color = Color.FromArgb(150, marker.Color);
				}

				g.DrawLine(pen, x, 20, x, 20 + _graphHeight);
			}
		}

		/// <summary>
		/// Rebuilds the overlay bitmap: it clears it to transparent, then draws the border, title,
		/// legend, rotated y-axis caption, dBm labels with dotted lines, and the x-axis ticks for
		/// the frequency or Zigbee layout. It also records the legend positions that the mouse
		/// handlers test against.
		/// </summary>
		private void DrawGrid()
		{
			using (Graphics g = Graphics.FromImage(_gridBitmap))
			{
				float x, y;
				Pen gridPen = new Pen(ForeColor);
				SolidBrush gridBrush = new SolidBrush(ForeColor);

				g.Clear(Color.Transparent);
				g.DrawRectangle(gridPen, 50 + 4, 19, _graphWidth + 1, _graphHeight + 1);

				//Labeling 
				gridBrush.Color = ForeColor;
				g.DrawString(Localizer.GetString(ModuleName), Font, gridBrush, 50 + 5, 3);

				//Legend Labels
				y = 5;

				// The legend is built right to left from the right margin: each text is measured
				// and drawn, 20 pixels are left for its image, and the next entry starts 5 pixels
				// further left.
				x = this.Width - 10 - g.MeasureString(Localizer.GetString("Max"), Font).Width;
				gridBrush.Color = _displayMaxTrace ? ForeColor : _inactiveTextColor;
				g.DrawString(Localizer.GetString("Max"), Font, gridBrush, x, y - 2);
				x -= 20;
				// Left edge of the entry, including its image; MouseClick treats everything up to
				// the next entry's edge as this entry.
				_maxLabelX = x;
				g.DrawImage(_viewer.PlanarLegendImages.Images[0], x, y);

				x -= g.MeasureString(Localizer.GetString("Average"), Font).Width + 5;
				gridBrush.Color = _displayAverageTrace ? ForeColor : _inactiveTextColor;
				g.DrawString(Localizer.GetString("Average"), Font, gridBrush, x, y - 2);
				x -= 20;
				_averageLabelX = x;
				g.DrawImage(_viewer.PlanarLegendImages.Images[1], x, y);

				x -= g.MeasureString(Localizer.GetString("Current"), Font).Width + 5;
				gridBrush.Color = _displayCurrentTrace ? ForeColor : _inactiveTextColor;
				g.DrawString(Localizer.GetString("Current"), Font, gridBrush, x, y - 2);
				x -= 20;
				_currentLabelX = x;
				g.DrawImage(_viewer.PlanarLegendImages.Images[2], x, y);

				//y-axis label
				x = 50 + 5 + _graphWidth / 2;
				// Half the caption width is added because after rotation the text runs upward from
				// its start point; this centres it on the plot height.
				y = _graphHeight / 2 + g.MeasureString(Localizer.GetString("AmplitudedBm"), Font).Width / 2 + 20;
				PointF pf = new PointF(8, y);
				Matrix m = new Matrix();
				// Rotating 270 degrees about the text origin makes the caption read bottom to top;
				// the later extra 90 degrees brings the total to 360, so the drawing that follows
				// is upright again.
				m.RotateAt(270, pf);
				g.Transform = m;
				gridBrush.Color = ForeColor;
				g.DrawString(Localizer.GetString("AmplitudedBm"), Font, gridBrush, 8, y);
				m.RotateAt(90, pf);
				g.Transform = m;

				// Amplitude level measurements (dBm) on the y-axis
				float ampMax = _data.AmplitudeOffset + _maxRssiInView * _data.AmplitudeRes - _amplitudeLabelSpacing/3;
				float ampMin = _data.AmplitudeOffset + _minRssiInView * _data.AmplitudeRes;
				// For negative amplitudes the remainder is negative, so this rounds toward zero:
				// an ampMin of -107.5 with spacing 10 gives -107.5 - (-7.5) = -100.
				int level = (int)(ampMin - ampMin % _amplitudeLabelSpacing); //if it's not a multiple of _amplitudeLabelSpacing, floor it to the next lowest
				while (level < ampMax)
				{
					// Example: level -100 with ampMin -107.5 and 3.68 pixels per dBm sits about
					// 27.6 pixels above the floor; the text is raised 7 pixels so it centres on
					// the line.
					y = 20 + _graphHeight - (level - ampMin) * _pixelsPerAmplitude; // the Y position of this amplitude level
					g.DrawString(level.ToString(), Font, gridBrush, 25, y - 7);

					//Line across the graph
					gridPen.Color = _gridColor;
					gridPen.DashStyle = DashStyle.Dot;
					g.DrawLine(gridPen, 55, y, 55 + _graphWidth, y);

					//little stroke over the Y scale
					gridPen.Color = ForeColor;
					gridPen.DashStyle = DashStyle.Solid;
					g.DrawLine(gridPen, 52, y, 55, y);
					
					level += _amplitudeLabelSpacing;
				}

				switch (_viewer.XAxisLabelType)
				{
					case DataViewer.XAxisType.Frequency:
						y = 20 + _graphHeight + 2;

						// Ticks run from the viewer's minimum to its maximum label frequency at
						// its spacing, and are placed like trace points: the offset from
						// FreqOffsetMhz times PixelsPerMHz, plus half a step.
						for (float currentFreq = _viewer.MinFrequencyLabelMhz; currentFreq <= _viewer.MaxFrequencyLabelMhz; currentFreq += _viewer.FrequencyLabelSpacingMhz)
						{
							//Ticks on the x-axis
							x = 55 + (currentFreq - _data.FreqOffsetMhz) * _viewer.PixelsPerMHz + _viewer.PixelsPerHalfStep;
							gridPen.Color = _gridColor;
							gridPen.DashStyle = DashStyle.Dot;
							g.DrawLine(gridPen, x, 21, x, 20 + _graphHeight + 1);
							gridPen.Color = ForeColor;
							gridPen.DashStyle = DashStyle.Solid;
							g.DrawLine(gridPen, x, y, x, y - 4);
						}
						break;

					case DataViewer.XAxisType.Zigbee:
						//0-1 are invalid subghz zigbee channels, 11-27 are valid 2.4Gigs
						//2-10, 28-31 are not supported by wispy
						for (int c = 11; c <= 27; c++)
						{
							//Ticks on the x-axis
							float x2 = 2402.5f + 5 * (c - 11);

							// Channel 11 maps to 2402.5 MHz and each channel adds 5 MHz, so
							// channel 27 maps to 2482.5 MHz; x is truncated to whole pixels before
							// 55 is added.
							x = 55 + (int)(((x2)-_data.FreqOffsetMhz) * _viewer.PixelsPerMHz + _viewer.PixelsPerHalfStep);

							//this prevents pre and post to tick mark below 2400MHZ but does allow some portion to be seen in data (x+10)
							if (x > 55 + 10 && x < 55 + _graphWidth - 10)
							{
								gridPen.Color = _gridColor;
								gridPen.DashStyle = DashStyle.Dot;
								g.DrawLine(gridPen, x, 21, x, 20 + _graphHeight + 1);
								gridPen.Color = ForeColor;
								gridPen.DashStyle = DashStyle.Solid;
								g.DrawLine(gridPen, x, 20 + _graphHeight + 2, x, 20 + _graphHeight - 2);
							}
						}
						break;
				}
				gridPen.Dispose();
			}
		}

		/// <summary>
		/// Only for the Wi-Fi axis: highlights the hovered channel, then each channel flagged
		/// Highlighted in its own colour. A channel spans its centre ± HalfChannelWidth, mapped
		/// like the trace points and clamped to the plot's left and right edges.
		/// </summary>
		private void DrawChannelHighlights(Graphics g)
		{
			int current_x0;
			int current_x1;
			int freq;
			Pen gridPen = new Pen(_gridColor);
			SolidBrush brush = new SolidBrush(_channelHoverColor);

			switch (_viewer.XAxisLabelType)
			{
				case DataViewer.XAxisType.Wifi:
					//if a valid wifi channel is being hovered over
					if (_viewer.ChannelHovered >= 0)
					{
						freq = _viewer.WifiChannels[_viewer.ChannelHovered].Freq;

						//distance from Y axis to center line
						int centerLine = 55 + (int)(_viewer.PixelsPerMHz * (freq - _data.FreqOffsetMhz) + _viewer.PixelsPerHalfStep);

						//legal wifi overlaps outside of displayable graph, so adjust
						current_x0 = 55 + (int)(_viewer.PixelsPerMHz * (freq - _data.FreqOffsetMhz - _viewer.WifiChannels[_viewer.ChannelHovered].HalfChannelWidth) + _viewer.PixelsPerHalfStep);
						current_x0 = (current_x0 < 55 ? 55 : current_x0);

						current_x1 = 55 + (int)(_viewer.PixelsPerMHz * (freq - _data.FreqOffsetMhz + _viewer.WifiChannels[_viewer.ChannelHovered].HalfChannelWidth) + _viewer.PixelsPerHalfStep);
						current_x1 = (current_x1 > 55 + _graphWidth ? 55 + _graphWidth : current_x1);

						//light channel highlight
						g.FillRectangle(brush, current_x0, 20, current_x1 - current_x0, _graphHeight);

						// The brush is reused for the 3-pixel bars just below the floor and just
						// above the top (y 17 to 19).
						brush.Color = _channelHoverBorderColor;
						g.FillRectangle(brush, current_x0, 20 + _graphHeight, current_x1 - current_x0, 3);
						g.FillRectangle(brush, current_x0, 17, current_x1 - current_x0, 3);

						//left and right plot borders
						gridPen.Color = _channelHoverBorderColor;
						// A dotted side line is drawn only for an edge that was not clamped, so a
						// channel running off the plot shows no line there.
						if (current_x0 > 55)
						{
							gridPen.DashStyle = DashStyle.Dot;
							g.DrawLine(gridPen, current_x0, 20, current_x0, 20 + _graphHeight);
						}

						if (current_x1 < 55 + _graphWidth)
						{
							gridPen.DashStyle = DashStyle.Dot;
							// The right line sits one pixel inside current_x1, the exclusive end
							// of the filled span.
							g.DrawLine(gridPen, current_x1 - 1, 20, current_x1 - 1, 20 + _graphHeight);
						}

						// The triangle sits 5 pixels below the floor, under the bottom bar, and
						// points at the channel centre.
						DrawHighlightTriangle(g, gridPen, centerLine, 20 + _graphHeight + 5);
					}
					break;

				default:
					return; //no channel highlights for frequency or zigbee axes
			}

			//draw colored channel highlights
			for (int i = 0; i < _viewer.WifiChannels.Count; i++)
			{
				if (!_viewer.WifiChannels[i].Highlighted)
					continue;

				freq = _viewer.WifiChannels[i].Freq;

				//distance from Y axis to center line
				int centerLine = 55 + (int)(_viewer.PixelsPerMHz * (freq - _data.FreqOffsetMhz) + _viewer.PixelsPerHalfStep);

				//legal wifi channel overlaps outside of displayable graph, so adjust
				current_x0 = 55 + (int)(_viewer.PixelsPerMHz * (freq - _data.FreqOffsetMhz - _viewer.WifiChannels[i].HalfChannelWidth) + _viewer.PixelsPerHalfStep);
				current_x0 = (current_x0 < 55 ? 55 : current_x0);

				current_x1 = 55 + (int)(_viewer.PixelsPerMHz * (freq - _data.FreqOffsetMhz + _viewer.WifiChannels[i].HalfChannelWidth) + _viewer.PixelsPerHalfStep);
				current_x1 = (current_x1 > 55 + _graphWidth ? 55 + _graphWidth : current_x1);

				//transparent channel highlight
				brush.Color = Color.FromArgb(40, _viewer.WifiChannels[i].HighlightColor);
				// Starts one row lower and is one row shorter than the hover fill, leaving the
				// plot's top row uncovered.
				g.FillRectangle(brush, current_x0, 21, current_x1 - current_x0, _graphHeight - 1);

				//border around this channel highlight
				brush.Color = Color.FromArgb(180, _viewer.WifiChannels[i].HighlightColor);
				g.FillRectangle(brush, current_x0, 20 + _graphHeight, current_x1 - current_x0, 3);
				g.FillRectangle(brush, current_x0, 17, current_x1 - current_x0, 3);

				//left and right plot borders
				gridPen.Color = _viewer.WifiChannels[i].HighlightColor;
				if (current_x0 > 55)
				{
					gridPen.DashStyle = DashStyle.Dot;
					g.DrawLine(gridPen, current_x0, 20, current_x0, 20 + _graphHeight);
				}

				if (current_x1 < 55 + _graphWidth)
				{
					gridPen.DashStyle = DashStyle.Dot;
					g.DrawLine(gridPen, current_x1 - 1, 20, current_x1 - 1, 20 + _graphHeight);
				}

				//center line through the graph
				gridPen.DashStyle = DashStyle.Solid;
				// Unlike the hovered channel, flagged channels also get a solid centre line.
				g.DrawLine(gridPen, centerLine, 20, centerLine, 20 + _graphHeight);

				DrawHighlightTriangle(g, gridPen, centerLine, 20 + _graphHeight + 5);
			}
		}

		/// <summary>
		/// Draws a small downward wedge with its tip at (x, y); the rows 2 and 1 pixels above it
		/// span x-2..x+3 and x-1..x+2. It forces a solid dash style on the pen it is given.
		/// </summary>
		private void DrawHighlightTriangle(Graphics g, Pen pen, int x, int y)
		{
			pen.DashStyle = DashStyle.Solid;
			g.DrawLine(pen, x - 2, y - 2, x + 3, y - 2);
			g.DrawLine(pen, x - 1, y - 1, x + 2, y - 1);
			g.DrawLine(pen, x, y, x + 1, y);
		}
		#endregion  //drawing

		#region MouseStuff
		private int MouseXToFreqPt(int X)
		{
			// Inverse of the trace x mapping, truncated toward zero: with 4 pixels per step and a
			// 2-pixel half step, X 65 gives (65 - 57) / 4 = 2, and X 55 gives -0.5, which becomes
			// 0.
			return (int)((X - 55 - _viewer.PixelsPerHalfStep) / _viewer.PixelsPerStep);
		}

		private void PlanarView_MouseMove(object sender, MouseEventArgs e)
		{
			bool hover = false;
			int freqPt = MouseXToFreqPt(e.X);

			// The inspector is told about every move, before the null checks below, and
			// out-of-range points are passed on as they are.
			OnInspectorEvent(freqPt);

			if (_data == null || _viewer == null) return;

			Marker selectedMarker = _viewer.markers.MarkerInMotion;
			if (selectedMarker != null)
			{
				hover = true;
				// A dragged marker follows the cursor only within 0..FreqPts-1, so dragging it off
				// the plot leaves it at its last valid point; the viewer is notified either way.
				if (freqPt >= 0 && freqPt < _data.FreqPts) //contain markers to plot
				{
					selectedMarker.FreqPt = freqPt;
				}

				_viewer.OnDisplayOptionsChanged();
			}
			else
			{
				selectedMarker = _viewer.markers.FindByFreqPt(freqPt);
				if (selectedMarker != null)
					hover = true;
			}

			// The legend strip along the top (y under 15, right of the Current entry) also shows
			// the hand cursor.
			if (e.Y < 15 && e.X > _currentLabelX && e.X < Width - 10)
				hover = true;

			if (hover)
				Cursor = Cursors.Hand;
			else
				Cursor = Cursors.Default;
		}

		private void PlanarView_MouseDown(object sender, MouseEventArgs e)
		{
			int freqPt = MouseXToFreqPt(e.X);
			// Pressing on a marker's point starts a drag; MouseMove moves the marker and MouseUp
			// ends the drag.
			Marker marker = _viewer.markers.FindByFreqPt(freqPt);
			if (marker != null)
				marker.InMotion = true;
		}

		private void PlanarView_MouseUp(object sender, MouseEventArgs e)
		{
			if (_viewer != null)
			{
				Marker marker = _viewer.markers.MarkerInMotion;
				if (marker != null)
				{
					// Releasing a dragged marker left of the plot, or within 10 pixels of the
					// right edge, deletes it.
					if (e.X < 55 || e.X > Width - 10)
						_viewer.markers.Remove(marker);
				}

				// Motion is cleared for every marker, whether dragged or not.
				_viewer.markers.StopAllMotion();
				_viewer.OnDisplayOptionsChanged();
			}
			Cursor = Cursors.Default;
		}

		private void PlanarView_MouseLeave(object sender, EventArgs e)
		{
			if (_viewer != null)
				OnInspectorEvent();

			Cursor = Cursors.Default;
		}

		private void PlanarView_MouseClick(object sender, MouseEventArgs e)
		{
			// The clickable legend row is 5 < y < 15; each entry runs from its recorded left edge
			// to the next entry's edge, and the last entry runs to the right margin.
			if (e.Y > 5 && e.Y < 15)
			{
				if (e.X >= _currentLabelX && e.X < _averageLabelX)
				{
					DisplayCurrentTrace = !DisplayCurrentTrace;
				}
				else if (e.X >= _averageLabelX && e.X < _maxLabelX)
				{
					DisplayAverageTrace = !DisplayAverageTrace;
				}
				else if (e.X >= _maxLabelX && e.X < Width - 10)
				{
					DisplayMaxTrace = !DisplayMaxTrace;
				}
			}
		}

		private void PlanarView_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (_viewer != null)
			{
				int freqPt = MouseXToFreqPt(e.X);
				// A double-click toggles the marker at the point under the cursor.
				_viewer.markers.toggleMarkerVisibility(freqPt);
			}
		}
		#endregion //MouseStuff
	}
}
