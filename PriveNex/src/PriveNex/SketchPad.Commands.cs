using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using PriveNex.Custom;

namespace PriveNex
{
    /// <summary>
    /// The commands of the program's menus and toolbars: files, the clipboard, printing, the view
    /// and inserting pictures.
    /// </summary>
    public partial class SketchPad
    {
        /// <summary>
        /// The file the sketch was opened from or last saved as a PriveNex file; null for a new one.
        /// </summary>
        private string fileName;
        private PrintDocument printDocument;
        private string webStorageURL = "";

        #region Files

        /// <summary>
        /// The web service a web sketch is loaded from and saved to; empty for a desktop sketch.
        /// </summary>
        [DefaultValue("")]
        public string WebStorageURL
        {
            get { return webStorageURL; }
            set { webStorageURL = value ?? ""; }
        }

        /// <summary>
        /// True for a sketch kept on the web (it has a WebStorageURL) rather than in a file.
        /// </summary>
        [Browsable(false)]
        public bool IsWeb
        {
            get { return webStorageURL != ""; }
        }

        [Browsable(false)]
        public bool IsDesktop
        {
            get { return !IsWeb; }
        }

        public void CreateBlankSketch()
        {
            Document = new Sketch();
            fileName = null;
        }

        /// <summary>
        /// Asks for a file and shows the sketch in it (PriveNex files, their base 64 text, web
        /// sketches as JSON and the formats a custom plug-in adds). A web sketch is loaded from
        /// the web instead.
        /// </summary>
        public bool Open()
        {
            if (IsWeb)
            {
                bool opened = false;
                OpenFromWeb(ref opened);
                return opened;
            }
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Jalsalin™ PriveNex™ File (*.rs)|*.rs|All Files (*.*)|*.*";
                dialog.Title = "Open PriveNex™ File";
                CustomCode.GetCustomCode().AddOpenFileOptions(dialog);
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return false;
                return Open(dialog.FileName);
            }
        }

        /// <summary>
        /// Saves into the file the sketch came from; a new sketch is saved as.
        /// </summary>
        public void Save()
        {
            if (fileName == null)
            {
                SaveAs();
                return;
            }
            document.Save(fileName);
            dirty = false;
        }

        /// <summary>
        /// Saves as a PriveNex file, a PDF or an image, as the user chooses.
        /// </summary>
        public void SaveAs()
        {
            using (SaveAsForm form = new SaveAsForm(document, false))
            {
                form.ShowDialog(this);
                if (form.FileName != null)
                {
                    fileName = form.FileName;
                    dirty = false;
                }
            }
        }

        /// <summary>
        /// Saves a web sketch to the web; on the desktop, saves the sketch as a PDF or an image.
        /// </summary>
        public void SaveAsEx()
        {
            if (IsWeb)
            {
                SaveToWeb();
                return;
            }
            using (SaveAsForm form = new SaveAsForm(document, true))
            {
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// The web flow (SketchPad.Web.cs) comes with web saving.
        /// </summary>
        partial void OpenFromWeb(ref bool opened);

        partial void SaveToWeb();

        #endregion

        #region Clipboard

        public void Undo()
        {
            Undo(false);
        }

        public void Redo()
        {
            Redo(false);
        }

        /// <summary>
        /// Puts copies of the selected objects of the sketch on the clipboard (parts of an object,
        /// such as the walls of an area, come with it).
        /// </summary>
        public void Copy()
        {
            Sketch copied = new Sketch();
            foreach (SketchObject obj in document.Selection.Items)
            {
                if (obj.Parent == document && obj is ICloneable)
                {
                    copied.Controls.Add((SketchObject)((ICloneable)obj).Clone());
                }
            }
            if (copied.Controls.Count > 0)
            {
                Clipboard.SetData(ClipboardFormat, copied.ToBase64String());
            }
        }

        public void Cut()
        {
            if (document.Selection.Items.Count == 0)
                return;
            Copy();
            SaveUndoPoint("Cut");
            document.Selection.Delete();
        }

        /// <summary>
        /// Pastes at the point of the pad the mouse was last over.
        /// </summary>
        public void Paste()
        {
            Paste(lastMouseLocation);
        }

        public void Delete()
        {
            DeleteSelection();
        }

        /// <summary>
        /// Puts a picture of the sketch, as large as it is shown, on the clipboard.
        /// </summary>
        public void CopySketchToClipboardAsImage()
        {
            Sketch sketch = new Sketch(document);
            sketch.DeselectAll();
            sketch.GridLines = false;
            Size size = Size.Ceiling(new SizeF(sketch.Bounds.Width * magnification, sketch.Bounds.Height * magnification));
            if (size.Width <= 0 || size.Height <= 0)
                return;
            // The clipboard keeps the picture itself (Mono copies it only when another program
            // asks), so it is not disposed here.
            Clipboard.SetImage(sketch.ToBitmap(size.Width, size.Height));
        }

        #endregion

        #region Printing

        /// <summary>
        /// One page: the sketch and its area summary (Frame.Display), inside the margins Page
        /// Setup chose.
        /// </summary>
        private PrintDocument PrintDocument
        {
            get
            {
                if (printDocument == null)
                {
                    printDocument = new PrintDocument();
                    printDocument.DocumentName = "PriveNex Sketch";
                    printDocument.PrintPage += PrintDocument_PrintPage;
                    printDocument.QueryPageSettings += PrintDocument_QueryPageSettings;
                }
                // Mono's preview leaves its controller on the document, and a later preview would
                // hand its pages to that one: each print starts with a new standard controller.
                printDocument.PrintController = new StandardPrintController();
                return printDocument;
            }
        }

        /// <summary>
        /// Mono lays every page out on the paper standing upright (the preview's page, the page
        /// bounds), whatever the orientation: a landscape page is given as the paper turned.
        /// </summary>
        private void PrintDocument_QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
        {
            if (e.PageSettings.Landscape)
            {
                PaperSize paper = e.PageSettings.PaperSize;
                e.PageSettings.PaperSize = new PaperSize(paper.PaperName, paper.Height, paper.Width);
                e.PageSettings.Landscape = false;
            }
        }

        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            Sketch sketch = new Sketch(document);
            sketch.DeselectAll();
            if (!printDocument.PrintController.IsPreview)
            {
                // Mono's printer page counts in points, and DrawString places and sizes text in
                // them whatever the page unit: drawn in points scaled to the page's hundredths of
                // an inch, text and lines meet as on the preview.
                e.Graphics.PageUnit = GraphicsUnit.Point;
                e.Graphics.ScaleTransform(0.72f, 0.72f);
            }
            e.Graphics.TranslateTransform(e.MarginBounds.X, e.MarginBounds.Y);
            Frame.Display(sketch, e.MarginBounds.Width, e.MarginBounds.Height, e.Graphics);
        }

        public void Print()
        {
            using (PrintDialog dialog = new PrintDialog())
            {
                dialog.Document = PrintDocument;
                dialog.UseEXDialog = true;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    PrintDocument.Print();
                }
            }
        }

        public void PrintPreview()
        {
            using (PrintPreviewDialog dialog = new PrintPreviewDialog())
            {
                dialog.Document = PrintDocument;
                dialog.ShowDialog(this);
            }
        }

        public void PageSetup()
        {
            using (PageSetupDialog dialog = new PageSetupDialog())
            {
                dialog.Document = PrintDocument;
                dialog.ShowDialog(this);
            }
        }

        #endregion

        #region View

        /// <summary>
        /// Whether areas are filled with their colours.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowShading
        {
            get { return ApplicationSettings.ShowShading; }
            set
            {
                ApplicationSettings.ShowShading = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Magnifies and scrolls so that the whole sketch fills the pad.
        /// </summary>
        public void CenterAndFit()
        {
            RectangleF bounds = document.Bounds;
            bounds.Inflate(bounds.Width / 20, bounds.Height / 20);
            ZoomTo(bounds);
        }

        /// <summary>
        /// Shows the page of the sketch broken into triangles, with the calculation of each area.
        /// </summary>
        public void ShowAreaBreakdown()
        {
            bool breakdown = ApplicationSettings.PrintBreakdownPage;
            bool summary = ApplicationSettings.PrintAreaSummary;
            Sketch sketch = new Sketch(document);
            sketch.DeselectAll();
            using (Bitmap page = new Bitmap(850, 1100))
            using (Form form = new Form())
            {
                try
                {
                    ApplicationSettings.PrintBreakdownPage = true;
                    ApplicationSettings.PrintAreaSummary = true;
                    using (Graphics g = Graphics.FromImage(page))
                    {
                        Frame.Display(sketch, page.Width, page.Height, g);
                    }
                }
                finally
                {
                    ApplicationSettings.PrintBreakdownPage = breakdown;
                    ApplicationSettings.PrintAreaSummary = summary;
                }
                form.Text = "Area Breakdown";
                form.ClientSize = new Size(595, 770);
                form.StartPosition = FormStartPosition.CenterParent;
                form.Controls.Add(new PictureBox { Dock = DockStyle.Fill, Image = page, SizeMode = PictureBoxSizeMode.Zoom });
                form.ShowDialog(this);
            }
        }

        #endregion

        #region Inserting

        /// <summary>
        /// Places a photograph or other picture on the sketch.
        /// </summary>
        public void InsertPicture()
        {
            string file = AskForFile("Pictures|*.jpg;*.jpeg;*.png;*.gif;*.bmp;*.tif;*.tiff|All Files (*.*)|*.*");
            if (file == null)
                return;
            Size size;
            using (Image image = Image.FromFile(file))
            {
                size = image.Size;
            }
            // The picture goes into the sketch file as an SVG image holding the file's data.
            string svg = string.Format("<svg xmlns=\"http://www.w3.org/2000/svg\" xmlns:xlink=\"http://www.w3.org/1999/xlink\" width=\"{0}\" height=\"{1}\">" +
                "<image width=\"{0}\" height=\"{1}\" xlink:href=\"data:image/{2};base64,{3}\"/></svg>",
                size.Width, size.Height, Path.GetExtension(file).TrimStart('.').ToLower(), Convert.ToBase64String(File.ReadAllBytes(file)));
            Insert(new SvgObject(svg), VisibleCenterCoordinate, "Insert Photo");
        }

        public void InsertSvg()
        {
            string file = AskForFile("Scalable Vector Graphics (*.svg)|*.svg|All Files (*.*)|*.*");
            if (file != null)
            {
                Insert(new SvgObject(File.ReadAllText(file)), VisibleCenterCoordinate, "Insert SVG");
            }
        }

        private string AskForFile(string filter)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = filter;
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
            }
        }

        /// <summary>
        /// Puts a graphic on the sketch centred on location and selects it; one larger than half
        /// the pad is made smaller.
        /// </summary>
        internal void Insert(IGraphic graphic, PointF location, string description)
        {
            SaveUndoPoint(description);
            document.DeselectAll();
            ContainerControl container = new ContainerControl(document, graphic);
            SizeF size = container.Size;
            float scale = System.Math.Min(1, System.Math.Min(ClientSize.Width / 2f / magnification / size.Width, ClientSize.Height / 2f / magnification / size.Height));
            if (scale > 0 && scale < 1)
            {
                container.Size = new SizeF(size.Width * scale, size.Height * scale);
            }
            container.Location = location;
            container.Select();
        }

        /// <summary>
        /// Downloads a symbol library (ApplicationSettings.ImportSymbolsFromUrl) for the symbol list.
        /// </summary>
        public bool ImportSymbolsFromURL(string url, BackgroundWorker worker)
        {
            return ApplicationSettings.ImportSymbolsFromUrl(url, worker) != null;
        }

        /// <summary>
        /// The symbol list symbols are dragged from onto this pad.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Controls.SymbolList SymbolList { get; set; }

        /// <summary>
        /// The area templates offered for new areas.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AreaList AreaList { get; set; }

        #endregion

        /// <summary>
        /// Edits the subject information (Sketch Information) of the sketch.
        /// </summary>
        public void EditSubjectInfo()
        {
            if (ShowSketchInformationDialog() == DialogResult.OK)
            {
                dirty = true;
            }
        }
    }
}
