/*
 * Runs a Wi-Fi scan and a mail send end to end through the main window. The scan test names a USB
 * device and a wireless adapter in environment variables. It starts a scan, checks the grid of
 * networks, and checks that selecting them draws an overlay. It then stops the scan, restarts it
 * and closes the window to see the scan end. The mail test sends the open recording, finds the new
 * message in the Outbox folder, and checks that its attachment is the exported recording and
 * reopens with the expected frequency offset.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Chanalyzer;
using Xunit;
using static Chanalyzer.Tests.ViewerTabTests;
using static Chanalyzer.Tests.Steps;

namespace Chanalyzer.Tests
{
    // Jobs that end at Windows-only parts: the Wi-Fi scan (the simulated wireless adapter of
    // stubs/WindowsApi is the interface WIFI_ADAPTER names) and mail (MAPI's stand-in puts the
    // message into Outbox under the temp folder).
    public class ScanAndMailTests
    {
        [Fact]
        public void AWiFiScanListsTheAdaptersNetworksAndSelectingThemDrawsThemOnTheTopographicView()
        {
            // Any existing interface name serves, since the adapter list is expected to show
            // exactly this one.
            string adapter = NetworkInterface.GetAllNetworkInterfaces().First().Name;
            // Both variables are set before MainForm is built and are cleared in finally, so later
            // tests don't see them.
            Environment.SetEnvironmentVariable("WISPY_USB", "WiSpyDBx");
            Environment.SetEnvironmentVariable("WIFI_ADAPTER", adapter);
            try
            {
                using (MainForm form = new MainForm())
                {
                    form.Show();
                    DataViewer viewer = ((ViewerTab)form.Views.Single()).Viewer;
                    ComboBox adapters = (ComboBox)Find(form, "networkInterfaceList");
                    Assert.Equal(new[] { adapter }, adapters.Items.Cast<NetworkInterface>().Select(n => n.Name));
                    viewer.SelectedSideBarTabIndex = 4;
                    Button scan = (Button)Find(form, "startScanningWiFiButton");
                    scan.PerformClick();

                    // Five networks heard; the one on 5 GHz channel 36 lies outside the 2.4 GHz sweep.
                    DataGridView grid = (DataGridView)Find(form, "scannerGridView");
                    Pump(() => grid.Visible && grid.Rows.Count == 5);
                    // Of the five rows, only the four on 2.4 GHz channels stay visible.
                    Assert.Equal(new object[] { 1u, 3u, 6u, 11u }, grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => r.Cells["channelColumn"].Value));
                    // The overlay of the network on channel 6 (2426..2448 MHz) is drawn in its colour once selected.
                    Color office = viewer.networks.Single(n => n.SSID == "office").LineColor;
                    Func<int> officePixels = () =>
                    {
                        Bitmap graph = viewer.GraphBitmap;
                        // Counts pixels of the network's colour in the columns from 2426 MHz, 26
                        // MHz past the 55 pixel left offset the view tests use, across the 22 MHz
                        // of the channel.
                        return Enumerable.Range((int)(55 + 26 * viewer.PixelsPerMHz), (int)(22 * viewer.PixelsPerMHz))
                            .Sum(x => Enumerable.Range(0, graph.Height).Count(y => graph.GetPixel(x, y) == office));
                    };
                    int unselected = officePixels();
                    // The grid's single header check box checks every row at once.
                    grid.Controls.OfType<CheckBox>().Single().Checked = true;
                    Assert.All(grid.Rows.Cast<DataGridViewRow>(), r => Assert.Equal(true, r.Cells["checkColumn"].Value));
                    // More than 100 extra pixels in that colour show the overlay was drawn.
                    Pump(() => officePixels() > unselected + 100);

                    // A second click stops the scan: the grid hides and the overlays are switched
                    // off.
                    scan.PerformClick();
                    Assert.False(grid.Visible);
                    Assert.False(viewer.DisplayWifiOverlays);

                    // Closing the tab while scanning ends the scan: the list is no longer refreshed.
                    scan.PerformClick();
                    Pump(() => grid.Visible);
                    form.Close();
                    // If the newest last-seen time is unchanged after a 3 s wait, no scan results
                    // came in after closing.
                    DateTime lastSeen = viewer.networks.Max(n => n.LastSeenTimeStamp);
                    System.Threading.Thread.Sleep(3000);
                    Assert.Equal(lastSeen, viewer.networks.Max(n => n.LastSeenTimeStamp));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("WISPY_USB", null);
                Environment.SetEnvironmentVariable("WIFI_ADAPTER", null);
            }
        }

        [Fact]
        public void ARecordingEMailedToAFriendIsAMessageWithTheRecordingAttached()
        {
            string outbox = Path.Combine(Path.GetTempPath(), "Outbox");
            // Files already in the folder are remembered, so the new message is the only one left
            // after Except.
            string[] before = Directory.Exists(outbox) ? Directory.GetFiles(outbox) : new string[0];
            using (MainForm form = new MainForm())
            {
                // 300 sweeps 100 ms apart make a 30 s recording.
                form.OpenRecording(Recordings.Write(300));
                form.Show();
                ((ViewerTab)form.Views.Single()).Viewer.SelectedSideBarTabIndex = 3;
                // The title of the last box closed should be the localized recording caption.
                string shown = ClosingMessages(() => ((Button)Find(form, "sendToFriendButton")).PerformClick());
                Assert.Equal(Localizer.GetString("WiSpyRecording"), shown);
                form.Close();
            }

            string mail = File.ReadAllText(Directory.GetFiles(outbox).Except(before).Single());
            Assert.Contains("Subject: Wi-Spy Recording", mail);
            // The base64 body runs from the blank line after the attachment header to the next
            // MIME boundary; [^-]* stops there because base64 has no '-'.
            Match attachment = Regex.Match(mail, "filename=\"recording.wsr\"\r\n\r\n([^-]*)--");
            byte[] attached = Convert.FromBase64String(attachment.Groups[1].Value);
            // The time frame in view, exported as a recording the program opens.
            Assert.Equal(File.ReadAllBytes(Preferences.TempDirectory + "recording.wsr"), attached);
            // Written back to a .wsr file and opened like any recording; a 2400 MHz offset matches
            // the 2400000 kHz that Recordings.Write puts in the header.
            string received = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".wsr");
            File.WriteAllBytes(received, attached);
            ApplicationModel model = Recordings.Open(received);
            Assert.Equal(2400f, model.FreqOffsetMhz);
            model.Close();
        }

        static Control Find(Form form, string name)
        {
            // Searches child controls at every depth and requires exactly one match.
            return form.Controls.Find(name, true).Single();
        }
    }
}
