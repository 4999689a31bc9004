/*
 * Hosts an EmbeddedSketch inside a COM-visible user control for script hosts, and creates it only
 * when LoadControl is called. The IEmbeddedSketch Download* calls only store URLs in fields. When
 * the sketch is created, a BackgroundWorker imports each non-empty URL through ApplicationSettings
 * while the sketch stays disabled, and shows progress text in a centred panel. When the worker
 * completes, the sketch is enabled and its symbols and labels are reloaded, so the URLs must be
 * set before LoadControl. Script callbacks run by reflection on an object the script supplies,
 * either through SetCallBackCommand or through the cb property.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Policy;
using System.Security.Permissions;
using System.ServiceModel.Security;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;

using PriveNex;
using System.ServiceModel;

namespace EmbeddedPriveNex
{
    [Guid("544CB4D4-658B-45E3-8536-833DF5EF9600"), ClassInterface(ClassInterfaceType.None), ComVisible(true), ProgId("EmbeddedPriveNex.EmbeddedSketchWithSecurityChecks"),
    ComDefaultInterface(typeof(IEmbeddedSketch)),
    ComSourceInterfaces(typeof(IEmbeddedShetchEvents))
    ]
    public partial class EmbeddedSketchWithSecurityChecks : UserControl, IObjectSafety, IEmbeddedSketch
    {
        [ComVisible(true)]
        public delegate void OnTestCallBack(string index);
        public event OnTestCallBack TestPriveNexCallBack;
        private StringBuilder debugText = new StringBuilder();
        /// <summary>
        /// Shows a message box saying whether each callback route is assigned, and fires each
        /// assigned route after its message is dismissed.
        /// </summary>
        public void TestCallBackCommand()
        {
            //If TestPriveNexCallBack has been assigned
            if (TestPriveNexCallBack == null)
            {
                MessageBox.Show("TestPriveNexCallBack is not assigned.");
            }
            else
            {
                MessageBox.Show("TestPriveNexCallBack is assigned. It will fire when you click OK.");
                //fire the event and pass to it a string
                TestPriveNexCallBack("Calling TestPriveNexCallBack from PriveNex");
            }            

            if (this.javascriptObjectForBindingEvents == null)
            {
                MessageBox.Show("javascriptObjectForBindingEvents is not assigned.");
            }
            else
            {
                MessageBox.Show("javascriptObjectForBindingEvents is assigned. It will fire when you click OK.");
                FireJavaScriptCallback("TestCallBack", "");
            }
        }

        /// <summary>
        /// Late-binds to a method named rsCallback on the stored script object and passes the
        /// method name and the arguments as two strings; the result is discarded. The stored object
        /// must be non-null, since GetType on null throws NullReferenceException.
        /// </summary>
        private void FireJavaScriptCallback(string methodName, string args)
        {
            Type callbackObjType = javascriptObjectForBindingEvents.GetType();

            // Invoke it
            object result = callbackObjType.InvokeMember("rsCallback",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                javascriptObjectForBindingEvents,
                new string[] { methodName, args });
        }

        private object javascriptObjectForBindingEvents = null;
        /// <summary>
        /// Fires SetCallBackCommand back to the script at once, so a null argument throws inside
        /// FireJavaScriptCallback.
        /// </summary>
        public void SetCallBackCommand(object cb)
        {
            this.javascriptObjectForBindingEvents = cb;
            FireJavaScriptCallback("SetCallBackCommand", "");
        }

        private EmbeddedSketch _embeddedSketch;
        /// <summary>
        /// These flags are combined in GetInterfaceSafetyOptions: 0x1 | 0x2 gives 3.
        /// </summary>
        private const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 0x00000001;
        private const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 0x00000002;
        const int S_OK = 0;  // Standard result code - means it worked
        private Panel panel1;
        private PictureBox pictureBox2;
        private PictureBox pictureBox1;

        /// <summary>
        /// Set by the IEmbeddedSketch Download* methods and read by backgroundWorker1_DoWork; a
        /// value stored after the worker has passed its check is not imported.
        /// </summary>
        string symbolsURL = "";
        string labelsURL = "";
        string areasURL = "";
        string customWallProperties = "";
        string customAreaProperties = "";
        private object _cb;
        
        public EmbeddedSketchWithSecurityChecks()
        {
            InitializeComponent();
        }
        private void CreateEmbeddedSketch()
        {
            try
            {
                // The sketch stays disabled until loadSettings_RunWorkerCompleted, so it cannot be
                // edited while settings are still importing.
                _embeddedSketch = new EmbeddedSketch();
                _embeddedSketch.Dock = DockStyle.Fill;
                _embeddedSketch.SetEnabled(false);
                Controls.Add(_embeddedSketch);
                messagePanel.Visible = false;
                loadSettings.RunWorkerAsync();
            }
            catch (System.Security.SecurityException e)
            {
                // A SecurityException shows the message panel instead of a dialog, and
                // messageLabel keeps whatever text it already had.
                ShowAndCenterMessagePanel();
            }
            catch (Exception e)
            {
                 MessageBox.Show("Error loading embedded sketch. " + e.ToString() , "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Centres the panel in its parent using integer division, so the parent must be non-null.
        /// With the designed 527x156 control and the 406x103 panel, Top = (156-103)/2 = 26 and Left
        /// = (527-406)/2 = 60.
        /// </summary>
        private void ShowAndCenterMessagePanel()
        {
            messagePanel.Visible = true;
            messagePanel.Top = (messagePanel.Parent.ClientRectangle.Height - messagePanel.Height) / 2;
            messagePanel.Left = (messagePanel.Parent.ClientRectangle.Width - messagePanel.Width) / 2;
            messagePanel.BringToFront();
        }
        public void LoadControl()
        {
            CreateEmbeddedSketch();
        }

        public object cb
        {
            get
            {
                return _cb;
            }
            set
            {
                _cb = value;
            }
        }
        /// <summary>
        /// Invokes the default member (empty name) of the script object with param passed twice. On
        /// any exception it logs the error and clears _cb, so later calls return early.
        /// </summary>
        private void TriggerScriptCallback(string param)
        {
            if (_cb == null) return;
            Object o = null;

            o = _cb;
            Type callbackObjType = o.GetType();
            try
            {
                callbackObjType.InvokeMember("", BindingFlags.InvokeMethod, null, o, new object[] { param, param });
            }
            catch (Exception ee)
            {
                System.Diagnostics.Debug.WriteLine("Error in TriggerScriptCallback():" + ee.Message);
                _cb = null;
            }
        }
        public string TestPriveNexPermissions()
        {
            return "This function is not available.";
        }


        /// <summary>
        /// Runs on the worker thread and imports in this order: symbols, labels, area templates,
        /// area properties, wall properties. The worker is passed in so each import can report
        /// progress, and an exception here reaches loadSettings_RunWorkerCompleted as e.Error.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            if (!string.IsNullOrEmpty(symbolsURL))
            {
                ApplicationSettings.ImportSymbolsFromUrl(symbolsURL, loadSettings);
            }
            if (!string.IsNullOrEmpty(labelsURL))
            {
                ApplicationSettings.ImportLabelsIfNeeded(null, labelsURL, loadSettings, true);
            }
            if (!string.IsNullOrEmpty(areasURL))
            {
                ApplicationSettings.ImportAreaTemplatesIfNeeded(areasURL, loadSettings, true);
            }
            if (!string.IsNullOrEmpty(customAreaProperties))
            {
                ApplicationSettings.ImportAreaPropertiesIfNeeded(customAreaProperties, loadSettings);
            }
            if (!string.IsNullOrEmpty(customWallProperties))
            {
                ApplicationSettings.ImportWallPropertiesIfNeeded(customWallProperties, loadSettings);
            }
        }
        

        /// <summary>
        /// Each report shows the panel again and re-centres it. UserState must be non-null, because
        /// ToString on null throws NullReferenceException.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            debugText.AppendLine("Progress Changed");
            debugText.AppendLine( e.UserState.ToString());
            
            Debug.WriteLine("Progress: " + e.UserState.ToString());
            ShowAndCenterMessagePanel();
            messageLabel.Text = e.UserState.ToString();
        }

        /// <summary>
        /// The sketch is enabled and reloaded even after an error, which is only reported in a
        /// dialog.
        /// </summary>
        private void loadSettings_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(this, "An error occured loading your settings. " + e.Error.Message, "Error Loading Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.messagePanel.Visible = false;
            this._embeddedSketch.SetEnabled(true);
            this._embeddedSketch.Symbols.Reload();
            this._embeddedSketch.Labels.Reload();
        }

        /// <summary>
        /// Reports value 3 (both flags) as both supported and enabled for any riid, and returns
        /// S_OK.
        /// </summary>
        public int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
        {

            pdwSupportedOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
            pdwEnabledOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
            return S_OK;
        }

        /// <summary>
        /// Returns S_OK for any requested mask without storing or checking it.
        /// </summary>
        public int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
        {


            return S_OK;
        }



        private System.Windows.Forms.Label messageLabel;
        private Panel messagePanel;
        private SaveFileDialog saveFileDialog1;
        private BackgroundWorker loadSettings;



        private void pictureBox2_Click(object sender, EventArgs e)
        {

        }

        
    }



}
