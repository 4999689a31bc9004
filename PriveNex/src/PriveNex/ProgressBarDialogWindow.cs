using System.Drawing;
using System.Windows.Forms;

namespace PriveNex {
    /// <summary>
    /// This is a window I made that displays a nice message on the screen
    /// (such as saving data). This window is special in that when your code
    /// tells it to it will open up centered on the form that fired it, then
    /// close itself once it has done what the programmer asked it to. It
    /// also has a picture on it so the program isn't just frozen.
    /// </summary>
    public partial class ProgressBarDialogWindow : Form {

        private Control myParent;
        private bool canClose = false;

        /// <summary>
        /// The main constructor for this window. It takes the control that opens it (and uses the
        /// control's position to center itself) and the message to show to the user.
        /// </summary>
        /// <param name="parentForm">The control this window is centered on</param>
        /// <param name="Message">The text shown to the user</param>
        public ProgressBarDialogWindow(Control parentForm, string Message) {
            InitializeComponent();
            // parentForm must not be null, because its position is read straight away to centre
            // the window.
            myParent = parentForm;
            mainLabel.Text = Message;
            // Centres the window on the parent, e.g. a parent at Left 100 and Width 800 with a
            // window 300 wide gives 100 + 400 - 150 = 350.
            Left = myParent.Left + (myParent.Width / 2) - (this.Width / 2);
            Top = myParent.Top + (myParent.Height / 2) - (this.Height / 2);
            // The logo is looked up by name in the assembly that holds SketchPad; GetObject
            // returns null for an unknown name, which leaves the picture empty.
            System.Resources.ResourceManager resManager = new System.Resources.ResourceManager("PriveNex.Properties.Resources", 
                typeof(SketchPad).Assembly );
            Bitmap logoImage = (Bitmap)resManager.GetObject("FullPriveNexLogo2");
            logo.Image = logoImage;
        }

        /// <summary>
        /// Closes the window
        /// </summary>
        public void Cancel() {
            // FormClosing refuses every close while canClose is false, so the flag is raised only
            // for this Close call and lowered again so later attempts by the user are still
            // refused.
            canClose = true;
            this.Close();
            canClose = false;
        }

        #region Code to override the current functions which show this form
        /// <summary>
        /// This is the overriden version of ShowDialog. It allows me to keep this window centered over the MainForm.
        /// </summary>
        /// <param name="owner"></param>
        /// <returns></returns>
        public new DialogResult ShowDialog(IWin32Window owner) {
            // An owner that is not a Form leaves the parent given to the constructor in place.
            if(owner is Form)
                myParent = (Form)owner;
            return ShowDialog();
        }

        /// <summary>
        /// This is the overriden version of ShowDialog. It automatically centers this window on the MainForm
        /// that created it.
        /// </summary>
        /// <returns></returns>
        public new DialogResult ShowDialog() {
            // Centred again at show time because the parent may have moved since the window was
            // built.
            Left = myParent.Left + (myParent.Width / 2) - (this.Width / 2);
            Top = myParent.Top + (myParent.Height / 2) - (this.Height / 2);
            return base.ShowDialog(myParent);
        }
        #endregion

        /// <summary>
        /// This changes the text that the form displays to the user
        /// </summary>
        public string MainText {
            get { return mainLabel.Text; }
            set { mainLabel.Text = value; }
        }

        /// <summary>
        /// Prevent this form from closing unless I force it to
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProgressBarDialogWindow_FormClosing(object sender, FormClosingEventArgs e) {
            // Refusing every close not started by Cancel keeps the title-bar button and Alt+F4
            // from dismissing the window, so a modal ShowDialog only returns after Cancel.
            e.Cancel = !canClose;
        }

    }
}
