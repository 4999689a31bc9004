/*
 * Builds a program folder for each test with Install, runs Updater.exe and the launcher in it as
 * separate mono processes, and checks the resulting files on disk. Install also starts the update
 * service from a sibling ".package" folder, which holds the files of version 1.1. It then rewrites
 * the copied Updater.exe.config so the service address uses the chosen port. The tests cover an
 * older installed version, which is downloaded into Upgrade and applied by the launcher, and an
 * equal version, which downloads nothing. They also cover an unreachable service and an updater
 * that waits while a program from the folder runs.
 */
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Updater.Tests
{
    public class UpdaterTests
    {
        /// <summary>
        /// The test build's output folder, where the built executables and DLLs are copied from.
        /// </summary>
        private static readonly string Bin = Path.GetDirectoryName(typeof(UpdaterTests).Assembly.Location);

        // A program folder holding the updater and the launcher, with the updater's service setting
        // pointed at a stand-in update service on a free loopback port that offers version 1.1: a
        // new Sketch.dll and Help/index.htm.
        private static string Install(out HttpListener server)
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // package points at the Help subfolder, so Path.Combine(package, "..", "Sketch.dll")
            // puts Sketch.dll at the package root, next to Help.
            string package = Path.Combine(dir + ".package", "Help");
            Directory.CreateDirectory(dir);
            Directory.CreateDirectory(package);
            File.WriteAllText(Path.Combine(package, "..", "Sketch.dll"), "new");
            File.WriteAllText(Path.Combine(package, "index.htm"), "help");
            // The installed copy says "old", so each check can tell whether the new file arrived.
            File.WriteAllText(Path.Combine(dir, "Sketch.dll"), "old");
            foreach (string file in Directory.GetFiles(Bin, "*.dll"))
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            File.Copy(Path.Combine(Bin, "Updater.exe"), Path.Combine(dir, "Updater.exe"));
            File.Copy(Path.Combine(Bin, "PriveNex.exe"), Path.Combine(dir, "PriveNex.exe"));

            // Finds a free loopback port by binding to port 0, then releases it for the service.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            server = UpdateService.Program.Start(port, "1.1", dir + ".package", "");
            File.WriteAllText(Path.Combine(dir, "Updater.exe.config"),
                File.ReadAllText(Path.Combine(Bin, "Updater.exe.config")).Replace("127.0.0.1:8731", "127.0.0.1:" + port));
            return dir;
        }

        private static Process Run(string dir, string arguments, bool display = true)
        {
            // UseShellExecute must be false for the environment variables and stream redirection
            // set below to apply.
            var start = new ProcessStartInfo("mono", arguments) { WorkingDirectory = dir, UseShellExecute = false };
            if (!display)
            {   // the launcher's "Please Reinstall" box can't open; its error stays out of the test log
                start.EnvironmentVariables.Remove("DISPLAY");
                start.RedirectStandardError = start.RedirectStandardOutput = true;
            }
            // MONO_IOMAP=all makes Mono ignore case and accept backslashes in file paths.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(start);
        }

        [Fact]
        public void NewerVersionLandsInUpgradeAndTheLauncherAppliesIt()
        {
            string dir = Install(out HttpListener server);
            using (server)
            {
                // The installed version 1.0 is older than the 1.1 on offer, so the update is
                // downloaded into Upgrade rather than over the program.
                Assert.True(Run(dir, "Updater.exe PriveNex 1.0").WaitForExit(60000));
                Assert.Equal("new", File.ReadAllText(Path.Combine(dir, "Upgrade", "Sketch.dll")));

                // The launcher runs without a display; once it exits, Sketch.dll has been replaced
                // and Help/index.htm created.
                Assert.True(Run(dir, "PriveNex.exe", false).WaitForExit(60000));
                Assert.Equal("new", File.ReadAllText(Path.Combine(dir, "Sketch.dll")));
                Assert.Equal("help", File.ReadAllText(Path.Combine(dir, "Help", "index.htm")));
            }
        }

        [Fact]
        public void NoNewerVersionDownloadsNothing()
        {
            string dir = Install(out HttpListener server);
            using (server)
            {
                // The installed version equals the one offered, so no Upgrade folder is made.
                Assert.True(Run(dir, "Updater.exe PriveNex 1.1").WaitForExit(60000));
                Assert.False(Directory.Exists(Path.Combine(dir, "Upgrade")));
            }
        }

        [Fact]
        public void AServiceThatCannotBeReachedEndsTheUpdater()
        {
            string dir = Install(out HttpListener server);
            // The listener is closed before the run, so the updater cannot connect but must still
            // exit within 60 seconds.
            server.Close();
            Assert.True(Run(dir, "Updater.exe PriveNex 1.0").WaitForExit(60000));
            Assert.False(Directory.Exists(Path.Combine(dir, "Upgrade")));
        }

        [Fact]
        public void PackageWaitsUntilPriveNexIsClosed()
        {
            string dir = Install(out HttpListener server);
            File.Copy(Path.Combine(dir, "Updater.exe"), Path.Combine(dir, "PriveNex.App.exe"));
            Process app = Run(dir, "PriveNex.App.exe"); // any program there; this one shows its usage box
            using (server)
                try
                {
                    Process updater = Run(dir, "Updater.exe PriveNex 1.0");
                    // Still running after 5 seconds, with no Upgrade folder yet, shows that the
                    // updater is waiting.
                    Assert.False(updater.WaitForExit(5000));
                    Assert.False(Directory.Exists(Path.Combine(dir, "Upgrade")));

                    // Once the other program is gone, the updater has 30 seconds to finish the
                    // download.
                    app.Kill();
                    Assert.True(updater.WaitForExit(30000));
                    Assert.Equal("new", File.ReadAllText(Path.Combine(dir, "Upgrade", "Sketch.dll")));
                }
                finally
                {
                    // Kills the program if an assertion failed before it was killed.
                    if (!app.HasExited)
                        app.Kill();
                }
        }
    }
}
