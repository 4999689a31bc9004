using System.Windows.Forms;

namespace PriveNex.Forms
{
    /// <summary>
    /// A check box of the property information form.
    /// </summary>
    public class InkCheckbox : CheckBox
    {
    }
}
