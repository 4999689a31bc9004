/*
 * Application entry point that keeps to a single running instance by means of a named mutex. A
 * second launch restores the windows of the processes with the same name. If its first argument
 * names an existing file, it passes that path to them in a CopyDataStruct through SendMessage and
 * then ends. The first instance creates MainForm, opens any file given on the command line, defers
 * an update check until the form is shown, and runs the message loop. InitializeExceptionHandler
 * connects the unhandled-exception dialog's three buttons: show a report, mail a report, or copy
 * it to the clipboard.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using RalnoVan.Utils;

namespace Chanalyzer
{
    static class Program
    {
        public delegate void DataToClipboard();
        /// <summary>
        /// Instances detect each other only when they use this same mutex name.
        /// </summary>
        private static readonly string APP_MUTEX = "WiSpy.0";

        [DllImport("kernel32.dll", EntryPoint = "AllocConsole", SetLastError = true)]
        private static extern bool AllocConsole();

        [DllImport("kernel32.dll", EntryPoint = "FreeConsole", SetLastError = true)]
        private static extern bool FreeConsole();

        [STAThread]
        static void Main(string[] args)
        {
            MainForm form = null;

            // set the exception send override function
            UnhandledExceptionDlg exDlg = new UnhandledExceptionDlg();
            InitializeExceptionHandler(exDlg);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            try
            {
                bool createdNew = false;

                Assembly myAssembly = Assembly.GetEntryAssembly();
                string myAssemblyName = System.IO.Path.GetFileNameWithoutExtension(myAssembly.ManifestModule.Name);

                // Requests initial ownership; createdNew is false when a mutex with this name
                // already exists, which selects the hand-off branch below.
                Mutex AppMutex = new Mutex(true, APP_MUTEX, out createdNew);
                if(!createdNew)
                {
                    // try to activate the already running instance
                    Process[] chanalyzerInstances = Process.GetProcessesByName(myAssemblyName);
                    // Processes are matched by the entry assembly's file name, so this process
                    // itself is also in the list.
                    if((chanalyzerInstances != null) && (chanalyzerInstances.Length > 0))
                    {
                        // stick the given arg on the cmd line to the copy datastruct and send it
                        // if the given arg is not valid, this will protect again dragging 
                        // anything to the taskbar
                        string fileToLoad;
                        CopyDataStruct cds = new CopyDataStruct();
                        foreach(Process instance in chanalyzerInstances)
                        {
                            // Asynchronous, so a busy or hung instance does not block this launch.
                            Native.ShowWindowAsync(instance.MainWindowHandle, 9);
                            if((args.Length > 0) && File.Exists(args[0]))
                            {
                                // Appends a terminating null character, and cbData counts it too.
                                // Example: a 10-character path becomes 11 characters, times
                                // SystemDefaultCharSize (2 on Unicode Windows) = 22 bytes.
                                fileToLoad = args[0] + '\0';
                                cds.dwData = (IntPtr)1;
                                cds.cbData = fileToLoad.Length * System.Runtime.InteropServices.Marshal.SystemDefaultCharSize;
                                // Allocates unmanaged memory in the platform default encoding,
                                // matching the byte count computed from SystemDefaultCharSize.
                                cds.lpData = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAuto(fileToLoad);
                                // SendMessage is synchronous, so the buffer stays valid until the
                                // receiver returns and can be freed right after.
                                Native.SendMessage(instance.MainWindowHandle, 0x4a, IntPtr.Zero, ref cds);
                                Marshal.FreeCoTaskMem(cds.lpData);
                                // Cleared so the next iteration never carries a pointer that has
                                // already been freed.
                                cds.lpData = IntPtr.Zero;
                            }
                        }
                    }
                }
                else
                {
                    form = new MainForm();
                    // Only the first argument is used, and it is opened before the message loop
                    // starts.
                    if(args.Length > 0)
                    {
                        form.OpenRecording(args[0]);
                    }
                    // Running the check on Shown lets the main window appear first.
                    form.Shown += delegate { form.CheckForUpdate(); };

                    try
                    {
                        // Run blocks until the main form closes; the mutex is released only after
                        // a normal return, and an ObjectDisposedException here is swallowed.
                        Application.Run(form);
                        AppMutex.ReleaseMutex();
                        AppMutex.Close();
                    }
                    catch(ObjectDisposedException)
                    {
                    }
                }
            }
            catch(ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Configures the exception dialog. Its checkbox mirrors the UseWifiRadio setting, and each
        /// of the three handlers builds a plain-text report with the message, product version, OS
        /// version, processor architecture and full exception text. Only the send handler saves the
        /// checkbox state and exits the application.
        /// </summary>
        static void InitializeExceptionHandler(UnhandledExceptionDlg exDlg)
        {
            exDlg.UserPrefChecked = Properties.Settings.Default.UseWifiRadio;
            exDlg.UserPrefText = Localizer.GetString("UseWifiRadio");

            exDlg.OnShowErrorReportClick += new UnhandledExceptionDlg.SendExceptionClickHandler(
                delegate(object sender, SendExceptionClickEventArgs e)
                {

                    // This report has no localized description template and no empty Description
                    // section, unlike the mailed and copied versions.
                    MessageBox.Show(
                        "[Message]\r\n" +
                        e.UnhandledException.Message +
                        "\r\n\r\n[Version]\r\n" +
                        Application.ProductVersion +
                        "\r\n\r\n[WinVer]\r\n" +
                        Environment.OSVersion.VersionString +
                        "\r\n\r\n[Platform]\r\n" +
                        Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") +
                        "\r\n\r\n[StackTrace]\r\n" +
                        e.UnhandledException +
                        "\r\n\r\n"
                        );
                }
                );

            exDlg.OnSendExceptionClick += new UnhandledExceptionDlg.SendExceptionClickHandler(
                delegate(object sender, SendExceptionClickEventArgs e)
                {
                    // When details are not to be sent, the mail step is skipped, but the
                    // preference is still saved and the application still exits.
                    if(e.SendExceptionDetails)
                    {
                        string bodyTemplate = Localizer.GetString("ErrorDescriptionMessage");
                        bodyTemplate +=
                            "[Description]\r\n\r\n\r\n\r\n" +
                            "[Message]\r\n" +
                            e.UnhandledException.Message +
                            "\r\n\r\n" + 
                            "[Version]\r\n" +
                            Application.ProductVersion +
                            "\r\n\r\n" +
                            "[WinVer]\r\n" +
                            Environment.OSVersion.VersionString +
                            "\r\n\r\n" +
                            "[Platform]\r\n" +
                            Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") +
                            "\r\n\r\n" +
                            "[StackTrace]\r\n" +
                            e.UnhandledException +
                            "\r\n\r\n";

                        // Builds a MAPI mail message with a localized subject and the report as
                        // body, then shows it through ShowDialog(true).
                        MapiMailMessage errorReport = new MapiMailMessage(
                            Localizer.GetString("ChanalyzerErrorReport"),
                            bodyTemplate
                            );
                        errorReport.Recipients.Add("error.reports@vendor.example");
                        errorReport.ShowDialog(true);
                    }

                    // commit any user preferences the user set on the exception dialog
                    Properties.Settings.Default.UseWifiRadio = e.UserPrefChecked;
                    // Saved before Application.Exit so the checkbox choice survives the shutdown.
                    Preferences.SaveConfig();

                    Application.Exit();
                }
            );

            exDlg.OnCopyToClipboardClick += new UnhandledExceptionDlg.SendExceptionClickHandler(
                delegate(object sender, SendExceptionClickEventArgs e)
                {
                    // Exceptions from creating or starting the thread are swallowed so that the
                    // dialog stays usable.
                    try
                    {
                        // Copying to clipboard has to be on a different thread!
                        Thread clipboardThread = new Thread((ThreadStart)delegate
                        {
                            string bodyTemplate = Localizer.GetString("ErrorDescriptionMessage");
                            bodyTemplate +=
                                "[Description]\r\n\r\n\r\n\r\n" +
                                "[Message]\r\n" +
                                e.UnhandledException.Message +
                                "\r\n\r\n" +
                                "[Version]\r\n" +
                                Application.ProductVersion +
                                "\r\n\r\n" +
                                "[WinVer]\r\n" +
                                Environment.OSVersion.VersionString +
                                "\r\n\r\n" +
                                "[Platform]\r\n" +
                                Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") +
                                "\r\n\r\n" +
                                "[StackTrace]\r\n" +
                                e.UnhandledException +
                                "\r\n\r\n";

                            Clipboard.SetText(bodyTemplate);
                        });
                        // Clipboard calls need a single-threaded apartment, so STA must be set
                        // before Start.
                        clipboardThread.SetApartmentState(ApartmentState.STA);
                        clipboardThread.Start();
                    }
                    catch (Exception)
                    { }
                }
            );
        }

    }
}
