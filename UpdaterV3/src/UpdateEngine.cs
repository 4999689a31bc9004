/*
 * Checks for, downloads and applies an update as a chain of events. Start asks the web service for
 * the latest version. That reply sets HelpTextURL and UpdatePackageURL, and the URL setter's
 * handler starts an async download. The download handler unzips and deserializes the bytes into
 * UpdatePackage, and that setter's handler runs the package in the startup folder, polling once a
 * second while the target executable is still running. Status reports each stage through
 * StatusChanged, and Done reports true after a run, or false on a service error, cancellation,
 * empty URL or failed download.
 */
using System;
using System.IO;
using System.Net;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO.Compression;
using UpdaterV3.WebServices;
using PriveNex.Automatic_Updates;
using System.Security.Principal;
using System.Runtime.CompilerServices;

namespace UpdaterV3
{

    public class UpdateEngine
    {
        private Services _services;
        private string _application;
        private string _version;
        private string _helpTextURL;
        private string _updatePackageURL;
        private UpdatePackage _updatePackage;
        private string _Status;
        /// <summary>
        /// One WebClient serves the whole run, so a second download must wait for the first to
        /// finish.
        /// </summary>
        private WebClient downloader = new WebClient();
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread along with the rest of the engine's
        /// handlers.
        /// </summary>
        private Timer retryTimer = new Timer();
        /// <summary>
        /// The engine subscribes to its own property-change events, so assigning UpdatePackageURL
        /// or UpdatePackage is what moves the update on to its next stage. Reading Services here
        /// also creates the service client.
        /// </summary>
        public UpdateEngine(string application, string version)
        {
            this._application = application;
            this._version = version;
            Services.GetLatestVersionCompleted += new GetLatestVersionCompletedEventHandler(Services_GetLatestVersionCompleted);
            downloader.DownloadDataCompleted += new DownloadDataCompletedEventHandler(downloader_DownloadDataCompleted);
            downloader.DownloadProgressChanged += new DownloadProgressChangedEventHandler(downloader_DownloadProgressChanged);
            this.UpdatePackageURLChanged += new Action<string>(UpdateEngine_UpdatePackageURLChanged);
            this.UpdatePackageChanged += new Action<UpdatePackage>(UpdateEngine_UpdatePackageChanged);
        }

        public void Start()
        {
            Status = "Checking for Update";
            DeleteOldUpdaters(); // Clean up updaters from old runs. 
            // Only the version string is sent; the reply arrives in
            // Services_GetLatestVersionCompleted.
            Services.GetLatestVersionAsync(Version, false);
        }

        private void DeleteOldUpdaters()
        {
            // The pattern matches names such as Updater.exe or UpdaterOld.exe in the startup
            // folder.
            string[] files = Directory.GetFiles(System.Windows.Forms.Application.StartupPath, "Updater*.exe");
            foreach (var file in files)
            {
                // The running updater and any Visual Studio host process are skipped, since both
                // may be in use.
                if (System.Windows.Forms.Application.ExecutablePath != file && file.IndexOf("vshost")==-1 )
                {
                    // Files that cannot be deleted, for example because they are locked, are
                    // silently left in place.
                    try { File.Delete(file); }
                    catch { }
                }
            }
        }
        public Services Services
        {
            get { 
                // The client is created lazily on first use and then reused, and it uses the
                // system's default proxy.
                if (_services ==null )
                {
                    _services = new Services();
                    _services.Proxy = WebRequest.DefaultWebProxy;
                }
                return _services; 
            }
        }
        public string Application { get { return _application; } }
        public string Version { get { return _version; } }
        /// <summary>
        /// The setter raises the event on every assignment, even when the value is unchanged.
        /// </summary>
        public string HelpTextURL { get { return _helpTextURL; } set { _helpTextURL = value; OnHelpTextURLChanged(value); } }
        public event Action<string> HelpTextURLChanged;
        protected virtual void OnHelpTextURLChanged(string value) {
			if (HelpTextURLChanged != null) {
				HelpTextURLChanged(value);
			}
		}
        public string UpdatePackageURL { get { return _updatePackageURL; } set { _updatePackageURL = value; OnUpdatePackageURLChanged(value); } }
        public event Action<string> UpdatePackageURLChanged;
        protected virtual void OnUpdatePackageURLChanged(string value) {
			if (UpdatePackageURLChanged != null) {
				UpdatePackageURLChanged(value);
			}
		}
        public UpdatePackage UpdatePackage { get { return _updatePackage; } set { _updatePackage = value; OnUpdatePackageChanged(value); } }
        public event Action<UpdatePackage> UpdatePackageChanged;
        protected virtual void OnUpdatePackageChanged(UpdatePackage value) {
			if (UpdatePackageChanged != null) {
				UpdatePackageChanged(value);
			}
		}
        public string Status { get { return _Status; } set { _Status = value; OnStatusChanged(value); } }
        public event Action<string> StatusChanged;
        protected virtual void OnStatusChanged(string value) {
			if (StatusChanged != null) {
				StatusChanged(value);
			}
		}
        public event Action<bool> Done;
        protected virtual void OnDone(bool upgraded) {
			if (Done != null) {
				Done(upgraded);
			}
		}

        // Service Request Handling

        void Services_GetLatestVersionCompleted(object sender, GetLatestVersionCompletedEventArgs e)
        {
            // On failure or cancellation, e.Result is never read and the run ends with false.
            if (e.Error != null || e.Cancelled) {
                OnDone(false);
                return;
            }
            Status = "Latest Version: " + e.Result.VersionNumber;
            // HelpTextURL is set first because assigning UpdatePackageURL immediately triggers the
            // download, through its change handler.
            HelpTextURL = e.Result.HelpURL;
            UpdatePackageURL = e.Result.UpdatePackageURL;
        }
        void UpdateEngine_UpdatePackageURLChanged(string url)
        {
            // An empty or null package URL means there is nothing to download, so the run ends
            // without updating.
            if (url == null || url == "")  {
                OnDone(false);
                return;
            }
            Status = "Downloading Update Package";
            downloader.DownloadDataAsync(new Uri(url));
        }
        void downloader_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage runs from 0 to 100, for example "Downloading: 42%".
            Status = "Downloading: " + e.ProgressPercentage + "%";
        }
        void downloader_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Error != null || e.Cancelled) {
                OnDone(false);
                return;
            }
            Status = "Reading Update Package";
            // The downloaded bytes are gzip-compressed. Deserialize closes the GZipStream, and
            // because leaveOpen is false, that also closes the MemoryStream.
            MemoryStream stream = new MemoryStream(e.Result);
            GZipStream vzip = new GZipStream(stream, CompressionMode.Decompress , false);
            // Assigning the property raises UpdatePackageChanged, which applies the package.
            UpdatePackage = (UpdatePackage)Deserialize(vzip);
        }
        void UpdateEngine_UpdatePackageChanged(UpdatePackage package)
        {
            Status = "Performing Update";
            // If the target executable is not running, the package is applied at once and the
            // timer is never started.
            if (!IsPriveNexRunning())  {
                package.Run(System.Windows.Forms.Application.StartupPath);
                OnDone(true); // Done. 
                return; 
            }
            Status = "Waiting for PriveNex to Close";

            // We'll run the packages when PriveNex exits.
            retryTimer.Interval = 1000; // an Arbitrary interval, so its not checking continuously
            retryTimer.Tick += new EventHandler(retryTimer_Tick);
            retryTimer.Enabled = true;
        }
        void retryTimer_Tick(object sender, EventArgs e)
        {
            if (!IsPriveNexRunning())
            {
                retryTimer.Enabled = false;
                Status = "Performing Update";
                // Reads the stored UpdatePackage, which is the same object that was passed to the
                // change handler.
                UpdatePackage.Run(System.Windows.Forms.Application.StartupPath);
                OnDone(true); // Done. 
            }
        }

        private static bool IsPriveNexRunning()
        {
            // The full path of the executable in the updater's own folder. The comparison
            // lowercases both sides, so differences only in case still match.
            string rsexe = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "PriveNex.App.exe");
            Process[] processes = Process.GetProcesses();
            foreach(Process process in processes)
            {
                string modulePath = string.Empty;
                // MainModule throws for processes this user cannot inspect, such as system
                // processes. Their path stays empty and cannot match.
                try { modulePath = process.MainModule.FileName; }
                catch { }
                if (modulePath.ToLower() == rsexe.ToLower())
                    return true;
                // Under Mono the main module is the runtime; the program's exe is one of the files it maps.
                if (Path.GetFileName(modulePath).StartsWith("mono") && File.Exists("/proc/" + process.Id + "/maps"))
                {
                    // Each line of /proc/<pid>/maps ends with the mapped file's path, so the text
                    // must contain the full path followed by a newline.
                    try { if (File.ReadAllText("/proc/" + process.Id + "/maps").Contains(rsexe + "\n")) return true; }
                    catch { }
                }
            }
            return false;
        }
        private static BinaryFormatter GetFormatter()
        {
            BinaryFormatter bf = new BinaryFormatter();
            // Simple style matches assemblies without version information. A Low filter level
            // limits deserialization to the basic type set. Type resolution goes through the
            // custom binder.
            bf.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            bf.FilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;
            bf.Binder = new PriveNex.VersionTolerantDeserializer();
            return bf;
        }
        private static object Deserialize(Stream stream )
        {
            // An unrestricted SecurityPermission is asserted so that callers lower on the stack do
            // not block the formatter's permission demands. RevertAssert removes it afterwards.
            System.Security.Permissions.SecurityPermission r = new System.Security.Permissions.SecurityPermission(System.Security.Permissions.PermissionState.Unrestricted);
            r.Assert();
            BinaryFormatter bf = GetFormatter();
            object result;
            try
            {
                result = bf.Deserialize(stream);
            }
            finally
            {        
                // Closing here also releases the underlying streams passed in from
                // downloader_DownloadDataCompleted.
                stream.Close();
            }
            System.Security.CodeAccessPermission.RevertAssert();
            return result;
        }
    }
}
