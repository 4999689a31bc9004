/*
 * Shows one DeviceSignature as a small WinForms tile with its name and icon. A click on the tile,
 * its name or its icon raises SigViewSelectionChanged with the tile itself; the owner is then left
 * to set selected, which only swaps the background color. The info button opens the signature's
 * InfoUrl through the shell and switches between its gray and white images on hover. The
 * parameterless constructor leaves _signature null, so category, name, Signature and the info
 * click all need the constructor that takes a signature.
 */
using System;
using System.Windows.Forms;

namespace Chanalyzer {

    /// <summary>
    /// A signature representation.
    /// </summary>
    public class SigView : UserControl {

        // DeviceSignature that this user control represents.
        DeviceSignature _signature = null;
        private bool _selected = false;
        private static System.Drawing.Color SELECTED_BACK_COLOR = System.Drawing.Color.Red;
        private static System.Drawing.Color DEFAULT_BACK_COLOR = System.Drawing.Color.FromArgb(18, 18, 18);
        private static System.Drawing.Color DEFAULT_FORE_COLOR = System.Drawing.Color.FromArgb(204, 204, 204);
        private static System.Drawing.Color SELECTED_FORE_COLOR = System.Drawing.Color.FromArgb(242, 242, 242);


        /// <summary>
        /// An event to indicated "this" SigView has been selected.
        /// </summary>
        public event SigViewSelectionHandler SigViewSelectionChanged = null;

        /// <summary>
        /// Default constructor required to appease the form building gods.
        /// </summary>
        public SigView() {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the userControl with the correct pictures and signature attached
        /// </summary>
        /// <param name="signature">cannot be null</param>
        internal SigView(DeviceSignature signature) {
            this._signature = signature;
            InitializeComponent();
            // The labels and panels are only created by InitializeComponent, so they must be
            // filled in after it runs.
            nameLabel.Text = signature.Name;
            iconPanel.BackgroundImage = signature.Icon;
        }

        /// <summary>
        /// The category of "this" SigView.
        /// </summary>
        internal DeviceSignature.Categories category { get { return _signature.Category; } }

        /// <summary>
        /// The name of "this" SigView.
        /// </summary>
        internal string name { get { return _signature.Name; } }


        

        /// <summary>
        /// Wired to the Click events of nameLabel, iconPanel and the control itself, because each
        /// child control receives its own clicks.
        /// </summary>
        private void SigView_Click(object sender, EventArgs e) {
            if (SigViewSelectionChanged != null) {
                SigViewSelectionChanged(this);
            }
        }

        internal DeviceSignature Signature {
            get { return _signature; }
        }

        internal bool selected {
            get { return _selected; }
            set { 
                _selected = value;
                // Only BackColor changes with selection; the fore colors stay as the designer set
                // them.
                if (_selected) {
                    this.BackColor = SELECTED_BACK_COLOR;
                    
                }
                else {
                    this.BackColor = DEFAULT_BACK_COLOR;
                }
            }
        }

        //UI
        /// <summary>
        /// Notably called by the "i" button next to the SigView's name
        /// </summary>
        private void infoLabel_Click(object sender, EventArgs e) {
            if (_signature.InfoUrl != null) {
                try {
                    // Starting a URL hands it to the shell; a missing handler (Win32Exception) or
                    // an invalid start (InvalidOperationException) is swallowed, so a failure to
                    // open does nothing visible.
                    System.Diagnostics.Process.Start(_signature.InfoUrl); 
                } catch (System.ComponentModel.Win32Exception) { 
                } catch (InvalidOperationException) { }
            }
        }

        private void infoLabel_MouseEnter(object sender, EventArgs e) {
            this.Cursor = Cursors.Hand;
            // Index 1 is white_info_icon and index 0 is gray_info_icon, as keyed in
            // InitializeComponent.
            infoLabel.ImageIndex = 1;
        }

        private void infoLabel_MouseLeave(object sender, EventArgs e) {
            this.Cursor = Cursors.Default;
            infoLabel.ImageIndex = 0;
        }



        // this is used in case the users conspires to click elsewhere on the SigView
        private void SigView_MouseEnter(object sender, EventArgs e) {
            // Also attached to nameLabel and iconPanel, since moving over a child control does not
            // raise the parent's mouse events.
            this.Cursor = Cursors.Hand;
        }

        private void SigView_MouseLeave(object sender, EventArgs e) {
            this.Cursor = Cursors.Default;
        }
        #region Designer-generated-code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Owns infoImageList, which Dispose releases along with this container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Panel iconPanel;
        private System.Windows.Forms.Panel namePanel;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.ImageList infoImageList;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SigView));
            this.nameLabel = new System.Windows.Forms.Label();
            this.iconPanel = new System.Windows.Forms.Panel();
            this.namePanel = new System.Windows.Forms.Panel();
            this.infoLabel = new System.Windows.Forms.Label();
            this.infoImageList = new System.Windows.Forms.ImageList(this.components);
            this.namePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.AutoEllipsis = true;
            this.nameLabel.BackColor = System.Drawing.Color.Black;
            this.nameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nameLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nameLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.nameLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.nameLabel.Location = new System.Drawing.Point(15, 0);
            this.nameLabel.Margin = new System.Windows.Forms.Padding(0);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(141, 15);
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = "Name";
            this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.nameLabel.MouseLeave += new System.EventHandler(this.SigView_MouseLeave);
            this.nameLabel.MouseEnter += new System.EventHandler(this.SigView_MouseEnter);
            this.nameLabel.Click += new System.EventHandler(this.SigView_Click);
            // 
            // iconPanel
            // 
            this.iconPanel.BackColor = System.Drawing.Color.Black;
            this.iconPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.iconPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.iconPanel.Location = new System.Drawing.Point(2, 17);
            this.iconPanel.Margin = new System.Windows.Forms.Padding(0);
            this.iconPanel.Name = "iconPanel";
            this.iconPanel.Size = new System.Drawing.Size(156, 40);
            this.iconPanel.TabIndex = 1;
            this.iconPanel.MouseLeave += new System.EventHandler(this.SigView_MouseLeave);
            this.iconPanel.MouseEnter += new System.EventHandler(this.SigView_MouseEnter);
            this.iconPanel.Click += new System.EventHandler(this.SigView_Click);
            // 
            // namePanel
            // 
            this.namePanel.BackColor = System.Drawing.Color.Black;
            this.namePanel.Controls.Add(this.nameLabel);
            this.namePanel.Controls.Add(this.infoLabel);
            this.namePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.namePanel.Location = new System.Drawing.Point(2, 2);
            this.namePanel.Margin = new System.Windows.Forms.Padding(0);
            this.namePanel.Name = "namePanel";
            this.namePanel.Size = new System.Drawing.Size(156, 15);
            this.namePanel.TabIndex = 2;
            // 
            // infoLabel
            // 
            this.infoLabel.BackColor = System.Drawing.Color.Black;
            this.infoLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.infoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.infoLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.infoLabel.ImageIndex = 0;
            this.infoLabel.ImageList = this.infoImageList;
            this.infoLabel.Location = new System.Drawing.Point(0, 0);
            this.infoLabel.Margin = new System.Windows.Forms.Padding(0);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(15, 15);
            this.infoLabel.TabIndex = 1;
            this.infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.infoLabel.MouseLeave += new System.EventHandler(this.infoLabel_MouseLeave);
            this.infoLabel.MouseEnter += new System.EventHandler(this.infoLabel_MouseEnter);
            this.infoLabel.Click += new System.EventHandler(this.infoLabel_Click);
            // 
            // infoImageList
            // 
            this.infoImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("infoImageList.Images"))));
            this.infoImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("infoImageList.Images1"))));
            this.infoImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.infoImageList.Images.SetKeyName(0, "gray_info_icon.png");
            this.infoImageList.Images.SetKeyName(1, "white_info_icon.png");
            // 
            // SigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(18)))), ((int)(((byte)(18)))), ((int)(((byte)(18)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.iconPanel);
            this.Controls.Add(this.namePanel);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 0);
            this.MaximumSize = new System.Drawing.Size(200, 59);
            this.MinimumSize = new System.Drawing.Size(140, 59);
            this.Name = "SigView";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(160, 59);
            this.Click += new System.EventHandler(this.SigView_Click);
            this.namePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
