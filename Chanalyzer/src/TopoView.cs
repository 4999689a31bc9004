/*
 * Renders a topographic density chart: each [frequency point, rssi] count in the model's TopoData
 * becomes one of 51 color grades, painted one pixel per cell into an off-screen bitmap that is
 * stretched into the plot on every paint. The model's view-time, data-bounds and reset events
 * drive regrading, auto-scaling of the color percentage and noise-floor tracking. The viewer's
 * display-options event rebuilds a cached grid overlay. Markers, Wi-Fi channel highlights, a
 * device signature and network curves are drawn on top, and mouse handlers drag markers and raise
 * inspector events. The plot leaves margins of 55 pixels left, 20 top and 10 right and bottom.
 */
namespace Chanalyzer
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using RalnoVan.WiSpy;

    /// <summary>
    /// DataModel and DataViewer are both assigned from outside. DrawView paints nothing until both
    /// are set and the plot size is positive.
    /// </summary>
    public class TopoView : UserControl
    {
        /// <summary>
        /// Upper bound for _percentPerColor after auto-scaling. Across 51 grades it caps full
        /// saturation at 0.0012 × 51 × 100 ≈ 6.1% of sweeps in view.
        /// </summary>
        private const float TOPO_COLOR_PERCENT_MAX = 0.0012f;
        /// <summary>
        /// Multiplier in AutoScalePercentage. The mean below-threshold count, taken as a fraction
        /// of sweeps in view and split over 51 grades, is scaled by this value.
        /// </summary>
        private const float SCALING_FACTOR = 2.5f;
        /// <summary>
        /// Auto-scaling reruns only after the view's head or tail time has moved more than 2.5
        /// seconds, either way, from the times recorded at the last scale.
        /// </summary>
        private static TimeSpan MAX_TIME_BETWEEN_SCALES = TimeSpan.FromSeconds(2.5);
        /// <summary>
        /// Throttle for OnViewTimesChanged, which invalidates at most once per 500 ms.
        /// </summary>
        private static TimeSpan MIN_TIME_BETWEEN_DRAWS = TimeSpan.FromMilliseconds(500.0);
        /// <summary>
        /// Set whenever sizes, scales or display options change. DrawView rebuilds _gridBitmap only
        /// while this is true, then clears it.
        /// </summary>
        private bool _updateGrid = true;
        private int _graphWidth;
        private int _graphHeight;
        private Color _gridColor = Color.FromArgb(100, Color.Gray);
        private Color _graphBackColor = Color.Black;
        private float _pixelsPerDbm;
        private float _pixelsPerRssi;
        private int _amplitudeLabelSpacing = 10;
        private int _rssiPoints;
        private int _sweepPoints;
        /// <summary>
        /// Fraction of sweeps in view that one color grade represents. A cell's grade is its count
        /// divided by SweepsInView × this value, rounded up and capped at 50.
        /// </summary>
        private float _percentPerColor = 0.0001f;
        /// <summary>
        /// Grade last painted into _topoBitmap for each [frequency point, rssi] cell, so
        /// OnViewTimesChanged redraws only cells whose grade changed. Replacing it with a zero
        /// array forces every nonzero cell to be repainted.
        /// </summary>
        private int[,] _currentGrade;
        private DataViewer.ColorSchemes _colorScheme;
        private Color _channelHoverBorderColor = Color.White;
        private Color _channelHoverColor = Color.FromArgb(0x4b, Color.White);
        /// <summary>
        /// One pixel per frequency point plus one spare column, and one row per rssi level. Rssi r
        /// is stored at row AmplitudePts − r, so higher amplitudes sit nearer the top.
        /// </summary>
        private Bitmap _topoBitmap;
        private Rectangle _graphRectangle;
        /// <summary>
        /// Cached overlay of frame, title, legend, axis labels and grid lines, sized to the
        /// control. It has a transparent background and is laid over the data on each paint.
        /// </summary>
        private Bitmap _gridBitmap;
        /// <summary>
        /// Graphics bound to _topoBitmap. It is also the lock object for every write to that
        /// bitmap.
        /// </summary>
        private Graphics _topoGraphics;
        /// <summary>
        /// Head and tail view times at the last auto-scale, compared against
        /// MAX_TIME_BETWEEN_SCALES.
        /// </summary>
        private DateTime _prevScaleHeadTime = DateTime.MinValue;
        private DateTime _prevScaleTailTime = DateTime.MinValue;
        /// <summary>
        /// Mouse position where the selected device signature is drawn. An X of 0 means it is not
        /// drawn, and MouseLeave resets it to that.
        /// </summary>
        private Point _deviceSigPoint = new Point(0, 0);
        private DateTime _lastInvalidateTimeStamp = DateTime.MinValue;
        private EventHandler<InspectorEventArgs> _inspectorEvent;
        private ApplicationModel _data;
        private DataViewer _viewer;
        /// <summary>
        /// Lowest rssi row shown in the plot. OnViewTimesChanged recomputes it from _minRssiInView
        /// and nearly saturated rows.
        /// </summary>
        private int _noiseFloor;
        private int _minRssiInView;
        /// <summary>
        /// Highest rssi row shown. Only DataModel and OnNoiseFloorChanged set it.
        /// </summary>
        private int _maxRssiInView;
        /// <summary>
        /// Rssi of the highest network curve's peak. OnNoiseFloorChanged folds it into the top of
        /// the view so visible networks fit.
        /// </summary>
        private int _networkCeiling;
        private Container components;

        public event EventHandler<InspectorEventArgs> InspectorEvent
        {
            // Add and remove lock on this instance, so concurrent subscriptions cannot lose a
            // handler while the delegate is replaced.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._inspectorEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._inspectorEvent -= value;
            }
        }

        public TopoView()
        {
            this.InitializeComponent();
            // Double-buffered user painting: all drawing goes through OnPaint and DrawView, and
            // background erasing is skipped.
            base.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        /// <summary>
        /// Derives _percentPerColor from the current TopoData. Nonzero cells above _noiseFloor and
        /// below each point's MaxRssi are split into low and high counts by a threshold. The mean
        /// count, scaled by SCALING_FACTOR, becomes the per-grade fraction of sweeps.
        /// </summary>
        private void AutoScalePercentage()
        {
            uint lowCount = 0;
            ulong lowSum = 0L;
            ulong highSum = 0L;
            // Counts at or above this many occurrences (per-sweep occupancy × sweeps in view) are
            // treated as high; smaller ones as low.
            int hightestNoiseFloor = (int) (this._data.NoiseFloorPtOccPerSweep * this._data.SweepsInView);
            int highCount = 0;
            for (int i = 0; i < this._sweepPoints; i++)
            {
                // Samples only rows strictly above _noiseFloor and strictly below this point's
                // MaxRssi. Zero counts are skipped and do not enter the mean.
                for (int j = this._noiseFloor + 1; j < this._data.MaxRssi[i]; j++)
                {
                    if (this._data.TopoData[i, j] > 0)
                    {
                        if (this._data.TopoData[i, j] < hightestNoiseFloor)
                        {
                            lowSum += this._data.TopoData[i, j];
                            lowCount++;
                        }
                        else
                        {
                            highSum += this._data.TopoData[i, j];
                            highCount++;
                        }
                    }
                }
            }
            // High counts join the average only when there are more high cells than frequency
            // points. lowCount is not increased for them.
            if (highCount > this._sweepPoints)
            {
                lowSum += highSum;
            }
            // Example: lowSum 2040 over lowCount 100 with 1000 sweeps gives 20.4 / 1000 / 51 × 2.5
            // = 0.001.
            float percent = SCALING_FACTOR * ((((float) lowSum) / ((float) lowCount)) / this._data.SweepsInView / 51f);
            // ±10% dead band. With a current value of 0.0001, a new 0.000105 is ignored while
            // 0.001 is taken.
            if ((percent > (this._percentPerColor * 1.1f)) || (percent < (this._percentPerColor * 0.9f)))
            {
                this._percentPerColor = percent;
            }
            // The cap applies after the dead band, so the stored value never exceeds 0.0012.
            if (this._percentPerColor > TOPO_COLOR_PERCENT_MAX)
            {
                this._percentPerColor = TOPO_COLOR_PERCENT_MAX;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Maps dBm to a control y. The noise floor's dBm (AmplitudeOffset + _noiseFloor ×
        /// AmplitudeRes) sits at the plot bottom, 20 + _graphHeight. With offset −134, resolution
        /// 0.5, floor 48, height 200 and 2 px/dBm, −60 dBm lands at 220 − 50 × 2 = 120.
        /// </summary>
        private int DbmToY(int dbm)
        {
            float minDbm = this._data.AmplitudeOffset + (this._noiseFloor * this._data.AmplitudeRes);
            return (int) ((20f + this._graphHeight) - ((dbm - minDbm) * this._pixelsPerDbm));
        }

        /// <summary>
        /// Fills the plot area starting one pixel left of and above the plot origin at (55, 20),
        /// matching the frame DrawGrid draws.
        /// </summary>
        private void DrawBackground(Graphics g)
        {
            SolidBrush brush = new SolidBrush(this._graphBackColor);
            g.FillRectangle(brush, 0x36, 0x13, this._graphWidth + 1, this._graphHeight);
            brush.Dispose();
        }

        /// <summary>
        /// Draws only on a Wi-Fi x axis. The hovered channel gets a translucent band, opaque bars
        /// above and below and a small triangle beneath. Each highlighted channel is then drawn in
        /// its own color, plus a center line. Band edges are freq ± HalfChannelWidth in pixels,
        /// clamped to the plot, and dotted edge lines appear only on edges that were not clamped.
        /// </summary>
        private void DrawChannelHighlights(Graphics g)
        {
            Pen pen = new Pen(this._gridColor);
            SolidBrush brush = new SolidBrush(this._channelHoverColor);
            if (this._viewer.XAxisLabelType != DataViewer.XAxisType.Wifi)
            {
                return;
            }
            int center;
            int left;
            int right;
            if (this._viewer.ChannelHovered >= 0)
            {
                int freq = this._viewer.WifiChannels[this._viewer.ChannelHovered].Freq;
                // Same mapping as the frequency grid: 55 + (freq − FreqOffsetMhz) × PixelsPerMHz +
                // PixelsPerHalfStep.
                center = 55 + ((int) ((this._viewer.PixelsPerMHz * (freq - this._data.FreqOffsetMhz)) + this._viewer.PixelsPerHalfStep));
                left = 55 + ((int) ((this._viewer.PixelsPerMHz * ((freq - this._data.FreqOffsetMhz) - this._viewer.WifiChannels[this._viewer.ChannelHovered].HalfChannelWidth)) + this._viewer.PixelsPerHalfStep));
                if (left < 55)
                {
                    left = 55;
                }
                right = 55 + ((int) ((this._viewer.PixelsPerMHz * ((freq - this._data.FreqOffsetMhz) + this._viewer.WifiChannels[this._viewer.ChannelHovered].HalfChannelWidth)) + this._viewer.PixelsPerHalfStep));
                if (right > (55 + this._graphWidth))
                {
                    right = 55 + this._graphWidth;
                }
                // The fill uses the translucent hover color. The brush then switches to the opaque
                // border color for 3-pixel bars at y 17 and just below the plot.
                g.FillRectangle(brush, left, 20, right - left, this._graphHeight);
                brush.Color = this._channelHoverBorderColor;
                g.FillRectangle(brush, left, 20 + this._graphHeight, right - left, 3);
                g.FillRectangle(brush, left, 17, right - left, 3);
                pen.Color = this._channelHoverBorderColor;
                if (left > 55)
                {
                    pen.DashStyle = DashStyle.Dot;
                    g.DrawLine(pen, left, 20, left, 20 + this._graphHeight);
                }
                if (right < (55 + this._graphWidth))
                {
                    pen.DashStyle = DashStyle.Dot;
                    g.DrawLine(pen, right - 1, 20, right - 1, 20 + this._graphHeight);
                }
                pen.DashStyle = DashStyle.Solid;
                // The triangle's tip sits 5 pixels below the plot bottom, under the bottom bar.
                this.DrawHighlightTriangle(g, pen, center, (20 + this._graphHeight) + 5);
            }
            for (int i = 0; i < this._viewer.WifiChannels.Count; i++)
            {
                if (this._viewer.WifiChannels[i].Highlighted)
                {
                    int channelFreq = this._viewer.WifiChannels[i].Freq;
                    // Highlighted channels use the channel's own color at alpha 40 for the fill
                    // and alpha 180 for the bars.
                    brush.Color = Color.FromArgb(40, this._viewer.WifiChannels[i].HighlightColor);
                    center = 55 + ((int) ((this._viewer.PixelsPerMHz * (channelFreq - this._data.FreqOffsetMhz)) + this._viewer.PixelsPerHalfStep));
                    left = 55 + ((int) ((this._viewer.PixelsPerMHz * ((channelFreq - this._data.FreqOffsetMhz) - this._viewer.WifiChannels[i].HalfChannelWidth)) + this._viewer.PixelsPerHalfStep));
                    if (left < 55)
                    {
                        left = 55;
                    }
                    right = 55 + ((int) ((this._viewer.PixelsPerMHz * ((channelFreq - this._data.FreqOffsetMhz) + this._viewer.WifiChannels[i].HalfChannelWidth)) + this._viewer.PixelsPerHalfStep));
                    if (right > (55 + this._graphWidth))
                    {
                        right = 55 + this._graphWidth;
                    }
                    // The fill starts one pixel lower than the hover fill and ends at the same
                    // plot bottom.
                    g.FillRectangle(brush, left, 21, right - left, this._graphHeight - 1);
                    brush.Color = Color.FromArgb(180, this._viewer.WifiChannels[i].HighlightColor);
                    g.FillRectangle(brush, left, 20 + this._graphHeight, right - left, 3);
                    g.FillRectangle(brush, left, 17, right - left, 3);
                    pen.Color = this._viewer.WifiChannels[i].HighlightColor;
                    if (left > 55)
                    {
                        pen.DashStyle = DashStyle.Dot;
                        g.DrawLine(pen, left, 20, left, 20 + this._graphHeight);
                    }
                    if (right < (55 + this._graphWidth))
                    {
                        pen.DashStyle = DashStyle.Dot;
                        g.DrawLine(pen, right - 1, 20, right - 1, 20 + this._graphHeight);
                    }
                    pen.DashStyle = DashStyle.Solid;
                    g.DrawLine(pen, center, 20, center, 20 + this._graphHeight);
                    this.DrawHighlightTriangle(g, pen, center, (20 + this._graphHeight) + 5);
                }
            }
        }

        /// <summary>
        /// Stretches bitmap rows _noiseFloor through _maxRssiInView across the clipped plot area,
        /// then prints the saturation percentage at the top right.
        /// </summary>
        private void DrawData(Graphics g)
        {
            // Half of one rssi row's pixel height, rounded up. The destination is made this much
            // taller and one PixelsPerStep wider than the plot, and the clip trims the excess.
            int height = (int) Math.Ceiling((double) ((this._graphHeight / 2f) / ((this._maxRssiInView - this._noiseFloor) + 1)));
            g.InterpolationMode = InterpolationMode.High;
            g.SetClip(this._graphRectangle, CombineMode.Replace);
            RectangleF destRect = new RectangleF(55f, 20f, this._graphWidth + this._viewer.PixelsPerStep, (float) (this._graphHeight + height));
            // Rssi r lives at bitmap row AmplitudePts − r, so the source starts at the row for
            // _maxRssiInView and spans max − floor + 1 rows. With 256 points, max 150 and floor
            // 50, that is rows 106 through 206.
            RectangleF srcRect = new RectangleF(0f, (float) (this._rssiPoints - this._maxRssiInView), (float) this._topoBitmap.Width, (float) ((this._maxRssiInView - this._noiseFloor) + 1));
            try
            {
                // An OverflowException from DrawImage skips the data layer for this frame; the
                // clip is still reset afterwards.
                g.DrawImage(this._topoBitmap, destRect, srcRect, GraphicsUnit.Pixel);
            }
            catch (OverflowException) {}
            g.ResetClip();
            SolidBrush brush = new SolidBrush(this.ForeColor);
            // Share of sweeps in view at which a cell reaches the top grade: percent per color ×
            // 51 grades × 100. For example, 0.001 is shown as 5.1%.
            float percent = ((this._percentPerColor * 51f) * 100f);
            g.DrawString(percent.ToString("f1") + "%", this.Font, brush, (float) (this.Width - 10 - 0x3a), 3f);
        }

        /// <summary>
        /// Draws the profile image centered horizontally on x with its top at y. It is rescaled by
        /// the ratio of this view's pixels per MHz and per dBm to the signature's own. A
        /// 100-pixel-wide profile made at 2 px/MHz becomes 150 pixels at 3 px/MHz. Nothing is drawn
        /// when Profile is null.
        /// </summary>
        private void DrawDeviceSig(Graphics g, DeviceSignature sig, int x, int y)
        {
            if (sig.Profile != null)
            {
                int width = (int) (sig.Profile.Width * (this._viewer.PixelsPerMHz / sig.PixelsPerMhz));
                int height = (int) (sig.Profile.Height * (this._pixelsPerDbm / sig.PixelsPerDbm));
                g.DrawImage(sig.Profile, (int) (x - (width / 2)), y, width, height);
            }
        }

        /// <summary>
        /// Redraws the cached overlay from scratch: frame, localized title, legend with its 0.0%
        /// label, rotated y-axis title, dBm labels with dotted grid lines, and x-axis ticks for
        /// frequency or Zigbee axes. It reads the scale fields set by UpdateGraphDimensions.
        /// </summary>
        private void DrawGrid()
        {
            using (Graphics graphics = Graphics.FromImage(this._gridBitmap))
            {
                Pen pen = new Pen(this.ForeColor);
                SolidBrush brush = new SolidBrush(this._graphBackColor);
                // Cleared to transparent because DrawView lays the bitmap over the data layer.
                graphics.Clear(Color.Transparent);
                graphics.DrawRectangle(pen, 0x36, 0x13, this._graphWidth + 1, this._graphHeight + 1);
                brush.Color = this.ForeColor;
                graphics.DrawString(Localizer.GetString("TopographicView", new object[0]), this.Font, brush, 55f, 3f);
                // x starts at the legend's right-aligned position. The 0.0% label and the legend
                // image are placed 100 and 65 pixels to its left.
                float x = (this.Width - 10) - this._viewer.LegendImage.Width;
                graphics.DrawString("0.0%", this.Font, brush, x - 100f, 3f);
                graphics.DrawImage(this._viewer.LegendImage, x - 65f, 5f);
                x = 55 + (this._graphWidth / 2);
                // The title's drawing point is half its text width below the plot's middle. After
                // rotating 270° the text runs upward from that point, which centers it vertically.
                float y = (this._graphHeight / 2) + ((graphics.MeasureString(Localizer.GetString("AmplitudedBm", new object[0]), this.Font).Width / 2f) + 20f);
                PointF ptF = new PointF(8f, y);
                Matrix matrix = new Matrix();
                matrix.RotateAt(270f, ptF);
                graphics.Transform = matrix;
                graphics.DrawString(Localizer.GetString("AmplitudedBm", new object[0]), this.Font, brush, 8f, y);
                // Another 90° about the same point brings the total to 360°, restoring an
                // unrotated transform for the remaining text.
                matrix.RotateAt(90f, ptF);
                graphics.Transform = matrix;
                // Labels stop a third of a spacing (integer division) short of the top dBm, so
                // none is drawn at the very top edge.
                float maxLabelDbm = (this._data.AmplitudeOffset + (this._maxRssiInView * this._data.AmplitudeRes)) - (this._amplitudeLabelSpacing / 3);
                float minDbm = this._data.AmplitudeOffset + (this._noiseFloor * this._data.AmplitudeRes);
                // Rounds the bottom dBm toward zero to a multiple of the spacing, because % keeps
                // the sign. With minDbm −113 and spacing 10, −113 % 10 is −3, so the first label
                // is −110, inside the plot.
                int labelDbm = (int) (minDbm - (minDbm % this._amplitudeLabelSpacing));
                while (labelDbm < maxLabelDbm)
                {
                    // Same mapping as DbmToY, done in floats.
                    y = 20f + this._graphHeight - ((labelDbm - minDbm) * this._pixelsPerDbm);
                    graphics.DrawString(labelDbm.ToString(), this.Font, brush, 25f, y - 7f);
                    pen.Color = this._gridColor;
                    pen.DashStyle = DashStyle.Dot;
                    graphics.DrawLine(pen, 55f, y, 55 + this._graphWidth, y);
                    pen.Color = this.ForeColor;
                    pen.DashStyle = DashStyle.Solid;
                    graphics.DrawLine(pen, 52f, y, 55f, y);
                    labelDbm += this._amplitudeLabelSpacing;
                }
                y = (20 + this._graphHeight) + 8;
                switch (this._viewer.XAxisLabelType)
                {
                    case DataViewer.XAxisType.Frequency:
                        y = (20 + this._graphHeight) + 2;
                        // Ticks run from the viewer's first to last label frequency at its label
                        // spacing. Each gets a dotted grid line across the plot and a short solid
                        // tick across the bottom edge.
                        for (float freq = this._viewer.MinFrequencyLabelMhz; freq <= this._viewer.MaxFrequencyLabelMhz; freq += this._viewer.FrequencyLabelSpacingMhz)
                        {
                            x = 55f + ((freq - this._data.FreqOffsetMhz) * this._viewer.PixelsPerMHz) + this._viewer.PixelsPerHalfStep;
                            pen.Color = this._gridColor;
                            pen.DashStyle = DashStyle.Dot;
                            graphics.DrawLine(pen, x, 21f, x, (float) ((20 + this._graphHeight) + 1));
                            pen.Color = this.ForeColor;
                            pen.DashStyle = DashStyle.Solid;
                            graphics.DrawLine(pen, x, y, x, y - 4f);
                        }
                        break;

                    case DataViewer.XAxisType.Zigbee:
                        // Zigbee channels 11 through 27 sit at 2402.5 + 5 × (channel − 11) MHz,
                        // e.g. channel 15 at 2422.5 MHz. Lines within 10 pixels of either plot
                        // edge are skipped.
                        for (int channel = 11; channel <= 0x1b; channel++)
                        {
                            float channelFreq = 2402.5f + (5 * (channel - 11));
                            x = 55 + ((int) (((channelFreq - this._data.FreqOffsetMhz) * this._viewer.PixelsPerMHz) + this._viewer.PixelsPerHalfStep));
                            if ((x > 65f) && (x < ((55 + this._graphWidth) - 10)))
                            {
                                pen.Color = this._gridColor;
                                pen.DashStyle = DashStyle.Dot;
                                graphics.DrawLine(pen, x, 21f, x, (float) ((20 + this._graphHeight) + 1));
                                pen.Color = this.ForeColor;
                                pen.DashStyle = DashStyle.Solid;
                                graphics.DrawLine(pen, x, (float) ((20 + this._graphHeight) + 2), x, (float) ((20 + this._graphHeight) - 2));
                            }
                        }
                        break;
                }
                pen.Dispose();
            }
        }

        /// <summary>
        /// Three horizontal lines narrowing toward (x, y), forming a small downward-pointing
        /// triangle.
        /// </summary>
        private void DrawHighlightTriangle(Graphics g, Pen pen, int x, int y)
        {
            g.DrawLine(pen, x - 2, y - 2, x + 3, y - 2);
            g.DrawLine(pen, x - 1, y - 1, x + 2, y - 1);
            g.DrawLine(pen, x, y, x + 1, y);
        }

        /// <summary>
        /// Draws a vertical line through the plot for each marker whose FreqPt lies within the
        /// sweep. A marker being dragged is 2 pixels wide in full color; others are 1 pixel at
        /// alpha 150.
        /// </summary>
        private void DrawMarkerHighlight(Graphics g)
        {
            Pen pen = new Pen(Color.White);
            foreach (Marker marker in this._viewer.markers)
            {
                if ((marker.FreqPt >= 0) && (marker.FreqPt < this._data.FreqPts))
                {
                    int x = (int) (55f + (marker.FreqPt * this._viewer.PixelsPerStep) + this._viewer.PixelsPerHalfStep + 1f);
                    if (marker.InMotion)
                    {
                        pen.Width = 2f;
                        pen.Color = marker.Color;
                    }
                    else
                    {
                        pen.Width = 1f;
                        pen.Color = Color.FromArgb(150, marker.Color);
                    }
                    g.DrawLine(pen, x, 20, x, 20 + this._graphHeight);
                }
            }
        }

        /// <summary>
        /// For each visible network, draws a curve from the plot bottom up to its signal level at
        /// its center frequency. Security sets the dash style: dotted for None, dashed for WEP,
        /// solid otherwise. The SSID is centered 15 pixels above the peak. If the highest peak lies
        /// above _maxRssiInView, the view is extended.
        /// </summary>
        private void DrawNetworks(Graphics graphics)
        {
            float baseY;
            SolidBrush brush = new SolidBrush(Color.Red);
            int halfWidthMhz = 11;
            float highestY = this.Margin.Top + this._graphHeight;
            SignatureCollection.Instance();
            foreach (ScannerNetwork network in this._viewer.networks)
            {
                if (network.Visible)
                {
                    int x = 55 + ((int) ((((float) network.FrequencyMHz) - this._data.FreqOffsetMhz) * this._viewer.PixelsPerMHz));
                    int y = this.DbmToY(network.Signal);
                    if (y < highestY)
                    {
                        highestY = y;
                    }
                    Pen pen = new Pen(network.LineColor, 3f);
                    switch (network.Security)
                    {
                        case "None":
                            pen.DashStyle = DashStyle.Dot;
                            break;

                        case "WEP":
                            pen.DashStyle = DashStyle.Dash;
                            break;

                        default:
                            pen.DashStyle = DashStyle.Solid;
                            break;
                    }
                    halfWidthMhz = 11;
                    // Channels above 14 span 10 MHz each side of center; others span 11 MHz.
                    if (network.Channel > 14)
                    {
                        halfWidthMhz = 10;
                    }
                    baseY = 20 + this._graphHeight;
                    // Speed at most 20, or a frequency below 2500 MHz, gives one smooth curve
                    // through the two base corners and the peak.
                    if ((network.Speed <= 20f) || (network.FrequencyMHz < 2500))
                    {
                        PointF[] points = new PointF[] { new PointF(x - (halfWidthMhz * this._viewer.PixelsPerMHz), baseY), new PointF((float) x, (float) y), new PointF(x + (halfWidthMhz * this._viewer.PixelsPerMHz), baseY) };
                        graphics.DrawCurve(pen, points, 1f);
                    }
                    else
                    {
                        // Otherwise each side moves 1.5 MHz inward from the band edge while rising
                        // to half height, then goes straight up to the peak. A flat line joins the
                        // two sides at the top.
                        PointF[] points = new PointF[5];
                        float step = (baseY - y) / 4f;
                        points[0] = new PointF(x - (halfWidthMhz * this._viewer.PixelsPerMHz), baseY);
                        points[1] = new PointF(x - ((halfWidthMhz - 1) * this._viewer.PixelsPerMHz), baseY - step);
                        points[2] = new PointF(x - ((halfWidthMhz - 1.5f) * this._viewer.PixelsPerMHz), baseY - (2f * step));
                        points[3] = new PointF(x - ((halfWidthMhz - 1.5f) * this._viewer.PixelsPerMHz), points[2].Y - 5f);
                        points[4] = new PointF(x - ((halfWidthMhz - 1.5f) * this._viewer.PixelsPerMHz), (float) y);
                        graphics.DrawCurve(pen, points, 0.3f);
                        // The left side's top point is saved before the points are mirrored to the
                        // right side, because the top line needs both ends.
                        PointF leftTop = points[4];
                        points[0].X = x + (halfWidthMhz * this._viewer.PixelsPerMHz);
                        points[1].X = x + ((halfWidthMhz - 1) * this._viewer.PixelsPerMHz);
                        points[2].X = x + ((halfWidthMhz - 1.5f) * this._viewer.PixelsPerMHz);
                        points[3].X = x + ((halfWidthMhz - 1.5f) * this._viewer.PixelsPerMHz);
                        points[4].X = x + ((halfWidthMhz - 1.5f) * this._viewer.PixelsPerMHz);
                        graphics.DrawCurve(pen, points, 0.2f);
                        graphics.DrawLine(pen, points[4], leftTop);
                    }
                    string ssid = network.SSID;
                    SizeF size = graphics.MeasureString(ssid, this.Font);
                    // Centers the SSID horizontally on the peak and moves it 15 pixels up.
                    x -= (int) (size.Width / 2f);
                    y -= 15;
                    brush.Color = network.LineColor;
                    graphics.DrawString(ssid, this.Font, brush, (float) x, (float) y);
                }
            }
            // highestY drops below its starting value only when a network peak lies above it.
            // YToRssi turns that peak's y back into an rssi.
            if (highestY < (this.Margin.Top + this._graphHeight))
            {
                this._networkCeiling = this.YToRssi((int) highestY);
                if (this._networkCeiling > this._maxRssiInView)
                {
                    // OnNoiseFloorChanged takes the larger of the passed max and _networkCeiling,
                    // so passing the current values is enough to raise the top.
                    this.OnNoiseFloorChanged(this._noiseFloor, this._maxRssiInView);
                }
            }
        }

        /// <summary>
        /// Paints the layers in order: background, data image, cached grid (rebuilt first if
        /// flagged), markers and channel highlights. Then, clipped to the plot, it draws the device
        /// signature and networks. Any exception ends the frame where it occurred without
        /// propagating.
        /// </summary>
        private void DrawView(Graphics graphics)
        {
            try
            {
                if (((this._data != null) && (this._viewer != null)) && ((this._graphWidth > 0) && (this._graphHeight > 0)))
                {
                    this.DrawBackground(graphics);
                    this.DrawData(graphics);
                    if (this._updateGrid)
                    {
                        this.DrawGrid();
                        this._updateGrid = false;
                    }
                    // The grid bitmap covers the whole control and is drawn at the origin; its
                    // transparent areas let the data show through.
                    graphics.DrawImage(this._gridBitmap, 0, 0);
                    this.DrawMarkerHighlight(graphics);
                    this.DrawChannelHighlights(graphics);
                    // The clip confines signature and network drawing to the plot rectangle.
                    graphics.Clip = new Region(new Rectangle(55, 20, this._graphWidth, this._graphHeight));
                    // An X of 0 is the no-position value set by MouseLeave.
                    if ((this._viewer.SelectedSignature != null) && (this._deviceSigPoint.X != 0))
                    {
                        this.DrawDeviceSig(graphics, this._viewer.SelectedSignature, this._deviceSigPoint.X, this._deviceSigPoint.Y);
                    }
                    if (this._viewer.DisplayWifiOverlays)
                    {
                        this.DrawNetworks(graphics);
                    }
                    graphics.ResetClip();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Frequency step index to x: 55 + index × PixelsPerStep, without the half-step centering
        /// used in the grid and marker mappings.
        /// </summary>
        private int FreqStepToX(int freq) => 
            (55 + ((int) (freq * this._viewer.PixelsPerStep)));

        /// <summary>
        /// Wires the size and mouse handlers; the control starts at 400 × 216.
        /// </summary>
        private void InitializeComponent()
        {
            base.SuspendLayout();
            this.BackColor = SystemColors.Control;
            base.Name = "TopoView";
            base.Size = new Size(400, 0xd8);
            base.SizeChanged += new EventHandler(this.TopoView_SizeChanged);
            base.MouseMove += new MouseEventHandler(this.TopoView_MouseMove);
            base.MouseDown += new MouseEventHandler(this.TopoView_MouseDown);
            base.MouseLeave += new EventHandler(this.TopoView_MouseLeave);
            base.MouseUp += new MouseEventHandler(this.TopoView_MouseUp);
            base.MouseDoubleClick += new MouseEventHandler(this.TopoView_MouseDoubleClick);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Inverse of the centered step mapping, truncated. With 4 px per step and a 2 px half
        /// step, x 105 gives (105 − 55 − 2) / 4 = 12, and x 56 gives 0.
        /// </summary>
        private int MouseXToFreqPt(int x) => 
            ((int) (((float) (x - 55 - this._viewer.PixelsPerHalfStep)) / this._viewer.PixelsPerStep));

        /// <summary>
        /// Marks the grid overlay stale and repaints. It is hooked to the viewer's
        /// DisplayOptionsChanged event.
        /// </summary>
        internal void OnDisplayOptionsChanged()
        {
            this._updateGrid = true;
            base.Invalidate();
        }

        /// <summary>
        /// Reports the hovered frequency point and rssi for the Topo inspector view. The
        /// parameterless overload below sends default arguments and is raised on mouse leave.
        /// </summary>
        private void OnInspectorEvent(int point, int rssi)
        {
            if (this._inspectorEvent != null)
            {
                this._inspectorEvent(this, new InspectorEventArgs(DataViewer.InspectorViews.Topo, point, rssi));
            }
        }

        private void OnInspectorEvent()
        {
            if (this._inspectorEvent != null)
            {
                this._inspectorEvent(this, new InspectorEventArgs());
            }
        }

        /// <summary>
        /// Recomputes the rssi range shown. The lower bound is the larger of the given floor and
        /// the rssi for −110 dBm. The top grows when the data or a network exceeds it, and shrinks
        /// only when unused headroom passes 35%. It is then widened to at least 50 dB above the
        /// floor and capped at AmplitudePts − 1.
        /// </summary>
        internal void OnNoiseFloorChanged(int noiseFloor, int maxRssi)
        {
            this._minRssiInView = (int) Math.Max((float) this._data.DbmToRssi(-110f), (float) noiseFloor);
            maxRssi = Math.Max(maxRssi, this._networkCeiling);
            // Example: floor 40, incoming max 100 and a current top of 120 give 20 / 61 ≈ 0.33, so
            // 120 is kept. With a top of 130, 30 / 61 ≈ 0.49 triggers a rescale.
            if ((maxRssi > this._maxRssiInView) || (((float) (this._maxRssiInView - maxRssi)) / ((float) ((maxRssi - noiseFloor) + 1))) > 0.35f)
            {
                // The new top adds 20% of the distance from _noiseFloor as headroom: max 100 with
                // _noiseFloor 40 gives 100 + 12 = 112.
                this._maxRssiInView = maxRssi + ((int) ((maxRssi - this._noiseFloor) * 0.2f));
                if (this._maxRssiInView >= this._rssiPoints)
                {
                    this._maxRssiInView = this._rssiPoints - 1;
                }
            }
            // At 0.5 dB per step, a top of 112 over floor 40 spans only 36 dB, so it becomes 40 +
            // 100 = 140.
            if (((this._maxRssiInView - noiseFloor) * this._data.AmplitudeRes) < 50f)
            {
                this._maxRssiInView = noiseFloor + ((int) (50f / this._data.AmplitudeRes));
            }
            this._maxRssiInView = Math.Min(this._maxRssiInView, this._data.AmplitudePts - 1);
            // Recomputes pixel scales and label spacing, and flags the grid for redraw.
            this.UpdateGraphDimensions();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            this.DrawView(e.Graphics);
        }

        /// <summary>
        /// Blanks the topo bitmap and replaces the grade cache with zeros, so the next regrade
        /// repaints every nonzero cell. It then backdates the draw timestamp so the next
        /// OnViewTimesChanged invalidates without waiting.
        /// </summary>
        protected void OnTimeFrameReset(object source, EventArgs args)
        {
            lock (this._topoGraphics)
            {
                this._topoGraphics.Clear(this._graphBackColor);
            }
            // Locks on the array being replaced. Writers in OnViewTimesChanged lock whichever
            // array the field holds at that moment.
            lock (this._currentGrade)
            {
                this._currentGrade = new int[this._sweepPoints, this._rssiPoints];
            }
            base.Invalidate();
            this._lastInvalidateTimeStamp = DateTime.Now - MIN_TIME_BETWEEN_DRAWS;
        }

        /// <summary>
        /// Main update path on each view-time change. It may re-run auto-scaling, then regrades
        /// every cell in rows _minRssiInView through _maxRssiInView and repaints only cells whose
        /// grade changed. It also re-derives the noise floor and throttles invalidation. Nothing
        /// happens until DataModel has created _topoGraphics.
        /// </summary>
        private void OnViewTimesChanged(TimeControl timeControl)
        {
            if (this._topoGraphics != null)
            {
                int grade = 0;
                Pen pen = new Pen(Color.Black);
                int saturatedPoints = 0;
                int noiseFloor = this._minRssiInView;
                // Auto-scales when the head time moved more than 2.5 s either way since the last
                // scale, or else when the tail did. Both recorded times are then updated together.
                if (((timeControl.viewHeadTime - this._prevScaleHeadTime) > MAX_TIME_BETWEEN_SCALES) || ((this._prevScaleHeadTime - timeControl.viewHeadTime) > MAX_TIME_BETWEEN_SCALES))
                {
                    this.AutoScalePercentage();
                    this._prevScaleHeadTime = timeControl.viewHeadTime;
                    this._prevScaleTailTime = timeControl.viewTailTime;
                }
                else if (((timeControl.viewTailTime - this._prevScaleTailTime) > MAX_TIME_BETWEEN_SCALES) || ((this._prevScaleTailTime - timeControl.viewTailTime) > MAX_TIME_BETWEEN_SCALES))
                {
                    this.AutoScalePercentage();
                    this._prevScaleHeadTime = timeControl.viewHeadTime;
                    this._prevScaleTailTime = timeControl.viewTailTime;
                }
                // Count per grade step, or 1 with no sweeps in view, in which case grade equals
                // count. Example: 1000 sweeps × 0.001 gives 1, so a count of 7 is grade 7 and a
                // count of 60 is capped at 50.
                float countPerColor = (this._data.SweepsInView > 0) ? (this._data.SweepsInView * this._percentPerColor) : 1f;
                lock (this._topoGraphics)
                {
                    for (int rssi = this._minRssiInView; rssi <= this._maxRssiInView; rssi++)
                    {
                        saturatedPoints = 0;
                        for (int point = 0; point < this._sweepPoints; point++)
                        {
                            // Rounding up means any positive count reaches at least grade 1, while
                            // zero stays grade 0.
                            grade = (int) Math.Ceiling((double) (this._data.TopoData[point, rssi] / countPerColor));
                            // Grades are capped at 50, the highest index passed to viewColors.
                            if (grade >= 0x33)
                            {
                                grade = 50;
                            }
                            if (grade == 50)
                            {
                                saturatedPoints++;
                            }
                            // Cells whose grade is unchanged are not redrawn.
                            if (grade != this._currentGrade[point, rssi])
                            {
                                lock (this._currentGrade)
                                {
                                    this._currentGrade[point, rssi] = grade;
                                }
                                pen.Color = DataViewer.viewColors[(int) this._colorScheme, grade];
                                try
                                {
                                    // Each cell is a one-pixel line at row AmplitudePts − rssi.
                                    // The last point is drawn two pixels wide, covering the
                                    // bitmap's spare column.
                                    if (point < (this._sweepPoints - 1))
                                    {
                                        this._topoGraphics.DrawLine(pen, point, (float) (this._rssiPoints - rssi), (float) (point + 1), (float) (this._rssiPoints - rssi));
                                        continue;
                                    }
                                    this._topoGraphics.DrawLine(pen, point, (float) (this._rssiPoints - rssi), (float) (point + 2), (float) (this._rssiPoints - rssi));
                                }
                                catch (NullReferenceException)
                                {
                                    return;
                                }
                            }
                        }
                        // A row becomes the new floor when at least 90% of frequency points are
                        // saturated and it lies above the current candidate. Rows are scanned
                        // upward, so the highest such row wins; 1000 points need 900 saturated
                        // cells.
                        if ((saturatedPoints >= (this._data.FreqPts * 0.9f)) && (rssi > noiseFloor))
                        {
                            noiseFloor = rssi;
                        }
                    }
                }
                // The floor starts from _minRssiInView on every update, so it falls back there
                // when no row is saturated.
                if (noiseFloor != this._noiseFloor)
                {
                    this._noiseFloor = noiseFloor;
                    this.UpdateGraphDimensions();
                }
                // Invalidates at most every 500 ms. Updates in between change the bitmap but are
                // not painted until a later invalidate or another repaint.
                if (DateTime.Now - MIN_TIME_BETWEEN_DRAWS > this._lastInvalidateTimeStamp)
                {
                    base.Invalidate();
                    this._lastInvalidateTimeStamp = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Rssi to y: _maxRssiInView sits at the plot top (y 20), and each step down moves
        /// _pixelsPerRssi pixels lower.
        /// </summary>
        private int rssiToY(int rssi) => 
            ((int) (((this._maxRssiInView - rssi) * this._pixelsPerRssi) + 20f));

        /// <summary>
        /// A left double-click toggles the marker at the clicked frequency point.
        /// </summary>
        private void TopoView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Left) && (this._viewer != null))
            {
                int freqPt = this.MouseXToFreqPt(e.X);
                this._viewer.markers.toggleMarkerVisibility(freqPt);
            }
        }

        /// <summary>
        /// Pressing on a marker's frequency point starts dragging it. MouseMove then moves it and
        /// MouseUp ends the drag.
        /// </summary>
        private void TopoView_MouseDown(object sender, MouseEventArgs e)
        {
            int freqPt = this.MouseXToFreqPt(e.X);
            Marker marker = this._viewer.markers.FindByFreqPt(freqPt);
            if (marker != null)
            {
                marker.InMotion = true;
            }
        }

        /// <summary>
        /// Clears the inspector and the signature position, and restores the default cursor.
        /// </summary>
        private void TopoView_MouseLeave(object sender, EventArgs e)
        {
            if (this._viewer != null)
            {
                this.OnInspectorEvent();
            }
            this._deviceSigPoint.X = 0;
            this._deviceSigPoint.Y = 0;
            base.Cursor = Cursors.Default;
        }

        /// <summary>
        /// With a selected signature, the mouse only positions it. Otherwise the hovered point and
        /// rssi go to the inspector and a dragged marker follows the pointer. The cursor becomes a
        /// hand over or while dragging a marker.
        /// </summary>
        private void TopoView_MouseMove(object sender, MouseEventArgs e)
        {
            if (this._viewer.SelectedSignature != null)
            {
                this._deviceSigPoint.X = e.X;
                this._deviceSigPoint.Y = e.Y;
                this._viewer.OnDisplayOptionsChanged();
            }
            else
            {
                bool overMarker = false;
                int freqPt = this.MouseXToFreqPt(e.X);
                // Rssi under the pointer, rounded to the nearest row by adding half a row before
                // truncating. Top 150, 2 px per rssi and y 45 give 150 − (25 + 1) / 2 = 137.
                this.OnInspectorEvent(freqPt, this._maxRssiInView - ((int) ((((e.Y - 20) + (this._pixelsPerRssi / 2f)) / this._pixelsPerRssi))));
                if ((this._data != null) && (this._viewer != null))
                {
                    Marker markerInMotion = this._viewer.markers.MarkerInMotion;
                    if (markerInMotion != null)
                    {
                        overMarker = true;
                        // The marker moves only while the pointer is over a valid frequency point,
                        // but the display refreshes in any case.
                        if ((freqPt >= 0) && (freqPt < this._data.FreqPts))
                        {
                            markerInMotion.FreqPt = freqPt;
                        }
                        this._viewer.OnDisplayOptionsChanged();
                    }
                    else
                    {
                        markerInMotion = this._viewer.markers.FindByFreqPt(freqPt);
                        if (markerInMotion != null)
                        {
                            overMarker = true;
                        }
                    }
                    if (overMarker)
                    {
                        base.Cursor = Cursors.Hand;
                    }
                    else
                    {
                        base.Cursor = Cursors.Default;
                    }
                }
            }
        }

        /// <summary>
        /// Ends any drag. A marker released left of the plot or within the right 10-pixel margin is
        /// removed.
        /// </summary>
        private void TopoView_MouseUp(object sender, MouseEventArgs e)
        {
            if (this._viewer != null)
            {
                Marker markerInMotion = this._viewer.markers.MarkerInMotion;
                if (markerInMotion != null)
                {
                    if ((e.X < 55) || (e.X > (this.Width - 10)))
                    {
                        this._viewer.markers.Remove(markerInMotion);
                    }
                }
                this._viewer.markers.StopAllMotion();
                this._viewer.OnDisplayOptionsChanged();
            }
            base.Cursor = Cursors.Default;
        }

        /// <summary>
        /// A new overlay bitmap matching the control size is made for each nonzero size. Once data
        /// is set, UpdateGraphDimensions flags it for redraw.
        /// </summary>
        private void TopoView_SizeChanged(object sender, EventArgs e)
        {
            if ((this.Width > 0) && (this.Height > 0))
            {
                this._gridBitmap = new Bitmap(this.Width, this.Height);
            }
            this.UpdateGraphDimensions();
            base.Invalidate();
        }

        /// <summary>
        /// Derives the plot size from the control size and margins. With data present, it also sets
        /// pixels per dBm and per rssi over rows _noiseFloor to _maxRssiInView, and the dBm label
        /// spacing. Height 200 over 100 rows at 0.5 dB gives 4 px/dBm and 5 dB spacing; 1.5 to 3
        /// px/dBm gives 10 dB; lower gives 20 dB.
        /// </summary>
        private void UpdateGraphDimensions()
        {
            if ((this.Height > 0) && (this.Width > 0))
            {
                this._graphWidth = (this.Width - 55) - 10;
                this._graphHeight = (this.Height - 20) - 10;
                if (this._data != null)
                {
                    float rssiRange = (this._maxRssiInView - this._noiseFloor) + 1;
                    this._pixelsPerDbm = this._graphHeight / (rssiRange * this._data.AmplitudeRes);
                    this._pixelsPerRssi = this._graphHeight / rssiRange;
                    if (this._pixelsPerDbm > 3f)
                    {
                        this._amplitudeLabelSpacing = 5;
                    }
                    else if (this._pixelsPerDbm > 1.5f)
                    {
                        this._amplitudeLabelSpacing = 10;
                    }
                    else
                    {
                        this._amplitudeLabelSpacing = 20;
                    }
                    this._updateGrid = true;
                    this._graphRectangle = new Rectangle(55, 20, this._graphWidth, this._graphHeight);
                }
            }
        }

        /// <summary>
        /// Wi-Fi channel to x: channel × 5 MHz above 5000 MHz for AirView hardware, and above 2407
        /// MHz otherwise (channel 6 at 2437 MHz).
        /// </summary>
        private int wifiChannelToX(uint channel)
        {
            if (this._data.HardwareVersion == HardwareVersion.AirView)
            {
                return (55 + ((int) (((5000f - this._data.FreqOffsetMhz) + (channel * 5)) * this._viewer.PixelsPerMHz)));
            }
            return (55 + ((int) (((2407f - this._data.FreqOffsetMhz) + (channel * 5)) * this._viewer.PixelsPerMHz)));
        }

        /// <summary>
        /// Uncentered inverse of FreqStepToX.
        /// </summary>
        private int xToFreqStep(int x) => 
            ((int) ((x - 55) / this._viewer.PixelsPerStep));

        /// <summary>
        /// Inverse of rssiToY, with the result truncated to an int.
        /// </summary>
        private int YToRssi(int y) => 
            ((int) (this._maxRssiInView - ((y - 20) / this._pixelsPerRssi)));

        /// <summary>
        /// Assigning a model sizes the grade cache and topo bitmap from its frequency and amplitude
        /// points. The view starts with the full amplitude range, and the control subscribes to the
        /// model's bounds, view-time and reset events. A null model leaves the previous buffers in
        /// place.
        /// </summary>
        [Category("Data")]
        public ApplicationModel DataModel
        {
            get => 
                this._data;
            set
            {
                this._data = value;
                if (this._data != null)
                {
                    this._rssiPoints = this._data.AmplitudePts;
                    this._sweepPoints = this._data.FreqPts;
                    this._currentGrade = new int[this._sweepPoints, this._rssiPoints];
                    this._maxRssiInView = this._rssiPoints - 1;
                    this._data.ViewableDataBoundsChanged += new DataBoundsChangedHandler(this.OnNoiseFloorChanged);
                    this._data.ViewTimesChanged += new TimeChangedHandler(this.OnViewTimesChanged);
                    this._data.TimeFrameResetEvent += new TimeFrameResetHandler(this.OnTimeFrameReset);
                    // The extra column lets the last frequency point be drawn two pixels wide.
                    this._topoBitmap = new Bitmap(this._data.FreqPts + 1, (int) this._data.AmplitudePts);
                    this._topoGraphics = Graphics.FromImage(this._topoBitmap);
                    lock (this._topoGraphics)
                    {
                        this._topoGraphics.Clear(this._graphBackColor);
                    }
                }
            }
        }

        /// <summary>
        /// Setting the viewer subscribes to its display-option changes, so the value must not be
        /// null.
        /// </summary>
        [Category("Data")]
        internal DataViewer DataViewer
        {
            get => 
                this._viewer;
            set
            {
                this._viewer = value;
                this._viewer.DisplayOptionsChanged += new DisplayOtionsChangedHandler(this.OnDisplayOptionsChanged);
            }
        }

        [Category("Appearance")]
        public Color GraphBackColor
        {
            get => 
                this._graphBackColor;
            set
            {
                this._graphBackColor = value;
            }
        }

        [Category("Appearance")]
        public Color GridColor
        {
            get => 
                this._gridColor;
            set
            {
                this._gridColor = value;
            }
        }

        [Category("Appearance")]
        public Color TextColor
        {
            get => 
                this.ForeColor;
            set
            {
                this.ForeColor = value;
            }
        }

        /// <summary>
        /// Returns the live topo bitmap itself, not a copy.
        /// </summary>
        public Bitmap TopoBitmap =>
            this._topoBitmap;

        /// <summary>
        /// Each read renders a full frame through DrawView into a new control-sized bitmap, which
        /// the caller owns.
        /// </summary>
        public Bitmap GraphBitmap
        {
            get
            {
                Bitmap bitmap = new Bitmap(this.Width, this.Height);
                Graphics graphics = Graphics.FromImage(bitmap);
                this.DrawView(graphics);
                return bitmap;
            }
        }

        /// <summary>
        /// Only values up to ColorSchemes.Color are accepted; others are ignored. With data set,
        /// the grade cache is reset so nonzero cells repaint in the new scheme. While playback is
        /// paused, the regrade runs at once instead of waiting for a view-time change.
        /// </summary>
        [Category("Appearance")]
        public DataViewer.ColorSchemes ColorScheme
        {
            get => 
                this._colorScheme;
            set
            {
                if (value <= DataViewer.ColorSchemes.Color)
                {
                    this._colorScheme = value;
                    if (this._data != null)
                    {
                        lock (this._currentGrade)
                        {
                            this._currentGrade = new int[this._sweepPoints, this._rssiPoints];
                        }
                        this._updateGrid = true;
                        if (this._data.PlaySpeed == ApplicationModel.Speed.Pause)
                        {
                            this.OnViewTimesChanged(this._data.TimeControl);
                        }
                        base.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Setting the border color also derives the hover fill as the same color at alpha 75.
        /// </summary>
        [Category("Appearance")]
        public Color ChannelHoverBorderColor
        {
            get => 
                this._channelHoverBorderColor;
            set
            {
                this._channelHoverBorderColor = value;
                this._channelHoverColor = Color.FromArgb(0x4b, this._channelHoverBorderColor);
            }
        }
    }
}
