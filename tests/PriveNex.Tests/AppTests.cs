/*
 * Drives the program's main window and its embedded sketch control the way a user would, through
 * xUnit facts. Start builds the window from command-line arguments, shows it and pumps messages
 * for three seconds. Meanwhile MessageCloser's timer records and closes every modal box, and at
 * the end Start reads the area count off the sketch. RoomFile writes a one-room sketch to a
 * temporary file for those starts. All flattens a control tree so tests can find the pad and
 * toolbars, and Click fires a named menu item or button that it finds by reflection through
 * Answers.Field. Tests that change application settings restore them in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EmbeddedPriveNex;
using PriveNex.App;
using PriveNex.Tools;
using Xunit;

namespace PriveNex.Tests
{
    /// <summary>
    /// PriveNex as its program starts it: the main window with the sketch control, and a file
    /// given with "-open".
    /// </summary>
    [Collection("Settings")]
    public class AppTests
    {
        /// <summary>
        /// Depth-first listing of every descendant of parent, each control before its own children;
        /// parent itself is not included. It finds controls nested at any depth, such as the
        /// SketchPad inside an EmbeddedSketch.
        /// </summary>
        internal static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>
        /// Saves a sketch holding one room to a fresh temporary file and returns its path; the
        /// starts that open it expect exactly one area. The file is not deleted here.
        /// </summary>
        private static string RoomFile()
        {
            Sketch sketch = new Sketch();
            SketchTests.Room(sketch, 0, 0, 70, 84);
            string file = Path.GetTempFileName();
            sketch.Save(file);
            return file;
        }

        /// <summary>
        /// Clicks the program's menu item or toolbar button of that name.
        /// </summary>
        internal static void Click(EmbeddedSketch program, string name)
        {
            ((ToolStripItem)Answers.Field(program, name)).PerformClick();
        }

        /// <summary>
        /// A started timer that closes each message box shown, adding its title and text to messages.
        /// </summary>
        internal static Timer MessageCloser(List<string> messages)
        {
            // The 50 ms interval is how often modal forms are polled, so a box stays up for about
            // that long before it is recorded and closed.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // ToArray snapshots the open forms so that closing one does not change the
                // collection being enumerated. Every modal form is treated as a message box.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    // Mono's message box paints its text (MessageBoxForm.msgbox_text).
                    FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    // When the msgbox_text field is absent, the entry is only the title followed
                    // by ": ".
                    messages.Add(box.Text + ": " + (text == null ? null : text.GetValue(box)));
                    // Close is queued with BeginInvoke rather than run inside the tick handler; a
                    // box that is still open at the next tick is recorded a second time.
                    box.BeginInvoke((Action)box.Close);
                }
            };
            // This is a Windows Forms timer, so it ticks only while the caller pumps messages, as
            // Start does with Application.DoEvents.
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Shows the program's window for args until its start is done, closing each message box
        /// shown meanwhile; returns their titles and texts and the number of areas on the sketch.
        /// </summary>
        internal static int Start(string[] args, List<string> messages)
        {
            // Disposing the closer when Start returns stops its timer along with the window.
            using (Form window = Program.CreateMainWindow(args))
            using (MessageCloser(messages))
            {
                // Single requires exactly one EmbeddedSketch among the window's direct controls.
                EmbeddedSketch sketch = window.Controls.OfType<EmbeddedSketch>().Single();
                window.Show();
                // Three seconds of pumping give the start-up time to open the file and show any
                // message box; the loop never ends early.
                for (DateTime end = DateTime.Now.AddSeconds(3); DateTime.Now < end; )
                    Application.DoEvents();
                // The count is read before the window closes; a file that failed to open leaves it
                // at 0.
                int areas = sketch.GetAreaCount();
                window.Close();
                return areas;
            }
        }

        [Fact]
        public void ProgramOpensTheFileGivenAtTheStart()
        {
            List<string> messages = new List<string>();
            // One room was saved, so one area is expected, and no message box may appear.
            Assert.Equal(1, Start(new[] { "-open", RoomFile() }, messages));
            Assert.Empty(messages);
        }

        [Fact]
        public void ToolButtonsSwitchTheSketchPadsTool()
        {
            using (EmbeddedSketch sketch = new EmbeddedSketch())
            {
                SketchPad pad = All(sketch).OfType<SketchPad>().Single();
                ToolStrip tools = All(sketch).OfType<ToolStrip>().Single(t => t.Name == "Tools");
                foreach (var button in new[] { Tuple.Create("Tools_Wall", SketchTools.ExteriorWall), Tuple.Create("Tools_InteriorWall", SketchTools.InteriorWall),
                    Tuple.Create("Tools_Note", SketchTools.Note), Tuple.Create("Tools_Zoom", SketchTools.Zoom), Tuple.Create("Tools_Pointer", SketchTools.Pointer) })
                {
                    // Each button must set the pad's tool and be the only checked button in the
                    // Tools strip afterwards, so every click also unchecks the one before.
                    ToolStripButton item = (ToolStripButton)tools.Items[button.Item1];
                    item.PerformClick();
                    Assert.Equal(button.Item2, pad.SketchTool);
                    Assert.Equal(new[] { item }, tools.Items.OfType<ToolStripButton>().Where(b => b.Checked));
                }
            }
        }

        [Fact]
        public void ToolsAndFormatMenuItemsDoWhatTheirToolbarButtonsDo()
        {
            using (EmbeddedSketch program = new EmbeddedSketch())
            {
                SketchPad pad = All(program).OfType<SketchPad>().Single();
                foreach (var item in new[] { Tuple.Create("circleToolStripMenuItem", "Tools_Circle", SketchTools.Circle), Tuple.Create("rectangleToolStripMenuItem", "Tools_Rectangle", SketchTools.Rectangle),
                    Tuple.Create("rulerToolStripMenuItem", "Tools_Ruler", SketchTools.Ruler), Tuple.Create("zoomToolStripMenuItem", "Tools_Zoom", SketchTools.Zoom) })
                {
                    // The menu item must set the pad's tool and check the matching toolbar button,
                    // which is found by its field name.
                    Click(program, item.Item1);
                    Assert.Equal(item.Item3, pad.SketchTool);
                    Assert.True(((ToolStripButton)Answers.Field(program, item.Item2)).Checked);
                }

                // Format's items restyle the selected label, and the toolbar shows its style.
                Label label = SketchTests.Room(pad.Document, 0, 0, 70, 70).NameLabel;
                // The label is selected so that the Format items have something to act on.
                label.Select();
                // The style before formatting is kept to check afterwards that each of the three
                // items toggled its flag once.
                FontStyle style = label.Font.Style;
                foreach (var format in new[] { Tuple.Create("Bold", FontStyle.Bold), Tuple.Create("Italics", FontStyle.Italic), Tuple.Create("Underline", FontStyle.Underline) })
                {
                    Click(program, "MainMenu_Format_" + format.Item1);
                    // After each click, the matching Formatting_ button must mirror whether the
                    // label now has that flag.
                    Assert.Equal(label.Font.Style.HasFlag(format.Item2), ((ToolStripButton)Answers.Field(program, "Formatting_" + format.Item1)).Checked);
                }
                // XOR with all three flags means each one was toggled exactly once; for example, a
                // Regular label ends up Bold, Italic and Underline.
                Assert.Equal(style ^ (FontStyle.Bold | FontStyle.Italic | FontStyle.Underline), label.Font.Style);
                using (Answers answers = new Answers())
                {
                    // The text colour item opens one dialog titled Color, which Answers notes and
                    // closes.
                    Click(program, "MainMenu_Format_TextColor");
                    Assert.Equal(new[] { "Color" }, answers.Seen);
                }
            }
        }

        [Fact]
        public void OpenAtTheStartTellsWhyAFileIsNotShown()
        {
            // A temporary file holding plain text cannot be read as a sketch, so no area opens and
            // exactly one Cannot Open box is expected.
            string notes = Path.GetTempFileName();
            File.WriteAllText(notes, "not a sketch");
            List<string> messages = new List<string>();
            Assert.Equal(0, Start(new[] { "-open", notes }, messages));
            Assert.StartsWith("Cannot Open: ", Assert.Single(messages));

            // Once the trial is over a sketch opens no more.
            string installed = ApplicationSettings.DateInstalled, name = ApplicationSettings.DesktopUserName, serial = ApplicationSettings.DesktopSerialNumber;
            // The install date, user name and serial saved above are all restored in finally, so
            // later tests in the Settings collection see them unchanged.
            try
            {
                // With the install date moved 16 days back, the start must report that the program
                // is unregistered, and even a valid room file gives 0 areas.
                ApplicationSettings.DateInstalled = DateTime.Now.AddDays(-16).ToLongDateString();
                messages.Clear();
                Assert.Equal(0, Start(new[] { "-open", RoomFile() }, messages));
                Assert.Contains("PriveNex is not registered.", Assert.Single(messages));
            }
            finally
            {
                ApplicationSettings.DateInstalled = installed;
                ApplicationSettings.DesktopUserName = name;
                ApplicationSettings.DesktopSerialNumber = serial;
            }
        }
    }
}
