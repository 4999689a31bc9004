/*
 * Shows a scrolling waterfall of radio spectrum sweeps, with time running down the graph and a
 * color for each amplitude level. Each sweep in the model's SpectralList is painted once as a
 * pixel row of an off-screen bitmap, with one column per frequency point and one row per scan
 * period. On paint, the rows inside the time control's window are stretched into the graph
 * rectangle, and the grid, legend, markers and Wi-Fi channel highlights are drawn over them.
 * DataModel must be set before painting or setting ColorScheme, because it sizes the color table
 * and bitmap and subscribes to the model's reset, data-added and bounds events. Mouse handlers
 * turn x positions into frequency points to drag markers and raise InspectorEvent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;

namespace Chanalyzer
{
    /// <summary>
    /// Displays a moving 2D view of colorized amplitude vs frequency
    /// </summary>
    /// 
    public class SpectralView : UserControl
    {
        /// <summary>
        /// Bitmap rows are shifted by this many when a sweep falls outside the bitmap. On reset,
        /// row 0 is placed this many scans before the view's tail time.
        /// </summary>
        private const int NUM_BUFFER_LINES = 100; // Number of lines above and below displayable lines
        public event EventHandler<InspectorEventArgs> InspectorEvent;

        private Container components;
        /// <summary>
        /// Size of the plotting area inside fixed margins: 55 px on the left, 10 px on the right,
        /// 20 px above and 10 px below.
        /// </summary>
        private int _graphWidth, _graphHeight;
        private int _viewableRssiRange;
        /// <summary>
        /// Receives the bitmap row of the view's tail each time DrawData gets past its height
        /// check.
        /// </summary>
        private int _tailLineShadow = NUM_BUFFER_LINES;
        /// <summary>
        /// RSSI levels from _minRssiInScale up to _maxRssiInScale are spread across the 50 palette
        /// colors. Levels below get the first color and levels above get the last.
        /// OnNoiseFloorChanged moves both bounds.
        /// </summary>
        private int _minRssiInScale = 35;
        private int _maxRssiInScale = 215;
        /// <summary>
        /// Clip region for the waterfall image; it is only assigned once a model is set and the
        /// control is large enough.
        /// </summary>
        private Rectangle _graphRectangle;
        /// <summary>
        /// Graph pixels per bitmap row in the last drawn view. It converts a mouse y offset into a
        /// sweep index for the inspector.
        /// </summary>
        private float _pixelsPerLine;
        private string labelY;
        private Color graphBackColor;
        private Color _gridColor = Color.FromArgb(100, Color.Gray);
        private Color _channelHoverBorderColor = Color.White;
        private Color _channelHoverColor = Color.FromArgb(75, Color.White);

        /// <summary>
        /// Time that bitmap row 0 stands for. Every row index is counted from it in whole scan
        /// periods.
        /// </summary>
        private DateTime _firstLineTimeStamp = DateTime.MinValue;  // time of first line in cache
        /// <summary>
        /// One color per amplitude level, indexed by a sweep's integer average power, so it holds
        /// AmplitudePts entries.
        /// </summary>
        private Color[] _spectralColors;
        /// <summary>
        /// Waterfall cache. It is freqPoints + 1 pixels wide so the last frequency point has a
        /// column, and 700 rows tall.
        /// </summary>
        private Bitmap _spectralBitmap;
        private Graphics _spectralGraphics;
        private DataViewer.ColorSchemes _colorScheme;

        int _freqPoints;
        int _rssiPoints;
        ApplicationModel _data;
        DataViewer _viewer;
        TimeControl _timeControl;

        /// <summary>
        /// Frequency point and y position of the mouse at its last move. They are reused after new
        /// data arrives so the inspector readout follows the data under a cursor that stays still.
        /// </summary>
        int _inspectorFreqPt; // freq pt when cursor triggered
        int _mouseY;
        /// <summary>
        /// Constructor
        /// </summary>
        public SpectralView()
        {
            InitializeComponent();
            // Double buffering, together with skipping background erase, lets the whole graph be
            // redrawn on every invalidate without flicker.
            this.SetStyle(ControlStyles.UserPaint |
                          ControlStyles.AllPaintingInWmPaint |
                          ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// Releases the designer container only on an explicit dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SpectralView
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Name = "SpectralView";
            this.Size = new System.Drawing.Size(320, 150);
            this.SizeChanged += new System.EventHandler(this.SpectralView_SizeChanged);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.SpectralView_MouseWheelChanged);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SpectralView_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SpectralView_MouseDown);
            this.MouseLeave += new System.EventHandler(this.SpectralView_MouseLeave);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SpectralView_MouseUp);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SpectralView_MouseDoubleClick);

            this.ResumeLayout(false);
        }

        /// <summary>
        /// gets/sets application data model providing spectral data bmps and colors
        /// </summary>
        [Category("Data")]
        public ApplicationModel DataModel
        {
            get { return _data; }
            set
            {
                _data = value;
                // A null model only clears the reference and leaves sizes, bitmap and
                // subscriptions as they were.
                if (_data != null)
                {
                    _freqPoints = _data.FreqPts;
                    _rssiPoints = _data.AmplitudePts;
                    // Clamped as OnNoiseFloorChanged clamps it, for a model with fewer levels.
                    _maxRssiInScale = Math.Min(_maxRssiInScale, _rssiPoints - 1);
                    // Until ColorScheme is assigned these entries are default colors, so the first
                    // reset clears the bitmap with an empty color.
                    _spectralColors = new Color[_rssiPoints];
                    _timeControl = _data.TimeControl;

                    // Runs here because the graph rectangle is only built once _data is non-null.
                    UpdateGraphDimensions();

                    // allocate bitmap to hold spectral data
                    _spectralBitmap = new Bitmap(_freqPoints + 1, 700);
                    // allocate graphics object for spectral bitmap
                    _spectralGraphics = Graphics.FromImage(_spectralBitmap);
                    // reset all data to default values 
                    OnSpectralDataReset();
                    // subscribe to new model

                    _data.ViewableDataBoundsChanged += OnNoiseFloorChanged;
                    _data.SpectralDataReset += OnSpectralDataReset;
                    _data.SpectralDataAdded += OnSpectralDataAdded;
                }
            }
        }

        /// <summary>
        /// Each assignment adds a DisplayOptionsChanged handler, so option changes from the viewer
        /// repaint this control.
        /// </summary>
        [Category("Data")]
        internal DataViewer DataViewer
        {
            get { return _viewer; }
            set
            {
                _viewer = value;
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
        public Color GraphBackColor
        {
            get { return graphBackColor; }
            set { graphBackColor = value; }
        }

        [Category("Appearance")]
        public Bitmap GraphBitMap
        {
            // Draws the current view into a new bitmap of the control's size, outside the paint
            // lock. The caller owns the returned bitmap.
            get
            {
                Bitmap bitmap = new Bitmap(this.Width, this.Height);
                Graphics g = Graphics.FromImage(bitmap);
                DrawView(g);
                return bitmap;
            }
        }

        [Category("Appearance")]
        public DataViewer.ColorSchemes ColorScheme
        {
            get { return _colorScheme; }
            // Rebuilds the level-to-color table from a 50-entry row of DataViewer.viewColors and
            // then redraws the whole cache in the new colors.
            set
            {
                // The setter does nothing until a DataModel has sized _spectralColors. The
                // _maxRssiInScale value is kept below _rssiPoints, so the loops below stay inside
                // the array.
                if (value < DataViewer.ColorSchemes.COLORSCHEME_MAX && _rssiPoints > 0)
                {
                    _colorScheme = value;
                    // Models with fewer than 50 levels take evenly spaced palette entries and skip
                    // the scale bounds. For example, 25 levels give a step of 2, so level 0 uses
                    // entry 1 and level 24 uses entry 49.
                    if (_rssiPoints > 0 && _rssiPoints < 50)
                    {
                        float skipper = 50f / (float)_rssiPoints;
                        // copy subset of colorscheme
                        for (int i = 0; i < _rssiPoints; ++i)
                            _spectralColors[i] = DataViewer.viewColors[(int)_colorScheme, (int)(i * skipper + 1)];
                    }
                    else if (_rssiPoints >= 50)
                    {
                        int i;
                        for (i = 0; i < _minRssiInScale; ++i)
                            _spectralColors[i] = DataViewer.viewColors[(int)_colorScheme, 1];
                        // With bounds 35 and 215 the step is 50/181, about 0.276. Level 35 maps to
                        // entry 1 and level 214 to entry 50.
                        float skipper = 50f / (_maxRssiInScale - _minRssiInScale + 1);
                        for (i = _minRssiInScale; i < _maxRssiInScale; ++i)
                            _spectralColors[i] = DataViewer.viewColors[(int)_colorScheme,
                                                                  (int)((i - _minRssiInScale) * skipper + 1)];
                        for (i = _maxRssiInScale; i < _rssiPoints; ++i)
                            _spectralColors[i] = DataViewer.viewColors[(int)_colorScheme,
                                                                  50];
                    }
                    // update spectral bitmap with new colors
                    OnSpectralDataReset();
                }
            }
        }

        /// <summary>
        /// A 320×150 control gives a 255×120 graph at (55, 20). A size of zero or less keeps the
        /// previous values.
        /// </summary>
        private void UpdateGraphDimensions()
        {
            if (this.Height > 0 && this.Width > 0)
            {
                _graphHeight = Height - 30;
                _graphWidth = Width - 55 - 10;  //10 = right margin
                if (_data != null && _graphHeight > 0 && _graphWidth > 0)
                {
                    _graphRectangle = new Rectangle(55, 20, _graphWidth, _graphHeight);
                }
            }
        }

        /// <summary>
        /// DateTime -> line in spectral bitmap
        /// </summary>
        private int TimeStampToLine(DateTime time)
        {
            // Rows are whole scan periods since row 0, rounded down. With a 0.5 s scan, a time
            // 12.3 s after _firstLineTimeStamp lands on row 24, and earlier times give negative
            // rows.
            TimeSpan ts = time - _firstLineTimeStamp;
            return (int)Math.Floor(ts.TotalSeconds / _data.SpectralScanTimeSpan.TotalSeconds);
        }
        /// <summary>
        /// Display Time Span -> number of lines in display
        /// </summary>
        private int LinesInView(TimeSpan span)
        {
            // Truncates, so a 60 s span with a 0.5 s scan holds 120 rows.
            return (int)(span.TotalSeconds / _data.SpectralScanTimeSpan.TotalSeconds);
        }

        // draws graph background
        private void DrawBackground(Graphics g)
        {
            // Starts one pixel up and left of the graph rectangle so the fill meets the border
            // drawn by DrawGrid.
            SolidBrush brush = new SolidBrush(graphBackColor);
            g.FillRectangle(brush, 54, 19, _graphWidth + 1, _graphHeight);
            brush.Dispose();
        }

        // draws actual frequency/amplitude data
        private bool DrawData(Graphics g)
        {
            int yTail;
            // The newest row shown is the one before the head time's row. The tail comes either
            // from a fixed span back from the head or from the time control's own tail time.
            int yHead = TimeStampToLine(_timeControl.viewHeadTime) - 1;

            if (_timeControl.timeSpanLocked)
                yTail = yHead - LinesInView(_timeControl.viewTimeSpan);
            else
                yTail = TimeStampToLine(_timeControl.viewTailTime);

            // For example, head row 300 and a locked 60 s span at 0.5 s give tail 180 and height
            // 121 rows. Fewer than 4 rows makes the method return false, so the busy text is shown
            // instead.
            int height = yHead - yTail + 1;
            if (height < 4)
                return false;
            // Smoothing quality is raised when more rows than pixels must be squeezed into the
            // graph.
            if (height > _graphHeight)
                g.InterpolationMode = InterpolationMode.High;
            else
                g.InterpolationMode = InterpolationMode.Low;
            try
            {
                if (_spectralBitmap != null && _graphWidth > 0 && _graphHeight > 0)
                {
                    g.SetClip(_graphRectangle, CombineMode.Replace);
                    _pixelsPerLine = (float)_graphHeight / height;
                    // The destination runs 1.5 frequency steps past the right edge and half a row
                    // past the bottom, and the clip cuts it back to the graph. This stretches the
                    // source rows and columns to fill the rectangle.
                    RectangleF destRectangle = new RectangleF(55, 20, _graphWidth + (_viewer.PixelsPerStep * 1.5f),
                                                        _graphHeight + (_pixelsPerLine / 2));
                    RectangleF srcRectange = new RectangleF(0, yTail, _spectralBitmap.Width, height);
                    try
                    {
                        // Drawing errors from odd rectangles are swallowed, so that frame just
                        // shows no waterfall.
                        g.DrawImage(_spectralBitmap, destRectangle,
                                    srcRectange, GraphicsUnit.Pixel);
                    }
                    catch (OverflowException)
                    {
                    }
                    catch (ArgumentException)
                    {
                    }
                    g.ResetClip();
                }
            }
            catch (Exception)
            {
            }
            _tailLineShadow = yTail;
            return true;
        }

        private void DrawBusy(Graphics g)
        {
            // Centers the localized text across the graph width, halfway down.
            int length = (int)g.MeasureString(Localizer.GetString("CollectingData"), Font).Width;
            SolidBrush brush = new SolidBrush(ForeColor);
            g.DrawString(Localizer.GetString("CollectingData"),
                                 Font, brush, 55 + (_graphWidth - length) / 2,
                                 20 + _graphHeight / 2);
        }

        private void DrawGrid(Graphics g)
        {
            Pen pen = new Pen(this.ForeColor);
            SolidBrush brush = new SolidBrush(ForeColor);

            float x, y;
            float xAxisLineFreq;
            int tempX;
            int i;
            float tsMax = 0;
            int tmStep = 0;
            float tempTm;
            PointF point;
            Matrix matrix;
            float tmPerDivision;

            // get the length of the view and divide it to up to 7 chunks
            if (_timeControl.viewTimeSpan.TotalSeconds <= 200)
            {
                tsMax = (float)_timeControl.viewTimeSpan.TotalSeconds;
                labelY = Localizer.GetString("Time") + " [" + Localizer.GetString("TimeSeconds") + "]";
            }
            else if (_timeControl.viewTimeSpan.TotalMinutes <= 200)
            {
                tsMax = (float)_timeControl.viewTimeSpan.TotalMinutes;
                labelY = Localizer.GetString("Time") + " [" + Localizer.GetString("TimeMinutes") + "]";
            }
            else
            {
                tsMax = (float)_timeControl.viewTimeSpan.TotalHours;
                labelY = Localizer.GetString("Time") + " [" + Localizer.GetString("TimeHours") + "]";
            }
            if (tsMax <= 7)
                tmStep = 1;
            else if (tsMax <= 15)
                tmStep = 2;
            else if (tsMax <= 35)
                tmStep = 5;
            else if (tsMax <= 70)
                tmStep = 10;
            else if (tsMax <= 140)
                tmStep = 20;
            else if (tsMax <= 210)
                tmStep = 30;
            else
                tmStep = 60;

            g.DrawRectangle(pen, 54, 19, _graphWidth + 1, _graphHeight + 1);
            g.DrawString(Localizer.GetString("SpectralView"), Font, brush, 55, 3);
            y = 5;
            x = Width - 10 - _viewer.LegendImage.Width;
            // Legend values convert RSSI levels to dBm as offset + level × resolution. With an
            // offset of -120 and a resolution of 0.5, level 35 reads -102.5 dBm.
            float curAmpVal = _data.AmplitudeOffset + (_minRssiInScale * _data.AmplitudeRes);
            g.DrawString(curAmpVal.ToString("f1") + " " + Localizer.GetString("dBm"), Font, brush,
                         x - 130, y - 2);
            g.DrawImage(_viewer.LegendImage, x - 65, y);
            curAmpVal = _data.AmplitudeOffset + (_maxRssiInScale * _data.AmplitudeRes);
            g.DrawString(curAmpVal.ToString("f1") + " " + Localizer.GetString("dBm"), Font, brush, Width - 10 - 60, y - 2);

            // Draw Y Axis
            x = 55 + _graphWidth / 2;
            // The label is centered on the graph height in rotated space. The second 90° rotation
            // brings the total to 360°, which returns the transform to an unrotated state for the
            // drawing that follows.
            y = _graphHeight / 2 + (g.MeasureString(labelY, Font).Width) / 2 + 20;
            point = new PointF(8, y);
            matrix = new Matrix();
            matrix.RotateAt(270, point);
            g.Transform = matrix;
            g.DrawString(labelY, Font, brush, 8, y);
            matrix.RotateAt(90, point);
            g.Transform = matrix;

            // Draw Time Divisions
            i = tmStep;
            // Time labels count up from the bottom edge of the graph, one label every tmStep units
            // at graphHeight / tsMax pixels per unit.
            tmPerDivision = _graphHeight / tsMax;
            while(i < tsMax)
            {
                tempTm = (_graphHeight - (int)(i * tmPerDivision));
                y = 20 + tempTm;
                g.DrawString(i.ToString().PadLeft(2), 
                    Font, brush, 30, y - 7);
                pen.Color = this.ForeColor;
                pen.DashStyle = DashStyle.Solid;
                g.DrawLine(pen, 52, y, 55, y);
                pen.DashStyle = DashStyle.Dot;
                pen.Color = _gridColor;
                g.DrawLine(pen, 55, y, 55 + _graphWidth, y);
                i += tmStep;
            }

            // Draw X Axis
            switch (_viewer.XAxisLabelType)
            {
                case DataViewer.XAxisType.Frequency:
                    // draw calculated frequency values
                    y = 20 + _graphHeight + 2;
                    for (xAxisLineFreq = _viewer.MinFrequencyLabelMhz;
                              xAxisLineFreq <= _viewer.MaxFrequencyLabelMhz; xAxisLineFreq += _viewer.FrequencyLabelSpacingMhz)
                    {
                        // Frequency to x: the MHz distance from the model's start frequency times
                        // pixels per MHz, shifted half a step to the center of a frequency column.
                        x = 55 + (xAxisLineFreq - _data.FreqOffsetMhz) * _viewer.PixelsPerMHz + _viewer.PixelsPerHalfStep;
                        pen.Color = _gridColor;
                        pen.DashStyle = DashStyle.Dot;
                        g.DrawLine(pen, x, 21, x, 20 + _graphHeight + 1);
                        pen.Color = this.ForeColor;
                        pen.DashStyle = DashStyle.Solid;
                        g.DrawLine(pen, x, y, x, y - 4);
                    }
                    break;
                // Zigbee ticks are drawn at channel centers 5 MHz apart starting at 2402.5 MHz, so
                // channel 12 sits at 2407.5 MHz. Only ticks more than 10 px inside either graph
                // edge are drawn.
                case DataViewer.XAxisType.Zigbee:
                    for (int chan = (int)ZigbeeModule.DsssChannels._24GHz11;
                             chan <= (int)ZigbeeModule.DsssChannels._24GHz27; chan++)
                    {
                        xAxisLineFreq = 2402.5f + 5 * ((int)chan - (int)ZigbeeModule.DsssChannels._24GHz11);
                        tempX = 55 +
                           (int)((xAxisLineFreq - _data.FreqOffsetMhz) * _viewer.PixelsPerMHz + _viewer.PixelsPerHalfStep);
                        if (tempX > 55 + 10 && tempX < 55 + _graphWidth - 10)
                        {
                            pen.Color = _gridColor;
                            pen.DashStyle = DashStyle.Dot;
                            g.DrawLine(pen, tempX, 21, tempX, 20 + _graphHeight + 1);
                            pen.Color = this.ForeColor;
                            pen.DashStyle = DashStyle.Solid;
                            g.DrawLine(pen, tempX, 20 + _graphHeight + 2, tempX, 20 + _graphHeight - 2);
                        }
                    }
                    break;
            }
            // destroy objects
            pen.Dispose();
        }

        private void DrawMarkerHighlight(Graphics g)
        {
            // Each marker inside the frequency range gets a vertical line at the center of its
            // frequency column. A marker being dragged is drawn 2 px wide in its full color, and
            // the others 1 px wide and partly transparent.
            Pen pen = new Pen(Color.White);
            int position;
            //Draw the highlight if there is an inmotion marker at the same x
            foreach (Marker marker in _viewer.markers)
            {
                if (marker.FreqPt >= 0 && marker.FreqPt < _data.FreqPts)
                {
                    position = (int)(55 + (marker.FreqPt * _viewer.PixelsPerStep)
                                        + _viewer.PixelsPerHalfStep + 1);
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
                    g.DrawLine(pen, position, 20, position, 20 + _graphHeight);
                }
            }
        }

        private void DrawChannelHighlights(Graphics g)
        {
            const int TriangleOffset = 5;
            int channelShadowLeft;
            int channelShadowRight;
            int position;
            Pen pen = new Pen(_gridColor);
            SolidBrush brush = new SolidBrush(_channelHoverColor);
            // Only the Wi-Fi axis type has channel highlights. The hovered channel is painted
            // first in white, then each highlighted channel in its own color.
            switch (_viewer.XAxisLabelType)
            {
                case DataViewer.XAxisType.Wifi:
                    // first highlight the channel being hovered
                    if (_viewer.ChannelHovered >= 0)
                    {
                        int freqMhz = _viewer.WifiChannels[_viewer.ChannelHovered].Freq;
                        position = 55 + (int)(_viewer.PixelsPerMHz *
                                 (freqMhz - _data.FreqOffsetMhz)
                                 + _viewer.PixelsPerHalfStep);
                        // The channel's span is its center plus or minus HalfChannelWidth in MHz,
                        // clamped to the graph edges. A dotted edge line is drawn only on a side
                        // that was not clamped, so clipped channels show no false edge.
                        channelShadowLeft = 55 + (int)(_viewer.PixelsPerMHz *
                                   (freqMhz - _data.FreqOffsetMhz -
                                    _viewer.WifiChannels[_viewer.ChannelHovered].HalfChannelWidth)
                                    + _viewer.PixelsPerHalfStep);
                        if (channelShadowLeft < 55)  // draw to left axis
                            channelShadowLeft = 55;
                        channelShadowRight = 55 + (int)(_viewer.PixelsPerMHz *
                                    (freqMhz - _data.FreqOffsetMhz +
                                    _viewer.WifiChannels[_viewer.ChannelHovered].HalfChannelWidth)
                                    + _viewer.PixelsPerHalfStep);
                        if (channelShadowRight > 55 + _graphWidth) // draw to right axis
                            channelShadowRight = 55 + _graphWidth;
                        g.FillRectangle(brush, channelShadowLeft,
                                    20, channelShadowRight - channelShadowLeft, _graphHeight);
                        // The brush turns solid for the 3 px bars just above and below the graph.
                        // The highlighted-channel loop sets its own brush color before each fill.
                        brush.Color = _channelHoverBorderColor;
                        g.FillRectangle(brush, channelShadowLeft,
                                    20 + _graphHeight, channelShadowRight - channelShadowLeft, 3);
                        g.FillRectangle(brush, channelShadowLeft,
                                    17, channelShadowRight - channelShadowLeft, 3);
                        pen.Color = _channelHoverBorderColor;
                        if (channelShadowLeft > 55)
                        {
                            pen.DashStyle = DashStyle.Dot;
                            g.DrawLine(pen, channelShadowLeft,
                                        20, channelShadowLeft, 20 + _graphHeight);
                        }
                        if (channelShadowRight < 55 + _graphWidth)
                        {
                            pen.DashStyle = DashStyle.Dot;
                            g.DrawLine(pen, channelShadowRight - 1,
                                        20, channelShadowRight - 1, 20 + _graphHeight);
                        }
                        pen.DashStyle = DashStyle.Solid;
                        DrawHighlightTriangle(g, pen, position, 20 + _graphHeight + TriangleOffset);
                    }
                    // highlight the other channels that are selected
                    for (int i = 0; i < _viewer.WifiChannels.Count; ++i)
                    {
                        if (_viewer.WifiChannels[i].Highlighted)
                        {
                            int freqMhz = _viewer.WifiChannels[i].Freq;
                            // Highlighted channels use a faint fill (alpha 40), stronger top and
                            // bottom bars (alpha 180), and a solid center line that the hovered
                            // channel does not get.
                            brush.Color = Color.FromArgb(40, _viewer.WifiChannels[i].HighlightColor);
                            position = 55 + (int)(_viewer.PixelsPerMHz *
                                     (freqMhz - _data.FreqOffsetMhz)
                                     + _viewer.PixelsPerHalfStep);
                            channelShadowLeft = 55 + (int)(_viewer.PixelsPerMHz *
                                       (freqMhz - _data.FreqOffsetMhz -
                                        _viewer.WifiChannels[i].HalfChannelWidth)
                                       + _viewer.PixelsPerHalfStep);
                            if (channelShadowLeft < 55)  // draw to left axis
                                channelShadowLeft = 55;
                            channelShadowRight = 55 + (int)(_viewer.PixelsPerMHz *
                                       (freqMhz - _data.FreqOffsetMhz +
                                        _viewer.WifiChannels[i].HalfChannelWidth) +
                                       _viewer.PixelsPerHalfStep);
                            if (channelShadowRight > 55 + _graphWidth) // draw to right axis
                                channelShadowRight = 55 + _graphWidth;
                            g.FillRectangle(brush, channelShadowLeft,
                                            21, channelShadowRight - channelShadowLeft, _graphHeight - 1);
                            brush.Color = Color.FromArgb(180, _viewer.WifiChannels[i].HighlightColor);
                            g.FillRectangle(brush, channelShadowLeft,
                                            20 + _graphHeight, channelShadowRight - channelShadowLeft, 3);
                            g.FillRectangle(brush, channelShadowLeft,
                                            17, channelShadowRight - channelShadowLeft, 3);
                            pen.Color = _viewer.WifiChannels[i].HighlightColor;
                            if (channelShadowLeft > 55)
                            {
                                pen.DashStyle = DashStyle.Dot;
                                g.DrawLine(pen, channelShadowLeft,
                                            20, channelShadowLeft, 20 + _graphHeight);
                            }
                            if (channelShadowRight < 55 + _graphWidth)
                            {
                                pen.DashStyle = DashStyle.Dot;
                                g.DrawLine(pen, channelShadowRight - 1,
                                            20, channelShadowRight - 1, 20 + _graphHeight);
                            }
                            pen.DashStyle = DashStyle.Solid;
                            g.DrawLine(pen, position, 20, position, 20 + _graphHeight);
                            DrawHighlightTriangle(g, pen, position, 20 + _graphHeight + TriangleOffset);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Three shrinking rows, 5, 3 and 1 pixels wide, make a small triangle whose point is at
        /// (x, y), under the channel center.
        /// </summary>
        private void DrawHighlightTriangle(Graphics g, Pen pen, int x, int y)
        {
            g.DrawLine(pen, x - 2, y - 2, x + 3, y - 2);
            g.DrawLine(pen, x - 1, y - 1, x + 2, y - 1);
            g.DrawLine(pen, x, y, x + 1, y);
        }

        #region update functions
        // triggered by viewer
        internal void OnDisplayOptionsChanged()
        {
            Invalidate();
        }

        // triggered by model
        internal void OnNoiseFloorChanged(int noiseFloor, int maxRssi)
        {
            // The top of the scale sits 10% of the floor-to-max range below the running max. Noise
            // floor 40 and max 140 give 130. With 0.5 dB per level that is only 45 dB, so the top
            // is raised to 40 + 100 = 140 to keep at least 50 dB on screen.
            int upperRssi = maxRssi - (int)((maxRssi - noiseFloor) * 0.1f);
            // Make the range at least 50 RSSI points (min of 50 colors are displayed, one for each point)
            // by using a combination of the noise floor and the running max power.
            if ((upperRssi - noiseFloor) * _data.AmplitudeRes < 50)
                upperRssi = noiseFloor + (int)(50 / _data.AmplitudeRes);
            upperRssi = Math.Min(upperRssi, _data.AmplitudePts - 1);
            // The bounds move, and the cache is recolored, only when either end shifts by more
            // than 5 levels. The lower bound never goes below the level for -110 dBm.
            if (Math.Abs(noiseFloor - _minRssiInScale) > 5 ||
                Math.Abs(upperRssi - _maxRssiInScale) > 5)
            {
                _minRssiInScale = (int)Math.Max(_data.DbmToRssi(-110), noiseFloor);
                _maxRssiInScale = upperRssi;
                _viewableRssiRange = _maxRssiInScale - _minRssiInScale + 1;
                // Assigning the property to itself reruns its setter, which rebuilds the color
                // table for the new bounds and redraws the cache.
                ColorScheme = ColorScheme;  // this resizes the amplitude scale
            }
        }

        // reset all data
        internal void OnSpectralDataReset()
        {
            // Monitor locks are reentrant, so the nested OnSpectralDataAdded call on the same
            // thread takes the same lock again without blocking.
            lock (this)
            {
                _spectralGraphics.Clear(_spectralColors[0]);
                if (_timeControl.viewTailTime > DateTime.MinValue)
                {
                    try
                    {
                        // Row 0 is set NUM_BUFFER_LINES scans before the tail time, so the tail
                        // lands on row 100 and leaves room above it for earlier sweeps. Every
                        // sweep in the list is then redrawn.
                        _firstLineTimeStamp = _timeControl.viewTailTime -
                               TimeSpan.FromTicks(_data.SpectralScanTimeSpan.Ticks * NUM_BUFFER_LINES);
                        // draw data after event has gone
                        OnSpectralDataAdded(0, _data.SpectralList.Count);
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        // skip first invalidation because we know invalid dates will generate exceptions
                    }
                }
            }
        }

        internal void OnSpectralDataAdded(int index, int count)
        {
            int y;
            int x1 = 0, x2 = 0;
            Pen pen;

            lock (this)
            {
                // An empty batch only triggers a repaint.
                if (count == 0)
                {
                    Invalidate();
                    return;
                }

                pen = new Pen(Color.Black);
                for (int j = index; j < index + count; ++j)
                {
                    // determine vertical position of line based on time
                    y = TimeStampToLine(_data.SpectralList[j].StartTime);
                    // A sweep above row 0 shifts the cache down by NUM_BUFFER_LINES rows, dropping
                    // the bottom rows and moving row 0 earlier. A sweep past the last row shifts
                    // it up by the same amount. Each sweep causes at most one shift before its row
                    // is computed again.
                    if (y < 0)
                    {
                        // grow cache at top
                        Bitmap temp = _spectralBitmap.Clone(
                            new Rectangle(0, 0, _freqPoints + 1, _spectralBitmap.Height - NUM_BUFFER_LINES), PixelFormat.Undefined);
                        _spectralGraphics.DrawImage(temp, 0, NUM_BUFFER_LINES);
                        _firstLineTimeStamp -= TimeSpan.FromTicks(_data.SpectralScanTimeSpan.Ticks *
                                                                  NUM_BUFFER_LINES);
                    }
                    else if (y >= _spectralBitmap.Height)
                    {
                        // shrink cache at top
                        Bitmap temp = _spectralBitmap.Clone(
                            new Rectangle(0, NUM_BUFFER_LINES, _freqPoints + 1, _spectralBitmap.Height - NUM_BUFFER_LINES),
                            PixelFormat.Undefined);
                        _spectralGraphics.DrawImage(temp, 0, 0);
                        _firstLineTimeStamp += TimeSpan.FromTicks(_data.SpectralScanTimeSpan.Ticks *
                                                                  NUM_BUFFER_LINES);
                    }
                    y = TimeStampToLine(_data.SpectralList[j].StartTime);

                    // draw segmented line with latest data
                    x1 = 0;
                    // Neighboring points with the same integer power are drawn as one line in that
                    // level's color. For powers [3,3,5] with 3 points, the runs are 0→2 in color 3
                    // and 2→4 in color 5. Each run begins where the last ended, so it paints over
                    // any shared end pixel.
                    while (x1 < _freqPoints)
                    {
                        // find out how many pixels we can draw for same amplitude
                        for (x2 = x1 + 1; x2 < _freqPoints &&
                                          (int)_data.SpectralList[j].AveragePower[x1] ==
                                          (int)_data.SpectralList[j].AveragePower[x2]; ++x2)
                            ;
                        // draw line
                        pen.Color = _spectralColors[(int)_data.SpectralList[j].AveragePower[x1]];
                        // Drawing the last run one past _freqPoints fills the extra bitmap column,
                        // so the right edge is not left in the clear color.
                        if (x2 == _freqPoints)
                            ++x2;
                        _spectralGraphics.DrawLine(pen, x1, y, x2, y);
                        // get ready to draw next segment
                        x1 = x2;
                        if (x1 >= _freqPoints)
                            break;
                    }
                }
                Invalidate();  // force view to refresh
                if (_viewer != null && _viewer.InspectorView == DataViewer.InspectorViews.Spectral)
                {
                    // Sends the inspector fresh values for the same cursor position once new data
                    // has arrived.
                    OnInspectorEvent(_inspectorFreqPt, (int)((_mouseY - 20) / _pixelsPerLine));
                }
            }
        }

        // cursor event for inspector
        private void OnInspectorEvent(int point, int sweep)
        {
            // Sends the frequency point and sweep index under the cursor. The sweep index counts
            // rows down from the graph's top edge.
            if (InspectorEvent != null)
                InspectorEvent(this, new InspectorEventArgs(DataViewer.InspectorViews.Spectral,
                                                            point, sweep));
        }
        private void OnInspectorEvent()
        {
            // Empty arguments tell listeners the cursor has left the graph.
            if (InspectorEvent != null)
                InspectorEvent(this, new InspectorEventArgs());
        }
        #endregion

        #region event handlers

        protected override void OnPaint(PaintEventArgs e)
        {
            // Painting holds the same lock as the cache updates, so the bitmap and
            // _firstLineTimeStamp are not changed during a draw.
            lock (this)
            {
                DrawView(e.Graphics);
            }
        }

        /// <summary>
        /// Draws in layers: background, waterfall, then grid, markers and channel highlights on
        /// top. When there are too few rows, the overlays are replaced by the busy text. Nothing is
        /// drawn until both the model and the viewer are set.
        /// </summary>
        private void DrawView(Graphics graphics)
        {
            if (_data != null && _viewer != null)
            {
                DrawBackground(graphics);
                if (!DrawData(graphics))
                {
                    DrawBusy(graphics);
                    return;
                }
                DrawGrid(graphics);
                DrawMarkerHighlight(graphics);
                DrawChannelHighlights(graphics);
            }
        }
        //converts mouse x location into a freqpt
        private int MouseXToFreqPt(int X)
        {
            // Reverses the marker position formula and truncates toward zero. With 2 px per step
            // and a 1 px half step, x = 75 gives point 9.
            return (int)((X - 55 - _viewer.PixelsPerHalfStep) / _viewer.PixelsPerStep);
        }

        private void SpectralView_SizeChanged(object sender, EventArgs e)
        {
            UpdateGraphDimensions();
            Invalidate();
        }

        // adjust time head to view time span
        private void SpectralView_MouseWheelChanged(object sender, MouseEventArgs e)
        {
            if (e.Delta != 0)
            {
                // Each 120-unit wheel notch moves the head time by a tenth of the span; 240 units
                // on a 60 s span move it 12 s. The integer division means a delta under 120 moves
                // nothing.
                TimeSpan ts = TimeSpan.FromSeconds((_timeControl.viewTimeSpan.TotalSeconds / 10) * (e.Delta / 120));
                _data.AdjustPlayHeadTime(_timeControl.viewHeadTime + ts, true);
            }
        }
        // changes the cursor icon if it's over a draggable marker. in this case, we
        // always want to be able to drag a marker
        private void SpectralView_MouseMove(object sender, MouseEventArgs e)
        {
            bool draggedOrOver = false;
            //first, get the current mouse location
            _inspectorFreqPt = MouseXToFreqPt(e.X);
            _mouseY = e.Y;
            OnInspectorEvent(_inspectorFreqPt, (int)((_mouseY - 20) / _pixelsPerLine));
            if (_data != null && _viewer != null)
            {
                Marker markerInMotion = _viewer.markers.MarkerInMotion;
                // update markerinmotion
                if (markerInMotion != null)
                {
                    draggedOrOver = true;
                    // A dragged marker follows the cursor only while the cursor maps to a valid
                    // frequency point. Outside that range it stays at its last point.
                    if (_inspectorFreqPt >= 0 && _inspectorFreqPt < _data.FreqPts)
                        markerInMotion.FreqPt = _inspectorFreqPt;
                    _viewer.OnDisplayOptionsChanged(); //update map, highilights, etc
                }
                else //find the freqpt in global array of markers
                {
                    markerInMotion = _viewer.markers.FindByFreqPt(_inspectorFreqPt);
                    if (markerInMotion != null)
                    {
                        draggedOrOver = true;
                    }
                }
                //now we either found the freqpt in markers, or we have a markerinmotion
                if (draggedOrOver)
                {
                    Cursor = Cursors.Hand; //change the cursor graphic
                }
                else //else the cursor is not over a marker
                {
                    Cursor = Cursors.Default; //set back to default graphic
                }
            }
        }
        // change a marker to markerinmotion if one is under the mouse cursor
        private void SpectralView_MouseDown(object sender, MouseEventArgs e)
        {
            // Any mouse button starts a drag if a marker is at the cursor's frequency point.
            int FreqPt;
            FreqPt = MouseXToFreqPt(e.X);
            Marker m = _viewer.markers.FindByFreqPt(FreqPt);
            if (m != null) //set it in motion so we can drag it
                m.InMotion = true;
        }

        // drop the markerinmotion
        private void SpectralView_MouseUp(object sender, MouseEventArgs e)
        {
            if (_viewer != null)
            {
                // one was dragged off the map
                Marker marker = _viewer.markers.MarkerInMotion;
                if (marker != null)
                {
                    //If it's off the edges, remove it
                    if (e.X < 55 || e.X > Width - 10)
                        _viewer.markers.Remove(marker);
                }
                // Motion is stopped for every marker, not only the one dragged, and the viewer is
                // told to repaint.
                _viewer.markers.StopAllMotion();
                _viewer.OnDisplayOptionsChanged();
            }
            Cursor = Cursors.Default;
        }

        private void SpectralView_MouseLeave(object sender, EventArgs e)
        {
            if (_viewer != null)
                OnInspectorEvent();
            Cursor = Cursors.Default;
        }

        private void SpectralView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (_viewer != null)
            {
                int point = MouseXToFreqPt(e.X);
                // Toggles the marker at the clicked frequency point.
                _viewer.markers.toggleMarkerVisibility(point);
            }
        }
        #endregion
    }
}
