using System.Windows.Forms;

namespace PriveNex
{
    /// <summary>
    /// The settings dialog. So far only what the sketch model opens; its pages come with the
    /// application's own work.
    /// </summary>
    public partial class Options : Form
    {
    }
}
