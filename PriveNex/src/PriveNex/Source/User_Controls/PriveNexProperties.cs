/*
 * Keeps a property panel in step with the one item selected on an attached SketchPad, showing an
 * area group or a wall group depending on whether that item is an Area or a Line. Assigning
 * SketchPad subscribes sketchPad_SelectionChanged to its selection events. That handler stores the
 * selected object in _sketchObject and copies its values into the controls. Each control's change
 * handler then writes edits back to that object, but only when it is of the matching type. The
 * color lists draw their own swatches and keep the object's current alpha when a new color is
 * chosen.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PriveNex.Source.User_Controls
{
    [ToolboxBitmap(typeof(SketchPad), "Resources.icon.ico")]
    [Category("PriveNex"), Description("Property window for PriveNex Items"), DesignerCategory("PriveNex")]
    public partial class PriveNexProperties : UserControl
    {
        /// <summary>
        /// Alpha used for swatches and chosen colors when no Area or Line is selected, so GetAlpha
        /// has something to return.
        /// </summary>
        private int defaultAlpha = 125;

        /// <summary>
        /// The single selected Area or Line being edited, or null when zero or several items are
        /// selected; every change handler checks its type before writing.
        /// </summary>
        private SketchObject _sketchObject;
        public PriveNexProperties()
        {
            InitializeComponent();
            this.areaAdvancedButton.Hide();
            this.areaLivingArea.Hide();
            this.areaColor.Hide();
            this.label4.Hide();
            // The multiplier is editable only when the lower-cased executable path contains
            // "semap"; otherwise it is display-only.
            if (Application.ExecutablePath.ToLower().Contains("semap"))
            {
                this.areaMultiplier.ReadOnly = false;
            }
            else
            {
                this.areaMultiplier.ReadOnly = true;
            }
            // The first child of a NumericUpDown is its up/down button pair, so hiding it leaves a
            // plain text box with no spin arrows.
            this.areaMultiplier.Controls[0].Visible = false;
            this.LoadColorCombo();
        }

        /// <summary>
        /// Slot 0 of each list is a placeholder string that sketchPad_SelectionChanged later
        /// overwrites with the selected object's own color. Every other slot holds a Color value,
        /// which Color_DrawItem and Color_SelectedValueChanged cast directly.
        /// </summary>
        private void LoadColorCombo()
        {
            this.areaColor.Items.Clear();
            this.wallColor.Items.Clear();
            this.areaColor.Items.Add("Current Color");
            this.wallColor.Items.Add("Current Color");
            string[] knowncolornames = Enum.GetNames(typeof(KnownColor));
            foreach (string c in knowncolornames)
            {
                Color col = Color.FromName(c);
                // Skips the theme colors such as Control or WindowText, leaving only the fixed
                // named colors.
                if (!col.IsSystemColor)
                {
                    this.areaColor.Items.Add(col);
                    this.wallColor.Items.Add(col);
                }
            }
        }

        private void areaName_TextChanged(object sender, EventArgs e)
        {
            if (_sketchObject is Area)
            {
                (_sketchObject as Area).Name = this.areaName.Text;
            }
        }

        private void areaMultiplier_ValueChanged(object sender, EventArgs e)
        {
            if (_sketchObject is Area)
            {
                (_sketchObject as Area).Multiplier =
                    Convert.ToSingle(this.areaMultiplier.Value);
            }
        }

        /// <summary>
        /// Splits a packed 0xRRGGBB integer into an opaque color. For example, 0xE3DFFF gives R
        /// 0xE3 = 227, G 0xDF = 223 and B 0xFF = 255. A value of -1 means no color and yields
        /// Color.Empty.
        /// </summary>
        internal static Color GetColor(int rgb)
        {
            if (rgb == -1) return Color.Empty;
            return Color.FromArgb(
                (rgb & 0xFF0000) >> 0x10,
                (rgb & 0xFF00) >> 8,
                rgb & 0xFF);
        }

        /// <summary>
        /// Owner-draw handler shared by both color lists. It draws a filled swatch followed by the
        /// item text.
        /// </summary>
        private void Color_DrawItem(object sender, DrawItemEventArgs e)
        {
            ComboBox cbo = sender as ComboBox;
            // A negative index means there is no item to draw, as with an empty selection, so only
            // the background and focus are painted.
            if (e.Index < 0)
            {
                e.DrawBackground();
                e.DrawFocusRectangle();
            }
            else
            {
                string item;
                Color col;
                // Slot 0 always shows the live color of the selected object, so an Area or a Line
                // must be selected whenever that row is drawn.
                if (e.Index == 0)
                {
                    item = "Current Color";
                    if (_sketchObject is Area)
                        col = (_sketchObject as Area).ForeColor;
                    else if (_sketchObject is Line)
                        col = (_sketchObject as Line).Color;
                    else throw new Exception("Invalid object in PriveNexProperties");
                }
                else
                {
                    item = ((Color)cbo.Items[e.Index]).Name;
                    // Swatches are shown with the selected object's alpha, so they preview how the
                    // color will actually look once applied.
                    col = Color.FromArgb(GetAlpha(), (Color)cbo.Items[e.Index]);
                }

                // The swatch is a square as wide as the row is tall, inset 2 pixels vertically.
                // With a 16-pixel row at top 32, it covers (2, 34) and is 16 by 12 pixels. The
                // text starts at x = 21.
                Rectangle r = new Rectangle(2, e.Bounds.Top + 2, e.Bounds.Height, e.Bounds.Height - 4);
                e.DrawBackground();
                e.DrawFocusRectangle();
                Brush txtBrush;
                if (e.State == DrawItemState.Selected)
                    txtBrush = Brushes.White;
                else
                    txtBrush = Brushes.Black;
                e.Graphics.DrawRectangle(new Pen(col), r);
                e.Graphics.FillRectangle(new SolidBrush(col), r);
                // Grows the rectangle by one pixel on each side so the black outline frames the
                // filled swatch.
                r.Inflate(1, 1);
                e.Graphics.DrawRectangle(Pens.Black, r);
                e.Graphics.DrawString(item, cbo.Font, txtBrush, e.Bounds.Height + 5, (e.Bounds.Height - cbo.Font.Height) / 2 + e.Bounds.Top);
            }
        }

        /// <summary>
        /// Returns the alpha of the object's current color, so choosing a new color keeps the
        /// object's existing transparency.
        /// </summary>
        private int GetAlpha()
        {
            if (_sketchObject is Area)
                return (_sketchObject as Area).ForeColor.A;
            else if (_sketchObject is Line)
                return (_sketchObject as Line).Color.A;

            return this.defaultAlpha;
        }

        /// <summary>
        /// The selected item must be a Color. This holds because slot 0 is replaced with a Color
        /// before it is selected, and every other slot is a Color from the start.
        /// </summary>
        private void Color_SelectedValueChanged(object sender, EventArgs e)
        {
            int a = GetAlpha();
            Color color = Color.FromArgb(a, (Color)(sender as ComboBox).SelectedItem);
            if (_sketchObject is Area)
            {
                (_sketchObject as Area).ForeColor = color;
            } 
            else if (_sketchObject is Line)
            {
                (_sketchObject as Line).Color = color;
            }
        }

        private void PriveNexProperties_Paint(object sender, PaintEventArgs e)
        {
            Color firstColor = GetColor(0xE3DFFF);
            Color secondColor = GetColor(0xA9B7F6);

            System.Drawing.Drawing2D.LinearGradientMode gradMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            // A zero width or height would make the LinearGradientBrush constructor throw, so
            // painting is skipped in that case.
            if ((sender as Control).Width * (sender as Control).Height == 0) return;
            System.Drawing.Drawing2D.LinearGradientBrush gradBrush = new System.Drawing.Drawing2D.LinearGradientBrush(new RectangleF(0, 0, (sender as Control).Width, (sender as Control).Height), firstColor, secondColor, gradMode);
            // Paints through a fresh Graphics object from the control, not through e.Graphics.
            // This handler serves the whole control, the header strip and, through
            // PaintRoundedCorners, the area panel.
            using (Graphics formGraphics = (sender as Control).CreateGraphics())
            {
                // Fill Rectangle
                formGraphics.FillRectangle(gradBrush,
                    new RectangleF(0, 0, (sender as Control).Width, (sender as Control).Height));

                // Only the header strip gets the caption; the other surfaces get just the
                // light-lavender-to-blue horizontal gradient.
                if (sender == this.topPanel)
                {
                    formGraphics.DrawString("Selected Item Properties", (sender as Control).Font, Brushes.Black, new PointF(5, 5));
                }
            }
        }

        private void areaLivingArea_CheckedChanged(object sender, EventArgs e)
        {
            if (_sketchObject is Area)
            {
                (_sketchObject as Area).LivingArea = (sender as CheckBox).Checked;
            }
        }

        /// <summary>
        /// Also wired to the wall group's button, so it branches on the selected object's type.
        /// </summary>
        private void areaAdvancedButton_Click(object sender, EventArgs e)
        {
            if (_sketchObject is Area)
            {
                AreaProperties frmProperties = new AreaProperties(_sketchObject as Area, (_sketchObject as Area).ParentSketch);
                frmProperties.ShowDialog(this);
                // Re-reads the object after the dialog closes, so the inline controls show any
                // values changed there.
                this.sketchPad_SelectionChanged(_sketchObject);
            }
            else if (_sketchObject is Line)
            {
                (_sketchObject as Line).ShowProperties();
                this.sketchPad_SelectionChanged(_sketchObject);
            }
        }

        /// <summary>
        /// Paints the gradient first, then fills with white the path that RoundedRectangle.Create
        /// builds from the client size and 7.
        /// </summary>
        private void PaintRoundedCorners(object sender, PaintEventArgs e)
        {
            this.PriveNexProperties_Paint(sender, e);
            System.Drawing.Drawing2D.GraphicsPath path = RoundedRectangle.Create(0, 0,
                (sender as Control).ClientRectangle.Width,
                (sender as Control).ClientRectangle.Height, 7);
            e.Graphics.FillPath(Brushes.White, path);
        }

        #region Events and properties

        /// <summary>
        /// Backing field for SketchPad; null until a pad is assigned.
        /// </summary>
        SketchPad sketchPad = null;
        [Description("The SketchPad that this control is attached to")]
        [DefaultValue(null)]
        public SketchPad SketchPad
        {
            get { return this.sketchPad; }
            set
            {
                // Detaches from the old pad first, so each pad raises this handler once per event.
                if (this.sketchPad != null)
                {
                    this.sketchPad.SelectionAdded -= new Action<SketchObject>(sketchPad_SelectionChanged);
                    this.sketchPad.SelectionRemoved -= new Action<SketchObject>(sketchPad_SelectionChanged);
                }
                this.sketchPad = value;
                // Both adding and removing a selection go to the same handler, which re-reads the
                // whole selection instead of using the item passed in.
                this.sketchPad.SelectionAdded += new Action<SketchObject>(sketchPad_SelectionChanged);
                this.sketchPad.SelectionRemoved += new Action<SketchObject>(sketchPad_SelectionChanged);
            }
        }

        /// <summary>
        /// The argument is used only to reach its ParentSketch. What gets shown comes from that
        /// sketch's selection.
        /// </summary>
        void sketchPad_SelectionChanged(SketchObject sketchObject)
        {
            // Clearing first means that any selection count other than exactly one hides both
            // panels.
            this._sketchObject = null;
            if (sketchObject.ParentSketch.Selection.Items.Count == 1)
            {
                SketchObject selItem = sketchObject.ParentSketch.Selection.Items[0];
                if (selItem is Area)
                {
                    // The object is stored before the controls are filled in. As a result, the
                    // change events those assignments raise write the same values straight back to
                    // it.
                    this._sketchObject = selItem;

                    Area a = selItem as Area;
                    this.areaName.Text = a.Name;
                    this.areaMultiplier.Text = a.Multiplier.ToString();
                    this.areaLivingArea.Checked = a.LivingArea;
                    this.areaColor.Items[0] = a.ForeColor;
                    this.areaColor.SelectedIndex = 0;
                }
                else if (selItem is Line)
                {
                    this._sketchObject = selItem;

                    Line line = selItem as Line;
                    // Convert.ToInt32 rounds halves to even, so a width of 2.5 shows as 2. The
                    // result must also lie within the slider's range, or the TrackBar Value setter
                    // throws. That range has a minimum of 1 and, since the designer sets no
                    // maximum, TrackBar's default maximum of 10.
                    this.sldWidth.Value = Convert.ToInt32(line.Width);
                    this.showDimensionLabel.Checked = line.DimensionLabelVisible;
                    this.wallColor.Items[0] = line.Color;
                    this.wallColor.SelectedIndex = 0;

                    // Maps the enum to the matching combo text. Any other style, such as Custom,
                    // stays empty, matches no item and leaves the dash list's selection as it was.
                    string dashStyle = "";
                    switch (line.DashStyle)
                    {
                        case System.Drawing.Drawing2D.DashStyle.Solid:
                            dashStyle = "Solid";
                            break;
                        case System.Drawing.Drawing2D.DashStyle.Dash:
                            dashStyle = "Dash";
                            break;
                        case System.Drawing.Drawing2D.DashStyle.DashDot:
                            dashStyle = "Dash Dot";
                            break;
                        case System.Drawing.Drawing2D.DashStyle.DashDotDot:
                            dashStyle = "Dash Dot Dot";
                            break;
                        case System.Drawing.Drawing2D.DashStyle.Dot:
                            dashStyle = "Dot";
                            break;
                        default:
                            break;
                    }
                    foreach (object item in this.cboLineDash.Items)
                    {
                        if (item.ToString() == dashStyle)
                        {
                            this.cboLineDash.SelectedItem = item;
                            break;
                        }
                    }
                }
            }
            this.areaPanel.Visible = (_sketchObject is Area);
            this.wallPanel.Visible = (_sketchObject is Line);
        }

        #endregion

        private void showDimensionLabel_CheckedChanged(object sender, EventArgs e)
        {
            if (_sketchObject is Line)
            {
                (_sketchObject as Line).DimensionLabelVisible = showDimensionLabel.Checked;
            }
        }

        /// <summary>
        /// Fires only on user dragging, not when sketchPad_SelectionChanged sets Value, so loading
        /// a line doesn't write its width back.
        /// </summary>
        private void sldWidth_Scroll(object sender, EventArgs e)
        {
            if (_sketchObject is Line)
            {
                (_sketchObject as Line).Width = sldWidth.Value;                
            }
        }

        /// <summary>
        /// The case labels must match the strings the designer loads into cboLineDash exactly; an
        /// unmatched text leaves the line's dash style unchanged.
        /// </summary>
        private void cboLineDash_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_sketchObject is Line)
            {
                Line line = (_sketchObject as Line);
                switch (cboLineDash.SelectedItem.ToString())
                {
                    case "Solid":
                        line.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        break;
                    case "Dash":
                        line.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        break;
                    case "Dash Dot":
                        line.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        break;
                    case "Dash Dot Dot":
                        line.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                        break;
                    case "Dot":
                        line.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        break;
                    default:
                        break;
                }                
            }
        }
    }
}
