/*
 * Covers how MainForm handles files. It opens a recording handed over before the window shows and
 * converts a version 2 recording, written byte by byte by WriteVersion2, to format 3 while keeping
 * the old bytes in a .bak. It also opens a version 2 file whose last sweep is cut short, saves a
 * tab's image, reports a file too short for a header and takes a file sent by a second launch in
 * WM_COPYDATA. The assembly attribute turns off xUnit's parallel runs for every test class in the
 * assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Chanalyzer;
using RalnoVan.Core.IO;
using Xunit;
using static Chanalyzer.Tests.Steps;
using static Chanalyzer.Tests.Recordings;

// The main window joins the shared file manager like every controller the tests make, so a window
// open while another test adds a file would take that file too: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Chanalyzer.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void StartedOnARecordingTheWindowOpensItInATabAndListsItAsRecent()
        {
            // The full path is what Views and RecentFiles are compared against.
            string path = Path.GetFullPath(Recordings.Write(600));
            using (MainForm form = new MainForm())
            {
                // As Program.Main does: before Application.Run, so before the window has a handle.
                form.OpenRecording(path);
                form.Show();
                Assert.Equal(path, form.Views.Single().FileName);
                Assert.Equal(path, Preferences.RecentFiles[0]);
                form.Close();
                // Closing the window empties its list of views.
                Assert.Empty(form.Views);
            }
        }

        // Version 2: 8816-byte header (u32 version, u16 device, u16 step kHz, u32 start and stop kHz),
        // then 50 sweeps of an 8-byte time and one signed dBm byte per point, point 30 the busy one.
        private static string WriteVersion2(sbyte busy, sbyte quiet)
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".wsr");
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                // Big-endian version 2, device 1 and a step of 0x03E8 = 1000 kHz, which the model
                // later shows as 1 MHz.
                writer.Write(new byte[] { 0, 0, 0, 2, 0, 1, 0x03, 0xE8 });
                // HostToNetworkOrder writes the kHz values big-endian: 2400 and 2483 MHz.
                writer.Write(System.Net.IPAddress.HostToNetworkOrder(2400000));
                writer.Write(System.Net.IPAddress.HostToNetworkOrder(2483000));
                // Zero padding fills the header out to 8816 bytes after the 16 written so far.
                writer.Write(new byte[8816 - 16]);
                for (int i = 0; i < 50; i++)
                {
                    // A big-endian count of seconds since SweepData.Epoch followed by four zero
                    // bytes makes the 8-byte time; the sweeps are one second apart.
                    writer.Write(System.Net.IPAddress.HostToNetworkOrder((int)(Start.AddSeconds(i) - SweepData.Epoch).TotalSeconds));
                    writer.Write(0);
                    // The cast to byte keeps the bits of the signed dBm value.
                    writer.Write(Enumerable.Range(0, Points).Select(p => (byte)(p == 30 ? busy : quiet)).ToArray());
                }
            }
            return path;
        }

        [Fact]
        public void AVersion2RecordingOpensConvertedToTheCurrentFormatAndItsOriginalIsKept()
        {
            string path = WriteVersion2(-40, -110);
            byte[] original = File.ReadAllBytes(path);

            using (MainForm form = new MainForm())
            {
                // As Program.Main does with the command line's file.
                form.OpenRecording(path);
                form.Show();
                ViewerTab tab = (ViewerTab)form.Views.Single();
                ApplicationModel model = tab.Viewer.DataModel;
                Assert.Equal(3u, model.FileVersion);
                Assert.Equal(2400f, model.FreqOffsetMhz);
                Assert.Equal(1f, model.FreqResMhz);
                Assert.Equal(Points, model.FreqPts);
                // The offset equals the quietest level in the file, -110.
                Assert.Equal(-110f, model.AmplitudeOffset);
                // 50 sweeps one second apart, so the last one is at 49 s.
                Assert.Equal(Start.AddSeconds(49), model.FileEndTime);
                Assert.Empty(tab.Notes);
                ViewerTabTests.Pump(() => tab.ViewHeadTime > Start.AddSeconds(1));
                // RssiToDbm maps the stored readings back to the dBm values that were written.
                Assert.Equal(-40f, model.RssiToDbm(model.CurrentRssi[30]));
                Assert.Equal(-110f, model.RssiToDbm(model.CurrentRssi[31]));
                Assert.Equal(original, File.ReadAllBytes(path + ".bak"));
                form.Close();
            }
        }

        [Fact]
        public void AVersion2RecordingPeakingAtMinus50WithItsLastSweepCutShortOpensWhole()
        {
            string path = WriteVersion2(-50, -90);
            // Cutting 20 bytes shortens only the last sweep, so 49 whole sweeps remain, the last
            // at 48 s.
            using (FileStream file = File.OpenWrite(path))
                file.SetLength(file.Length - 20);

            using (MainForm form = new MainForm())
            {
                form.OpenRecording(path);
                // Null means no message was shown while the window opened the file.
                Assert.Null(ClosingMessages(form.Show));
                ApplicationModel model = ((ViewerTab)form.Views.Single()).Viewer.DataModel;
                Assert.Equal(3u, model.FileVersion);
                Assert.Equal(-90f, model.AmplitudeOffset);
                Assert.Equal(Start.AddSeconds(48), model.FileEndTime);
                form.Close();
            }
        }

        [Fact]
        public void TheCurrentTabsImageIsSavedInTheFormatOfItsExtension()
        {
            string image = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
            using (MainForm form = new MainForm())
            {
                form.OpenRecording(Recordings.Write(600));
                form.Show();
                ViewerTab tab = (ViewerTab)form.Views.Single();
                // The .png extension decides the format, and RawFormat checks it on the saved
                // file.
                tab.SaveImage(image);
                using (System.Drawing.Image saved = System.Drawing.Image.FromFile(image))
                    Assert.Equal(System.Drawing.Imaging.ImageFormat.Png, saved.RawFormat);
                form.Close();
            }
        }

        [Fact]
        public void AFileShorterThanAHeaderShowsTheErrorInsteadOfHanging()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "short");
            using (MainForm form = new MainForm())
            {
                form.Show();
                // A hang ends the run (and so fails it) instead of stalling it.
                string shown;
                // The timer fires once after 30 s (period -1 means no repeat) and is disposed as
                // soon as OpenRecording returns.
                using (new System.Threading.Timer(delegate { Environment.Exit(1); }, null, 30000, -1))
                {
                    shown = ClosingMessages(() => form.OpenRecording(path));
                }
                Assert.Equal("Error", shown);
                Assert.Empty(form.Views);
                form.Close();
            }
        }

        [Fact]
        public void ASecondLaunchHandsItsFileOverInWmCopyData()
        {
            string path = Path.GetFullPath(Recordings.Write(100));
            using (Receiver form = new Receiver())
            {
                form.Show();
                // As Program.Main sends it: dwData 1, a null-terminated path.
                CopyDataStruct cds = new CopyDataStruct { dwData = (IntPtr)1, lpData = Marshal.StringToCoTaskMemAuto(path + '\0') };
                IntPtr lParam = Marshal.AllocCoTaskMem(Marshal.SizeOf(cds));
                // lParam points at the struct in unmanaged memory, as WM_COPYDATA expects.
                Marshal.StructureToPtr(cds, lParam, false);
                // 0x4A is WM_COPYDATA.
                Message m = Message.Create(form.Handle, 0x4A, IntPtr.Zero, lParam);
                // WndProc runs the message on this thread, so the tab exists before the next line.
                form.Receive(ref m);
                Assert.Equal(path, form.Views.Single().FileName);
                form.Close();
            }
        }

        /// <summary>
        /// Exposes the protected WndProc so the test can deliver a message directly.
        /// </summary>
        class Receiver : MainForm
        {
            public void Receive(ref Message m) { WndProc(ref m); }
        }
    }
}
