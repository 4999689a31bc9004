using System.Windows.Forms;

namespace PriveNex
{
    /// <summary>
    /// The settings dialog. So far only what the sketch model opens and the page of the Disto
    /// (laser distance meter) options; its other pages come with the application's own work.
    /// </summary>
    public partial class Options : Form
    {
        private readonly TabControl tabs = new TabControl();
        internal readonly TabPage distoTab = new TabPage("Disto");

        public Options()
        {
            Text = "Options";
            tabs.Dock = DockStyle.Fill;
            tabs.TabPages.Add(distoTab);
            Controls.Add(tabs);
        }

        /// <summary>
        /// The page shown first.
        /// </summary>
        public TabPage StartTab
        {
            get { return tabs.SelectedTab; }
            set { tabs.SelectedTab = value; }
        }
    }
}
