using System.Windows.Forms;

namespace Chanalyzer
{
    /// <summary>
    /// The main window. Bare for now: its menus, tabs and IApplicationShell come with the
    /// main-window work.
    /// </summary>
    public partial class MainForm : Form
    {
        public MainForm()
        {
            Text = "Chanalyzer";
        }

        /// <summary>
        /// Opens a recording in a new tab.
        /// </summary>
        public void OpenRecording(string fileName)
        {
        }
    }
}
