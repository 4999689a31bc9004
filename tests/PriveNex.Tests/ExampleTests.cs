/*
 * Runs the example host in this process, feeding it settings files that the tests serialize into a
 * temporary folder and address by file URI. RunExample installs a private synchronization context
 * whose queue it drains on the test thread. It polls until the embedded sketch control is enabled,
 * records the label list's texts and closes the host. The tests then check the static
 * ApplicationSettings, the text the host wrote to its StringWriter, and the message box texts
 * gathered by AppTests.MessageCloser. The "Settings" collection keeps xUnit from running these
 * tests in parallel with other classes that share that static state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EmbeddedPriveNex;
using PriveNex.Example;
using PriveNex.Symbols;
using Xunit;

namespace PriveNex.Tests
{
    /// <summary>
    /// The sketch control as a web page drives it, here through the example host
    /// (PriveNex/Example), with the download URLs those of files in a folder (read by the same
    /// WebClient download as an HTTP URL).
    /// </summary>
    [Collection("Settings")]
    public class ExampleTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the random name gives every test its own
        /// folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "PriveNex.ExampleTests." + Path.GetRandomFileName());
        private readonly string url;

        public ExampleTests()
        {
            Directory.CreateDirectory(folder);
            url = new Uri(folder + "/").AbsoluteUri;
        }

        public void Dispose()
        {
            // The delete is recursive, so it also removes every file the test serialized into the
            // folder.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Set by each RunExample call and read after it returns; it holds only the last run's
        /// labels.
        /// </summary>
        private string[] labelsShown;

        /// <summary>
        /// Runs what is posted to it when asked, on the thread that asks: the message loop of the
        /// example's Main. (Mono's WindowsFormsSynchronizationContext posts to the first thread that
        /// used it, which in a test run need not be this one.)
        /// </summary>
        private sealed class MessageLoop : SynchronizationContext
        {
            /// <summary>
            /// Post can be called from threads other than the test thread, so every access to the
            /// queue takes its lock.
            /// </summary>
            private readonly Queue<KeyValuePair<SendOrPostCallback, object>> posted = new Queue<KeyValuePair<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback d, object state)
            {
                lock (posted)
                    posted.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state));
            }

            public void Run()
            {
                // Handles pending Windows Forms messages before the posted callbacks are drained.
                Application.DoEvents();
                while (true)
                {
                    KeyValuePair<SendOrPostCallback, object> next;
                    // The lock is held only to dequeue, so a callback runs unlocked and can Post
                    // again; such a post is run in this same call, because Run returns only once
                    // the queue is empty.
                    lock (posted)
                    {
                        if (posted.Count == 0)
                            return;
                        next = posted.Dequeue();
                    }
                    next.Key(next.Value);
                }
            }
        }

        /// <summary>
        /// Runs the example host with args until its control has loaded its settings, closing each
        /// message box shown; returns what it printed, and keeps the labels its label list shows.
        /// </summary>
        private string RunExample(string[] args, List<string> messages)
        {
            // Restored in the finally block, so later code on this thread never posts to a loop
            // that nothing drains.
            SynchronizationContext before = SynchronizationContext.Current;
            MessageLoop loop = new MessageLoop();
            // Installed before the Host is created, so any context read during construction or
            // Show is this loop.
            SynchronizationContext.SetSynchronizationContext(loop);
            StringWriter output = new StringWriter();
            try
            {
                using (Host host = new Host(args, output))
                using (AppTests.MessageCloser(messages))
                {
                    host.Show();
                    // The loop has a 20-second limit; if the sketch never becomes enabled, the
                    // host is still read and closed, and the test's own assertions report the
                    // failure.
                    for (DateTime end = DateTime.Now.AddSeconds(20); DateTime.Now < end; )
                    {
                        loop.Run();
                        // SingleOrDefault gives null until the control exists and throws if there
                        // are two.
                        EmbeddedSketch sketch = AppTests.All(host).OfType<EmbeddedSketch>().SingleOrDefault();
                        if (sketch != null && sketch.Enabled)
                            break;
                    }
                    // Single throws unless exactly one LabelList is found among the host's
                    // controls.
                    labelsShown = AppTests.All(host).OfType<Controls.LabelList>().Single().Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                    host.Close();
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(before);
            }
            return output.ToString();
        }

        [Fact]
        public void UrlsSetBeforeLoadControlAreImportedAndOneThatCannotBeReadIsReported()
        {
            // Each file name below matches the URL passed after its switch in the argument list.
            Symbol chair = new Symbol();
            SketchTests.Room(chair, 0, 0, 14, 14);
            Serialization.Serialize(new SymbolZip { new SymbolFile("Chair", "Furniture", chair) }, Path.Combine(folder, "symbols.rsf"));
            LabelList labels = new LabelList();
            labels.Add(new Label { Text = "Pantry" });
            Serialization.Serialize(labels, Path.Combine(folder, "labels"));
            AreaList areas = new AreaList();
            areas.Add(SketchTests.Room(new Sketch(), 0, 0, 70, 70));
            Serialization.Serialize(areas, Path.Combine(folder, "areas"));
            Serialization.Serialize(new VerticalList { new VerticalListItem("Floor", "Tile") }, Path.Combine(folder, "areaproperties"));
            Serialization.Serialize(new VerticalList { new VerticalListItem("Finish", "Brick") }, Path.Combine(folder, "wallproperties"));

            List<string> messages = new List<string>();
            // Arguments come in switch and URL pairs, all pointing into the test folder.
            RunExample(new[] { "-symbols", url + "symbols.rsf", "-labels", url + "labels", "-areatemplates", url + "areas",
                "-areaproperties", url + "areaproperties", "-wallproperties", url + "wallproperties" }, messages);
            // An empty list means no message box opened while the five downloads were imported.
            Assert.Empty(messages);
            Assert.Equal("Furniture", ApplicationSettings.DesktopSymbols.GetCategoryNamesAndCounts().Single().Name);
            Assert.Equal(new[] { "Pantry" }, labelsShown);
            Assert.Single(ApplicationSettings.AreaTemplates);
            // GetDefault returns a map from each property name to its list of options; "Floor"
            // maps to the single value "Tile".
            Assert.Equal("Tile", ((Dictionary<string, List<string>>)ApplicationSettings.GetDefault("AreaPropertyOptions", null))["Floor"].Single());
            Assert.Equal("Brick", ((Dictionary<string, List<string>>)ApplicationSettings.GetDefault("WallPropertyOptions", null))["Finish"].Single());

            // The sketch control hosted on its own imports at once, in place of the labels it had.
            labels.Add(new Label { Text = "Larder" });
            Serialization.Serialize(labels, Path.Combine(folder, "labels"));
            // The assertion after this block expects the new labels to be in the settings once
            // DownloadLabels has returned.
            using (EmbeddedSketch alone = new EmbeddedSketch())
                alone.DownloadLabels(url + "labels");
            Assert.Equal(new[] { "Pantry", "Larder" }, ApplicationSettings.LabelTemplates.Cast<Label>().Select(l => l.Text).ToArray());

            // The list is reused; it was asserted empty after the first run, so Assert.Single sees
            // only this run's error.
            RunExample(new[] { "-labels", url + "missing" }, messages);
            Assert.StartsWith("Error Loading Settings: An error occured loading your settings. ", Assert.Single(messages));
        }

        [Fact]
        public void SetCallBackCommandReachesTheHostsCallback()
        {
            // With no arguments, the host prints only the callback line, whose second argument is
            // empty.
            Assert.Equal("rsCallback(SetCallBackCommand, )" + Environment.NewLine, RunExample(new string[0], new List<string>()));
        }

        [Fact]
        public void SketchDataGivesItsAreasNamesSizesAndProperties()
        {
            Sketch sketch = new Sketch();
            Area kitchen = SketchTests.Room(sketch, 0, 0, 70, 84);
            kitchen.Name = "Kitchen";
            kitchen.VerticalList.SetValue("Floor", "Tile");
            string file = Path.Combine(folder, "kitchen.rs");
            sketch.Save(file);

            List<string> messages = new List<string>();
            // RemoveEmptyEntries drops the empty string after the final newline, so the lines line
            // up with the expected array.
            string[] lines = RunExample(new[] { file }, messages).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[]
            {
                "rsCallback(SetCallBackCommand, )",
                "GetAreaCount() = 1",
                "Area 0: Kitchen, size " + kitchen.SizeUOM.AreaMeasure(kitchen.Size, Rounding.Hundredths) + ", perimeter "
                    + kitchen.PerimeterUOM.LengthMeasure(kitchen.Perimeter) + ", living area True",
                "  Floor = Tile",
                "CallFunction(\"test\") = null",
            }, lines);
            // Exactly one message box was closed during the run, and this is its text.
            Assert.Equal(": Test Successful", Assert.Single(messages));
        }
    }
}
