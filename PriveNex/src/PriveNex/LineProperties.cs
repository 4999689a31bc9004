/*
 * Builds a PropertiesForm whose fields start from the wall's current width, colour, dash style and
 * length-label flag, and copies them back onto the wall only after the dialog closes with OK. The
 * undo point is saved before any property changes, so undoing restores the old values; with no
 * parent sketch or pad, the wall changes without one.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PriveNex
{
    public partial class Line
    {
        /// <summary>
        /// Opens the wall's properties dialog: its pen width, colour and dash style and whether
        /// its length shows. OK applies them, with an undo point.
        /// </summary>
        public void ShowProperties()
        {
            using (PropertiesForm form = new PropertiesForm("Wall Properties"))
            {
                NumericUpDown width = form.AddField("Width", new NumericUpDown());
                width.DecimalPlaces = 1;
                width.Minimum = 0.1m;
                width.Maximum = 20;
                // Minimum and Maximum are set before Value because the control checks Value
                // against them; a Width outside 0.1 to 20 makes this assignment throw.
                width.Value = (decimal)Width;
                System.Windows.Forms.Button color = form.AddColorField("Colour", Color);
                ComboBox dash = form.AddField("Dash style", new ComboBox());
                dash.DropDownStyle = ComboBoxStyle.DropDownList;
                foreach (DashStyle style in new DashStyle[] { DashStyle.Solid, DashStyle.Dash, DashStyle.DashDot, DashStyle.DashDotDot, DashStyle.Dot })
                    dash.Items.Add(style);
                dash.SelectedItem = DashStyle;
                CheckBox showLength = form.AddField("Show length", new CheckBox());
                showLength.Checked = DimensionLabelVisible;
                if (form.ShowDialog() != DialogResult.OK)
                    return;
                SketchPad pad = ParentSketch == null ? null : ParentSketch.GetSketchPad();
                if (pad != null)
                {
                    pad.SaveUndoPoint("Wall Properties");
                }
                Width = (float)width.Value;
                Color = color.BackColor;
                // A dash style other than the five listed is not found in Items, so nothing is
                // selected and the wall keeps its style.
                if (dash.SelectedItem != null)
                    DashStyle = (DashStyle)dash.SelectedItem;
                DimensionLabelVisible = showLength.Checked;
            }
        }
    }
}
