// Stand-in for DevComponents.DotNetBar (a commercial WinForms UI library that cannot be had here):
// the style enums and the small button and label controls the program's designer code uses.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eDotNetBarStyle { Office2000, OfficeXP, VS2005 }

    public enum eBorderType { None, SingleLine }

    public enum eColorSchemePart { None, PanelBorder, PanelText }

    public enum eCornerType { Square, Rounded }

    /// <summary>
    /// A push button that paints its own light face, border and centred text (in ForeColor, grey
    /// when disabled), so the designers' low buttons (12 to 20 pixels) still show their text; Style
    /// only selects a flat look for the XP and 2005 styles.
    /// </summary>
    public class ButtonX : Button
    {
        eDotNetBarStyle _style = eDotNetBarStyle.Office2000;

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = ClientRectangle;
            bool down = Capture && r.Contains(PointToClient(MousePosition));
            using (LinearGradientBrush face = new LinearGradientBrush(r, down ? Color.FromArgb(204, 204, 204) : Color.FromArgb(250, 250, 250),
                down ? Color.FromArgb(242, 242, 242) : Color.FromArgb(204, 204, 204), 90f))
                e.Graphics.FillRectangle(face, r);
            ControlPaint.DrawBorder(e.Graphics, r, Color.FromArgb(102, 102, 102), ButtonBorderStyle.Solid);
            TextRenderer.DrawText(e.Graphics, Text, Font, r, Enabled ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPadding);
        }

        public eDotNetBarStyle Style
        {
            get { return _style; }
            set
            {
                _style = value;
                FlatStyle = value == eDotNetBarStyle.Office2000 ? FlatStyle.Standard : FlatStyle.Flat;
            }
        }
    }

    public class LabelX : Label
    {
    }
}
