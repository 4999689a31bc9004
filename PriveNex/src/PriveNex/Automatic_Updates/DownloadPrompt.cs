/*
 * Shows a fixed yes/no dialog that asks whether to update, with a logo beside the message. Yes
 * returns DialogResult.Yes through its click handler. No returns DialogResult.No through the
 * button's own DialogResult property, so the caller reads whichever button closed the form.
 */
using System;
using System.Windows.Forms;

namespace PriveNex.Automatic_Updates
{
    public class DownloadPrompt : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button cmdYes;
        private System.Windows.Forms.Label normalUpdateLabel;
        private System.Windows.Forms.Button cmdNo;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.ComponentModel.IContainer components = null;
        private string whatsNewURL="";

        public DownloadPrompt(String whatsNewURL)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.whatsNewURL = whatsNewURL;
        }

        private void cmdYes_Click(object sender, System.EventArgs e)
        {
            // Assigning DialogResult closes a form shown with ShowDialog, and ShowDialog then
            // returns this value.
            this.DialogResult = System.Windows.Forms.DialogResult.Yes;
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
            this.cmdYes = new System.Windows.Forms.Button();
            this.normalUpdateLabel = new System.Windows.Forms.Label();
            this.cmdNo = new System.Windows.Forms.Button();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.bottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdYes
            // 
            this.cmdYes.Location = new System.Drawing.Point(244, 27);
            this.cmdYes.Name = "cmdYes";
            this.cmdYes.Size = new System.Drawing.Size(75, 23);
            this.cmdYes.TabIndex = 0;
            this.cmdYes.Text = "&Yes";
            this.cmdYes.UseVisualStyleBackColor = true;
            this.cmdYes.Click += new System.EventHandler(this.cmdYes_Click);
            // 
            // normalUpdateLabel
            // 
            this.normalUpdateLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.normalUpdateLabel.Location = new System.Drawing.Point(161, 12);
            this.normalUpdateLabel.Name = "normalUpdateLabel";
            this.normalUpdateLabel.Size = new System.Drawing.Size(262, 128);
            this.normalUpdateLabel.TabIndex = 1;
            this.normalUpdateLabel.Text = "An update is available for PriveNex. Would you like to update your copy now?";
            this.normalUpdateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmdNo
            // 
            this.cmdNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.cmdNo.Location = new System.Drawing.Point(325, 27);
            this.cmdNo.Name = "cmdNo";
            this.cmdNo.Size = new System.Drawing.Size(75, 23);
            this.cmdNo.TabIndex = 0;
            this.cmdNo.Text = "&No";
            this.cmdNo.UseVisualStyleBackColor = true;
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.cmdYes);
            this.bottomPanel.Controls.Add(this.cmdNo);
            this.bottomPanel.Location = new System.Drawing.Point(14, 146);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(409, 61);
            this.bottomPanel.TabIndex = 7;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::PriveNex.Properties.Resources.logo;
            this.pictureBox1.Location = new System.Drawing.Point(14, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(128, 128);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            // 
            // DownloadPrompt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(431, 216);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.normalUpdateLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadPrompt";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Download PriveNex Update?";
            this.TopMost = true;
            this.bottomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
