using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Chanalyzer;
using RalnoVan.Core.IO;
using RalnoVan.Utils;
using Xunit;
using static Chanalyzer.Tests.Recordings;

namespace Chanalyzer.Tests
{
    // A recording opened in a ViewerTab, shown in a plain form the way the main window hosts it.
    public class ViewerTabTests
    {
        [Fact]
        public void RecordingPlaysIntoTheViewsAndItsNotesAreWrittenBackOnClose()
        {
            string path = Write(600, new Note(Start.AddSeconds(2), "old"));
            Singleton<FileManager>.Instance.AddFile(new DataFile(path));
            ViewerTab tab = new ViewerTab(Path.GetFullPath(path), FileType.Recording, "Recording", "", null);
            using (Form form = Show(tab))
            {
                DataViewer viewer = tab.Viewer;
                Assert.Single(viewer.Notes);
                tab.PlaySpeed = ApplicationModel.Speed.Fast4;
                Pump(() => tab.ViewHeadTime > Start.AddSeconds(20));
                tab.PlaySpeed = ApplicationModel.Speed.Pause;
                Pump(500);

                // Channel 6 (2426..2448 MHz) is busy in every other sweep, the rest is noise: the
                // spectral, topographic and planar views draw the two columns differently.
                Bitmap graph = viewer.GraphBitmap;
                Func<int, int> x = mhz => (int)(55 + (mhz - 2400) * viewer.PixelsPerMHz + viewer.PixelsPerHalfStep);
                int differing = Enumerable.Range(0, graph.Height).Count(y => graph.GetPixel(x(2437), y) != graph.GetPixel(x(2413), y));
                Assert.True(differing > 100, differing + " pixels differ");

                // A new note at the play head, typed into and saved with its Edit/Save button.
                viewer.SelectedSideBarTabIndex = 1;
                ((Button)form.Controls.Find("newNoteButton", true).Single()).PerformClick();
                TextBox text = form.Controls.Find("descriptionTextBox", true).Cast<TextBox>().Single(box => box.Text == "");
                text.Text = "microwave";
                ((Button)text.Parent.Controls.Find("editButton", true).Single()).PerformClick();
                tab.Close();
            }
            ApplicationModel reopened = Open(path);
            Assert.Equal(new[] { "old", "microwave" }, ReadNotes(reopened).Cast<Note>().Select(n => n.Description).OrderByDescending(d => d));
            reopened.Close();
        }

        [Fact]
        public void MarkerGridShowsAMarkerWhereItIsDraggedAndDropsItWhenRemoved()
        {
            string path = Write(100);
            Singleton<FileManager>.Instance.AddFile(new DataFile(path));
            ViewerTab tab = new ViewerTab(Path.GetFullPath(path), FileType.Recording, "Recording", "", null);
            using (Form form = Show(tab))
            {
                DataViewer viewer = tab.Viewer;
                tab.PlaySpeed = ApplicationModel.Speed.Pause;
                DataGridView grid = (DataGridView)form.Controls.Find("markerGridView", true).Single();
                viewer.markers.toggleMarkerVisibility(10);
                viewer.markers.toggleMarkerVisibility(37);
                Assert.Equal(2, grid.Rows.Count);

                // As a view does while the marker at 2410 MHz is dragged to 2420 MHz.
                Marker marker = viewer.markers.FindByFreqPt(10);
                marker.FreqPt = 20;
                viewer.OnDisplayOptionsChanged();
                Assert.Equal(new object[] { 2420f, 2437f }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Frequency"].Value));

                viewer.markers.Remove(marker);
                Assert.Equal(2437f, grid.Rows.Cast<DataGridViewRow>().Single().Cells["Frequency"].Value);
                tab.Close();
            }
        }

        [Fact]
        public void DraggedPlayHeadStaysUnderThePointer()
        {
            // A 220 pixel bar: the track runs from x = 10 to 210, one pixel per second of a 200 s file.
            TimeControl time = new TimeControl { fileTailTime = Start, fileHeadTime = Start.AddSeconds(200),
                viewTailTime = Start, viewHeadTime = Start.AddSeconds(100) };
            Bar bar = new Bar { Width = 220 };
            bar.Time = time;
            DateTime head = DateTime.MinValue;
            bar.PlayHeadChanged += (s, t) => head = t;

            bar.Press(110);
            bar.Drag(60);
            Assert.Equal(Start.AddSeconds(50), head);
            // Dragged before the tail, the head stops on it.
            bar.PlayTailTime = Start.AddSeconds(30);
            bar.UpdatePositions();
            bar.Drag(20);
            Assert.Equal(Start.AddSeconds(30), head);

            // Without AutoSize, widened to 420 pixels: the track runs from x = 10 to 410, two pixels a second.
            bar.AutoSize = false;
            bar.Width = 420;
            bar.Press(70);
            bar.Drag(170);
            Assert.Equal(Start.AddSeconds(80), head);

            // The file now ends at 100 s, four pixels a second, and the head is drawn at 50 s.
            time.fileHeadTime = Start.AddSeconds(100);
            time.viewHeadTime = Start.AddSeconds(50);
            bar.Time = time;
            bar.Press(210);
            bar.Drag(110);
            Assert.Equal(Start.AddSeconds(25), head);
        }

        class Bar : PlayTrackBar
        {
            public void Press(int x) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, 8, 0)); }
            public void Drag(int x) { OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x, 8, 0)); }
        }

        static Form Show(ViewerTab tab)
        {
            Form form = new Form { Width = 1000, Height = 700 };
            DevComponents.DotNetBar.TabControl tabs = new DevComponents.DotNetBar.TabControl { Dock = DockStyle.Fill };
            form.Controls.Add(tabs);
            tabs.Tabs.Add(tab);
            form.Show();
            return form;
        }

        // The model reports from its own thread through Invoke, so the test thread keeps pumping.
        internal static void Pump(Func<bool> condition)
        {
            for (int i = 0; i < 500 && !condition(); i++)
                Pump(20);
            Assert.True(condition());
        }

        static void Pump(int milliseconds)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(milliseconds); DateTime.Now < end; Thread.Sleep(20))
                Application.DoEvents();
        }
    }
}
