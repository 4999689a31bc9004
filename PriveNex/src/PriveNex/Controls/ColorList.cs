/*
 * A ListView subclass whose constructor adds nothing to the base control.
 */
using System.Windows.Forms;

namespace PriveNex.Controls
{
    public class ColorList : System.Windows.Forms.ListView
    {
        public ColorList()
        {
        }
    }
}
