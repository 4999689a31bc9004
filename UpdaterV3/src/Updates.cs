/*
 * Shows a small fixed dialog that runs an update engine for the given application and version and
 * mirrors its progress. The constructor builds the controls, creates the engine and subscribes to
 * its status, help address and completion events. The engine starts only when the form loads.
 * Status text fills the label, a help address reveals the link, and completion closes the form.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace UpdaterV3
{
    /// <summary>
    /// Shows the progress of an UpdateEngine run and closes when the engine is done.
    /// </summary>
    public class Updates : System.Windows.Forms.Form
    {
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.LinkLabel helpLink;
        private System.ComponentModel.IContainer components = null;
        private UpdateEngine engine;

        public Updates(string application, string version)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.Text = application + " Update";
            engine = new UpdateEngine(application, version);
            engine.StatusChanged += new Action<string>(engine_StatusChanged);
            engine.HelpTextURLChanged += new Action<string>(engine_HelpTextURLChanged);
            engine.Done += new Action<bool>(engine_Done);
        }

        private void Updates_Load(object sender, EventArgs e)
        {
            // Started on load rather than in the constructor, so the handlers attached there are
            // already in place.
            engine.Start();
        }

        void engine_StatusChanged(string status)
        {
            statusLabel.Text = status;
        }

        void engine_HelpTextURLChanged(string url)
        {
            // A null or empty address hides the link again, so it shows only while the engine
            // offers one.
            helpLink.Visible = !String.IsNullOrEmpty(url);
        }

        private void helpLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the engine's current address, not the value last passed to the handler above.
            Process.Start(engine.HelpTextURL);
        }

        void engine_Done(bool upgraded)
        {
            // Closes whether or not an upgrade happened, because the flag is never read.
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.statusLabel = new System.Windows.Forms.Label();
            this.helpLink = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::UpdaterV3.Properties.Resources.download;
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // statusLabel
            // 
            this.statusLabel.Location = new System.Drawing.Point(72, 12);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(300, 24);
            this.statusLabel.TabIndex = 1;
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // helpLink
            // 
            this.helpLink.Location = new System.Drawing.Point(72, 40);
            this.helpLink.Name = "helpLink";
            this.helpLink.Size = new System.Drawing.Size(300, 20);
            this.helpLink.TabIndex = 2;
            this.helpLink.TabStop = true;
            this.helpLink.Text = "What's new in this version";
            this.helpLink.Visible = false;
            this.helpLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.helpLink_LinkClicked);
            // 
            // Updates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(384, 72);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.helpLink);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Updates";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.Updates_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
