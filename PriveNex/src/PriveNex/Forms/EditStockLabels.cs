/*
 * Dialog for removing labels from a LabelList. It edits a copy and writes it back into the
 * original only when Ok is pressed, so Cancel leaves the original untouched. The list box is
 * filled from the copy, and each removal is applied to both.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel;

namespace PriveNex.Forms
{
    public class EditStockLabels : System.Windows.Forms.Form
    {
        #region Members

        // private global variables for components
        public LabelList origList = null;
        /// <summary>
        /// Working copy that must stay in step with the list box rows, since remove_Click removes
        /// from both.
        /// </summary>
        public LabelList copyOfList = null;

        private System.Windows.Forms.ListBox labels;
        private System.Windows.Forms.Button remove;
        private System.Windows.Forms.Button cancel;
        private System.Windows.Forms.Button ok;
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion Members

        #region Methods

        /// <summary>
        /// Constructor 
        /// </summary>
        public EditStockLabels(LabelList list)
        {
            InitializeComponent();
			
            // Save the list
            origList = list;
            copyOfList = new LabelList(list);

            // Fill the listbox with labels;
            foreach (Label label in copyOfList)
                this.labels.Items.Add(label);
        }

        /// <summary>
        /// Remove a label from the list
        /// </summary>
        private void remove_Click(object sender, EventArgs e)
        {
            // Get to know who was clicked.
            if (labels.SelectedIndex == -1)
                return;
            // Removes the selected object from the copy before removing the row, because RemoveAt
            // changes SelectedIndex.
            copyOfList.Remove((Label)labels.Items[labels.SelectedIndex]);
            labels.Items.RemoveAt(labels.SelectedIndex);
        }

        /// <summary>
        /// Clears and refills the original in place, so the caller's list object keeps its identity
        /// and shows the edit.
        /// </summary>
        private void ok_Click(object sender, EventArgs e)
        {
            // Copy the changes over
			origList.Clear();
            foreach (Label label in copyOfList)
                origList.Add(label);

            this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.labels = new System.Windows.Forms.ListBox();
            this.remove = new System.Windows.Forms.Button();
            this.cancel = new System.Windows.Forms.Button();
            this.ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labels
            // 
            this.labels.FormattingEnabled = true;
            this.labels.Location = new System.Drawing.Point(12, 12);
            this.labels.Name = "labels";
            this.labels.Size = new System.Drawing.Size(145, 199);
            this.labels.TabIndex = 0;
            // 
            // remove
            // 
            this.remove.Location = new System.Drawing.Point(163, 12);
            this.remove.Name = "remove";
            this.remove.Size = new System.Drawing.Size(75, 23);
            this.remove.TabIndex = 4;
            this.remove.Text = "Remove";
            this.remove.UseVisualStyleBackColor = true;
            this.remove.Click += new System.EventHandler(this.remove_Click);
            // 
            // cancel
            // 
            this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel.Location = new System.Drawing.Point(163, 217);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(75, 23);
            this.cancel.TabIndex = 6;
            this.cancel.Text = "Cancel";
            this.cancel.UseVisualStyleBackColor = true;
            // 
            // ok
            // 
            this.ok.Location = new System.Drawing.Point(82, 217);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(75, 23);
            this.ok.TabIndex = 7;
            this.ok.Text = "Ok";
            this.ok.UseVisualStyleBackColor = true;
            this.ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // EditStockLabels
            // 
            this.AcceptButton = this.ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancel;
            this.ClientSize = new System.Drawing.Size(244, 247);
            this.Controls.Add(this.ok);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.remove);
            this.Controls.Add(this.labels);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditStockLabels";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Edit Stock Label List";
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
