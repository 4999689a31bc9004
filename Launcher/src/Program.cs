using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Launcher
{
    /// <summary>
    /// Check for a new upgrade directory each time an instance of PriveNex starts.
    ///     --If an upgrate has been copied then update the files.
    ///     --Start PriveNex (with parameters from the command line.)
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Update the current directory with any files in the "Upgrade" sub-directory.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // Update failures are caught here so that the launch below still runs after the error
            // dialog.
            try
            {
                //-------------------------
                //Log where this version is running from
                //-------------------------
                Trace.WriteLine("");
                Trace.WriteLine("");
                Trace.WriteLine("Starting Application: " + Assembly.GetExecutingAssembly().GetName());
                Trace.WriteLine("Location: " + Assembly.GetExecutingAssembly().Location);

                //-------------------------
                //Update PriveNex install if an updater has passed new files.
                //-------------------------
                DirectoryInfo baseDI = new DirectoryInfo(Application.StartupPath);
                DirectoryInfo[] dis = baseDI.GetDirectories("Upgrade");
                bool priveNexInUse = false;//In this case "Upgrade" there can be a single sub directory for upgraded files
                
                foreach (DirectoryInfo di in dis)
                {
                    // The name is compared again in lower case, so only a folder named exactly
                    // "upgrade" in any letter case is processed.
                    if (di.Name.ToLower() == "upgrade")
                    {
                        DirectoryInfo[] diUpgrades = di.GetDirectories();
                        foreach (DirectoryInfo pDir in diUpgrades)
                        {
                            // Sub-folders replace those of the same name in the program folder. If a
                            // move throws, the catch below skips every remaining file.
                            if (Directory.Exists(Application.StartupPath + @"\" + pDir.Name))
                            {
                                Directory.Delete(Application.StartupPath + @"\" + pDir.Name, true);
                            }
                            pDir.MoveTo(Application.StartupPath + @"\" + pDir.Name);
                        }
                        FileInfo[] fis = di.GetFiles();
                        foreach (FileInfo fi in fis)
                        {
                            if (fi.Name.ToLower() == "privenex.exe")
                            {//PriveNex is still in use.
                                // privenex.exe is never moved. Its presence only keeps the
                                // Upgrade folder from being deleted below.
                                priveNexInUse = true;
                            }
                            else if (fi.Name.ToLower() != "upgrade.exe")
                            {
                                //Always delete the old file if it exists.
                                if (File.Exists(Application.StartupPath + @"\" + fi.Name))
                                {
                                    // The old copy is deleted first because FileInfo.MoveTo will
                                    // not overwrite an existing file.
                                    File.Delete(Application.StartupPath + @"\" + fi.Name);
                                }
                                fi.MoveTo(Application.StartupPath + @"\" + fi.Name);
                            }
                            else
                            {
                                // Upgrade.exe stays in the Upgrade folder and is started from
                                // there without waiting for it to finish, so the folder is kept.
                                Process.Start(Application.StartupPath + @"\Upgrade\Upgrade.exe");
                                priveNexInUse = true;
                            }
                        }
                        if (!priveNexInUse)
                        {
                            // This recursive delete removes everything left in the folder.
                            di.Delete(true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(null, @"An error occured updating your copy of PriveNex."
                    + Environment.NewLine + Environment.NewLine
                    + "Please make sure you are an administrator and try running PriveNex again." + Environment.NewLine + Environment.NewLine
                    + "Error Details: " + ex.Message, "PriveNex Updater Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }

            //-------------------------
            //Start PriveNex with any parameters that were passed
            //-------------------------
            try
            {
                foreach (String arg in args)
                {
                    Trace.WriteLine("Parameter to launcher: " + arg);
                }

                if (args.Length > 0)
                {//Start PriveNex with parameters
                    String parms = "";

                    for (int i = 0; i < args.Length; i++)
                    {
                        Trace.WriteLine("Arg: " + args[i]);
                        // An argument containing a space is wrapped in quotes so that it reaches
                        // the application as one argument. For example, {"-open", "C:\My File.rs"}
                        // becomes: -open "C:\My File.rs"
                        if (args[i].IndexOf(" ") > -1)
                        {
                            parms = parms + " " + "\"" + args[i] + "\"";
                        }
                        else
                        {
                            parms = parms + " " + args[i];
                        }
                    }
                    // This drops the space that was added in front of the first argument.
                    parms = parms.TrimStart();

                    Trace.WriteLine("Running CMD: " + Application.StartupPath + "\\RS.App.exe " + parms);

                    Process.Start(Path.Combine(Application.StartupPath, "PriveNex.App.exe"), parms);
                }
                else
                {//Start PriveNex without any extra parameters
                    Process.Start(Path.Combine(Application.StartupPath, "PriveNex.App.exe"));
                }
            }
            catch (Exception exe)
            {
                MessageBox.Show(@"Please Reinstall PriveNex."
                    + Environment.NewLine + Environment.NewLine
                    + exe.ToString()
                    , "PriveNex Error"
                    , MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
