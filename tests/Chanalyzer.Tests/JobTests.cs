/*
 * Tests ApplicationModel and the classes built around a recording, without a main window. Each
 * test writes a synthetic .wsr file with Recordings.Write, opens it with Open and closes the model
 * when done. Playback advances asynchronously, so the tests poll with WaitFor, or sleep, before
 * they read head times or RSSI arrays. The areas covered are playback speeds, notes written back
 * into the file, markers, export of a whole recording or a time frame, Wi-Fi and Zigbee channel
 * grades, the configuration controller's limits from DeviceCapabilities, the unsaved flag and the
 * header's hardware code.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Chanalyzer;
using RalnoVan.Core.IO;
using RalnoVan.WiSpy;
using Xunit;
using static Chanalyzer.Tests.Recordings;

namespace Chanalyzer.Tests
{
    public class JobTests
    {
        [Fact]
        public void OpenedRecordingGivesItsHeaderSweepsAndNotes()
        {
            ApplicationModel model = Open(Write(600, new Note(Start.AddSeconds(30), "microwave")));
            NoteCollection notes = ReadNotes(model);

            Assert.Equal(2400f, model.FreqOffsetMhz);
            Assert.Equal(1f, model.FreqResMhz);
            Assert.Equal(Points, model.FreqPts);
            Assert.Equal(-110f, model.AmplitudeOffset);
            Assert.Equal(HardwareVersion.WiSpyDBx, model.HardwareVersion);
            Assert.Equal(Start, model.FileStartTime);
            // 600 sweeps spaced 0.1 s apart, so the last one is at 599 × 0.1 = 59.9 s.
            Assert.Equal(Start.AddSeconds(59.9), model.FileEndTime);
            Note note = notes.Cast<Note>().Single();
            Assert.Equal("microwave", note.Description);
            Assert.Equal(Start.AddSeconds(30), note.TimeStamp);
            // Waits until playback has filled the view and point 30, the point that carries the
            // bursts, has a reading.
            WaitFor(() => model.SweepsInView > 0 && model.CurrentRssi[30] > 0);
            model.Close();
        }

        [Fact]
        public void PlayFastRewindAndPauseMoveTheTimeAndBuildSpectralLines()
        {
            ApplicationModel model = Open(Write(600));
            // A recording starts playing at normal speed.
            WaitFor(() => model.ViewHeadTime > Start);
            // After half a second at normal speed the head must still be under 3 s, which shows
            // that normal speed is not fast-forwarding.
            Thread.Sleep(500);
            Assert.True(model.ViewHeadTime < Start.AddSeconds(3));

            model.PlaySpeed = ApplicationModel.Speed.Fast4;
            WaitFor(() => model.ViewHeadTime > Start.AddSeconds(20));
            Assert.True(model.SpectralList.Count > 10);
            // By 20 s the max-hold line holds the burst level at point 30 and only the noise level
            // at point 10.
            Assert.True(model.MaxRssi[30] == Burst && model.MaxRssi[10] == Noise);

            DateTime head = model.ViewHeadTime;
            // Rewinding must bring the head more than 5 s back from where fast play left it.
            model.PlaySpeed = ApplicationModel.Speed.Rewind4;
            WaitFor(() => model.ViewHeadTime < head - TimeSpan.FromSeconds(5));

            model.PlaySpeed = ApplicationModel.Speed.Pause;
            // The first sleep lets any step already running finish; after that the head must stay
            // put for 600 ms.
            Thread.Sleep(400);
            head = model.ViewHeadTime;
            Thread.Sleep(600);
            Assert.Equal(head, model.ViewHeadTime);
            model.Close();
        }

        [Fact]
        public void NotesAddedEditedAndDeletedAreWrittenBackIntoTheRecording()
        {
            string path = Write(100, new Note(Start.AddSeconds(2), "old"));
            ApplicationModel model = Open(path);
            NoteCollection notes = ReadNotes(model);
            WaitFor(() => model.ViewHeadTime > Start);

            // As DataViewer's new-note button, its edit button and typing, and its delete button.
            NoteViewer viewer = new NoteViewer(new Note(model.ViewHeadTime, ""));
            notes.Add(viewer.note, false);
            viewer.editable = true;
            viewer.Controls.Find("descriptionTextBox", true).Single().Text = "bluetooth";
            // The saved note later reads "bluetooth", so switching editing off is what commits the
            // typed text to the note.
            viewer.editable = false;
            notes.Remove(notes.Cast<Note>().Single(n => n.Description == "old"));
            Assert.True(notes.Modified);
            // Returns true once the changed note list has been written into the file; Modified
            // above is true after the add and the remove.
            Assert.True(model.UpdateNotesInRecording(notes));
            model.Close();

            // Reopening reads the notes back from disk, not from the model that wrote them.
            ApplicationModel reopened = Open(path);
            Note note = ReadNotes(reopened).Cast<Note>().Single();
            Assert.Equal("bluetooth", note.Description);
            Assert.Equal(viewer.timeStamp, note.TimeStamp);
            reopened.Close();

            // A header with no notes offset, as a live capture leaves it: the notes follow the sweeps.
            path = Write(100);
            // File.OpenWrite keeps the existing bytes, so only the 8 bytes at offset 26 are
            // replaced with zeros.
            using (FileStream file = File.OpenWrite(path))
            {
                file.Position = 26;
                file.Write(new byte[8], 0, 8);
            }
            model = Open(path);
            notes = ReadNotes(model);
            notes.Add(new Note(Start.AddSeconds(2), "kettle"), false);
            Assert.True(model.UpdateNotesInRecording(notes));
            model.Close();
            reopened = Open(path);
            Assert.Equal("kettle", ReadNotes(reopened).Cast<Note>().Single().Description);
            // 100 sweeps still end at 99 × 0.1 = 9.9 s, so appending the notes after the sweeps
            // neither dropped nor added a sweep.
            Assert.Equal(Start.AddSeconds(9.9), reopened.FileEndTime);
            reopened.Close();
        }

        [Fact]
        public void MarkersAreAddedMovedAndRemoved()
        {
            ApplicationModel model = Open(Write(10));
            // Points equals FreqPts, so FreqPts - 1 is the last valid point, and toggling at
            // Points below adds nothing.
            MarkerCollection markers = new MarkerCollection(model.FreqPts - 1);
            int added = 0;
            markers.MarkerAdded += (s, e) => added++;

            // A click toggles a marker; a click near one (2 points) removes it; off the sweep nothing.
            markers.toggleMarkerVisibility(30);
            markers.toggleMarkerVisibility(60);
            markers.toggleMarkerVisibility(Points);
            // Only the toggles at 30 and 60 fired MarkerAdded.
            Assert.Equal(2, added);
            Assert.NotEqual(markers[0].Color, markers[1].Color);
            Assert.NotEqual(markers[0].Id, markers[1].Id);

            // A drag as the views do it: grab at the mouse, follow it, let go.
            markers.FindByFreqPt(31).InMotion = true;
            markers.MarkerInMotion.FreqPt = 45;
            // Ends the drag; the marker keeps its last point, 45, and none is left in motion.
            markers.StopAllMotion();
            Assert.Null(markers.MarkerInMotion);
            Assert.Equal(45, markers[0].FreqPt);

            // 47 is 2 points from the marker at 45, so this click removes that marker and leaves
            // the one at 60.
            markers.toggleMarkerVisibility(47);
            Assert.Equal(60, markers.Single().FreqPt);
            model.Close();
        }

        [Fact]
        public void RecordingExporterSavesTheWholeRecordingAndATimeFrame()
        {
            ApplicationModel model = Open(Write(600, new Note(Start.AddSeconds(5), "early"), new Note(Start.AddSeconds(50), "late")));
            NoteCollection notes = ReadNotes(model);
            string whole = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".wsr");
            string frame = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".wsr");

            Assert.True(new RecordingExporter(model.FileName, whole, model.FileStartTime, model.FileEndTime, notes).SaveRecording());
            // Exports only 40..55 s; of the two notes, only the one at 50 s lies inside.
            Assert.True(new RecordingExporter(model.FileName, frame, Start.AddSeconds(40), Start.AddSeconds(55), notes).SaveRecording());
            model.Close();

            ApplicationModel copy = Open(whole);
            Assert.Equal(Points, copy.FreqPts);
            Assert.Equal(Start, copy.FileStartTime);
            Assert.Equal(Start.AddSeconds(59.9), copy.FileEndTime);
            Assert.Equal(2, ReadNotes(copy).Count);
            copy.Close();

            ApplicationModel part = Open(frame);
            Assert.Equal(Start.AddSeconds(40), part.FileStartTime);
            // The first sweep after the end is written too.
            Assert.Equal(Start.AddSeconds(55.1), part.FileEndTime);
            Assert.Equal("late", ReadNotes(part).Cast<Note>().Single().Description);
            part.Close();
        }

        [Fact]
        public void WifiAndZigbeeStatisticsGradeTheBusyChannelsDown()
        {
            // The statistics objects are created before playback, and Update later reads what
            // playback has shown up to the pause.
            ApplicationModel model = Open(Write(600));
            WiFiStats wifi = new WiFiStats(model);
            ZigbeeStats zigbee = new ZigbeeStats(model);
            model.PlaySpeed = ApplicationModel.Speed.Fast4;
            WaitFor(() => model.ViewHeadTime > Start.AddSeconds(20));
            model.PlaySpeed = ApplicationModel.Speed.Pause;
            // Gives the paused model time to settle before the statistics are computed.
            Thread.Sleep(500);
            wifi.Update();
            zigbee.Update();

            Assert.True(wifi.InView && zigbee.InView);
            // Wi-Fi 1..13 lie in 2400..2483 MHz, 14 does not.
            Assert.Equal(13, wifi.Channels.Count(c => c.InView));
            // Index 0 is channel 1 and index 5 is channel 6, the channel that the bursts at point
            // 30 fall into.
            Channel ch1 = wifi.Channels[0], ch6 = wifi.Channels[5];
            Assert.Equal(100f, ch1.Grade);
            Assert.True(ch6.Grade < 50);
            Assert.Equal(-60f, ch6.MaxAmplitude);
            Assert.True(ch6.AveragePower > ch1.AveragePower);
            Assert.Equal(100f, zigbee.Channels.Single(c => c.Id == 11).Grade);
            Assert.True(zigbee.Channels.Single(c => c.Id == 17).Grade < 50);
            model.Close();
        }

        [Fact]
        public void ConfigurationControllerKeepsStartStopStepAndFilterWithinTheDevice()
        {
            // 2400..2495 MHz, steps from 50 kHz to 1 MHz in 25 kHz increments, at most 256 points,
            // three filter bandwidths and 1 ms per point.
            DeviceCapabilities caps = new DeviceCapabilities { Version = HardwareVersion.WiSpyDBx, IsConfigurable = true,
                MinFrequency = 2400e6f, MaxFrequency = 2495e6f, MinStepSize = 50e3f, MaxStepSize = 1e6f, StepSizeIncrement = 25e3f,
                MaxPoints = 256, FilterBandwidths = new float[] { 58, 140, 420 }, PointTime = TimeSpan.FromMilliseconds(1) };
            ISweepSettings device = SweepSettingsFactory.CreateCustomWifiChannelSettings(caps, 6);
            View view = new View();
            // As DataViewer does: the tab's settings are cloned for the configuration tab.
            ConfigurationController controller = new ConfigurationController(view, (device as ICloneable).Clone() as ISweepSettings);
            // Wi-Fi channel 6 settings come out as 2425..2449 MHz with a 0.104 MHz step and filter
            // index 1.
            Assert.Equal(2425, Mhz(view.StartFrequency));
            Assert.Equal(2449, Mhz(view.StopFrequency));
            Assert.Equal(0.104, Mhz(view.StepSize));
            Assert.Equal(1, view.FilterBandwidth);

            // Out-of-range edges are clamped to the device's 2400 and 2495 MHz.
            controller.SetStart(2300e6f);
            controller.SetStop(2600e6f);
            Assert.Equal(2400, Mhz(view.StartFrequency));
            Assert.Equal(2495, Mhz(view.StopFrequency));
            // 256 points over 95 MHz: a step of at least 95 MHz / 255.
            controller.SetStep(100e3f);
            Assert.Equal(0.373, Mhz(view.StepSize));

            // Center 2437 MHz and span 20 MHz give 2437 ± 10, that is 2427..2447 MHz.
            controller.SetCenter(2437e6f, 20e6f);
            Assert.Equal(2427, Mhz(view.StartFrequency));
            Assert.Equal(2447, Mhz(view.StopFrequency));
            // Over 20 MHz the minimum step is 20 / 255 ≈ 0.078 MHz, so 100 kHz stands; one
            // increment of 25 kHz makes it 0.125 MHz, and the filter index moves to 2 with it.
            controller.SetStep(100e3f);
            controller.IncrementStep();
            Assert.Equal(0.125, Mhz(view.StepSize));
            Assert.Equal(2, view.FilterBandwidth);
            // Filter indexes are clamped to the three bandwidths: 7 becomes 2 and -1 becomes 0.
            controller.SetFilterBandwidth(7);
            Assert.Equal(2, view.FilterBandwidth);
            controller.SetFilterBandwidth(-1);
            Assert.Equal(0, view.FilterBandwidth);
            // Consistent with 20 / 0.125 + 1 = 161 points at 1 ms each.
            Assert.Equal(TimeSpan.FromMilliseconds(161), view.SweepTime);

            // The controller worked on a clone, so the device's own settings still start at 2425
            // MHz.
            Assert.Equal(2425, Mhz(device.StartFrequency));
        }

        [Fact]
        public void OpenedRecordingOverAMinuteDoesNotCountAsUnsaved()
        {
            // 700 sweeps 0.1 s apart run about 70 s, which the next assert requires to exceed
            // MinTimeSpanToSave.
            ApplicationModel model = Open(Write(700));
            Assert.True(model.TotalTime > Properties.Settings.Default.MinTimeSpanToSave);
            Assert.False(model.UnsavedRecording);
            model.Close();
        }

        [Fact]
        public void HeaderHardwareCodeGivesTheModel()
        {
            foreach (HardwareVersion version in new[] { HardwareVersion.WSPY_VERSION, HardwareVersion.WiSpy24xHR, HardwareVersion.WiSpy900x })
            {
                ApplicationModel model = Open(Write(version, 10));
                Assert.Equal(version, model.HardwareVersion);
                model.Close();
            }
        }

        /// <summary>
        /// Rounds to 3 decimals in MHz so float error cannot break the equality checks, for example
        /// 2425e6f gives 2425.
        /// </summary>
        static double Mhz(float hz)
        {
            return Math.Round(hz / 1e6, 3);
        }

        /// <summary>
        /// Records whatever the controller sets, so the tests can read it back; the list of
        /// bandwidths is ignored.
        /// </summary>
        class View : IConfigurationView
        {
            public float StartFrequency { get; set; }
            public float StopFrequency { get; set; }
            public float CenterFrequency { get; set; }
            public float Span { get; set; }
            public float StepSize { get; set; }
            public int FilterBandwidth { get; set; }
            public void BindFilterBandwidth(float[] bandwidths) { }
            public TimeSpan SweepTime { get; set; }
        }
    }
}
