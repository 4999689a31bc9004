// Stand-in for DevComponents.DotNetBar (a commercial WinForms UI library that cannot be had here):
// the style enums and the small button and label controls the program's designer code uses.
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eDotNetBarStyle { Office2000, OfficeXP, VS2005 }

    public enum eBorderType { None, SingleLine }

    public enum eColorSchemePart { None, PanelBorder, PanelText }

    public enum eCornerType { Square, Rounded }

    /// <summary>
    /// A push button; Style only selects a flat look for the XP and 2005 styles.
    /// </summary>
    public class ButtonX : Button
    {
        eDotNetBarStyle _style = eDotNetBarStyle.Office2000;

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
