using System.Windows.Forms;

namespace PriveNex.Forms
{
    /// <summary>
    /// A text box of the property information form.
    /// </summary>
    public class PropertyInfoTextBox : TextBox
    {
    }
}
