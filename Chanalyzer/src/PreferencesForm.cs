/*
 * Dialog that shows stored preferences for the user to change. The constructor fills the controls
 * from the saved settings, and the public properties read the controls live, so the caller reads
 * them after the dialog closes with OK; this class writes nothing back to the settings. OK closes
 * only when the port text parses as an unsigned 16-bit number; otherwise it shows an error,
 * restores the saved port and keeps the dialog open.
 */
#region Namespaces
using System;
using System.Windows.Forms;
#endregion

namespace Chanalyzer
{
    /// <summary>
    /// Provides a dialog that we allow the user to change wi-spy preferences.
    /// </summary>
    partial class PreferencesForm : Form
    {
        #region Constructors

        internal PreferencesForm()
        {
            InitializeComponent();

            // Any exception in this block resets four controls to defaults; the port text box is
            // not reset, so it keeps whatever the block managed to set.
            try
            {
                colorSchemeComboBox.SelectedIndex = Properties.Settings.Default.ColorScheme;
                autoListenForNetworkDevicesCheckbox.Checked = Properties.Settings.Default.AutoListenForNetworkDevices;
                useWifiRadioCheckBox.Checked = Properties.Settings.Default.UseWifiRadio;
                promptToSaveCheckBox.Checked = Properties.Settings.Default.PromptToSaveRecording;
                udpPortTextBox.Text = Properties.Settings.Default.BroadcastPort.ToString();
            }
            catch (Exception)
            {
                colorSchemeComboBox.SelectedIndex = 0;
                autoListenForNetworkDevicesCheckbox.Checked = false;
                useWifiRadioCheckBox.Checked = true;
                promptToSaveCheckBox.Checked = true;
            }
        }
        #endregion

        #region Public properties

        public int ColorScheme
        {
            get { return colorSchemeComboBox.SelectedIndex; }
        }

        public bool AutoListenForRemoteDevices
        {
            get { return autoListenForNetworkDevicesCheckbox.Checked; }
        }

        public bool UseWifiRadio
        {
            get { return useWifiRadioCheckBox.Checked; }
        }

        public bool PromptToSave
        {
            get { return promptToSaveCheckBox.Checked; }
        }

        public UInt16 BroadcastPort
        {
            get
            {
                // Falls back to 0 when the text does not parse, such as "abc", "-1" or "70000".
                UInt16 port = 0;

                try
                {
                    port = UInt16.Parse(udpPortTextBox.Text);
                }
                catch
                {
                }

                return port;
            }
        }

        #endregion

        #region Event handlers
        private void okButton_Click(object sender, EventArgs e)
        {
            // Only a parsable port closes the dialog with OK; after the error the saved port is
            // put back and the dialog stays open.
            if (IsPortValid())
            {
                DialogResult      = DialogResult.OK;
                Close();
            }
            else
            {
                MessageBox.Show(Localizer.GetString("InvalidPortNumberError"));

                udpPortTextBox.Text = Properties.Settings.Default.BroadcastPort.ToString();
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult      = DialogResult.Cancel;
            Close();
        }
        #endregion
        
        /// <summary>
        /// Accepts exactly what UInt16.Parse accepts: "0" and "65535" pass, "65536", "-1" and ""
        /// fail.
        /// </summary>
        private bool IsPortValid()
        {
            try
            {
                UInt16.Parse(udpPortTextBox.Text);
                return true;
            }
            catch
            {
                return false;
            }

        }
    }
}
