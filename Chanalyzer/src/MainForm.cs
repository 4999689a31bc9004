/*
 * Hosts one ViewerTab per opened recording or device view, and shows a start page in place of the
 * tab control whenever no tab exists. An ApplicationController created in the constructor does the
 * opening, closing and device work, and calls back into the window through the IApplicationShell
 * members, which move themselves onto the window's thread with a blocking Invoke. On load the
 * controller either listens for remote devices or starts monitoring, and a file asked for earlier
 * is opened then. Recent recordings and recent network servers are kept in settings as
 * newest-first lists and shown through fixed sets of menu items built once in the constructor.
 * Closing the window closes each tab through the controller; only when no tab remains are the
 * window placement and preferences saved and the controller disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using RalnoVan.Core.IO;
using RalnoVan.WiSpy;

using Chanalyzer.Properties;

namespace Chanalyzer
{
    /// <summary>
    /// The main window: a tab for each open recording or device, the menus, and the start page
    /// while no tab is open. The controller calls the IApplicationShell members from device and
    /// file threads too, so they run themselves on the window's thread.
    /// </summary>
    public partial class MainForm : Form, IApplicationShell
    {
        /// <summary>
        /// Created last in the constructor, used by every command, and disposed only after a
        /// successful close in OnFormClosing.
        /// </summary>
        private ApplicationController _controller;
        /// <summary>
        /// A recording asked for before the window had a handle; it is opened when the window loads.
        /// </summary>
        private string _fileToOpen;
        /// <summary>
        /// One item per recent-file slot; each item's Text is the full path, which the click
        /// handler opens as it stands.
        /// </summary>
        private ToolStripMenuItem[] _recentFileMenuItems = new ToolStripMenuItem[Preferences.NUM_RECENT_FILES];
        /// <summary>
        /// The servers last registered by address, in the settings RecentEndPoint0-3.
        /// </summary>
        private ToolStripMenuItem[] _recentHostMenuItems = new ToolStripMenuItem[4];
        /// <summary>
        /// Whether the controller listens for remote devices, so servers connect as they register.
        /// </summary>
        private bool _listening;

        public MainForm()
        {
            InitializeComponent();
            // The items are built once; later updates change only their text and availability,
            // never how many there are.
            for (int i = 0; i < Preferences.NUM_RECENT_FILES; i++)
            {
                _recentFileMenuItems[i] = new ToolStripMenuItem(string.Empty, null, recentFileMenuItem_Click);
                recentRecordingsToolStripMenuItem.DropDownItems.Add(_recentFileMenuItems[i]);
            }
            for (int i = 0; i < _recentHostMenuItems.Length; i++)
            {
                _recentHostMenuItems[i] = new ToolStripMenuItem(string.Empty, null, recentHostMenuItem_Click);
                // The slot index is kept in Tag, so a click reads that slot's address and port
                // from settings at click time rather than parsing the item text.
                _recentHostMenuItems[i].Tag = i;
                recentRemoteHostsToolStripMenuItem.DropDownItems.Add(_recentHostMenuItems[i]);
            }

            // Preferences are loaded before the recent lists are drawn, since UpdateRecentFiles
            // reads Preferences.RecentFiles.
            Preferences.LoadConfig();
            // The cutoff is now minus CleanUpTempInterval days; with an interval of 7, the cutoff
            // is one week ago.
            Cleanup.DeleteOldFiles(DateTime.Now.AddDays(-Settings.Default.CleanUpTempInterval));
            Settings.Default.NumUses++;

            // Manual start position makes the saved Location take effect instead of the system
            // placement.
            StartPosition = FormStartPosition.Manual;
            Location = Settings.Default.WindowLocation;
            Size = Settings.Default.WindowSize;
            // Never Minimized on a later start, because OnFormClosing stores Normal in place of
            // Minimized.
            WindowState = Settings.Default.WindowState;

            UpdateRecentFiles();
            UpdateRecentHosts();
            // The controller gets this window as its shell; calls to OpenRecording before the
            // handle exists only store the file name.
            _controller = new ApplicationController(this);
        }

        /// <summary>
        /// Opens a recording in a new tab. Before the window has a handle (Program calls this
        /// before Application.Run) the file is kept and opened when the window loads.
        /// </summary>
        public void OpenRecording(string fileName)
        {
            if (!IsHandleCreated)
            {
                _fileToOpen = fileName;
                return;
            }
            _controller.OpenFile(fileName);
        }

        #region IApplicationShell

        public bool UsbMenuEnable
        {
            get { return openUSBMenuItem.Enabled; }
            set
            {
                // Called from another thread, the setter re-enters itself on the window's thread
                // and returns, so the menu item is changed once and only on its own thread.
                if (InvokeRequired)
                {
                    Invoke((MethodInvoker)delegate { UsbMenuEnable = value; });
                    return;
                }
                openUSBMenuItem.Enabled = value;
            }
        }

        public IEnumerable<IDataView> Views
        {
            get
            {
                // A new list is returned so callers may close views while looping; OnFormClosing
                // does just that while tabs are being removed.
                List<IDataView> views = new List<IDataView>();
                // Every tab is cast to ViewerTab, the only kind OpenView adds.
                foreach (ViewerTab tab in tabControl.Tabs)
                {
                    views.Add(tab);
                }
                return views;
            }
        }

        /// <summary>
        /// A file that cannot be shown (missing, not a recording) gives an error message and no tab.
        /// </summary>
        public void OpenView(IFile dataFile, string description, string configName)
        {
            // The controller stays subscribed to the shared file manager after the window closed.
            if (IsDisposed)
            {
                return;
            }
            // Invoke blocks the calling thread until the tab has been added or the error shown.
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)delegate { OpenView(dataFile, description, configName); });
                return;
            }

            ViewerTab tab;
            try
            {
                tab = new ViewerTab(dataFile.FullName, dataFile.FileType, description, configName, _controller);
            }
            catch (Exception e)
            {
                // The localized prefix is followed by the exception message and, on the next line,
                // the file's path.
                ShowErrorMessage(Localizer.GetString("Exception") + "{0}\r\n{1}", e.Message, dataFile.FullName);
                return;
            }
            // The tab control is shown first, so the viewer is laid out at its size.
            tabControl.Visible = true;
            // Added and selected before UpdateStartPage runs, so the count it checks already
            // includes the new tab.
            tabControl.Tabs.Add(tab);
            tabControl.SelectedTab = tab;
            UpdateStartPage();
            // Device views are not added to the recent list; only recordings are.
            if (dataFile.FileType == FileType.Recording)
            {
                AddRecentFile(dataFile.FullName);
            }
        }

        public void CloseView(IDataView dataView, bool allowCancel)
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)delegate { CloseView(dataView, allowCancel); });
                return;
            }

            ViewerTab tab = (ViewerTab)dataView;
            // The prompt appears only when the caller allows cancelling, the tab holds an unsaved
            // recording and the user has not turned the prompt off.
            if (allowCancel && tab.UnsavedRecording && Settings.Default.PromptToSaveRecording)
            {
                // Yes saves the entire recording and then closes, No closes without saving, and
                // Cancel leaves the tab open; OnFormClosing sees the open tab and keeps the
                // window.
                switch (MessageBox.Show(this, tab.Text.Trim(), saveRecordingToolStripMenuItem.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                {
                    case DialogResult.Cancel:
                        return;
                    case DialogResult.Yes:
                        tab.SaveRecording(true);
                        break;
                }
            }
            // The tab closes itself before it leaves the tab control, and the start page returns
            // once the last tab is gone.
            tab.Close();
            tabControl.Tabs.Remove(tab);
            UpdateStartPage();
        }

        public List<Device> ShowDeviceForm()
        {
            if (InvokeRequired)
            {
                // Invoke returns object, so the list chosen on the window's thread is cast back
                // for the calling thread.
                return (List<Device>)Invoke(new Func<List<Device>>(ShowDeviceForm));
            }
            using (DeviceOpenForm form = new DeviceOpenForm())
            {
                // Null means the user cancelled; SelectedDevices is read before the form is
                // disposed.
                return form.ShowDialog(this) == DialogResult.OK ? form.SelectedDevices : null;
            }
        }

        public void ShowUpgradeNotice()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(ShowUpgradeNotice));
                return;
            }
            MessageBox.Show(this, FormLocalization.mainFormUpgradePanellabel5 + "\r\n\r\n" + FormLocalization.mainFormUpgradePanellabel6,
                FormLocalization.mainFormUpgradePanelupgradeDownloadLabel, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void ShowErrorMessage(string message, params object[] args)
        {
            // The message box must be owned by the window's thread, so calls from device or file
            // threads wait here until it is dismissed.
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)delegate { ShowErrorMessage(message, args); });
                return;
            }
            // Callers also hand in messages they formatted already, which may hold braces.
            MessageBox.Show(this, args.Length > 0 ? string.Format(message, args) : message,
                Localizer.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        #region Window events

        protected override void OnLoad(EventArgs e)
        {
            // The base handler raises Load first, and then the start page is shown or hidden for
            // the current tab count.
            base.OnLoad(e);
            UpdateStartPage();
            // Listening for remote devices starts the monitoring as well.
            if (Settings.Default.AutoListenForNetworkDevices)
            {
                _controller.ListenForRemoteDevices();
                // Recorded so that RegisterServer does not start listening a second time.
                _listening = true;
            }
            else
            {
                _controller.StartMonitoring();
            }
            // The handle now exists, so OpenRecording hands the stored file to the controller
            // instead of storing it again.
            if (_fileToOpen != null)
            {
                OpenRecording(_fileToOpen);
                _fileToOpen = null;
            }
        }

        /// <summary>
        /// Every tab is closed as the user would close it, so live recordings may be saved and notes
        /// go back into their recordings. Cancelling a save prompt keeps the window open.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // The selected tab's view choices are written to preferences before the tabs go, so
            // the next start opens with the same layout.
            if (CurrentTab != null)
            {
                CurrentTab.TabViewToPrefs();
            }
            // Views returns a copy, so tabs removed during the loop do not disturb it.
            foreach (IDataView view in Views)
            {
                _controller.CloseViewCommand(view);
            }
            // A tab that is still present keeps the window open and skips saving settings and
            // disposing the controller.
            if (tabControl.Tabs.Count > 0)
            {
                e.Cancel = true;
                return;
            }

            // A minimized window is stored as Normal so the next start is visible.
            Settings.Default.WindowState = WindowState == FormWindowState.Minimized ? FormWindowState.Normal : WindowState;
            // RestoreBounds keeps the normal-state size when closing maximized, so restoring from
            // maximized on the next start gives a sensible window.
            Rectangle bounds = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
            Settings.Default.WindowLocation = bounds.Location;
            Settings.Default.WindowSize = bounds.Size;
            Preferences.SaveConfig();
            // Disposed last, once settings are saved and no view is left.
            _controller.Dispose();
        }

        /// <summary>
        /// A later launch hands its file argument over in WM_COPYDATA (see Program.Main): dwData 1,
        /// a null-terminated path.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == (int)Messages.WM_COPYDATA)
            {
                CopyDataStruct cds = (CopyDataStruct)m.GetLParam(typeof(CopyDataStruct));
                // Other dwData values are ignored, and base.WndProc still handles every message,
                // this one included.
                if (cds.dwData == (IntPtr)1)
                {
                    // PtrToStringAuto reads characters up to the terminating null.
                    OpenRecording(Marshal.PtrToStringAuto(cds.lpData));
                }
            }
            base.WndProc(ref m);
        }

        #endregion

        private ViewerTab CurrentTab
        {
            get { return tabControl.SelectedTab as ViewerTab; }
        }

        private void UpdateStartPage()
        {
            // The start page is visible exactly when the tab count is zero, and the tab control is
            // visible otherwise.
            startPagePanel.Visible = tabControl.Tabs.Count == 0;
            tabControl.Visible = !startPagePanel.Visible;
        }

        /// <summary>
        /// The newest first; a file already listed moves to the top.
        /// </summary>
        private void AddRecentFile(string fileName)
        {
            // Paths are compared without regard to case, so the same file spelled differently
            // moves instead of being listed twice.
            int index = Array.FindIndex(Preferences.RecentFiles, delegate(string f) { return string.Equals(f, fileName, StringComparison.OrdinalIgnoreCase); });
            if (index < 0)
            {
                // A new file takes the last slot's place in the shift, so the oldest entry drops
                // off.
                index = Preferences.NUM_RECENT_FILES - 1;
            }
            // The shift moves slots 0 to index-1 down by one. For example, with [A, B, C, D] and C
            // found at 2, the list becomes [A, A, B, D] and then [C, A, B, D]. Array.Copy handles
            // the overlapping range correctly, and a file already at slot 0 copies nothing.
            Array.Copy(Preferences.RecentFiles, 0, Preferences.RecentFiles, 1, index);
            Preferences.RecentFiles[0] = fileName;
            UpdateRecentFiles();
        }

        private void UpdateRecentFiles()
        {
            bool any = false;
            for (int i = 0; i < Preferences.NUM_RECENT_FILES; i++)
            {
                // Unused slots hold the setting's default, "Unknown".
                _recentFileMenuItems[i].Text = Preferences.RecentFiles[i];
                // Entries whose file no longer exists, and the default slots, are hidden but kept
                // in the list.
                _recentFileMenuItems[i].Available = File.Exists(Preferences.RecentFiles[i]);
                any |= _recentFileMenuItems[i].Available;
            }
            // The submenu is disabled when no listed file exists.
            recentRecordingsToolStripMenuItem.Enabled = any;
        }

        private static object RecentHost(int slot, string part)
        {
            // The setting name is built from its parts, for example slot 2 and "Port" gives
            // RecentEndPoint2Port; callers cast the returned object to its type.
            return Settings.Default["RecentEndPoint" + slot + part];
        }

        /// <summary>
        /// The newest first, like the recent files.
        /// </summary>
        private void AddRecentHost(string address, int port)
        {
            int index = 0;
            // The search stops at the last slot. A new server ends at index 3, so the shift drops
            // slot 3; a server found at slot 1 leaves index 1.
            while (index < _recentHostMenuItems.Length - 1 && !(address == (string)RecentHost(index, "Address") && port == (int)RecentHost(index, "Port")))
            {
                index++;
            }
            // Copying downward from the highest slot reads each slot before it is overwritten, and
            // the address, port and time move together.
            for (; index > 0; index--)
            {
                foreach (string part in new string[] { "Address", "Port", "Time" })
                {
                    Settings.Default["RecentEndPoint" + index + part] = RecentHost(index - 1, part);
                }
            }
            Settings.Default.RecentEndPoint0Address = address;
            Settings.Default.RecentEndPoint0Port = port;
            // The time is stored with the entry but is not shown in the menu.
            Settings.Default.RecentEndPoint0Time = DateTime.Now;
            UpdateRecentHosts();
        }

        private void UpdateRecentHosts()
        {
            bool any = false;
            for (int i = 0; i < _recentHostMenuItems.Length; i++)
            {
                // Unused slots hold the settings' defaults, port 0.
                _recentHostMenuItems[i].Text = RecentHost(i, "Address") + ":" + RecentHost(i, "Port");
                // Slots whose port is 0 are hidden.
                _recentHostMenuItems[i].Available = (int)RecentHost(i, "Port") != 0;
                any |= _recentHostMenuItems[i].Available;
            }
            recentRemoteHostsToolStripMenuItem.Enabled = any;
        }

        /// <summary>
        /// Its analyzers open in tabs; a server that cannot be reached gives an error message.
        /// </summary>
        private void RegisterServer(string address, int port)
        {
            try
            {
                // Listening starts once, before the first registration, when it was not already
                // started on load.
                if (!_listening)
                {
                    _controller.ListenForRemoteDevices();
                    _listening = true;
                }
                // IPAddress.Parse accepts only a numeric address; a host name throws here and ends
                // up in the error message below.
                _controller.RegisterServer(new ServerInfo(new IPEndPoint(IPAddress.Parse(address), port)));
            }
            catch (Exception e)
            {
                ShowErrorMessage(Localizer.GetString("Exception") + "{0}\r\n{1}", e.Message, address + ":" + port);
                return;
            }
            // Reached only after a successful registration, so failed servers do not enter the
            // recent list.
            AddRecentHost(address, port);
        }

        /// <summary>
        /// Enables and checks the menu items from the selected tab when a menu opens.
        /// </summary>
        private void UpdateMenus(object sender, EventArgs e)
        {
            ViewerTab tab = CurrentTab;
            bool open = tab != null;
            saveRecordingToolStripMenuItem.Enabled = open;
            saveImageToolStripMenuItem.Enabled = open;
            copyImageToolStripMenuItem.Enabled = open;
            closeTabToolStripMenuItem.Enabled = open;
            foreach (ToolStripItem item in viewToolStripMenuItem.DropDownItems)
            {
                item.Enabled = open;
            }
            // The && short-circuits, so tab.Viewer is read only when a tab exists.
            wiFiReportToolStripMenuItem.Enabled = open && tab.Viewer.WifiInView;
            zigbeeReportToolStripMenuItem.Enabled = open && tab.Viewer.ZigbeeInView;
            if (!open)
            {
                return;
            }
            spectralViewVisibleToolStripMenuItem.Checked = tab.SpectralViewVisible;
            topoViewVisibleToolStripMenuItem.Checked = tab.TopoViewVisible;
            planarViewVisibleToolStripMenuItem.Checked = tab.PlanarViewVisible;
            planarCurrentToolStripMenuItem.Checked = tab.PlanarDisplayCurrent;
            planarAverageToolStripMenuItem.Checked = tab.PlanarDisplayAverage;
            planarMaxToolStripMenuItem.Checked = tab.PlanarDisplayMaximum;
            showFrequenciesToolStripMenuItem.Checked = tab.XAxisLabel == DataViewer.XAxisType.Frequency;
            showWiFiChannelsToolStripMenuItem.Checked = tab.XAxisLabel == DataViewer.XAxisType.Wifi;
            showZigbeeChannelsToolStripMenuItem.Checked = tab.XAxisLabel == DataViewer.XAxisType.Zigbee;
            // The view, axis and trace items show the selected tab's own state, not the saved
            // settings.
            timeBarToolStripMenuItem.Checked = tab.TimeFrameLocked;
            // Only a live, configurable device has a hardware configuration.
            hardwareConfigurationToolStripMenuItem.Enabled = tab.SweepSettings != null;
            foreach (ToolStripItem item in hardwareConfigurationToolStripMenuItem.DropDownItems)
            {
                // Each submenu item's Tag holds a HardwareConfigurations value, and the controller
                // decides per item for this tab's file name.
                item.Enabled = _controller.CanConfigureHardware(tab.FileName, (ApplicationController.HardwareConfigurations)item.Tag);
            }
        }

        #region File menu

        private void openRecordingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog starts in the recordings folder; the chosen file goes through
            // OpenRecording like any other.
            openFileDialog.InitialDirectory = Settings.Default.RecordingsFolder;
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                OpenRecording(openFileDialog.FileName);
            }
        }

        private void openUSBMenuItem_Click(object sender, EventArgs e)
        {
            _controller.OpenDeviceCommand();
        }

        private void iPSocketToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (NetworkForm form = new NetworkForm())
            {
                // The dialog is filled in with the newest recent server.
                form.Address = Settings.Default.RecentEndPoint0Address;
                form.Port = Settings.Default.RecentEndPoint0Port;
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    RegisterServer(form.Address, form.Port);
                }
            }
        }

        private void recentHostMenuItem_Click(object sender, EventArgs e)
        {
            int slot = (int)((ToolStripItem)sender).Tag;
            // The server is registered again from the stored address and port, which also moves it
            // to the top of the list.
            RegisterServer((string)RecentHost(slot, "Address"), (int)RecentHost(slot, "Port"));
        }

        private void recentFileMenuItem_Click(object sender, EventArgs e)
        {
            OpenRecording(((ToolStripItem)sender).Text);
        }

        private void saveEntireRecordingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // True saves the entire recording; the time-frame handler below passes false.
            CurrentTab.SaveRecording(true);
        }

        private void saveTimeFrameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurrentTab.SaveRecording(false);
        }

        private void saveImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveImageDialog.InitialDirectory = Settings.Default.ImagesFolder;
            // Cleared so the previous image's name is not offered again.
            saveImageDialog.FileName = string.Empty;
            if (saveImageDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The chosen folder is remembered as the next starting folder.
                Settings.Default.ImagesFolder = Path.GetDirectoryName(saveImageDialog.FileName);
                CurrentTab.SaveImage(saveImageDialog.FileName);
            }
        }

        private void copyImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurrentTab.CopyImage();
        }

        private void closeTabToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Goes through the controller, the same path that OnFormClosing uses for each tab.
            _controller.CloseViewCommand(CurrentTab);
        }

        private void preferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (PreferencesForm form = new PreferencesForm())
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    Settings.Default.ColorScheme = form.ColorScheme;
                    Settings.Default.AutoListenForNetworkDevices = form.AutoListenForRemoteDevices;
                    Settings.Default.UseWifiRadio = form.UseWifiRadio;
                    Settings.Default.PromptToSaveRecording = form.PromptToSave;
                    Settings.Default.BroadcastPort = form.BroadcastPort;
                    // The settings are saved first, and then every open tab applies them to its
                    // view.
                    Preferences.SaveConfig();
                    foreach (ViewerTab tab in tabControl.Tabs)
                    {
                        tab.PrefsToTabView();
                    }
                }
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region View and Reports menus

        // The view choices also become the settings, so the next tab opens the same way.

        private void spectralViewVisibleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurrentTab.SpectralViewVisible = !CurrentTab.SpectralViewVisible;
            CurrentTab.TabViewToPrefs();
        }

        private void topoViewVisibleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurrentTab.TopoViewVisible = !CurrentTab.TopoViewVisible;
            CurrentTab.TabViewToPrefs();
        }

        private void planarViewVisibleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurrentTab.PlanarViewVisible = !CurrentTab.PlanarViewVisible;
            CurrentTab.TabViewToPrefs();
        }

        private void planarCurrentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The chained assignment gives the setting and the tab the same toggled value, so new
            // tabs open the same way.
            CurrentTab.PlanarDisplayCurrent = Settings.Default.DisplayCurrentTrace = !CurrentTab.PlanarDisplayCurrent;
        }

        private void planarAverageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurrentTab.PlanarDisplayAverage = Settings.Default.DisplayAverageTrace = !CurrentTab.PlanarDisplayAverage;
        }

        private void planarMaxToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurrentTab.PlanarDisplayMaximum = Settings.Default.DisplayMaxTrace = !CurrentTab.PlanarDisplayMaximum;
        }

        private void xAxisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The clicked item's Tag holds the XAxisType, which both the tab and the preferences
            // take.
            CurrentTab.XAxisLabel = Preferences.XAxisLabel = (DataViewer.XAxisType)((ToolStripItem)sender).Tag;
        }

        private void timeBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unlike the other view choices, the time-frame lock applies to this tab only and is
            // not stored in settings.
            CurrentTab.TimeFrameLocked = !CurrentTab.TimeFrameLocked;
        }

        private void timeClearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurrentTab.ClearView();
        }

        private void hardwareConfigurationItem_Click(object sender, EventArgs e)
        {
            // The clicked item's Tag names the configuration to apply to this tab's device.
            _controller.ConfigureHardware(CurrentTab.FileName, (ApplicationController.HardwareConfigurations)((ToolStripItem)sender).Tag);
        }

        private void wiFiReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurrentTab.Viewer.WifiReportVisible = true;
        }

        private void zigbeeReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurrentTab.Viewer.ZigbeeReportVisible = true;
        }

        #endregion

        #region Help menu

        private void onlineSurveyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (FeedbackForm form = new FeedbackForm())
            {
                form.ShowDialog(this);
            }
        }

        private void aboutChanalyzerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (AboutForm form = new AboutForm())
            {
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// Program.Main calls this once the window shows. When the next check is due (a day after
        /// the last), asks the vendor's server for the latest version and offers it if it is newer
        /// than this one and not the version the user chose to ignore.
        /// </summary>
        public void CheckForUpdate()
        {
            // Between checks nothing is asked, so at most one check runs per day.
            if (DateTime.Now < Settings.Default.NextUpdateCheck)
            {
                return;
            }
            // The next check is set before the request, so a request that fails still waits a day
            // before the next try.
            Settings.Default.NextUpdateCheck = DateTime.Now.AddDays(1);
            string latestVersion = Version.GetLatestVersion();
            // An empty answer means no version was obtained. A newer version is offered unless it
            // equals the one stored as ignored.
            if (latestVersion.Length > 0 && Version.CompareVersions(latestVersion, Application.ProductVersion) > 0
                && Version.CompareVersions(latestVersion, Settings.Default.IgnoreUpdateVersion) != 0)
            {
                using (CheckUpdateForm form = new CheckUpdateForm(latestVersion))
                {
                    form.ShowDialog(this);
                }
            }
        }

        #endregion

        #region Start page

        private void openRecordingLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Reuses the menu handler, so the start-page link behaves the same.
            openRecordingToolStripMenuItem_Click(sender, e);
        }

        private void plugWiSpyLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _controller.OpenDeviceCommand();
        }

        private void sampleLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link's Tag holds a sample file name, looked for in the Recordings folder beside
            // the executable.
            OpenRecording(Path.Combine(Path.Combine(Application.StartupPath, "Recordings"), (string)((Control)sender).Tag));
        }

        #endregion
    }
}
