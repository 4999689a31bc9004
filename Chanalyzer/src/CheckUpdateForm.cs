using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Chanalyzer.Properties;

namespace Chanalyzer
{
    /// <summary>
    /// Offers a newer version found by the update check: the vendor's page to download it, or
    /// ignoring this version (IgnoreUpdateVersion) so later checks stay quiet about it.
    /// Closed otherwise, it is offered again at the next check.
    /// </summary>
    public class CheckUpdateForm : Form
    {
        private string _latestVersion;
        private Label updateAvailableLabel;
        private Label installedVersionLabel;
        private Button downloadUpdateButton;
        private Button button1;

        public CheckUpdateForm(string latestVersion)
        {
            _latestVersion = latestVersion;
            this.updateAvailableLabel = new Label { AutoSize = true, Location = new Point(20, 20), Font = new Font("Tahoma", 9F, FontStyle.Bold) };
            this.updateAvailableLabel.Text = FormLocalization.checkUpdateFormUpdateAvailable + " " + latestVersion;
            this.installedVersionLabel = new Label { AutoSize = true, Location = new Point(20, 45) };
            this.installedVersionLabel.Text = FormLocalization.checkUpdateFormInstalledVersion + " " + Version.GetFullVersion();
            this.downloadUpdateButton = new Button { Location = new Point(20, 80), Size = new Size(130, 25), Text = FormLocalization.checkUpdateDownloadUpdateButton };
            this.downloadUpdateButton.Click += new EventHandler(this.downloadUpdateButton_Click);
            this.button1 = new Button { Location = new Point(170, 80), Size = new Size(130, 25), Text = FormLocalization.checkUpdateFormButton1 };
            this.button1.Click += new EventHandler(this.button1_Click);
            this.Controls.AddRange(new Control[] { this.updateAvailableLabel, this.installedVersionLabel, this.downloadUpdateButton, this.button1 });
            this.Text = Application.ProductName;
            // The second button ends at x 300 and both buttons end at y 105, leaving margins of 20
            // and 15.
            this.ClientSize = new Size(320, 120);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            // A fixed dialog with no minimize, maximize or taskbar entry; CenterParent applies
            // when it is shown with ShowDialog.
            this.MaximizeBox = this.MinimizeBox = this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        private void downloadUpdateButton_Click(object sender, EventArgs e)
        {
            // The dialog is closed before the page is opened, so an exception from Process.Start
            // surfaces after the dialog is already gone.
            Close();
            Process.Start(Settings.Default.UpdateUrl);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The version text is stored exactly as passed to the constructor; closing the dialog
            // any other way leaves this setting unchanged.
            Settings.Default.IgnoreUpdateVersion = _latestVersion;
            Close();
        }
    }
}
