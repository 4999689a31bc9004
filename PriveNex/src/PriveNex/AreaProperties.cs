/*
 * Shows a modal dialog that edits one area's name, multiplier, living-area flag and colour, with
 * each field filled from the area when the form is built. The edits reach the area only when the
 * dialog closes with OK, and an undo point is saved first whenever a sketch pad can be found.
 * Area.ShowProperties opens the dialog and disposes it once it closes.
 */
using System;
using System.Windows.Forms;

namespace PriveNex
{
    /// <summary>
    /// An area's properties: its name, the factor its size counts with, whether it is living area,
    /// and its colour. OK applies them, with an undo point.
    /// </summary>
    internal class AreaProperties : PropertiesForm
    {
        private readonly Area area;
        private readonly Sketch sketch;
        private readonly TextBox name;
        private readonly NumericUpDown multiplier;
        private readonly CheckBox livingArea;
        private readonly Button color;

        public AreaProperties(Area area, Sketch sketch)
            : base("Area Properties")
        {
            this.area = area;
            this.sketch = sketch;
            name = AddField("Name", new TextBox());
            name.Text = area.Name;
            multiplier = AddField("Multiplier", new NumericUpDown());
            multiplier.DecimalPlaces = 2;
            multiplier.Increment = 0.25m;
            multiplier.Maximum = 100;
            // Maximum is set before Value because NumericUpDown throws when Value falls outside
            // Minimum (default 0) to Maximum, so a multiplier below 0 or above 100 throws here.
            multiplier.Value = (decimal)area.Multiplier;
            livingArea = AddField("Living area", new CheckBox());
            livingArea.Checked = area.LivingArea;
            color = AddColorField("Colour", area.ForeColor);
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (DialogResult != DialogResult.OK)
                return;
            // The undo point is taken before any field changes so undoing brings back the old
            // values; with no sketch or no pad, the changes apply with no undo point.
            SketchPad pad = sketch == null ? null : sketch.GetSketchPad();
            if (pad != null)
            {
                pad.SaveUndoPoint("Area Properties");
            }
            area.Name = name.Text;
            // The decimal value is converted back to the float the area stores.
            area.Multiplier = (float)multiplier.Value;
            area.LivingArea = livingArea.Checked;
            area.ForeColor = color.BackColor;
        }
    }

    public partial class Area
    {
        /// <summary>
        /// Opens the area's properties dialog.
        /// </summary>
        public void ShowProperties()
        {
            using (AreaProperties form = new AreaProperties(this, ParentSketch))
            {
                form.ShowDialog();
            }
        }
    }
}
