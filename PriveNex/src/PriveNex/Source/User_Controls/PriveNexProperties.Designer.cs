namespace PriveNex.Source.User_Controls
{
    partial class PriveNexProperties
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.areaPanel = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.areaAdvancedButton = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.areaColor = new System.Windows.Forms.ComboBox();
            this.areaLivingArea = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.areaMultiplier = new System.Windows.Forms.NumericUpDown();
            this.areaName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.wallPanel = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.wallColor = new System.Windows.Forms.ComboBox();
            this.showDimensionLabel = new System.Windows.Forms.CheckBox();
            this.cboLineDash = new System.Windows.Forms.ComboBox();
            this.sldWidth = new System.Windows.Forms.TrackBar();
            this.widthLabel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.topPanel = new System.Windows.Forms.Panel();
            this.areaPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.areaMultiplier)).BeginInit();
            this.wallPanel.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sldWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // areaPanel
            // 
            this.areaPanel.BackColor = System.Drawing.Color.White;
            this.areaPanel.Controls.Add(this.groupBox1);
            this.areaPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.areaPanel.Location = new System.Drawing.Point(5, 30);
            this.areaPanel.Name = "areaPanel";
            this.areaPanel.Padding = new System.Windows.Forms.Padding(10);
            this.areaPanel.Size = new System.Drawing.Size(231, 220);
            this.areaPanel.TabIndex = 0;
            this.areaPanel.Visible = false;
            this.areaPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintRoundedCorners);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.White;
            this.groupBox1.Controls.Add(this.areaAdvancedButton);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.areaColor);
            this.groupBox1.Controls.Add(this.areaLivingArea);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.areaMultiplier);
            this.groupBox1.Controls.Add(this.areaName);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(10, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(5);
            this.groupBox1.Size = new System.Drawing.Size(211, 200);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Area";
            // 
            // areaAdvancedButton
            // 
            this.areaAdvancedButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.areaAdvancedButton.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.areaAdvancedButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.areaAdvancedButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.areaAdvancedButton.Location = new System.Drawing.Point(67, 128);
            this.areaAdvancedButton.Name = "areaAdvancedButton";
            this.areaAdvancedButton.Size = new System.Drawing.Size(133, 23);
            this.areaAdvancedButton.TabIndex = 60;
            this.areaAdvancedButton.Text = "Advanced Properties...";
            this.areaAdvancedButton.UseVisualStyleBackColor = true;
            this.areaAdvancedButton.Click += new System.EventHandler(this.areaAdvancedButton_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(8, 102);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(36, 13);
            this.label4.TabIndex = 59;
            this.label4.Text = "Color:";
            // 
            // areaColor
            // 
            this.areaColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.areaColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.areaColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.areaColor.FormattingEnabled = true;
            this.areaColor.Location = new System.Drawing.Point(67, 99);
            this.areaColor.Name = "areaColor";
            this.areaColor.Size = new System.Drawing.Size(133, 22);
            this.areaColor.TabIndex = 58;
            this.areaColor.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.Color_DrawItem);
            this.areaColor.SelectedValueChanged += new System.EventHandler(this.Color_SelectedValueChanged);
            // 
            // areaLivingArea
            // 
            this.areaLivingArea.AutoSize = true;
            this.areaLivingArea.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.areaLivingArea.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.areaLivingArea.Location = new System.Drawing.Point(67, 74);
            this.areaLivingArea.Name = "areaLivingArea";
            this.areaLivingArea.Size = new System.Drawing.Size(85, 18);
            this.areaLivingArea.TabIndex = 57;
            this.areaLivingArea.Text = "Living Area";
            this.areaLivingArea.CheckedChanged += new System.EventHandler(this.areaLivingArea_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(8, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 13);
            this.label3.TabIndex = 56;
            this.label3.Text = "Multiplier:";
            // 
            // areaMultiplier
            // 
            this.areaMultiplier.DecimalPlaces = 2;
            this.areaMultiplier.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.areaMultiplier.Location = new System.Drawing.Point(67, 47);
            this.areaMultiplier.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            131072});
            this.areaMultiplier.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.areaMultiplier.Name = "areaMultiplier";
            this.areaMultiplier.Size = new System.Drawing.Size(75, 21);
            this.areaMultiplier.TabIndex = 55;
            this.areaMultiplier.ValueChanged += new System.EventHandler(this.areaMultiplier_ValueChanged);
            // 
            // areaName
            // 
            this.areaName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.areaName.Location = new System.Drawing.Point(67, 20);
            this.areaName.Name = "areaName";
            this.areaName.Size = new System.Drawing.Size(133, 21);
            this.areaName.TabIndex = 1;
            this.areaName.TextChanged += new System.EventHandler(this.areaName_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(9, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Name:";
            // 
            // wallPanel
            // 
            this.wallPanel.BackColor = System.Drawing.Color.White;
            this.wallPanel.Controls.Add(this.groupBox2);
            this.wallPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.wallPanel.Location = new System.Drawing.Point(5, 250);
            this.wallPanel.Name = "wallPanel";
            this.wallPanel.Padding = new System.Windows.Forms.Padding(10);
            this.wallPanel.Size = new System.Drawing.Size(231, 215);
            this.wallPanel.TabIndex = 1;
            this.wallPanel.Visible = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.button1);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.wallColor);
            this.groupBox2.Controls.Add(this.showDimensionLabel);
            this.groupBox2.Controls.Add(this.cboLineDash);
            this.groupBox2.Controls.Add(this.sldWidth);
            this.groupBox2.Controls.Add(this.widthLabel);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(10, 10);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(5);
            this.groupBox2.Size = new System.Drawing.Size(211, 195);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Wall";
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.button1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Location = new System.Drawing.Point(67, 159);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(133, 23);
            this.button1.TabIndex = 62;
            this.button1.Text = "Advanced Properties...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.areaAdvancedButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(8, 131);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 13);
            this.label1.TabIndex = 61;
            this.label1.Text = "Color:";
            // 
            // wallColor
            // 
            this.wallColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wallColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.wallColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.wallColor.FormattingEnabled = true;
            this.wallColor.Location = new System.Drawing.Point(67, 128);
            this.wallColor.Name = "wallColor";
            this.wallColor.Size = new System.Drawing.Size(133, 22);
            this.wallColor.TabIndex = 60;
            this.wallColor.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.Color_DrawItem);
            this.wallColor.SelectedValueChanged += new System.EventHandler(this.Color_SelectedValueChanged);
            // 
            // showDimensionLabel
            // 
            this.showDimensionLabel.Checked = true;
            this.showDimensionLabel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showDimensionLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.showDimensionLabel.Location = new System.Drawing.Point(67, 68);
            this.showDimensionLabel.Name = "showDimensionLabel";
            this.showDimensionLabel.Size = new System.Drawing.Size(133, 24);
            this.showDimensionLabel.TabIndex = 58;
            this.showDimensionLabel.Text = "Show Dimension Label";
            this.showDimensionLabel.CheckedChanged += new System.EventHandler(this.showDimensionLabel_CheckedChanged);
            // 
            // cboLineDash
            // 
            this.cboLineDash.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboLineDash.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLineDash.Items.AddRange(new object[] {
            "Solid",
            "Dash",
            "Dash Dot",
            "Dash Dot Dot",
            "Dot"});
            this.cboLineDash.Location = new System.Drawing.Point(67, 101);
            this.cboLineDash.Name = "cboLineDash";
            this.cboLineDash.Size = new System.Drawing.Size(133, 21);
            this.cboLineDash.TabIndex = 56;
            this.cboLineDash.SelectedIndexChanged += new System.EventHandler(this.cboLineDash_SelectedIndexChanged);
            // 
            // sldWidth
            // 
            this.sldWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sldWidth.LargeChange = 1;
            this.sldWidth.Location = new System.Drawing.Point(61, 17);
            this.sldWidth.Minimum = 1;
            this.sldWidth.Name = "sldWidth";
            this.sldWidth.Size = new System.Drawing.Size(139, 45);
            this.sldWidth.TabIndex = 54;
            this.sldWidth.Value = 1;
            this.sldWidth.Scroll += new System.EventHandler(this.sldWidth_Scroll);
            // 
            // widthLabel
            // 
            this.widthLabel.AutoSize = true;
            this.widthLabel.Location = new System.Drawing.Point(9, 23);
            this.widthLabel.Name = "widthLabel";
            this.widthLabel.Size = new System.Drawing.Size(39, 13);
            this.widthLabel.TabIndex = 55;
            this.widthLabel.Text = "Width:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 101);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 13);
            this.label5.TabIndex = 57;
            this.label5.Text = "Dash:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // topPanel
            // 
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.topPanel.Location = new System.Drawing.Point(5, 5);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(231, 25);
            this.topPanel.TabIndex = 3;
            this.topPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.PriveNexProperties_Paint);
            // 
            // PriveNexProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.wallPanel);
            this.Controls.Add(this.areaPanel);
            this.Controls.Add(this.topPanel);
            this.Name = "PriveNexProperties";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(241, 486);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PriveNexProperties_Paint);
            this.areaPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.areaMultiplier)).EndInit();
            this.wallPanel.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sldWidth)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel areaPanel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel wallPanel;
        private System.Windows.Forms.TextBox areaName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.NumericUpDown areaMultiplier;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox areaLivingArea;
        private System.Windows.Forms.ComboBox areaColor;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button areaAdvancedButton;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.CheckBox showDimensionLabel;
        private System.Windows.Forms.ComboBox cboLineDash;
        private System.Windows.Forms.TrackBar sldWidth;
        private System.Windows.Forms.Label widthLabel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox wallColor;
    
    }
}
