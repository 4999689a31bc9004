/*
 * Runs live capture through the main window. Plugged sets WISPY_USB to the model names before
 * MainForm is constructed and shown, so the window finds those analyzers when it starts
 * monitoring. It clears the variable again afterwards, so later windows find none. The tests then
 * work through the live ViewerTab, the menus, the configuration side bar and the band menu,
 * pumping messages with Pump until sweeps arrive. Applying a configuration or choosing a band
 * replaces the tab, so the tests read form.Views again afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Chanalyzer;
using RalnoVan.Core.IO;
using RalnoVan.Utils;
using RalnoVan.WiSpy;
using Xunit;
using static Chanalyzer.Tests.ViewerTabTests;
using static Chanalyzer.Tests.Steps;

namespace Chanalyzer.Tests
{
    // The main window with analyzers plugged in: the USB stand-in (stubs/WiSpyUsb) registers the
    // models WISPY_USB names when the window starts monitoring.
    public class LiveCaptureTests
    {
        [Fact]
        public void APluggedAnalyzerOpensALiveTabThatPlaysItsSweepsAndClosingTheTabReleasesIt()
        {
            using (MainForm form = Plugged("WiSpyDBx"))
            {
                ViewerTab tab = (ViewerTab)form.Views.Single();
                Assert.Equal(FileType.Device, tab.Type);
                Assert.Equal(2400f, tab.Viewer.DataModel.FreqOffsetMhz);
                // Pumps messages until live sweeps have moved the head a second past the tab's
                // start.
                Pump(() => tab.ViewHeadTime > tab.BeginTime.AddSeconds(1));

                MenuItem(form, FormLocalization.mainFormcloseTabToolStripMenuItem).PerformClick();
                Assert.Empty(form.Views);
                // Closing the tab leaves no file at its capture path, and Open USB starts a new
                // tab on the same path.
                Assert.False(File.Exists(tab.FileName));
                MenuItem(form, FormLocalization.mainFormopenUSBMenuItem).PerformClick();
                Assert.Equal(tab.FileName, form.Views.Single().FileName);
                form.Close();
            }
        }

        [Fact]
        public void AppliedConfigurationRebuildsTheDeviceAndTheTabRestartsWithTheNewRange()
        {
            using (MainForm form = Plugged("WiSpyDBx"))
            {
                ViewerTab tab = (ViewerTab)form.Views.Single();
                // Side bar tab 5 holds the configuration boxes used next.
                tab.Viewer.SelectedSideBarTabIndex = 5;
                Control(form, "freqCenterTextBox").Text = "2437";
                Control(form, "freqSpanTextBox").Text = "20";
                ((Button)Control(form, "applyCtrSpanButton")).PerformClick();
                ((Button)Control(form, "applyConfigButton")).PerformClick();

                ViewerTab rebuilt = (ViewerTab)form.Views.Single();
                // Applying the configuration builds a new tab, which starts at 2437 - 20 / 2 =
                // 2427 MHz.
                Assert.NotSame(tab, rebuilt);
                Assert.Equal(2427, Math.Round(rebuilt.SweepSettings.StartFrequency / 1e6, 3));
                Assert.Equal(2427f, rebuilt.Viewer.DataModel.FreqOffsetMhz);
                // Waits until the last point of the new range has a reading.
                Pump(() => rebuilt.Viewer.DataModel.CurrentRssi[rebuilt.Viewer.DataModel.FreqPts - 1] > 0);
                form.Close();
            }
        }

        [Fact]
        public void HardwareConfigurationOffersOnlyTheAnalyzersBandsAndRestartsTheTabOnOne()
        {
            using (MainForm form = Plugged("WiSpyDBx"))
            {
                ToolStripMenuItem bands = (ToolStripMenuItem)MenuItem(form, FormLocalization.mainFormhardwareConfigurationToolStripMenuItem);
                ((ToolStripMenuItem)bands.OwnerItem).ShowDropDown();
                // The DBx sweeps 2.4 and 5 GHz, not the 900 MHz bands.
                Assert.Equal(new[] { false, false, true, true, true, true, true }, bands.DropDownItems.Cast<ToolStripItem>().Select(item => item.Enabled));
                // Item 4 is the band the tab then shows as 5150..5250 MHz.
                bands.DropDownItems[4].PerformClick();

                ViewerTab rebuilt = (ViewerTab)form.Views.Single();
                Assert.Equal(5150f, rebuilt.Viewer.DataModel.FreqOffsetMhz);
                Assert.Equal(5250, Math.Round(rebuilt.SweepSettings.StopFrequency / 1e6));
                form.Close();
            }
        }

        [Fact]
        public void AnUnsupportedModelGetsTheUpgradeNoticeAndIsUnregistered()
        {
            MainForm plugged = null;
            // ClosingMessages returns the text of the message it closed while the window was
            // starting.
            string shown = ClosingMessages(() => plugged = Plugged("WiSpy_900x"));
            using (MainForm form = plugged)
            {
                Assert.Equal(FormLocalization.mainFormUpgradePanelupgradeDownloadLabel, shown);
                Assert.Empty(form.Views);
                Assert.Empty(Singleton<DeviceManager>.Instance.Devices);
                Assert.False(MenuItem(form, FormLocalization.mainFormopenUSBMenuItem).Enabled);
                form.Close();
            }
        }

        static MainForm Plugged(string analyzers)
        {
            // The variable is read while the window is constructed and shown; finally clears it
            // even if that throws.
            Environment.SetEnvironmentVariable("WISPY_USB", analyzers);
            try
            {
                MainForm form = new MainForm();
                form.Show();
                return form;
            }
            finally
            {
                Environment.SetEnvironmentVariable("WISPY_USB", null);
            }
        }

        static Control Control(Form form, string name)
        {
            // Searches child controls at every depth, and Single requires exactly one control with
            // that name.
            return form.Controls.Find(name, true).Single();
        }
    }
}
