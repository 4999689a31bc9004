/*
 * Lets the user pick an output kind and an image size, asks for a path, then hands the sketch to
 * Save, SaveAsPDF_Internal or SaveImage. The constructor builds the controls, restores the stored
 * choices through LoadSettings, and then calls radioChanged so the size options match the restored
 * kind. The Save As button opens a SaveFileDialog whose filter depends on the checked kind. On OK,
 * DoSave checks and caps image sizes, saves, stores the choices and closes the form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PriveNex
{
    /// <summary>
    /// Dialog that saves the sketch as a PriveNex file, a PDF or an image. The last choices are
    /// kept in ApplicationSettings, and a sketch with zero width or height cannot be saved.
    /// </summary>
    public class SaveAsForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sketch whose bounds give the Screen size and which receives the save call.
        /// </summary>
        private Sketch sketch;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.Label lblWidth;
        private NumericUpDown numHeight;
        private NumericUpDown numWidth;
        private Button cmdCancel;
        private Button saveAsButton;
        private RadioButton asRsFile;
        private RadioButton asImage;
        private RadioButton tinyImage;
        private RadioButton smallImage;
        private RadioButton meduimImage;
        private RadioButton largeImage;
        private RadioButton screenImage;
        private RadioButton customImage;
        private PictureBox pictureBox1;
        private Panel panel1;
        private System.Windows.Forms.Label titleLabel;
        private Panel groupRadioPanel;
        private Panel panel2;
        private RadioButton pdfRadio;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The PriveNex file the sketch was saved as; null when it was not saved as one.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// When imageOnly is true the PriveNex file option is disabled and the title changes; PDF
        /// and Image stay available.
        /// </summary>
        public SaveAsForm(Sketch sketchToSave, bool imageOnly)
        {
            InitializeComponent();

            this.sketch = sketchToSave;

            if (imageOnly)
            {
                this.asRsFile.Enabled = false;
                this.titleLabel.Text = "Save Image"; 
            }

            // Must run after the imageOnly check, because LoadSettings reads asRsFile.Enabled to
            // decide whether a stored RS choice may be restored.
            this.LoadSettings();

            // If the restored choices equal the designer defaults, no CheckedChanged event fires,
            // so the enabled states are synced here explicitly.
            this.radioChanged(null, null);
        }

        /// <summary>
        /// Shared CheckedChanged handler for the kind and size radios. Enables the six size options
        /// only while Image is checked, and the width and height boxes only when Custom is also
        /// checked. It reads neither argument, so it can be called with nulls.
        /// </summary>
        private void radioChanged(object sender, EventArgs e)
        {
            this.tinyImage.Enabled =
                this.asImage.Checked;
            this.smallImage.Enabled =
                this.asImage.Checked;
            this.meduimImage.Enabled =
                this.asImage.Checked;
            this.largeImage.Enabled =
                this.asImage.Checked;
            this.screenImage.Enabled =
                this.asImage.Checked;
            this.customImage.Enabled =
                this.asImage.Checked;
            this.numWidth.Enabled =
                this.asImage.Checked &&
                this.customImage.Checked;
            this.numHeight.Enabled =
                this.asImage.Checked &&
                this.customImage.Checked;
        }

        /// <summary>
        /// Handler of the Save As button. Chooses dialog settings by the checked kind, testing
        /// Image, then PDF, and treating anything else as a PriveNex file. Cancelling the dialog
        /// leaves the form open with nothing saved.
        /// </summary>
        private void browseButton_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            if (this.asImage.Checked)
            {
                saveFileDialog.DefaultExt = "bmp";
                saveFileDialog.AddExtension = true;
                saveFileDialog.Filter = "Joint Photographic Experts Group (*.jpg)|*.jpg|Windows Bitmap (*.bmp)|*.bmp|Monochrome Bitmap (*.mbmp)|*.mbmp|Enhanced Windows Metafile (*.emf)|*.emf|Exchangeable Image File (*.exif)|*.exif|Graphics Interchange Format (*.gif)|*.gif|Portable Network Graphics (*.png)|*.png|Tag Image File Format (*.tiff)|*.tiff|Windows Metafile (*.wmf)|*.wmf";
                saveFileDialog.Title = "Save Sketch As Image";

                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                    DoSave(saveFileDialog.FileName);
            }
            else if (this.pdfRadio.Checked)
            {
                saveFileDialog.DefaultExt = "*.pdf";
                saveFileDialog.Filter = "PDF File (*.pdf)|*.pdf";
                saveFileDialog.Title = "Export To PDF";
                saveFileDialog.ValidateNames = true;
                saveFileDialog.AddExtension = true;

                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                    DoSave(saveFileDialog.FileName);
            }
            else
            {
                saveFileDialog.DefaultExt = "*.rs";
                saveFileDialog.Filter = "Jalsalin™ PriveNex™ File (*.rs)|*.rs|All Files (*.*)|*.*";
                saveFileDialog.Title = "Save PriveNex™ File";
                saveFileDialog.ValidateNames = true;
                saveFileDialog.AddExtension = true;

                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                    DoSave(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Maps the checked size radio to pixels. Screen uses the sketch bounds converted with
        /// Convert.ToInt32, which rounds a fractional value to the nearest integer with ties to
        /// even, so 640.5 gives 640. Custom reads the two spin boxes. Throws when no size radio is
        /// checked.
        /// </summary>
        private ImageDimension GetImageDimensions()
        {
            if (this.tinyImage.Checked)
            {
                return new ImageDimension(320, 240);
            }
            else if (this.smallImage.Checked)
            {
                return new ImageDimension(640, 480);
            }
            else if (this.meduimImage.Checked)
            {
                return new ImageDimension(800, 600);
            }
            else if (this.largeImage.Checked)
            {
                return new ImageDimension(1024, 768);
            }
            else if (this.screenImage.Checked)
            {
                return new ImageDimension(Convert.ToInt32(this.sketch.Bounds.Width), Convert.ToInt32(this.sketch.Bounds.Height));
            }
            else if (this.customImage.Checked)
            {
                return new ImageDimension(
                    Convert.ToInt32(this.numWidth.Value),
                    Convert.ToInt32(this.numHeight.Value));
            }
            else
            {
                throw new Exception("Invalid option");
            }
        }

        /// <summary>
        /// Mutable pair so that DoSave can cap each side in place.
        /// </summary>
        private class ImageDimension
        {
            public int Height = 0;
            public int Width = 0;

            public ImageDimension(int width, int height)
            {
                Width = width;
                Height = height;
            }
        }

        private void SaveAsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.sketch = null;
        }

        private void SaveAsForm_Shown(object sender, EventArgs e)
        {
            // A zero-sized sketch disables the Save As button; nothing in this form enables it
            // again, so only Cancel remains.
            if (sketch.Bounds.Width == 0 || sketch.Bounds.Height == 0)
            {
                this.saveAsButton.Enabled = false;
                MessageBox.Show(this, "You cannot save an empty sketch. Please draw something.", "Cannot Save", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs only after the user accepted a path. For images it rejects sizes below 1, which
        /// only Screen can produce because the spin boxes start at 1 and the presets are positive.
        /// It then caps each side at 5000 separately after a single notice, so a Screen size of
        /// 7000x3000 becomes 5000x3000 without keeping the aspect ratio.
        /// </summary>
        private void DoSave(string saveAsFileName)
        {
            if (this.asImage.Checked)
            {
                ImageDimension imageDim = this.GetImageDimensions();
                if (imageDim.Height <= 0 || imageDim.Width <= 0)
                {
                    MessageBox.Show(this, "Invalid height or width", "Invalid Dimensions", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Same limit as the spin boxes' Maximum, so only Screen sizes can exceed it.
                int imageMax = 5000;
                if (imageDim.Height > imageMax || imageDim.Width > imageMax)
                    MessageBox.Show(this, "The image size you selected is too large. You image will be scaled down.", "Image Too Large", MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (imageDim.Height > imageMax)
                    imageDim.Height = imageMax;
                if (imageDim.Width > imageMax)
                    imageDim.Width = imageMax;

                this.sketch.SaveImage(saveAsFileName, imageDim.Width, imageDim.Height);
            }
            else if (this.pdfRadio.Checked)
            {
                this.sketch.SaveAsPDF_Internal(saveAsFileName);
            }
            else
            {
                this.sketch.Save(saveAsFileName);
                // FileName is set only by a PriveNex file save, which lets callers tell it apart
                // from an image or PDF export.
                this.FileName = saveAsFileName;
            }

            // Choices are stored only after the save call returns; if that call throws, the form
            // stays open and the choices are not kept.
            SaveSettings();

            this.Close();
        }

        /// <summary>
        /// Writes the kind, the size choice and both custom values under the keys LoadSettings
        /// reads back. The custom values are stored even when Custom is not chosen.
        /// </summary>
        private void SaveSettings()
        {
            if (this.asRsFile.Checked)
                ApplicationSettings.Set("SaveAsType", "RS", null);
            else if (this.pdfRadio.Checked)
                ApplicationSettings.Set("SaveAsType", "PDF", null);
            else
                ApplicationSettings.Set("SaveAsType", "Image", null);

            // If no size radio is checked, the earlier SaveAsImageSize value is left as it was.
            if (this.tinyImage.Checked)
                ApplicationSettings.Set("SaveAsImageSize", "Tiny", null);
            else if (this.smallImage.Checked)
                ApplicationSettings.Set("SaveAsImageSize", "Small", null);
            else if (this.meduimImage.Checked)
                ApplicationSettings.Set("SaveAsImageSize", "Medium", null);
            else if (this.largeImage.Checked)
                ApplicationSettings.Set("SaveAsImageSize", "Large", null);
            else if (this.screenImage.Checked)
                ApplicationSettings.Set("SaveAsImageSize", "Screen", null);
            else if (this.customImage.Checked)
                ApplicationSettings.Set("SaveAsImageSize", "Custom", null);

            ApplicationSettings.Set("SaveAsCustomWidth", this.numWidth.Value, null);
            ApplicationSettings.Set("SaveAsCustomHeight", this.numHeight.Value, null);
        }

        /// <summary>
        /// Restores the last choices, defaulting to RS and Medium. An unknown type, or RS while the
        /// file option is disabled, selects Image. An unknown size string leaves the designer's
        /// Medium selection.
        /// </summary>
        private void LoadSettings()
        {
            string saveAsType = (string)ApplicationSettings.GetDefault("SaveAsType", "RS");
            if (saveAsType == "PDF")
            {
                this.pdfRadio.Checked = true;
            }
            else if (saveAsType == "RS" && this.asRsFile.Enabled)
            {
                this.asRsFile.Checked = true;
            }
            else
            {
                this.asImage.Checked = true;
            }

            string imageSize = (string)ApplicationSettings.GetDefault("SaveAsImageSize", "Medium");
            if (imageSize == "Tiny")
                this.tinyImage.Checked = true;
            else if (imageSize == "Small")
                this.smallImage.Checked = true;
            else if (imageSize == "Medium")
                this.meduimImage.Checked = true;
            else if (imageSize == "Large")
                this.largeImage.Checked = true;
            else if (imageSize == "Screen")
                this.screenImage.Checked = true;
            else if (imageSize == "Custom")
                this.customImage.Checked = true;

            // Custom sizes default to 800x800. A stored value outside the spin boxes' range of 1
            // to 5000 makes the Value setter throw.
            this.numWidth.Value =
                Convert.ToDecimal(ApplicationSettings.GetDefault("SaveAsCustomWidth", 800));
            this.numHeight.Value =
                Convert.ToDecimal(ApplicationSettings.GetDefault("SaveAsCustomHeight", 800));
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveAsForm));
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.numHeight = new System.Windows.Forms.NumericUpDown();
            this.numWidth = new System.Windows.Forms.NumericUpDown();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.saveAsButton = new System.Windows.Forms.Button();
            this.asRsFile = new System.Windows.Forms.RadioButton();
            this.asImage = new System.Windows.Forms.RadioButton();
            this.tinyImage = new System.Windows.Forms.RadioButton();
            this.smallImage = new System.Windows.Forms.RadioButton();
            this.meduimImage = new System.Windows.Forms.RadioButton();
            this.largeImage = new System.Windows.Forms.RadioButton();
            this.screenImage = new System.Windows.Forms.RadioButton();
            this.customImage = new System.Windows.Forms.RadioButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.titleLabel = new System.Windows.Forms.Label();
            this.groupRadioPanel = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pdfRadio = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupRadioPanel.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.Enabled = false;
            this.lblHeight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeight.Location = new System.Drawing.Point(68, 282);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(42, 13);
            this.lblHeight.TabIndex = 5;
            this.lblHeight.Text = "Height:";
            this.lblHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblWidth
            // 
            this.lblWidth.AutoSize = true;
            this.lblWidth.Enabled = false;
            this.lblWidth.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWidth.Location = new System.Drawing.Point(71, 252);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(39, 13);
            this.lblWidth.TabIndex = 4;
            this.lblWidth.Text = "Width:";
            this.lblWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numHeight
            // 
            this.numHeight.Enabled = false;
            this.numHeight.Location = new System.Drawing.Point(116, 280);
            this.numHeight.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.numHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numHeight.Name = "numHeight";
            this.numHeight.Size = new System.Drawing.Size(66, 20);
            this.numHeight.TabIndex = 8;
            this.numHeight.Value = new decimal(new int[] {
            480,
            0,
            0,
            0});
            // 
            // numWidth
            // 
            this.numWidth.Enabled = false;
            this.numWidth.Location = new System.Drawing.Point(116, 250);
            this.numWidth.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.numWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numWidth.Name = "numWidth";
            this.numWidth.Size = new System.Drawing.Size(66, 20);
            this.numWidth.TabIndex = 7;
            this.numWidth.Value = new decimal(new int[] {
            640,
            0,
            0,
            0});
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
            this.cmdCancel.Location = new System.Drawing.Point(293, 11);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(80, 23);
            this.cmdCancel.TabIndex = 12;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = false;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // saveAsButton
            // 
            this.saveAsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.saveAsButton.BackColor = System.Drawing.SystemColors.Control;
            this.saveAsButton.Location = new System.Drawing.Point(203, 11);
            this.saveAsButton.Name = "saveAsButton";
            this.saveAsButton.Size = new System.Drawing.Size(80, 23);
            this.saveAsButton.TabIndex = 10;
            this.saveAsButton.Text = "Save As...";
            this.saveAsButton.UseVisualStyleBackColor = false;
            this.saveAsButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // asRsFile
            // 
            this.asRsFile.AutoSize = true;
            this.asRsFile.Checked = true;
            this.asRsFile.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.asRsFile.Location = new System.Drawing.Point(0, 3);
            this.asRsFile.Name = "asRsFile";
            this.asRsFile.Size = new System.Drawing.Size(133, 17);
            this.asRsFile.TabIndex = 0;
            this.asRsFile.TabStop = true;
            this.asRsFile.Text = "PriveNex File (*.rs)";
            this.asRsFile.UseVisualStyleBackColor = true;
            this.asRsFile.CheckedChanged += new System.EventHandler(this.radioChanged);
            // 
            // asImage
            // 
            this.asImage.AutoSize = true;
            this.asImage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.asImage.Location = new System.Drawing.Point(0, 49);
            this.asImage.Name = "asImage";
            this.asImage.Size = new System.Drawing.Size(55, 17);
            this.asImage.TabIndex = 2;
            this.asImage.Text = "Image";
            this.asImage.UseVisualStyleBackColor = true;
            this.asImage.CheckedChanged += new System.EventHandler(this.radioChanged);
            // 
            // tinyImage
            // 
            this.tinyImage.AutoSize = true;
            this.tinyImage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tinyImage.Location = new System.Drawing.Point(45, 132);
            this.tinyImage.Name = "tinyImage";
            this.tinyImage.Size = new System.Drawing.Size(94, 17);
            this.tinyImage.TabIndex = 1;
            this.tinyImage.Text = "Tiny: 320x240";
            this.tinyImage.UseVisualStyleBackColor = true;
            this.tinyImage.CheckedChanged += new System.EventHandler(this.radioChanged);
            // 
            // smallImage
            // 
            this.smallImage.AutoSize = true;
            this.smallImage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.smallImage.Location = new System.Drawing.Point(45, 151);
            this.smallImage.Name = "smallImage";
            this.smallImage.Size = new System.Drawing.Size(98, 17);
            this.smallImage.TabIndex = 2;
            this.smallImage.Text = "Small: 640x480";
            this.smallImage.UseVisualStyleBackColor = true;
            this.smallImage.CheckedChanged += new System.EventHandler(this.radioChanged);
            // 
            // meduimImage
            // 
            this.meduimImage.AutoSize = true;
            this.meduimImage.Checked = true;
            this.meduimImage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.meduimImage.Location = new System.Drawing.Point(45, 170);
            this.meduimImage.Name = "meduimImage";
            this.meduimImage.Size = new System.Drawing.Size(110, 17);
            this.meduimImage.TabIndex = 3;
            this.meduimImage.TabStop = true;
            this.meduimImage.Text = "Medium: 800x600";
            this.meduimImage.UseVisualStyleBackColor = true;
            this.meduimImage.CheckedChanged += new System.EventHandler(this.radioChanged);
            // 
            // largeImage
            // 
            this.largeImage.AutoSize = true;
            this.largeImage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.largeImage.Location = new System.Drawing.Point(45, 189);
            this.largeImage.Name = "largeImage";
            this.largeImage.Size = new System.Drawing.Size(107, 17);
            this.largeImage.TabIndex = 4;
            this.largeImage.Text = "Large: 1024x768";
            this.largeImage.UseVisualStyleBackColor = true;
            this.largeImage.CheckedChanged += new System.EventHandler(this.radioChanged);
            // 
            // screenImage
            // 
            this.screenImage.AutoSize = true;
            this.screenImage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.screenImage.Location = new System.Drawing.Point(45, 208);
            this.screenImage.Name = "screenImage";
            this.screenImage.Size = new System.Drawing.Size(115, 17);
            this.screenImage.TabIndex = 5;
            this.screenImage.Text = "As Seen on Screen";
            this.screenImage.UseVisualStyleBackColor = true;
            this.screenImage.CheckedChanged += new System.EventHandler(this.radioChanged);
            // 
            // customImage
            // 
            this.customImage.AutoSize = true;
            this.customImage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.customImage.Location = new System.Drawing.Point(45, 227);
            this.customImage.Name = "customImage";
            this.customImage.Size = new System.Drawing.Size(83, 17);
            this.customImage.TabIndex = 6;
            this.customImage.Text = "Custom Size";
            this.customImage.UseVisualStyleBackColor = true;
            this.customImage.CheckedChanged += new System.EventHandler(this.radioChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = global::PriveNex.Properties.Resources.FullPriveNexLogo2;
            this.pictureBox1.Location = new System.Drawing.Point(178, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(200, 35);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 18;
            this.pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.titleLabel);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(381, 42);
            this.panel1.TabIndex = 19;
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Location = new System.Drawing.Point(10, 12);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(82, 19);
            this.titleLabel.TabIndex = 19;
            this.titleLabel.Text = "Save File";
            // 
            // groupRadioPanel
            // 
            this.groupRadioPanel.Controls.Add(this.pdfRadio);
            this.groupRadioPanel.Controls.Add(this.asRsFile);
            this.groupRadioPanel.Controls.Add(this.asImage);
            this.groupRadioPanel.Location = new System.Drawing.Point(18, 57);
            this.groupRadioPanel.Name = "groupRadioPanel";
            this.groupRadioPanel.Size = new System.Drawing.Size(280, 69);
            this.groupRadioPanel.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.cmdCancel);
            this.panel2.Controls.Add(this.saveAsButton);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 330);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(381, 42);
            this.panel2.TabIndex = 20;
            // 
            // pdfRadio
            // 
            this.pdfRadio.AutoSize = true;
            this.pdfRadio.Checked = true;
            this.pdfRadio.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pdfRadio.Location = new System.Drawing.Point(0, 26);
            this.pdfRadio.Name = "pdfRadio";
            this.pdfRadio.Size = new System.Drawing.Size(100, 17);
            this.pdfRadio.TabIndex = 1;
            this.pdfRadio.TabStop = true;
            this.pdfRadio.Text = "PDF File (*.pdf)";
            this.pdfRadio.UseVisualStyleBackColor = true;
            // 
            // SaveAsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(381, 372);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblHeight);
            this.Controls.Add(this.customImage);
            this.Controls.Add(this.lblWidth);
            this.Controls.Add(this.screenImage);
            this.Controls.Add(this.numHeight);
            this.Controls.Add(this.largeImage);
            this.Controls.Add(this.numWidth);
            this.Controls.Add(this.meduimImage);
            this.Controls.Add(this.smallImage);
            this.Controls.Add(this.tinyImage);
            this.Controls.Add(this.groupRadioPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveAsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save PriveNex File";
            this.Shown += new System.EventHandler(this.SaveAsForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupRadioPanel.ResumeLayout(false);
            this.groupRadioPanel.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
