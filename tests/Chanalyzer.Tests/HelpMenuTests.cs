/*
 * Drives the Help menu, the start-up update check and the online survey through the modal dialogs
 * they open. Each test sets the Settings.Default values it relies on before the window shows. The
 * update and survey tests point the program at a local HttpListener, started by
 * UpdateService.Program.Start on a port from FreePort. WhileShown connects each test to its
 * dialog: a WinForms timer ticks inside the dialog's own message loop, finds the dialog and passes
 * it to the test's action, which must close it so the opening call can return.
 */
using System;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Chanalyzer;
using Chanalyzer.Properties;
using Xunit;
using static Chanalyzer.Tests.Steps;

namespace Chanalyzer.Tests
{
    // The Help menu and the start-up update check, against the stand-in vendor server
    // (stubs/UpdateService) on a free loopback port.
    public class HelpMenuTests
    {
        [Fact]
        public void AboutShowsTheProgramsVersion()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                string shown = null;
                // Joins the texts of the about box's top-level controls into one string, then
                // closes the box so the ShowDialog started by the menu click returns.
                WhileShown<AboutForm>(about => { shown = string.Join(" ", about.Controls.Cast<Control>().Select(c => c.Text)); about.Close(); },
                    () => MenuItem(form, FormLocalization.mainFormaboutChanalyzerToolStripMenuItem).PerformClick());
                Assert.Contains(Application.ProductName + " " + Version.GetVersion(), shown);
                form.Close();
            }
        }

        [Fact]
        public void TheUpdateCheckOffersANewerVersionUntilItIsIgnored()
        {
            int port = FreePort();
            // The listener announces version 99.1, and the assertion below expects the offer text
            // to end with it.
            using (HttpListener server = UpdateService.Program.Start(port, "99.1", ".", ""))
            using (MainForm form = new MainForm())
            {
                Settings.Default["UpdateUrl"] = "http://127.0.0.1:" + port + "/chanalyzer/";
                Settings.Default.IgnoreUpdateVersion = "0.0.0.0";
                Settings.Default.NextUpdateCheck = DateTime.Now;
                form.Show();
                string offered = null;
                WhileShown<CheckUpdateForm>(update =>
                {
                    offered = update.Controls[0].Text;
                    // Afterwards the test expects IgnoreUpdateVersion to be 99.1 and the next
                    // check to lie in the future, so this button is the one that ignores the
                    // offered version.
                    update.Controls.OfType<Button>().Single(c => c.Text == FormLocalization.checkUpdateFormButton1).PerformClick();
                }, form.CheckForUpdate);
                Assert.EndsWith("99.1", offered);
                Assert.Equal("99.1", Settings.Default.IgnoreUpdateVersion);
                Assert.True(Settings.Default.NextUpdateCheck > DateTime.Now);

                Settings.Default.NextUpdateCheck = DateTime.Now;
                // With 99.1 now ignored, no CheckUpdateForm should appear and WhileShown returns
                // null; if one did show, the action closes it so the test fails instead of
                // hanging.
                Assert.Null(WhileShown<CheckUpdateForm>(update => update.Close(), form.CheckForUpdate));
                form.Close();
            }
        }

        [Fact]
        public void AnUnreachableUpdateServerIsReportedAndNothingIsOffered()
        {
            using (MainForm form = new MainForm())
            {
                // A fresh free port with nothing listening on it, so the update request cannot
                // connect.
                Settings.Default["UpdateUrl"] = "http://127.0.0.1:" + FreePort() + "/chanalyzer/";
                Settings.Default.IgnoreUpdateVersion = "0.0.0.0";
                Settings.Default.NextUpdateCheck = DateTime.Now;
                form.Show();
                string shown = null;
                // Passing the main window as except keeps WhileShown from picking it, so the first
                // other visible form is the one that reports the failure.
                Form box = WhileShown<Form>(f => { shown = f.Text; f.Close(); }, form.CheckForUpdate, form);
                Assert.Equal(Application.ProductName, shown);
                Assert.IsNotType<CheckUpdateForm>(box);
                form.Close();
            }
        }

        [Fact]
        public void TheOnlineSurveyPostsTheFeedback()
        {
            int port = FreePort();
            using (HttpListener server = UpdateService.Program.Start(port, "1.0", ".", ""))
            using (MainForm form = new MainForm())
            {
                Settings.Default["FeedbackUrl"] = "http://127.0.0.1:" + port + "/feedback/chanalyzer";
                form.Show();
                DialogResult result = DialogResult.None;
                WhileShown<FeedbackForm>(feedback =>
                {
                    // The ControlCollection string indexer looks up the form's direct children by
                    // name.
                    feedback.Controls["feedbackTextBox"].Text = "works well";
                    feedback.Controls["emailTextBox"].Text = "me@example.org";
                    feedback.Controls.OfType<Button>().Single(c => c.Text == FormLocalization.InfoViewerFeedbackSend).PerformClick();
                    result = feedback.DialogResult;
                }, () => MenuItem(form, FormLocalization.mainFormonlineSurveyToolStripMenuItem).PerformClick());
                Assert.Equal(DialogResult.OK, result);
                // The program puts the server's answer, here the fields it received, on the clipboard.
                string answer = Clipboard.GetText();
                Assert.Contains("field-4=works well", answer);
                Assert.Contains("field-6=me@example.org", answer);
                form.Close();
            }
        }

        // Runs show (which opens a modal dialog) and hands the first visible form of type T, other
        // than except, to act; returns that form, or null if none showed.
        static T WhileShown<T>(Action<T> act, Action show, Form except = null) where T : Form
        {
            // Stays null until some tick finds a visible form of type T.
            T seen = null;
            // This is the WinForms timer, so Tick runs on the UI thread, including inside the
            // modal loop that show starts.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                seen = Application.OpenForms.OfType<T>().FirstOrDefault(f => f != except && f.Visible);
                if (seen != null)
                {
                    // Stopping before act keeps a later tick from running act a second time while
                    // act's own clicks are still being handled.
                    timer.Stop();
                    act(seen);
                }
            };
            timer.Start();
            show();
            // Stops the timer even when no form ever showed, for example when show returned
            // without opening a modal dialog.
            timer.Stop();
            return seen;
        }
    }
}
