/*
 * Draws the x-axis labels of a graph in one of three modes chosen by the DataViewer: frequency
 * numbers at fixed MHz spacing, Wi-Fi channel numbers, or Zigbee channels 11 to 26. Every position
 * uses the same mapping: a fixed left margin, plus the frequency minus the model's frequency
 * offset times pixels per MHz, plus a half-step. Nothing is painted until both DataViewer and
 * DataModel are set. In Wi-Fi mode, crowded labels collapse to dots unless highlighted. Mouse
 * moves and left clicks map the pointer back to a channel to set the viewer's hovered channel or
 * toggle its highlight.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


namespace Chanalyzer
{
    public class XAxisLabels : UserControl
    {
        /// <summary>
        /// Layout record for one Wi-Fi channel label centred on a pixel x. When DrawLabel is false,
        /// its size and edges shrink to a 3x3 dot around the same centre, and both the overlap
        /// passes and drawWiFiChannel depend on that.
        /// </summary>
        private class ChannelLabel
        {
            private static SizeF _dotSize = new SizeF(3, 3);

            private DataViewer.WiFiChannelInfo _channelInfo;
            private SizeF _size;
            private float _center;
            /// <summary>
            /// Labels start visible; DrawLabels turns this off for crowded ones.
            /// </summary>
            private bool _drawLabel = true;

            public ChannelLabel(DataViewer.WiFiChannelInfo channelInfo, SizeF size, float center)
            {
                _channelInfo = channelInfo;
                _size = size;
                _center = center;
            }

            public override string ToString()
            {
                return _channelInfo.Channel.ToString();
            }

            #region Properties

            public bool DrawLabel
            {
                get { return _drawLabel; }
                set { _drawLabel = value; }
            }

            public SizeF Size
            {
                get { return _drawLabel ? _size : _dotSize; }
            }

            /// <summary>
            /// Example: centre 100 and text width 14 give edges 93 and 107; as a dot the edges are
            /// 98.5 and 101.5.
            /// </summary>
            public float LeftEdge
            {
                get { return _drawLabel ? _center - (_size.Width / 2) : _center - (_dotSize.Width / 2); }
            }

            public float RightEdge
            {
                get { return _drawLabel ? _center + (_size.Width / 2) : _center + (_dotSize.Width / 2); }
            }

            public DataViewer.WiFiChannelInfo ChannelInfo
            {
                get { return _channelInfo; }
            }

            #endregion
        }

        /// <summary>
        /// Control width minus the 65 pixels of margins; only the Zigbee mode clips against it.
        /// </summary>
        private int _graphWidth;
        private Font _highlightFont;
        private ApplicationModel _data;
        private DataViewer _viewer;

        private const int TOP_MARGIN = 2;
        /// <summary>
        /// Pixel offset of the frequency origin from the control's left edge, shared by drawing and
        /// hit-testing.
        /// </summary>
        private const int X_AXIS_LABEL_MARGIN = 55;
        /// <summary>
        /// Centre frequency of Zigbee channel 11; each later channel is 5 MHz higher, so channel 26
        /// is at 2480 MHz.
        /// </summary>
        private const int ZIGBEE_PHY_CHANNEL_11_MHZ = 2405;
        private const int ZIGBEE_DIGITAL_CHANNEL_WIDTH = 5;

        private IContainer components;

        
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.SizeChanged += new System.EventHandler(this.XAxisLabels_SizeChanged);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.XAxisLabels_MouseMove);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.XAxisLabels_MouseClick);
            this.MouseLeave += new System.EventHandler(this.XAxisLabels_MouseLeave);
        }

        #endregion

        public XAxisLabels()
        {
            InitializeComponent();

            _highlightFont = new Font("Microsoft Sans Serif", 9, FontStyle.Bold, GraphicsUnit.Point, 0);
        }

        #region Properties

        [Category("Data")]
        public ApplicationModel DataModel
        {
            get { return _data; }
            set
            {
                // A null model is ignored, so once set the model cannot be cleared through this
                // property.
                if(value == null)
                    return;

                _data = value;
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
                // The value must not be null, because it is subscribed to at once. Each assignment
                // adds another subscription, even for the same viewer.
                _viewer.DisplayOptionsChanged += new DisplayOtionsChangedHandler(OnDisplayOptionsChanged);
            }
        }

        [Category("Appearance")]
        public Bitmap GraphBitMap
        {
            get
            {
                // Renders the labels onto a new control-sized bitmap with a dark background; the
                // caller owns the returned bitmap. Viewer and model must both be set, because
                // DrawLabels runs here without the checks OnPaint makes.
                Bitmap bmp = new Bitmap(this.Width, this.Height);
                Graphics g = Graphics.FromImage(bmp);

                g.Clear(Color.FromArgb(36,36,36));

                DrawLabels(g);
                return bmp;
            }
        }

        private int _maxDistanceX = 30;
        /// <summary>
        /// Largest horizontal distance in pixels between the pointer and a channel's position for
        /// the channel to count as hovered or clicked.
        /// </summary>
        public int MaxDistanceX
        {
            get
            {
                return _maxDistanceX;
            }
            set
            {
                _maxDistanceX = value;
            }
        }

        #endregion

        private void UpdateGraphDimensions()
        {
            if(_data != null)
            {
                // Recomputed on resize and when a model is set, never without a model. The Zigbee
                // labels are clipped against this width.
                _graphWidth = this.Width - (X_AXIS_LABEL_MARGIN + 10);
            }
        }

        private void DrawLabels(Graphics g)
        {
            Pen p = new Pen(ForeColor);
            SolidBrush b = new SolidBrush(ForeColor);
            int y = TOP_MARGIN;
            float x;

            // Needs both _viewer and _data. OnPaint checks both.
            switch(_viewer.XAxisLabelType)
            {
                case DataViewer.XAxisType.Frequency:
                    // FrequencyLabelSpacingMhz must be positive or this loop never ends.
                    for(int freqMhz = _viewer.MinFrequencyLabelMhz; 
                        freqMhz <= _viewer.MaxFrequencyLabelMhz; 
                        freqMhz += _viewer.FrequencyLabelSpacingMhz)
                    {
                        // Example: label 2450 MHz, offset 2400, 4 pixels per MHz and half-step 2
                        // give x = 55 + 50*4 + 2 = 257; the text is drawn 14 px to the left of x.
                        x = X_AXIS_LABEL_MARGIN + ((freqMhz - _data.FreqOffsetMhz)
                            * _viewer.PixelsPerMHz + _viewer.PixelsPerHalfStep);
                        g.DrawString(freqMhz.ToString(), this.Font, b, x - 14, y);
                    }
                    break;
                case DataViewer.XAxisType.Wifi:
                {
                    List<ChannelLabel> channelLabels 
                        = new List<ChannelLabel>(_viewer.WifiChannels.Count);

                    // Build an array containing the position of each channel label
                    for(int i=0; i<_viewer.WifiChannels.Count; i++)
                    {
                        // Only channels strictly between the frequency offset and the maximum
                        // label frequency are laid out, and their pixel offset is truncated to a
                        // whole number before the margin is added.
                        if(_viewer.WifiChannels[i].Freq > _data.FreqOffsetMhz 
                            && _viewer.WifiChannels[i].Freq < _viewer.MaxFrequencyLabelMhz)
                        {
                            x = (X_AXIS_LABEL_MARGIN 
                                + (int)(_viewer.PixelsPerMHz 
                                * (_viewer.WifiChannels[i].Freq - _data.FreqOffsetMhz)
                                + _viewer.PixelsPerHalfStep));
                            ChannelLabel label = new ChannelLabel(_viewer.WifiChannels[i], 
                                g.MeasureString(_viewer.WifiChannels[i].Channel.ToString(), this.Font), x);
                            channelLabels.Add(label);
                        }
                    }

                    // Now determine which labels to draw based on their size, position, and highlight state
                    float distanceX = 2;
                    int j;
                    // Both passes run j from 1 to Count-2, so the first and last labels are never
                    // hidden, and with fewer than three labels nothing is hidden.
                    for (j=1; j<channelLabels.Count - 1; j++)
                    {
                        // Don't draw unhighlighted labels that are too close to other labels
                        if((channelLabels[j - 1].RightEdge + distanceX > channelLabels[j].LeftEdge) 
                            && !channelLabels[j].ChannelInfo.Highlighted)
                        {
                            // Labels are checked left to right, so a label hidden here shrinks to
                            // a dot, which can leave room for the next one to stay visible.
                            channelLabels[j].DrawLabel = false;
                        }

                        // Don't draw unhighlighted labels that are too close to highlighted labels
                        if((channelLabels[j + 1].ChannelInfo.Highlighted) 
                            && (channelLabels[j].RightEdge + distanceX > channelLabels[j + 1].LeftEdge))
                        {
                            // This check does not test label j's own highlight, so even a
                            // highlighted label becomes a dot when it crowds a highlighted right
                            // neighbour.
                            channelLabels[j].DrawLabel = false;
                        }
                    }

                    // Don't draw if previous label takes precedence
                    for(j=1; j<channelLabels.Count - 1; j++)
                    {
                        // Second pass with no gap: any label still overlapping the previous
                        // label's right edge is hidden, highlighted or not.
                        if(channelLabels[j].DrawLabel
                            && (channelLabels[j - 1].RightEdge > channelLabels[j].LeftEdge))
                        {
                            channelLabels[j].DrawLabel = false;
                        }
                    }

                    // Finally, draw the labels
                    foreach(ChannelLabel channel in channelLabels)
                    {
                        // Every laid-out label is drawn, either as text or as a dot.
                        drawWiFiChannel(g, channel);
                    }
                    break;
                }
                case DataViewer.XAxisType.Zigbee:
                    // Channel n sits at 2405 + 5*(n-11) MHz; for example, channel 15 is at 2425
                    // MHz.
                    for(int i = 11; i <= 26; i++)
                    {

                        int freqMhz = ZIGBEE_PHY_CHANNEL_11_MHZ 
                            + (ZIGBEE_DIGITAL_CHANNEL_WIDTH * (i - 11));
                        x = X_AXIS_LABEL_MARGIN 
                            + (int)((freqMhz - _data.FreqOffsetMhz)
                            * _viewer.PixelsPerMHz + _viewer.PixelsPerHalfStep);
                        // Labels within 10 px of either end of the graph width are skipped;
                        // _graphWidth comes from UpdateGraphDimensions.
                        if(x > (X_AXIS_LABEL_MARGIN + 10)
                            && x < (X_AXIS_LABEL_MARGIN + _graphWidth - 10))
                            g.DrawString(i.ToString(), this.Font, b, x - 8, y);
                    }
                    break;
            }
            
            b.Dispose();
        }

        /// <summary>
        /// Draws one label. A hidden label becomes a dot, in the highlight colour if the channel is
        /// highlighted. Otherwise it draws the channel number, in ForeColor when the channel's
        /// region bits overlap the viewer's Wi-Fi region and in grey when they do not.
        /// </summary>
        private void drawWiFiChannel(Graphics g, ChannelLabel label)
        {
            Pen p = new Pen(ForeColor);
            SolidBrush b = new SolidBrush(ForeColor);

            int y = TOP_MARGIN;
            float x = label.LeftEdge;

            if(!label.DrawLabel)
            {
                if(label.ChannelInfo.Highlighted)
                {
                    p.Color = label.ChannelInfo.HighlightColor;
                }
                // The dot's left edge is LeftEdge, which is the centre minus 1.5 px.
                g.DrawEllipse(p, x, y + 5, 3, 3);
                return;
            }

            // Region is a bit mask; sharing any bit with the viewer's region counts as a match.
            if((label.ChannelInfo.Region & _viewer.WifiRegion) > 0)
            {
                b.Color = ForeColor;
            }
            else
            {
                b.Color = Color.FromArgb(100, 100, 100);
            }
            g.DrawString(label.ToString(), this.Font, b, x + 2, y);

            // The rounded outline spans the measured text width plus 3 px, joining 6 px corner
            // arcs to straight edges at the top, at the bottom 13 px down, and at both sides.
            if(label.ChannelInfo.Highlighted)
            {
                p.Color = label.ChannelInfo.HighlightColor;
                p.Width = 1;
                // Draw dashed line around label
                g.DrawLine(p, x + 3, y, x + label.Size.Width, y);
                g.DrawLine(p, x + 3, y + 13, x + label.Size.Width, y + 13);
                g.DrawLine(p, x, y + 3, x, y + 10);
                g.DrawLine(p, x + label.Size.Width + 3, y + 3, x + label.Size.Width + 3, y + 10);
                g.DrawArc(p, x, y, 6, 6, 180, 90);
                g.DrawArc(p, x + label.Size.Width - 3, y, 6, 6, 270, 90);
                g.DrawArc(p, x, y + 7, 6, 6, 90, 90);
                g.DrawArc(p, x + label.Size.Width - 3, y + 7, 6, 6, 0, 90);
            }
        }

        internal void OnDisplayOptionsChanged()
        {
            Invalidate();
        }

        /// <summary>
        /// A drawing error calls Invalidate again, which schedules a fresh repaint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                // Nothing is drawn until a DataViewer and a DataModel are assigned.
                if(_viewer != null && _data != null)
                {
                    DrawLabels(e.Graphics);
                }
            }
            catch(System.Exception)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Recomputes the width first so that the repaint uses the new Zigbee clipping bounds.
        /// </summary>
        private void XAxisLabels_SizeChanged(object sender, EventArgs e)
        {
            UpdateGraphDimensions();
            Invalidate();
        }

        private void XAxisLabels_MouseMove(object sender, MouseEventArgs e)
        {
            int channelNumber = -1;
            if(_viewer != null)
            {
                
                switch(_viewer.XAxisLabelType)
                {
                    case DataViewer.XAxisType.Wifi:
                    {
                        // Inverse of the drawing mapping, from pixel to MHz. Example: with the
                        // numbers used for drawing, x 257 gives (257-55-2)/4 + 2400 = 2450 MHz.
                        float freqMhz = ((e.X - X_AXIS_LABEL_MARGIN 
                            - _viewer.PixelsPerHalfStep) / _viewer.PixelsPerMHz) 
                            + _data.FreqOffsetMhz;
                        // -1 means no channel matched; any other result is used as an index into
                        // WifiChannels.
                        channelNumber = _viewer.FreqMhzToWiFiChannel(freqMhz);
                        if(channelNumber != -1 
                            && _viewer.WifiChannels[channelNumber].Freq > _data.FreqOffsetMhz
                            && _viewer.WifiChannels[channelNumber].Freq < _viewer.MaxFrequencyLabelMhz)
                        {
                            int x = X_AXIS_LABEL_MARGIN 
                                + (int)(_viewer.PixelsPerMHz 
                                * (_viewer.WifiChannels[channelNumber].Freq - _data.FreqOffsetMhz) 
                                + _viewer.PixelsPerHalfStep);
                            // A highlighted channel is never reported as hovered.
                            if(channelNumber != -1 && _viewer.WifiChannels[channelNumber].Highlighted)
                                channelNumber = -1;
                            // More than MaxDistanceX px away from the channel position, the
                            // pointer counts as off the channel.
                            if(Math.Abs(x - e.X) > MaxDistanceX)
                            {
                                this.Cursor = Cursors.Default;
                                channelNumber = -1;
                            }
                            else
                            {
                                this.Cursor = Cursors.Hand;
                            }
                        }
                        else
                        {
                            this.Cursor = Cursors.Default;
                            channelNumber = -1;
                        }
                        // Every move in Wi-Fi mode stores the hovered channel, or -1, and notifies
                        // the viewer of the change.
                        _viewer.ChannelHovered = channelNumber;
                        _viewer.OnDisplayOptionsChanged();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// A left click within MaxDistanceX of an in-range channel toggles its highlight. If that
        /// channel becomes highlighted while it is the hovered one, the hover is cleared, which
        /// keeps the rule that highlighted channels are not hovered.
        /// </summary>
        private void XAxisLabels_MouseClick(object sender, MouseEventArgs e)
        {
            if(_viewer != null && e.Button == MouseButtons.Left)
            {
                
                switch(_viewer.XAxisLabelType)
                {
                    case DataViewer.XAxisType.Wifi:
                    {
                        int channelNumber = -1;
                        float freqMhz = ((e.X - X_AXIS_LABEL_MARGIN 
                            - _viewer.PixelsPerHalfStep) / _viewer.PixelsPerMHz) 
                            + _data.FreqOffsetMhz;
                        channelNumber = _viewer.FreqMhzToWiFiChannel(freqMhz);
                        if(channelNumber != -1 
                            && _viewer.WifiChannels[channelNumber].Freq > _data.FreqOffsetMhz 
                            && _viewer.WifiChannels[channelNumber].Freq < _viewer.MaxFrequencyLabelMhz)
                        {
                            int x = X_AXIS_LABEL_MARGIN 
                                + (int)(_viewer.PixelsPerMHz 
                                * (_viewer.WifiChannels[channelNumber].Freq 
                                - _data.FreqOffsetMhz) 
                                + _viewer.PixelsPerHalfStep);
                            if(Math.Abs(x - e.X) < MaxDistanceX)
                            {
                                _viewer.WifiChannels[channelNumber].Highlighted 
                                    = !_viewer.WifiChannels[channelNumber].Highlighted;
                                if(_viewer.ChannelHovered == channelNumber
                                    && _viewer.WifiChannels[channelNumber].Highlighted)
                                {
                                    _viewer.ChannelHovered = -1;
                                }
                                _viewer.OnDisplayOptionsChanged();
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the hovered channel when the pointer leaves the control.
        /// </summary>
        private void XAxisLabels_MouseLeave(object sender, EventArgs e)
        {
            if(_viewer != null)
            {
                _viewer.ChannelHovered = -1;
                _viewer.OnDisplayOptionsChanged();
            }
        }
    }
}
