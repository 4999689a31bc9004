namespace EmbeddedPriveNex
{
    partial class EmbeddedSketchWithSecurityChecks
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.messageLabel = new System.Windows.Forms.Label();
            messagePanel = new System.Windows.Forms.Panel();
            panel1 = new System.Windows.Forms.Panel();
            pictureBox2 = new System.Windows.Forms.PictureBox();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            loadSettings = new System.ComponentModel.BackgroundWorker();
            messagePanel.SuspendLayout();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.messageLabel.Location = new System.Drawing.Point(5, 46);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(386, 38);
            this.messageLabel.TabIndex = 3;
            this.messageLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // messagePanel
            // 
            messagePanel.BackColor = System.Drawing.Color.Black;
            messagePanel.Controls.Add(panel1);
            messagePanel.Location = new System.Drawing.Point(59, 13);
            messagePanel.Name = "messagePanel";
            messagePanel.Padding = new System.Windows.Forms.Padding(2);
            messagePanel.Size = new System.Drawing.Size(406, 103);
            messagePanel.TabIndex = 4;
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.Color.White;
            panel1.Controls.Add(pictureBox2);
            panel1.Controls.Add(pictureBox1);
            panel1.Controls.Add(messageLabel);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(2, 2);
            panel1.Name = "panel1";
            panel1.Padding = new System.Windows.Forms.Padding(5);
            panel1.Size = new System.Drawing.Size(402, 99);
            panel1.TabIndex = 4;
            // 
            // pictureBox2
            // 
            pictureBox2.Image = PriveNex.Properties.Resources.ajax_loader;
            pictureBox2.Location = new System.Drawing.Point(346, 12);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new System.Drawing.Size(31, 31);
            pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            pictureBox2.TabIndex = 6;
            pictureBox2.TabStop = false;
            pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            // 
            // pictureBox1
            // 
            pictureBox1.Image = PriveNex.Properties.Resources.FullPriveNexLogo2;
            pictureBox1.Location = new System.Drawing.Point(8, 8);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(200, 35);
            pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            pictureBox1.TabIndex = 4;
            pictureBox1.TabStop = false;
            // 
            // loadSettings
            // 
            this.loadSettings.WorkerReportsProgress = true;
            this.loadSettings.WorkerSupportsCancellation = true;
            this.loadSettings.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.loadSettings.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.loadSettings.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.loadSettings_RunWorkerCompleted);
            // 
            // EmbeddedSketchWithSecurityChecks
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Controls.Add(messagePanel);
            this.Name = "EmbeddedSketchWithSecurityChecks";
            this.Size = new System.Drawing.Size(527, 156);
            messagePanel.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }


        #endregion

        void IEmbeddedSketch.CreateBlankSketch()
        {
            this._embeddedSketch.CreateBlankSketch();
        }

        void IEmbeddedSketch.Undo()
        {
            this._embeddedSketch.Undo();
        }

        void IEmbeddedSketch.Redo()
        {
            this._embeddedSketch.Redo();
        }

        void IEmbeddedSketch.Cut()
        {
            this._embeddedSketch.Cut();
        }

        void IEmbeddedSketch.Copy()
        {
            this._embeddedSketch.Copy();
        }

        void IEmbeddedSketch.Paste()
        {
            this._embeddedSketch.Paste();
        }

        void IEmbeddedSketch.Delete()
        {
            this._embeddedSketch.Delete();
        }

        void IEmbeddedSketch.Print()
        {
            this._embeddedSketch.Print();
        }

        void IEmbeddedSketch.PrintPreview()
        {
            this._embeddedSketch.PrintPreview();
        }

        bool IEmbeddedSketch.Open()
        {
            this._embeddedSketch.Open();
            return true;
        }

        void IEmbeddedSketch.Help()
        {
        }

        void IEmbeddedSketch.DownloadSymbols(string url)
        {
            symbolsURL = url;
        }

        void IEmbeddedSketch.DownloadLabels(string url)
        {
            labelsURL = url;
        }

        void IEmbeddedSketch.DownloadAreaTemplates(string url)
        {
            areasURL = url;
        }

        void IEmbeddedSketch.DownloadAreaProperties(string url)
        {
            customAreaProperties = url;
        }

        void IEmbeddedSketch.DownloadWallProperties(string url)
        {
            customWallProperties = url;
        }

        string IEmbeddedSketch.SketchData
        {
            get
            {
                return this._embeddedSketch.SketchData;
            }
            set
            {
                this._embeddedSketch.SketchData = value;
            }
        }

        void IEmbeddedSketch.ImportSymbols(string url)
        {
            this._embeddedSketch.ImportSymbols(url);
        }

        void IEmbeddedSketch.ImportLabels(string url)
        {
            this._embeddedSketch.ImportLabels(url);
        }

        void IEmbeddedSketch.ImportAreas(string url)
        {
            this._embeddedSketch.ImportAreas(url);
        }

        bool IEmbeddedSketch.License(string name, string serial)
        {
            return this._embeddedSketch.License(name, serial);
        }

        void IEmbeddedSketch.SimpleLayout()
        {
            this._embeddedSketch.SimpleLayout();
        }

        void IEmbeddedSketch.ComplexLayout()
        {
            this._embeddedSketch.ComplexLayout();
        }

        bool IEmbeddedSketch.AreaDefinitionsLoaded
        {
            get
            {
                return this._embeddedSketch.AreaDefinitionsLoaded;
            }
        }

        EmbeddedSketch.MenuLayouts IEmbeddedSketch.MenuLayout
        {
            get
            {
                return this._embeddedSketch.MenuLayout;
            }
            set
            {
                this._embeddedSketch.MenuLayout = value;
            }
        }

        bool IEmbeddedSketch.LockAreaTypes
        {
            get
            {
                return this._embeddedSketch.LockAreaTypes;
            }
            set
            {
                this._embeddedSketch.LockAreaTypes = value;
            }
        }

        bool IEmbeddedSketch.ShowToolbarButton(string name)
        {
           return this._embeddedSketch.ShowToolbarButton(name);
        }

        bool IEmbeddedSketch.HideToolbarButton(string name)
        {
            return this._embeddedSketch.HideToolbarButton(name);
        }

        bool IEmbeddedSketch.ShowSymbols
        {
            get
            {
                return this._embeddedSketch.ShowSymbols;
            }
            set
            {
                this._embeddedSketch.ShowSymbols = value;
            }
        }

        bool IEmbeddedSketch.ShowLabels
        {
            get
            {
                return this._embeddedSketch.ShowLabels;
            }
            set
            {
                this._embeddedSketch.ShowLabels = value;
            }
        }

        bool IEmbeddedSketch.ShowProperties
        {
            get
            {
                return this._embeddedSketch.ShowProperties;
            }
            set
            {
                this._embeddedSketch.ShowProperties = value;
            }
        }
        
        string IEmbeddedSketch.Base64ImageData(int width, int height)
        {
            return this._embeddedSketch.Base64ImageData(width, height);
        }

        System.Drawing.Bitmap IEmbeddedSketch.GetSketchAsBitMap()
        {
            return this._embeddedSketch.GetSketchAsBitMap();
        }

        void IEmbeddedSketch.CreateBlankSketch(string key, int sketchID)
        {
            this._embeddedSketch.CreateBlankSketch(key, sketchID); ;
        }

         public int GetAreaCount()
        {
            return this._embeddedSketch.GetAreaCount();
        }

         public float GetAreaSize(int area)
        {
            return this._embeddedSketch.GetAreaSize(area);
        }

         public float GetAreaMultiplier(int area)
        {
            return this._embeddedSketch.GetAreaMultiplier(area);
        }

         public string GetAreaName(int area)
        {
            return this._embeddedSketch.GetAreaName(area);
        }

         public float GetAreaPerimeter(int area)
        {
            return this._embeddedSketch.GetAreaPerimeter(area);
        }

         public float GetAreaWallCount(int area)
        {
            return this._embeddedSketch.GetAreaWallCount(area);
        }

         public bool GetIsLivingArea(int area)
        {
            return this._embeddedSketch.GetIsLivingArea(area);
        }

         public string GetPerimeterUOM(int area)
        {
            return this._embeddedSketch.GetPerimeterUOM(area);
        }

         public string GetAreaUOM(int area)
        {
            return this._embeddedSketch.GetAreaUOM(area);
        }

         public string GetAreaSizeAsString(int area)
        {
            return this._embeddedSketch.GetAreaSizeAsString(area);
        }

         public string GetAreaPerimeterAsString(int area)
        {
            return this._embeddedSketch.GetAreaPerimeterAsString(area);
        }

         public string Base64ImageDataWithOptions(int width, int height, int printOption)
        {
            return this._embeddedSketch.Base64ImageDataWithOptions(width, height, printOption);
        }

         public string GetPropertyForArea(int area, string propertyName, bool custom)
        {
            return this._embeddedSketch.GetPropertyForArea(area, propertyName, custom);
        }

         public PriveNex.IArea GetArea(int area)
        {
            return this._embeddedSketch.GetArea(area);
        }

         public string GetAreaPropertyValue(int area, int propertyIndex)
        {
            return this._embeddedSketch.GetAreaPropertyValue(area, propertyIndex);
        }

         public string GetAreaPropertyName(int area, int propertyIndex)
        {
            return this._embeddedSketch.GetAreaPropertyName(area, propertyIndex);
        }

         public int GetAreaPropertyCount(int area)
        {
            return this._embeddedSketch.GetAreaPropertyCount(area);
        }


         public object CallFunction(string functionName, string param1, string param2, string param3)
         {
             return this._embeddedSketch.CallFunction(functionName, param1, param2, param3);
         }
    }
}
