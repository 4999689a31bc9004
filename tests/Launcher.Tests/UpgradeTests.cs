/*
 * Runs the launcher under mono in a new program folder and checks how it applies an Upgrade
 * folder. The upgrade's files and Help folder replace the installed ones, and the Upgrade folder
 * is deleted unless it holds a copy of the launcher executable.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Launcher.Tests
{
    public class UpgradeTests
    {
        // Runs the launcher (PriveNex.exe) in a fresh program folder. Without a display its
        // "Please Reinstall" box can't open, so it ends once PriveNex.App.exe is not found.
        private static string RunLauncher(params string[] upgradeFiles)
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(dir, "Upgrade", "Help"));
            // The launcher is copied from the test assembly's folder. The "old" and "new" contents
            // of the library and help page show afterwards which copy survived.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(UpgradeTests).Assembly.Location), "PriveNex.exe"), Path.Combine(dir, "PriveNex.exe"));
            File.WriteAllText(Path.Combine(dir, "Sketch.dll"), "old");
            // The installed Help folder, which the upgrade's Help folder replaces.
            Directory.CreateDirectory(Path.Combine(dir, "Help"));
            File.WriteAllText(Path.Combine(dir, "Help", "index.htm"), "old help");
            File.WriteAllText(Path.Combine(dir, "Upgrade", "Sketch.dll"), "new");
            File.WriteAllText(Path.Combine(dir, "Upgrade", "Help", "index.htm"), "help");
            // Extra empty files put into the Upgrade folder, which can change what the launcher
            // does with it.
            foreach (string name in upgradeFiles)
                File.WriteAllText(Path.Combine(dir, "Upgrade", name), "");

            var start = new ProcessStartInfo("mono", "PriveNex.exe") { WorkingDirectory = dir, UseShellExecute = false };
            start.EnvironmentVariables.Remove("DISPLAY");
            // MONO_IOMAP=all lets mono match file names without regard to case, so a lower-case
            // name in the Upgrade folder can match the launcher's name.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.RedirectStandardError = start.RedirectStandardOutput = true;
            using (Process launcher = Process.Start(start))
            {
                // Both streams are read to the end so the child does not stall on a full output
                // pipe before it exits.
                launcher.StandardOutput.ReadToEnd();
                launcher.StandardError.ReadToEnd();
                // WaitForExit returns false after 30 s, failing the test instead of letting it
                // hang.
                Assert.True(launcher.WaitForExit(30000));
            }
            return dir;
        }

        [Fact]
        public void UpgradeFolderIsMovedIntoTheProgramFolderAndDeleted()
        {
            string dir = RunLauncher();

            Assert.Equal("new", File.ReadAllText(Path.Combine(dir, "Sketch.dll")));
            Assert.Equal("help", File.ReadAllText(Path.Combine(dir, "Help", "index.htm")));
            Assert.False(Directory.Exists(Path.Combine(dir, "Upgrade")));
        }

        [Fact]
        public void UpgradeFolderHoldingPriveNexExeStays()
        {
            string dir = RunLauncher("privenex.exe");

            // The library is still updated; only the Upgrade folder is left in place.
            Assert.Equal("new", File.ReadAllText(Path.Combine(dir, "Sketch.dll")));
            Assert.True(File.Exists(Path.Combine(dir, "Upgrade", "privenex.exe")));
        }
    }
}
