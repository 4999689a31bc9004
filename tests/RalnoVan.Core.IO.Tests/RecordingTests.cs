/*
 * Builds small recordings on disk (a header, sweeps 10 ms apart, then a note chunk) and checks
 * them from several sides: the reader, which keeps header, sweeps and notes apart; the player,
 * which moves a data window on its own thread and reports head changes to a delegate; window
 * saving; the file manager; and a live file that grows while a reader is open. Recorder and
 * WaitFor exist because the player's events and state changes arrive asynchronously, so tests poll
 * and lock rather than expecting results right after a call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using RalnoVan.Core.IO;
using RalnoVan.Utils;
using Xunit;

namespace RalnoVan.Core.IO.Tests
{
    public class RecordingTests
    {
        static readonly DateTime Start = new DateTime(2020, 5, 1, 12, 0, 0).AddTicks(1230);

        static DataHeader Header()
        {
            return new DataHeader { Version = 3, Hardware = 4, FrequencyOffsetKhz = 2400000, FrequencyResolutionHz = 327586,
                FrequencyPoints = 3, AmplitudeOffset = -110000, AmplitudeResolution = 500, AmplitudeLevels = 256 };
        }

        static SweepData Sweep(int i)
        {
            // Three levels per sweep to match FrequencyPoints = 3; the first and last differ for
            // every i below 256, so sweeps can be told apart and put in order by their levels
            // alone.
            return new SweepData(Start.AddMilliseconds(10 * i), new byte[] { (byte)i, 7, (byte)(255 - i) });
        }

        // A recording of `count` sweeps 10 ms apart, then one note chunk (type 1, u16 size, s, µs, text).
        static string WriteRecording(int count)
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".wsr");
            DataHeader header = Header();
            // The note chunk starts right after the last sweep; the reader is expected to count
            // only the sweeps before this offset (5 for WriteRecording(5), not 6).
            header.NotesOffset = DataHeader.Length + count * header.SweepLength;
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                header.Write(writer);
                for (int i = 0; i < count; i++)
                    Sweep(i).Write(writer);
                // Written at NotesOffset, so the note chunk immediately follows the last sweep.
                writer.Write(new byte[] { 1, 0, 10, 0x5E, 0xAC, 0x10, 0xC0, 0, 0, 0, 0, (byte)'h', (byte)'i' });
            }
            return path;
        }

        /// <summary>
        /// Walks a fresh iterator from the first sweep until MoveNext returns false.
        /// </summary>
        static List<SweepData> ReadAll(DataReader reader)
        {
            var sweeps = new List<SweepData>();
            IIterator<SweepData> it = reader.GetIterator();
            while (it.MoveNext())
                sweeps.Add(it.Current);
            return sweeps;
        }

        /// <summary>
        /// Polls for up to 100 × 50 ms, about 5 s, then asserts once more so a timeout fails
        /// instead of passing silently.
        /// </summary>
        static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(50);
            Assert.True(condition());
        }

        class Recorder : IPlayerDelegate
        {
            /// <summary>
            /// Filled from the player's thread, hence the lock in each handler and the
            /// lock(recorder) around every read in the tests.
            /// </summary>
            public List<DataWindowEventArgs> HeadAdded = new List<DataWindowEventArgs>(), HeadRemoved = new List<DataWindowEventArgs>();
            public void OnHeadDataAdded(object sender, DataWindowEventArgs args) { lock (this) HeadAdded.Add(args); }
            public void OnHeadDataRemoved(object sender, DataWindowEventArgs args) { lock (this) HeadRemoved.Add(args); }
            public void OnTailDataAdded(object sender, DataWindowEventArgs args) { }
            public void OnTailDataRemoved(object sender, DataWindowEventArgs args) { }
            public void EnumerateDataHandler(SweepData sweepData) { }
            public void BeginResetModel() { }
            public void EndResetModel() { }
            public void UpdateTimeSpan() { }
        }

        [Fact]
        public void RecordingOpensWithHeaderSweepsAndNotesApart()
        {
            string path = WriteRecording(5);
            long notes;
            using (var reader = new DataReader(new DataFile(path).CreateStream(false, true)))
            {
                Assert.Equal(-110000, reader.Header.AmplitudeOffset);
                Assert.Equal(2400000u, reader.Header.FrequencyOffsetKhz);
                notes = reader.Header.NotesOffset;
                Assert.Equal(5, reader.SweepCount);
                Assert.Equal(Sweep(4).Timestamp, reader.ReadDateTime(4));
                List<SweepData> sweeps = ReadAll(reader);
                Assert.Equal(Enumerable.Range(0, 5).Select(i => Sweep(i).Levels), sweeps.Select(s => s.Levels));
                Assert.Equal(Sweep(2).Timestamp, sweeps[2].Timestamp);
            }
            byte[] bytes = File.ReadAllBytes(path);
            Assert.Equal(1, bytes[notes]);
            // The text starts 11 bytes into the chunk, past the one-byte type, two-byte size and
            // the eight bytes of seconds and microseconds.
            Assert.Equal("hi", new string(bytes.Skip((int)notes + 11).Select(b => (char)b).ToArray()));
        }

        [Fact]
        public void PlayerMovesTheWindowAndReportsSweeps()
        {
            var window = new DataWindow(new DataFile(WriteRecording(200)));
            window.Locked = false;
            var recorder = new Recorder();
            var player = new DataPlayer(window, recorder);
            try
            {
                // Nothing here starts playback, so the player is expected to begin fast-forwarding
                // once constructed over an unlocked window.
                WaitFor(() => player.State == PlayerState.FastForwarding && player.HeadTime > Start.AddMilliseconds(300));
                player.Pause();
                DateTime paused = player.HeadTime;
                // A paused head must not move even after 300 ms.
                Thread.Sleep(300);
                Assert.Equal(paused, player.HeadTime);
                player.Play();
                WaitFor(() => player.HeadTime > paused);
                player.Rewind();
                WaitFor(() => player.State == PlayerState.Stopped);
                // Rewinding runs back to the first sweep and then stops there.
                Assert.Equal(player.DataStartTime, player.HeadTime);
                player.Play2x();
                WaitFor(() => player.HeadTime > Start);
                player.Stop();
                DateTime stopped = player.HeadTime;
                Thread.Sleep(300);
                Assert.Equal(stopped, player.HeadTime);

                // Playing at 2x after a rewind should have removed head sweeps and added more than
                // it removed.
                WaitFor(() => { lock (recorder) return recorder.HeadRemoved.Count > 0 && recorder.HeadAdded.Count > recorder.HeadRemoved.Count; });
                lock (recorder)
                {
                    Assert.Contains(recorder.HeadAdded, a => a.Current.Timestamp == Sweep(1).Timestamp);
                    // Each removal moves the head back by one sweep, so the removed sweep is the
                    // one 10 ms after the new current sweep.
                    Assert.All(recorder.HeadRemoved, a => Assert.Equal(a.Current.Timestamp.AddMilliseconds(10), a.Removed.Timestamp));
                }
            }
            finally
            {
                player.Dispose();
            }
        }

        [Fact]
        public void SavedWindowReadsBackAsARecording()
        {
            var window = new DataWindow(new DataFile(WriteRecording(200)));
            var player = new DataPlayer(window, new Recorder());
            // GetTempFileName creates an empty file, which SaveWindow then fills.
            string saved = Path.GetTempFileName();
            try
            {
                WaitFor(() => player.HeadTime > Start.AddMilliseconds(300));
                player.Pause();
                // HeadTime leads: the head sweep catches up with it one step at a time.
                Thread.Sleep(300);
                player.SaveWindow(saved);
                using (var reader = new DataReader(new DataFile(saved).CreateStream(false, true)))
                {
                    List<SweepData> sweeps = ReadAll(reader);
                    Assert.Equal(3, reader.Header.FrequencyPoints);
                    // The saved window has no notes, so its notes offset sits at the very end of
                    // the file.
                    Assert.Equal(new FileInfo(saved).Length, reader.Header.NotesOffset);
                    // Head passed 300 ms, so at least sweeps 0 to 29 exist; pausing before the end
                    // keeps the count below 200.
                    Assert.InRange(sweeps.Count, 30, 199);
                    Assert.True(sweeps[sweeps.Count - 1].Timestamp < player.HeadTime);
                    // The saved sweeps start at the first sweep, with none skipped or reordered.
                    Assert.Equal(Enumerable.Range(0, sweeps.Count).Select(i => Sweep(i).Timestamp), sweeps.Select(s => s.Timestamp));
                    Assert.Equal(Sweep(29).Levels, sweeps[29].Levels);
                }
            }
            finally
            {
                player.Dispose();
            }
        }

        [Fact]
        public void FileManagerFindsFilesWhateverTheCaseAndReportsAddAndRemove()
        {
            FileManager manager = Singleton<FileManager>.Instance;
            var events = new List<string>();
            manager.FileAdded += (s, e) => events.Add("added " + e.File.Name);
            manager.FileRemoved += (s, e) => events.Add("removed " + e.File.Name);
            // Never created on disk; the manager only needs the path.
            IFile file = new DataFile(Path.Combine(Path.GetTempPath(), "Rec.wsr"));

            manager.AddFile(file);
            // Lookup ignores case: the upper-cased path still finds the same instance.
            Assert.Same(file, manager.FindFile(file.FullName.ToUpperInvariant()));
            manager.RemoveFile(file);

            Assert.Null(manager.FindFile(file.FullName));
            Assert.Equal(new[] { "added Rec.wsr", "removed Rec.wsr" }, events);
        }

        [Fact]
        public void LiveFileCountsOnlyWholeSweepsUpToItsEnd()
        {
            var file = new DataFile(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), FileType.Device);
            var writer = new BinaryWriter(file.CreateStream(false));
            Header().Write(writer);
            Sweep(0).Write(writer);
            // Five bytes of an unfinished sweep, which the count must ignore.
            writer.Write(new byte[5]);
            writer.Flush();
            // A second stream on the file that is still open for writing; SweepCount follows the
            // file's current length rather than a value fixed when the reader opened.
            using (var reader = new DataReader(file.CreateStream(false, true)))
            {
                Assert.Equal(1, reader.SweepCount);
                // 5 + 6 = 11 bytes make one whole sweep, so the count rises from 1 to 2.
                writer.Write(new byte[6]);
                writer.Flush();
                Assert.Equal(2, reader.SweepCount);
            }
            writer.Close();
            file.Close();
        }

        [Fact]
        public void NarrowerLockedWindowGrowsToItsWidthAndKeepsIt()
        {
            using (var window = new DataWindow(new DataFile(WriteRecording(10))))
            {
                window.Initialize();
                // A 30 ms span over sweeps 0, 10, ..., 90 ms.
                window.TimeSpan = TimeSpan.FromMilliseconds(30);
                window.Move(TimeSpan.FromMilliseconds(25));
                // Only 25 ms of data lies behind the head, less than the span, so the tail stays
                // on the first sweep.
                Assert.Equal(window.DataStartTime, window.TailTime);
                window.Move(TimeSpan.FromMilliseconds(25));
                // With enough data behind the head, the tail now trails it by exactly the span.
                Assert.Equal(window.HeadTime.AddMilliseconds(-30), window.TailTime);
            }
        }

        [Fact]
        public void WindowStopsAtTheLastSweepAndRefusesAHeadPastIt()
        {
            using (var window = new DataWindow(new DataFile(WriteRecording(10))))
            {
                window.Initialize();
                // Moving 5 s past a 90 ms recording stops the head on sweep 9 instead of running
                // past it.
                window.Move(TimeSpan.FromSeconds(5));
                Assert.Equal(Sweep(9).Timestamp, window.HeadTime);
                window.Locked = false;
                // 5 ms before sweep 4 at 40 ms, that is 35 ms, so the window holds sweeps 0 to 3
                // (0, 10, 20, 30 ms).
                window.HeadTime = Sweep(4).Timestamp.AddMilliseconds(-5);
                var seen = new List<DateTime>();
                window.Enumerate(s => seen.Add(s.Timestamp));
                Assert.Equal(Enumerable.Range(0, 4).Select(i => Sweep(i).Timestamp), seen);
                // Even 1 ms past the last sweep is out of range for an unlocked window.
                Assert.Throws<ArgumentOutOfRangeException>(() => window.HeadTime = Sweep(9).Timestamp.AddMilliseconds(1));
            }
        }
    }
}
