namespace Chanalyzer
{
    partial class PreferencesForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox colorSchemeComboBox;
        private System.Windows.Forms.Label label48;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.ButtonX okButton;
        private DevComponents.DotNetBar.ButtonX cancelButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox promptToSaveCheckBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox udpPortTextBox;
        private System.Windows.Forms.CheckBox useWifiRadioCheckBox;
        private System.Windows.Forms.CheckBox autoListenForNetworkDevicesCheckbox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreferencesForm));
            this.colorSchemeComboBox = new System.Windows.Forms.ComboBox();
            this.label48 = new System.Windows.Forms.Label();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.autoListenForNetworkDevicesCheckbox = new System.Windows.Forms.CheckBox();
            this.useWifiRadioCheckBox = new System.Windows.Forms.CheckBox();
            this.promptToSaveCheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.udpPortTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.okButton = new DevComponents.DotNetBar.ButtonX();
            this.cancelButton = new DevComponents.DotNetBar.ButtonX();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // colorSchemeComboBox
            // 
            this.colorSchemeComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.colorSchemeComboBox.FormattingEnabled = true;
            this.colorSchemeComboBox.Items.AddRange(new object[] {
            resources.GetString("colorSchemeComboBox.Items"),
            resources.GetString("colorSchemeComboBox.Items1")});
            resources.ApplyResources(this.colorSchemeComboBox, "colorSchemeComboBox");
            this.colorSchemeComboBox.Name = "colorSchemeComboBox";
            // 
            // label48
            // 
            resources.ApplyResources(this.label48, "label48");
            this.label48.Name = "label48";
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.Controls.Add(this.autoListenForNetworkDevicesCheckbox);
            this.panelEx1.Controls.Add(this.useWifiRadioCheckBox);
            this.panelEx1.Controls.Add(this.promptToSaveCheckBox);
            this.panelEx1.Controls.Add(this.label1);
            this.panelEx1.Controls.Add(this.udpPortTextBox);
            this.panelEx1.Controls.Add(this.label2);
            this.panelEx1.Controls.Add(this.colorSchemeComboBox);
            this.panelEx1.Controls.Add(this.label48);
            resources.ApplyResources(this.panelEx1, "panelEx1");
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.Color = System.Drawing.Color.FromArgb(242, 242, 242);
            this.panelEx1.Style.BackColor2.Color = System.Drawing.Color.Gainsboro;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            // 
            // autoListenForNetworkDevicesCheckbox
            // 
            resources.ApplyResources(this.autoListenForNetworkDevicesCheckbox, "autoListenForNetworkDevicesCheckbox");
            this.autoListenForNetworkDevicesCheckbox.Name = "autoListenForNetworkDevicesCheckbox";
            this.autoListenForNetworkDevicesCheckbox.UseVisualStyleBackColor = true;
            // 
            // useWifiRadioCheckBox
            // 
            resources.ApplyResources(this.useWifiRadioCheckBox, "useWifiRadioCheckBox");
            this.useWifiRadioCheckBox.Checked = true;
            this.useWifiRadioCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.useWifiRadioCheckBox.Name = "useWifiRadioCheckBox";
            this.useWifiRadioCheckBox.UseVisualStyleBackColor = true;
            // 
            // promptToSaveCheckBox
            // 
            resources.ApplyResources(this.promptToSaveCheckBox, "promptToSaveCheckBox");
            this.promptToSaveCheckBox.Checked = true;
            this.promptToSaveCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.promptToSaveCheckBox.Name = "promptToSaveCheckBox";
            this.promptToSaveCheckBox.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // udpPortTextBox
            // 
            resources.ApplyResources(this.udpPortTextBox, "udpPortTextBox");
            this.udpPortTextBox.Name = "udpPortTextBox";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // okButton
            // 
            this.okButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2000;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2000;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // PreferencesForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(36, 36, 36);
            this.BackgroundImage = Properties.Resources.waves;
            this.ControlBox = false;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.panelEx1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PreferencesForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
