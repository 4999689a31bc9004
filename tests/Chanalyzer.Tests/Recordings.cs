/*
 * Builds recording files with a known pattern and reopens them through the same controller path
 * the program uses, so tests can check views and notes against them. Write lays out a header, then
 * the sweeps, then any notes at the offset the header points to. Open routes a path through
 * ApplicationController into a recording shell and builds a model on the file that reached it.
 * ReadNotes and WaitFor collect notes and poll for conditions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using Chanalyzer;
using RalnoVan.Core.IO;
using RalnoVan.WiSpy;
using Xunit;

namespace Chanalyzer.Tests
{
    // Writes recordings in the library's format and opens them the way the program does:
    // ApplicationController.OpenFile -> FileManager -> IApplicationShell.OpenView -> (ViewerTab)
    // new ApplicationModel(file.FullName, file.FileType).
    static class Recordings
    {
        public static readonly DateTime Start = new DateTime(2020, 5, 1, 12, 0, 0);
        public const int Points = 84;            // 2400..2483 MHz at 1 MHz
        public const int Noise = 4, Burst = 100; // level indexes: -108 dBm, -60 dBm

        // `count` sweeps 100 ms apart; Wi-Fi channel 6 (2426..2448 MHz) busy in every other one.
        public static string Write(int count, params Note[] notes)
        {
            return Write(HardwareVersion.WiSpyDBx, count, notes);
        }

        public static string Write(HardwareVersion hardware, int count, params Note[] notes)
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".wsr");
            // A level maps to AmplitudeOffset plus level times AmplitudeResolution: level 4 gives
            // -110000 + 4 × 500 = -108000, and level 100 gives -60000, which matches the dBm given
            // for Noise and Burst.
            DataHeader header = new DataHeader { Version = 3, Hardware = (ushort)hardware, FrequencyOffsetKhz = 2400000,
                FrequencyResolutionHz = 1000000, FrequencyPoints = Points, AmplitudeOffset = -110000, AmplitudeResolution = 500, AmplitudeLevels = 256 };
            // Notes start right after the last sweep: for 600 sweeps the offset is
            // DataHeader.Length + 600 × SweepLength.
            header.NotesOffset = DataHeader.Length + count * header.SweepLength;
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                header.Write(writer);
                for (int i = 0; i < count; i++)
                {
                    byte[] levels = new byte[Points];
                    for (int p = 0; p < Points; p++)
                        levels[p] = (byte)(i % 2 == 1 && p >= 26 && p <= 48 ? Burst : Noise);
                    new SweepData(Start.AddMilliseconds(100 * i), levels).Write(writer);
                }
                foreach (Note note in notes)
                {
                    // Each note record is a type byte, a big-endian length, big-endian whole
                    // seconds since SweepData.Epoch, microseconds, then the text. The length
                    // counts the 8 bytes of the two time fields plus one byte a character, which
                    // holds for ASCII text because BinaryWriter writes chars as UTF-8.
                    TimeSpan t = note.TimeStamp - SweepData.Epoch;
                    writer.Write((byte)1);
                    writer.Write(IPAddress.HostToNetworkOrder((short)(note.Description.Length + 8)));
                    writer.Write(IPAddress.HostToNetworkOrder((int)t.TotalSeconds));
                    // Only the millisecond part of the time is kept, scaled to microseconds.
                    writer.Write(IPAddress.HostToNetworkOrder(t.Milliseconds * 1000));
                    writer.Write(note.Description.ToCharArray());
                }
            }
            return path;
        }

        public static ApplicationModel Open(string path)
        {
            Shell shell = new Shell();
            // Disposed, so the controller no longer follows the shared device and file managers.
            using (ApplicationController controller = new ApplicationController(shell))
                controller.OpenFile(path);
            // The file is matched by its full path, so a relative path argument still finds it.
            IFile file = shell.Opened.Find(f => f.FullName == Path.GetFullPath(path));
            Assert.NotNull(file);
            return new ApplicationModel(file.FullName, file.FileType);
        }

        // The notes read from a recording, as DataViewer collects them.
        public static NoteCollection ReadNotes(ApplicationModel model)
        {
            NoteCollection notes = new NoteCollection();
            // The handler is attached before reading, so every note the model reports goes into
            // the collection with its existing-note flag.
            model.NoteAddedEvent += (s, e) => notes.Add(e.Note, e.IsExistingNote);
            model.ReadNotesInRecording();
            return notes;
        }

        public static void WaitFor(Func<bool> condition)
        {
            // Polls up to 100 times, 50 ms apart (about 5 s), then asserts once more so a
            // condition that is never met fails the test.
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(50);
            Assert.True(condition());
        }

        class Shell : IApplicationShell
        {
            /// <summary>
            /// Files passed to OpenView, in order; the other members do nothing or return an empty
            /// list or null.
            /// </summary>
            public List<IFile> Opened = new List<IFile>();
            public bool UsbMenuEnable { get; set; }
            public IEnumerable<IDataView> Views { get { return new IDataView[0]; } }
            public void OpenView(IFile dataFile, string description, string configName) { Opened.Add(dataFile); }
            public void CloseView(IDataView dataView, bool allowCancel) { }
            public List<Device> ShowDeviceForm() { return null; }
            public void ShowUpgradeNotice() { }
            public void ShowErrorMessage(string message, params object[] args) { }
        }
    }
}
