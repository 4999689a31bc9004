using System.Drawing;
using System.Windows.Forms;

namespace Chanalyzer
{
    /// <summary>
    /// Help ▸ About: the program's name and version, the copyright and OK.
    /// </summary>
    public class AboutForm : Form
    {
        private Label versionLabel;
        private Label copyrightLabel;
        private Button okButton;

        public AboutForm()
        {
            this.versionLabel = new Label { AutoSize = true, Location = new Point(20, 20), Font = new Font("Tahoma", 12F, FontStyle.Bold) };
            this.versionLabel.Text = Application.ProductName + " " + Version.GetVersion();
            this.copyrightLabel = new Label { AutoSize = true, Location = new Point(22, 55), Text = FormLocalization.aboutFormCopyrightLabel };
            this.okButton = new Button { Location = new Point(200, 90), DialogResult = DialogResult.OK, Text = FormLocalization.aboutFormOk };
            this.Controls.AddRange(new Control[] { this.versionLabel, this.copyrightLabel, this.okButton });
            // OK is both the accept and the cancel button, so Enter and Escape both close the
            // dialog with DialogResult.OK.
            this.AcceptButton = this.CancelButton = this.okButton;
            this.Text = FormLocalization.mainFormaboutChanalyzerToolStripMenuItem;
            // The control positions above assume this fixed 300x125 client area. FixedDialog keeps
            // the user from resizing it.
            this.ClientSize = new Size(300, 125);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
