/*
 * Runs the updater only when the current user is an administrator. With exactly two arguments, the
 * application name and the current version, it opens the Updates form; any other count shows a
 * usage box. Any exception thrown here is shown in an error box.
 */
using System;
using System.Windows.Forms;
using System.Security.Principal;

namespace UpdaterV3
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {

                if (!new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator))
                {
                    // A non-administrator user gets no message; the process simply exits.
                    return;
                    
                }
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                if(args.Length!=2)
                    MessageBox.Show("Usage: Updater.exe ApplicationName CurrentVersion");
                else
                    Application.Run(new Updates(args[0],args[1]));

            }
            catch (System.Exception ex)
            {
                MessageBox.Show(null, "Error running update. " + ex.ToString(), "Update Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
