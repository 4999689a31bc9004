namespace Chanalyzer
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openRecordingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openUSBMenuItem;
        private System.Windows.Forms.ToolStripMenuItem iPSocketToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem recentRecordingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem recentRemoteHostsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveRecordingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveEntireRecordingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveTimeFrameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeTabToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem preferencesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem spectralViewVisibleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem topoViewVisibleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem planarViewVisibleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem planarViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem planarCurrentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem planarAverageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem planarMaxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showFrequenciesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showWiFiChannelsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showZigbeeChannelsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem timeBarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem timeClearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hardwareConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reportsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wiFiReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zigbeeReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem indexToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem usersGuideToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem onlineSupportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem onlineSurveyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutChanalyzerToolStripMenuItem;
        private DevComponents.DotNetBar.TabControl tabControl;
        private System.Windows.Forms.Panel startPagePanel;
        private System.Windows.Forms.Label yourOptionsLabel;
        private System.Windows.Forms.LinkLabel openRecordingLabel;
        private System.Windows.Forms.Label openRecordingTextLabel;
        private System.Windows.Forms.LinkLabel plugWiSpyLabel;
        private System.Windows.Forms.Label plugWiSpyTextLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel sampleBLabel;
        private System.Windows.Forms.LinkLabel sampleGLabel;
        private System.Windows.Forms.LinkLabel sampleNLabel;
        private System.Windows.Forms.LinkLabel sampleMicrowaveLabel;
        private System.Windows.Forms.LinkLabel samplePhoneLabel;
        private System.Windows.Forms.LinkLabel sampleBabyMonitorLabel;
        private System.Windows.Forms.Label seekHelpLabel;
        private System.Windows.Forms.Label seekHelpTextLabel;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveImageDialog;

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
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openRecordingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openUSBMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iPSocketToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recentRecordingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recentRemoteHostsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveRecordingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveEntireRecordingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveTimeFrameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeTabToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.preferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spectralViewVisibleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.topoViewVisibleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.planarViewVisibleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.planarViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.planarCurrentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.planarAverageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.planarMaxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showFrequenciesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showWiFiChannelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showZigbeeChannelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timeBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timeClearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hardwareConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wiFiReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zigbeeReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.indexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.usersGuideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineSupportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineSurveyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutChanalyzerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl = new DevComponents.DotNetBar.TabControl();
            this.startPagePanel = new System.Windows.Forms.Panel();
            this.yourOptionsLabel = new System.Windows.Forms.Label();
            this.openRecordingLabel = new System.Windows.Forms.LinkLabel();
            this.openRecordingTextLabel = new System.Windows.Forms.Label();
            this.plugWiSpyLabel = new System.Windows.Forms.LinkLabel();
            this.plugWiSpyTextLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.sampleBLabel = new System.Windows.Forms.LinkLabel();
            this.sampleGLabel = new System.Windows.Forms.LinkLabel();
            this.sampleNLabel = new System.Windows.Forms.LinkLabel();
            this.sampleMicrowaveLabel = new System.Windows.Forms.LinkLabel();
            this.samplePhoneLabel = new System.Windows.Forms.LinkLabel();
            this.sampleBabyMonitorLabel = new System.Windows.Forms.LinkLabel();
            this.seekHelpLabel = new System.Windows.Forms.Label();
            this.seekHelpTextLabel = new System.Windows.Forms.Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveImageDialog = new System.Windows.Forms.SaveFileDialog();
            this.menuStrip.SuspendLayout();
            this.startPagePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.reportsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Name = "menuStrip";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openRecordingToolStripMenuItem,
            this.openUSBMenuItem,
            this.iPSocketToolStripMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.recentRecordingsToolStripMenuItem,
            this.recentRemoteHostsToolStripMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.saveRecordingToolStripMenuItem,
            this.saveImageToolStripMenuItem,
            this.copyImageToolStripMenuItem,
            this.closeTabToolStripMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.preferencesToolStripMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = FormLocalization.mainFormfileToolStripMenuItem;
            this.fileToolStripMenuItem.DropDownOpening += new System.EventHandler(this.UpdateMenus);
            this.openRecordingToolStripMenuItem.Text = FormLocalization.mainFormopenRecordingToolStripMenuItem;
            this.openRecordingToolStripMenuItem.Click += new System.EventHandler(this.openRecordingToolStripMenuItem_Click);
            this.openUSBMenuItem.Enabled = false;
            this.openUSBMenuItem.Text = FormLocalization.mainFormopenUSBMenuItem;
            this.openUSBMenuItem.Click += new System.EventHandler(this.openUSBMenuItem_Click);
            this.iPSocketToolStripMenuItem.Text = FormLocalization.mainFormiPSocketToolStripMenuItem;
            this.iPSocketToolStripMenuItem.Click += new System.EventHandler(this.iPSocketToolStripMenuItem_Click);
            this.recentRecordingsToolStripMenuItem.Text = FormLocalization.mainFormrecentRecordingsToolStripMenuItem;
            this.recentRemoteHostsToolStripMenuItem.Text = FormLocalization.mainFormrecentRemoteHostsToolStripMenuItem;
            this.saveRecordingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveEntireRecordingToolStripMenuItem,
            this.saveTimeFrameToolStripMenuItem});
            this.saveRecordingToolStripMenuItem.Text = FormLocalization.mainFormsaveRecordingToolStripMenuItem;
            this.saveEntireRecordingToolStripMenuItem.Text = FormLocalization.mainFormsaveEntireRecordingToolStripMenuItem;
            this.saveEntireRecordingToolStripMenuItem.Click += new System.EventHandler(this.saveEntireRecordingToolStripMenuItem_Click);
            this.saveTimeFrameToolStripMenuItem.Text = FormLocalization.mainFormsaveTimeFrameToolStripMenuItem;
            this.saveTimeFrameToolStripMenuItem.Click += new System.EventHandler(this.saveTimeFrameToolStripMenuItem_Click);
            this.saveImageToolStripMenuItem.Text = FormLocalization.mainFormsaveImageToolStripMenuItem;
            this.saveImageToolStripMenuItem.Click += new System.EventHandler(this.saveImageToolStripMenuItem_Click);
            this.copyImageToolStripMenuItem.Text = FormLocalization.mainFormcopyImageToolStripMenuItem;
            this.copyImageToolStripMenuItem.Click += new System.EventHandler(this.copyImageToolStripMenuItem_Click);
            this.closeTabToolStripMenuItem.Text = FormLocalization.mainFormcloseTabToolStripMenuItem;
            this.closeTabToolStripMenuItem.Click += new System.EventHandler(this.closeTabToolStripMenuItem_Click);
            this.preferencesToolStripMenuItem.Text = FormLocalization.mainFormpreferencesToolStripMenuItem;
            this.preferencesToolStripMenuItem.Click += new System.EventHandler(this.preferencesToolStripMenuItem_Click);
            this.exitToolStripMenuItem.Text = FormLocalization.mainFormexitToolStripMenuItem;
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.spectralViewVisibleToolStripMenuItem,
            this.topoViewVisibleToolStripMenuItem,
            this.planarViewVisibleToolStripMenuItem,
            this.planarViewToolStripMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.showFrequenciesToolStripMenuItem,
            this.showWiFiChannelsToolStripMenuItem,
            this.showZigbeeChannelsToolStripMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.timeBarToolStripMenuItem,
            this.timeClearToolStripMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.hardwareConfigurationToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Text = FormLocalization.mainFormviewToolStripMenuItem;
            this.viewToolStripMenuItem.DropDownOpening += new System.EventHandler(this.UpdateMenus);
            this.spectralViewVisibleToolStripMenuItem.Text = FormLocalization.mainFormspectralViewVisibleToolStripMenuItem;
            this.spectralViewVisibleToolStripMenuItem.Click += new System.EventHandler(this.spectralViewVisibleToolStripMenuItem_Click);
            this.topoViewVisibleToolStripMenuItem.Text = FormLocalization.mainFormtopoViewVisibleToolStripMenuItem;
            this.topoViewVisibleToolStripMenuItem.Click += new System.EventHandler(this.topoViewVisibleToolStripMenuItem_Click);
            this.planarViewVisibleToolStripMenuItem.Text = FormLocalization.mainFormplanarViewVisibleToolStripMenuItem;
            this.planarViewVisibleToolStripMenuItem.Click += new System.EventHandler(this.planarViewVisibleToolStripMenuItem_Click);
            this.planarViewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.planarCurrentToolStripMenuItem,
            this.planarAverageToolStripMenuItem,
            this.planarMaxToolStripMenuItem});
            this.planarViewToolStripMenuItem.Text = FormLocalization.MainFormPlanarView;
            this.planarCurrentToolStripMenuItem.Text = FormLocalization.MainFormPlanarViewCurrent;
            this.planarCurrentToolStripMenuItem.Click += new System.EventHandler(this.planarCurrentToolStripMenuItem_Click);
            this.planarAverageToolStripMenuItem.Text = FormLocalization.MainFormPlanarViewAverage;
            this.planarAverageToolStripMenuItem.Click += new System.EventHandler(this.planarAverageToolStripMenuItem_Click);
            this.planarMaxToolStripMenuItem.Text = FormLocalization.MainFormPlanarViewMax;
            this.planarMaxToolStripMenuItem.Click += new System.EventHandler(this.planarMaxToolStripMenuItem_Click);
            this.showFrequenciesToolStripMenuItem.Tag = DataViewer.XAxisType.Frequency;
            this.showFrequenciesToolStripMenuItem.Text = FormLocalization.mainFormshowFrequenciesToolStripMenuItem;
            this.showFrequenciesToolStripMenuItem.Click += new System.EventHandler(this.xAxisToolStripMenuItem_Click);
            this.showWiFiChannelsToolStripMenuItem.Tag = DataViewer.XAxisType.Wifi;
            this.showWiFiChannelsToolStripMenuItem.Text = FormLocalization.mainFormshowWiFiChannelsToolStripMenuItem;
            this.showWiFiChannelsToolStripMenuItem.Click += new System.EventHandler(this.xAxisToolStripMenuItem_Click);
            this.showZigbeeChannelsToolStripMenuItem.Tag = DataViewer.XAxisType.Zigbee;
            this.showZigbeeChannelsToolStripMenuItem.Text = FormLocalization.mainFormshowZigbeeChannelsToolStripMenuItem;
            this.showZigbeeChannelsToolStripMenuItem.Click += new System.EventHandler(this.xAxisToolStripMenuItem_Click);
            this.timeBarToolStripMenuItem.Text = FormLocalization.MainFormTimeBar;
            this.timeBarToolStripMenuItem.Click += new System.EventHandler(this.timeBarToolStripMenuItem_Click);
            this.timeClearToolStripMenuItem.Text = FormLocalization.MainFormTimeClear;
            this.timeClearToolStripMenuItem.Click += new System.EventHandler(this.timeClearToolStripMenuItem_Click);
            // The bands, by the names SweepSettingsFactory gives them.
            this.hardwareConfigurationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            new System.Windows.Forms.ToolStripMenuItem("862-870 MHz SRD Band", null, this.hardwareConfigurationItem_Click) { Tag = ApplicationController.HardwareConfigurations.Ism850Band },
            new System.Windows.Forms.ToolStripMenuItem("902-928 MHz ISM Band", null, this.hardwareConfigurationItem_Click) { Tag = ApplicationController.HardwareConfigurations.Ism915Band },
            new System.Windows.Forms.ToolStripMenuItem("2.4 GHz ISM Band", null, this.hardwareConfigurationItem_Click) { Tag = ApplicationController.HardwareConfigurations.Ism24Band },
            new System.Windows.Forms.ToolStripMenuItem("Full 5 GHz Band", null, this.hardwareConfigurationItem_Click) { Tag = ApplicationController.HardwareConfigurations.Ism5Band },
            new System.Windows.Forms.ToolStripMenuItem("UNII-1 Band", null, this.hardwareConfigurationItem_Click) { Tag = ApplicationController.HardwareConfigurations.Uni1Band },
            new System.Windows.Forms.ToolStripMenuItem("UNII-2 Band", null, this.hardwareConfigurationItem_Click) { Tag = ApplicationController.HardwareConfigurations.Uni2Band },
            new System.Windows.Forms.ToolStripMenuItem("UNII-3 Band", null, this.hardwareConfigurationItem_Click) { Tag = ApplicationController.HardwareConfigurations.Uni3Band }});
            this.hardwareConfigurationToolStripMenuItem.Text = FormLocalization.mainFormhardwareConfigurationToolStripMenuItem;
            // 
            // reportsToolStripMenuItem
            // 
            this.reportsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.wiFiReportToolStripMenuItem,
            this.zigbeeReportToolStripMenuItem});
            this.reportsToolStripMenuItem.Name = "reportsToolStripMenuItem";
            this.reportsToolStripMenuItem.Text = FormLocalization.mainFormreportsToolStripMenuItem;
            this.reportsToolStripMenuItem.DropDownOpening += new System.EventHandler(this.UpdateMenus);
            this.wiFiReportToolStripMenuItem.Text = FormLocalization.MainFormwiFiReportToolStripMenuItem;
            this.wiFiReportToolStripMenuItem.Click += new System.EventHandler(this.wiFiReportToolStripMenuItem_Click);
            this.zigbeeReportToolStripMenuItem.Text = FormLocalization.mainFormzigbeeReportToolStripMenuItem;
            this.zigbeeReportToolStripMenuItem.Click += new System.EventHandler(this.zigbeeReportToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            // Nothing names the help file or the support page, so the index, user's guide and online support stay disabled.
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.indexToolStripMenuItem,
            this.usersGuideToolStripMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.onlineSupportToolStripMenuItem,
            this.onlineSurveyToolStripMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.aboutChanalyzerToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = FormLocalization.mainFormhelpToolStripMenuItem;
            this.indexToolStripMenuItem.Enabled = false;
            this.indexToolStripMenuItem.Text = FormLocalization.mainFormindexToolStripMenuItem;
            this.usersGuideToolStripMenuItem.Enabled = false;
            this.usersGuideToolStripMenuItem.Text = FormLocalization.mainFormusersGuideToolStripMenuItem;
            this.onlineSupportToolStripMenuItem.Enabled = false;
            this.onlineSupportToolStripMenuItem.Text = FormLocalization.mainFormonlineSupportToolStripMenuItem;
            this.onlineSurveyToolStripMenuItem.Text = FormLocalization.mainFormonlineSurveyToolStripMenuItem;
            this.onlineSurveyToolStripMenuItem.Click += new System.EventHandler(this.onlineSurveyToolStripMenuItem_Click);
            this.aboutChanalyzerToolStripMenuItem.Text = FormLocalization.mainFormaboutChanalyzerToolStripMenuItem;
            this.aboutChanalyzerToolStripMenuItem.Click += new System.EventHandler(this.aboutChanalyzerToolStripMenuItem_Click);
            // 
            // tabControl
            // 
            this.tabControl.BackColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 24);
            this.tabControl.Size = new System.Drawing.Size(900, 726);
            this.tabControl.Name = "tabControl";
            this.tabControl.Visible = false;
            // 
            // startPagePanel
            // 
            this.startPagePanel.AutoScroll = true;
            this.startPagePanel.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.startPagePanel.Controls.Add(this.yourOptionsLabel);
            this.startPagePanel.Controls.Add(this.openRecordingLabel);
            this.startPagePanel.Controls.Add(this.openRecordingTextLabel);
            this.startPagePanel.Controls.Add(this.plugWiSpyLabel);
            this.startPagePanel.Controls.Add(this.plugWiSpyTextLabel);
            this.startPagePanel.Controls.Add(this.label1);
            this.startPagePanel.Controls.Add(this.sampleBLabel);
            this.startPagePanel.Controls.Add(this.sampleGLabel);
            this.startPagePanel.Controls.Add(this.sampleNLabel);
            this.startPagePanel.Controls.Add(this.sampleMicrowaveLabel);
            this.startPagePanel.Controls.Add(this.samplePhoneLabel);
            this.startPagePanel.Controls.Add(this.sampleBabyMonitorLabel);
            this.startPagePanel.Controls.Add(this.seekHelpLabel);
            this.startPagePanel.Controls.Add(this.seekHelpTextLabel);
            this.startPagePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.startPagePanel.ForeColor = System.Drawing.Color.Gainsboro;
            this.startPagePanel.Name = "startPagePanel";
            // 
            // yourOptionsLabel
            // 
            this.yourOptionsLabel.AutoSize = true;
            this.yourOptionsLabel.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold);
            this.yourOptionsLabel.Location = new System.Drawing.Point(40, 30);
            this.yourOptionsLabel.Text = FormLocalization.mainFormyourOptionsLabel;
            // 
            // openRecordingLabel, plugWiSpyLabel, label1, seekHelpLabel: the headings
            // 
            this.openRecordingLabel.AutoSize = true;
            this.openRecordingLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.openRecordingLabel.LinkColor = System.Drawing.Color.FromArgb(255, 153, 0);
            this.openRecordingLabel.Location = new System.Drawing.Point(60, 85);
            this.openRecordingLabel.Text = FormLocalization.mainFormopenRecordingLabel;
            this.openRecordingLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.openRecordingLabel_LinkClicked);
            this.plugWiSpyLabel.AutoSize = true;
            this.plugWiSpyLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.plugWiSpyLabel.LinkColor = System.Drawing.Color.FromArgb(255, 153, 0);
            this.plugWiSpyLabel.Location = new System.Drawing.Point(60, 155);
            this.plugWiSpyLabel.Text = FormLocalization.mainFormplugWiSpyLabel;
            this.plugWiSpyLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.plugWiSpyLabel_LinkClicked);
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(60, 225);
            this.label1.Text = FormLocalization.mainFormlabel1;
            this.seekHelpLabel.AutoSize = true;
            this.seekHelpLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.seekHelpLabel.Location = new System.Drawing.Point(60, 395);
            this.seekHelpLabel.Text = FormLocalization.mainFormseekHelpLabel;
            // 
            // openRecordingTextLabel, plugWiSpyTextLabel, seekHelpTextLabel
            // 
            this.openRecordingTextLabel.Font = new System.Drawing.Font("Tahoma", 9F);
            this.openRecordingTextLabel.Location = new System.Drawing.Point(62, 110);
            this.openRecordingTextLabel.Size = new System.Drawing.Size(600, 34);
            this.openRecordingTextLabel.Text = FormLocalization.mainFormopenRecordingTextLabel;
            this.plugWiSpyTextLabel.Font = new System.Drawing.Font("Tahoma", 9F);
            this.plugWiSpyTextLabel.Location = new System.Drawing.Point(62, 180);
            this.plugWiSpyTextLabel.Size = new System.Drawing.Size(600, 34);
            this.plugWiSpyTextLabel.Text = FormLocalization.mainFormplugWiSpyTextLabel;
            this.seekHelpTextLabel.Font = new System.Drawing.Font("Tahoma", 9F);
            this.seekHelpTextLabel.Location = new System.Drawing.Point(62, 420);
            this.seekHelpTextLabel.Size = new System.Drawing.Size(600, 34);
            this.seekHelpTextLabel.Text = FormLocalization.mainFormseekHelpTextLabel;
            // 
            // sample recordings: Tag holds the file name in the Recordings folder beside the program
            // 
            this.sampleBLabel.Tag = "802.11b.wsr";
            this.sampleBLabel.Text = FormLocalization.mainFormsampleBLabel;
            this.sampleGLabel.Tag = "802.11g.wsr";
            this.sampleGLabel.Text = FormLocalization.mainFormsampleGLabel;
            this.sampleNLabel.Tag = "802.11n.wsr";
            this.sampleNLabel.Text = FormLocalization.mainFormsampleNLabel;
            this.sampleMicrowaveLabel.Tag = "Microwave.wsr";
            this.sampleMicrowaveLabel.Text = FormLocalization.mainFormsampleMicrowaveLabel;
            this.samplePhoneLabel.Tag = "Cordless Phone.wsr";
            this.samplePhoneLabel.Text = FormLocalization.mainFormsamplePhoneLabel;
            this.sampleBabyMonitorLabel.Tag = "Baby Monitor.wsr";
            this.sampleBabyMonitorLabel.Text = FormLocalization.mainFormsampleBabyMonitorLabel;
            System.Windows.Forms.LinkLabel[] samples = new System.Windows.Forms.LinkLabel[] {
                this.sampleBLabel, this.sampleGLabel, this.sampleNLabel,
                this.sampleMicrowaveLabel, this.samplePhoneLabel, this.sampleBabyMonitorLabel };
            for (int i = 0; i < samples.Length; i++)
            {
                samples[i].AutoSize = true;
                samples[i].Font = new System.Drawing.Font("Tahoma", 9F);
                samples[i].LinkColor = System.Drawing.Color.FromArgb(255, 153, 0);
                samples[i].Location = new System.Drawing.Point(80 + 220 * (i / 3), 255 + 25 * (i % 3));
                samples[i].LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.sampleLabel_LinkClicked);
            }
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "wsr";
            this.openFileDialog.Filter = "Wi-Spy Recordings (*.wsr)|*.wsr";
            // 
            // saveImageDialog: ViewerTab.SaveImage picks the format from the extension
            // 
            this.saveImageDialog.DefaultExt = "png";
            this.saveImageDialog.Filter = "PNG (*.png)|*.png|Bitmap (*.bmp)|*.bmp|GIF (*.gif)|*.gif|JPEG (*.jpg)|*.jpg|TIFF (*.tif)|*.tif";
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(900, 750);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.startPagePanel);
            this.Controls.Add(this.menuStrip);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.Text = "Chanalyzer";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.startPagePanel.ResumeLayout(false);
            this.startPagePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
