/*
 * Drives the main window against a local analyzer server. OpenIPSocket answers the IP socket
 * dialog from a timer while the menu click blocks, then returns the title of any message box that
 * followed. One test expects a live network tab that receives sweeps, lists the server under
 * recent hosts and deletes its file on close. The other expects an error box and no tab for a port
 * nobody listens on.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Chanalyzer;
using Chanalyzer.Properties;
using RalnoVan.Core.IO;
using RalnoVan.WiSpy.Server;
using Xunit;
using static Chanalyzer.Tests.ViewerTabTests;
using static Chanalyzer.Tests.Steps;

namespace Chanalyzer.Tests
{
    // Analyzers on a server (the stand-in stubs/WiSpyServer, here on loopback), opened through
    // File ▸ IP socket.
    public class NetworkTests
    {
        [Fact]
        public void AServerRegisteredByAddressOpensItsAnalyzerInALiveNetworkTabAndBecomesARecentHost()
        {
            // FreePort gives a loopback port that was free a moment ago, so this server does not
            // collide with other listeners.
            using (AnalyzerServer server = new AnalyzerServer(0, FreePort(), new[] { "WiSpyDBx" }))
            using (MainForm form = new MainForm())
            {
                form.Show();
                // Null means no message box showed, so the connection was made.
                Assert.Null(OpenIPSocket(form, "127.0.0.1", server.Port));
                ViewerTab tab = (ViewerTab)form.Views.Single();
                Assert.Equal(FileType.Network, tab.Type);
                // The head moving more than a second past the begin time shows sweeps are arriving
                // from the server.
                Pump(() => tab.ViewHeadTime > tab.BeginTime.AddSeconds(1));
                Assert.Equal("127.0.0.1:" + server.Port, ((ToolStripMenuItem)MenuItem(form, FormLocalization.mainFormrecentRemoteHostsToolStripMenuItem)).DropDownItems[0].Text);

                MenuItem(form, FormLocalization.mainFormcloseTabToolStripMenuItem).PerformClick();
                Assert.Empty(form.Views);
                Assert.False(File.Exists(tab.FileName));
                form.Close();
            }
        }

        [Fact]
        public void AnUnreachableServerGivesTheErrorMessageAndNoTab()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                // Nothing listens on a port just freed, so the connection fails and the box titled
                // "Error" is the one closed.
                Assert.Equal("Error", OpenIPSocket(form, "127.0.0.1", FreePort()));
                Assert.Empty(form.Views);
                form.Close();
            }
        }

        /// <summary>
        /// Fills in the IP socket form; returns the title of the message that follows, if any. The
        /// window listens for announcements on a port of its own, so it finds servers by address only.
        /// </summary>
        static string OpenIPSocket(MainForm form, string address, int port)
        {
            string shown = null;
            // The menu click does not return until its dialog and any message after it are closed,
            // so this timer, ticking every 100 ms in their message loop, does the answering.
            Timer answer = new Timer { Interval = 100 };
            answer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                {
                    NetworkForm network = box as NetworkForm;
                    if (network != null)
                    {
                        network.Address = address;
                        network.Port = port;
                        ((Button)network.AcceptButton).PerformClick();
                    }
                    else
                    {
                        shown = box.Text;
                        box.Close();
                    }
                }
            };
            // A free broadcast port keeps announcements from other servers out of the dialog; the
            // old value is put back after the click.
            int broadcastPort = Settings.Default.BroadcastPort;
            Settings.Default.BroadcastPort = FreePort();
            answer.Start();
            MenuItem(form, FormLocalization.mainFormiPSocketToolStripMenuItem).PerformClick();
            answer.Stop();
            Settings.Default.BroadcastPort = broadcastPort;
            return shown;
        }
    }
}
