/*
 * Shows a drop-down of symbol categories and, below it, the icons of the chosen category's
 * symbols, and starts dragging a symbol onto the SketchPad when an item is dragged or
 * double-clicked. Both kinds of load go through the same BackgroundWorker handlers: a null
 * argument fetches category names and counts, and a category name fetches that category's symbols.
 * When loadSymbolsAsyncronously is false, the handlers are called directly on the calling thread
 * instead of through the worker. Filling the drop-down selects its first entry, which raises
 * SelectedIndexChanged and loads that category's symbols next.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections.Generic;

namespace PriveNex.Controls
{
    public class SymbolList : UserControl
    {
        /// <summary>
        /// When false, loads call the DoWork and RunWorkerCompleted handlers one after the other on
        /// the current thread instead of starting the worker.
        /// </summary>
        internal bool loadSymbolsAsyncronously = false;
        /// <summary>
        /// Set only while the synchronous category DoWork runs; while it is true, LoadSymbols and
        /// the drop-down handler do nothing.
        /// </summary>
        internal bool symbolIsBeingLoaded = false;

        public SymbolList()
        {
            InitializeComponent();

            // In synchronous mode this fills the drop-down and, through the selection that makes,
            // already loads the first category's symbols before the check below.
            LoadCategries();

            if (categoriesDropDown.SelectedItem != null)
                LoadSymbols(categoriesDropDown.SelectedItem.ToString());
        }

        public SketchPad SketchPad
        {
            get
            {
                return this.sketchPad;
            }
            set
            {
                this.sketchPad = value;
            }
        }

        /// <summary>
        /// Empties the drop-down and the list first, then refills only the categories; the list is
        /// refilled through the selection that follows.
        /// </summary>
        public void Reload()
        {
            this.categoriesDropDown.Items.Clear();
            this.Symbols.Items.Clear();
            LoadCategries();
        }

        /// <summary>
        /// Holds one load's outcome: a category load fills only Categories and a symbol load fills
        /// only Symbols, and the completed handler tells them apart by whether Categories is empty.
        /// </summary>
        private class SymbolBGWorkerResult
        {
            public List<ApplicationSettings.SmartLoadingSymbolLibrary.NameAndCount> Categories = new List<ApplicationSettings.SmartLoadingSymbolLibrary.NameAndCount>();
            public List<SymbolIndexEntry> Symbols = new List<SymbolIndexEntry>();
        }

        /// <summary>
        /// List item that keeps its index entry, so a drag or double-click can read the symbol back
        /// from disk.
        /// </summary>
        private class SymbolItem : ListViewItem
        {
            public SymbolIndexEntry SymbolIndexEntry;

            public SymbolItem(SymbolIndexEntry entry)
            {
                this.SymbolIndexEntry = entry;
                this.Text = entry.Name;
            }
        }

        #region Loading
        private void LoadCategries()
        {
            Trace.WriteLine("Load Categories");
            if (loadSymbolsAsyncronously)
            {
                // A request made while the worker is busy is dropped, not queued.
                if (!loadSymbolsBackgroundWorker.IsBusy)
                {
                    this.categoriesPanel.Visible = false;

                    //Hide the listing before loading categories
                    this.LoadingPanel.Visible = true;

                    loadSymbolsBackgroundWorker.RunWorkerAsync();
                }
            }
            else
            {
                symbolIsBeingLoaded = true;
                DoWorkEventArgs e = new DoWorkEventArgs(null);
                loadSymbolsBackgroundWorker_DoWork(null, e);

                // Cleared before the completed handler runs, so the drop-down selection made there
                // is not ignored and loads the first category's symbols at once.
                symbolIsBeingLoaded = false;

                RunWorkerCompletedEventArgs e2 = new RunWorkerCompletedEventArgs(e.Result, null, false);
                loadSymbolsBackgroundWorker_RunWorkerCompleted(null, e2);
            }
            Trace.WriteLine("Load Categories - DONE");
        }

        private void LoadSymbols(string category)
        {
            Trace.WriteLine("Load Symbols: "+category);
            
            if (loadSymbolsAsyncronously)
            {
                if (!loadSymbolsBackgroundWorker.IsBusy)
                {
                    this.categoriesPanel.Visible = false;

                    //Hide the listing before loading categories
                    this.LoadingPanel.Visible = true;
                    loadSymbolsBackgroundWorker.RunWorkerAsync(category);
                }
            }
            else
            {
                if (!symbolIsBeingLoaded)
                {
                    DoWorkEventArgs e = new DoWorkEventArgs(category);
                    loadSymbolsBackgroundWorker_DoWork(null, e);
                    RunWorkerCompletedEventArgs e2 = new RunWorkerCompletedEventArgs(e.Result, null, false);
                    loadSymbolsBackgroundWorker_RunWorkerCompleted(null, e2);
                }
            }
        }
        #endregion

        #region Designer

        private IContainer components;
        private Panel LoadingPanel;
        private System.Windows.Forms.Label LoadingLabel;
        private System.Windows.Forms.ProgressBar LoadingProgressBar;
        private System.ComponentModel.BackgroundWorker loadSymbolsBackgroundWorker;
        private Panel categoriesPanel;
        private ComboBox categoriesDropDown;
        private ListViewNoFlicker Symbols;
        private System.Windows.Forms.ImageList SymbolImages;
        /// <summary>
        /// Passed to DraggingSymbolScreen when a symbol is dragged or double-clicked; it is set
        /// through the SketchPad property.
        /// </summary>
        private SketchPad sketchPad;

        /// <summary>
        /// Both panels fill the control, and categoriesPanel starts hidden, so the loading panel
        /// shows until the completed handler swaps them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.LoadingPanel = new System.Windows.Forms.Panel();
            this.LoadingProgressBar = new System.Windows.Forms.ProgressBar();
            this.LoadingLabel = new System.Windows.Forms.Label();
            this.loadSymbolsBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.SymbolImages = new System.Windows.Forms.ImageList(this.components);
            this.categoriesPanel = new System.Windows.Forms.Panel();
            this.Symbols = new ListViewNoFlicker();
            this.categoriesDropDown = new System.Windows.Forms.ComboBox();
            this.LoadingPanel.SuspendLayout();
            this.categoriesPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // LoadingPanel
            // 
            this.LoadingPanel.BackColor = System.Drawing.SystemColors.Control;
            this.LoadingPanel.Controls.Add(this.LoadingProgressBar);
            this.LoadingPanel.Controls.Add(this.LoadingLabel);
            this.LoadingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LoadingPanel.Location = new System.Drawing.Point(0, 0);
            this.LoadingPanel.Name = "LoadingPanel";
            this.LoadingPanel.Size = new System.Drawing.Size(167, 246);
            this.LoadingPanel.TabIndex = 2;
            // 
            // LoadingProgressBar
            // 
            this.LoadingProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LoadingProgressBar.Location = new System.Drawing.Point(3, 30);
            this.LoadingProgressBar.Name = "LoadingProgressBar";
            this.LoadingProgressBar.Size = new System.Drawing.Size(161, 23);
            this.LoadingProgressBar.TabIndex = 1;
            // 
            // LoadingLabel
            // 
            this.LoadingLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.LoadingLabel.Location = new System.Drawing.Point(11, 9);
            this.LoadingLabel.Name = "LoadingLabel";
            this.LoadingLabel.Size = new System.Drawing.Size(144, 16);
            this.LoadingLabel.TabIndex = 0;
            this.LoadingLabel.Text = "Loading Symbols...";
            this.LoadingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // loadSymbolsBackgroundWorker
            // 
            this.loadSymbolsBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.loadSymbolsBackgroundWorker_DoWork);
            this.loadSymbolsBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.loadSymbolsBackgroundWorker_RunWorkerCompleted);
            // 
            // SymbolImages
            // 
            this.SymbolImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.SymbolImages.ImageSize = new System.Drawing.Size(32, 32);
            this.SymbolImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // categoriesPanel
            // 
            this.categoriesPanel.Controls.Add(this.Symbols);
            this.categoriesPanel.Controls.Add(this.categoriesDropDown);
            this.categoriesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.categoriesPanel.Location = new System.Drawing.Point(0, 0);
            this.categoriesPanel.Name = "categoriesPanel";
            this.categoriesPanel.Size = new System.Drawing.Size(167, 246);
            this.categoriesPanel.TabIndex = 7;
            this.categoriesPanel.Visible = false;
            // 
            // Symbols
            // 
            this.Symbols.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Symbols.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Symbols.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.Symbols.Location = new System.Drawing.Point(3, 30);
            this.Symbols.MultiSelect = false;
            this.Symbols.Name = "Symbols";
            this.Symbols.Size = new System.Drawing.Size(161, 213);
            this.Symbols.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.Symbols.TabIndex = 6;
            this.Symbols.UseCompatibleStateImageBehavior = false;
            this.Symbols.DoubleClick += new System.EventHandler(Symbols_DoubleClick);
            this.Symbols.ItemDrag += new ItemDragEventHandler(Symbols_ItemDrag);
            // 
            // categoriesDropDown
            // 
            this.categoriesDropDown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.categoriesDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.categoriesDropDown.FormattingEnabled = true;
            this.categoriesDropDown.Location = new System.Drawing.Point(3, 3);
            this.categoriesDropDown.MaxDropDownItems = 25;
            this.categoriesDropDown.Name = "categoriesDropDown";
            this.categoriesDropDown.Size = new System.Drawing.Size(161, 21);
            this.categoriesDropDown.TabIndex = 7;
            this.categoriesDropDown.SelectedIndexChanged += new EventHandler(Categories_SelectedIndexChanged);
            // 
            // SymbolList
            // 
            this.Controls.Add(this.categoriesPanel);
            this.Controls.Add(this.LoadingPanel);
            this.Name = "SymbolList";
            this.Size = new System.Drawing.Size(167, 246);
            this.LoadingPanel.ResumeLayout(false);
            this.categoriesPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void loadSymbolsBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                Trace.WriteLine("Do Work for Background worker in symbol list");

                SymbolList.SymbolBGWorkerResult result = new SymbolBGWorkerResult();

                // Any non-null argument is taken, through ToString, as a category name.
                if (e.Argument == null)
                {
                    //Load Categories
                    result.Categories.AddRange(ApplicationSettings.DesktopSymbols.GetCategoryNamesAndCounts());
                }
                else
                {
                    result.Symbols.AddRange(ApplicationSettings.DesktopSymbols.GetSymbols(e.Argument.ToString()));
                }

                // Left unset if loading throws, so the completed handler then receives a null
                // Result.
                e.Result = result;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while loading symbols in the background." + System.Environment.NewLine + System.Environment.NewLine + "Details: " + ex.ToString());
            }


            Trace.WriteLine("Do Work for Background worker in symbol list - DONE");
        }

        private void loadSymbolsBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Trace.WriteLine("RunWorkerCompleted");
            try
            {
                LoadingLabel.Visible = false;

                SymbolList.SymbolBGWorkerResult result = (SymbolList.SymbolBGWorkerResult)e.Result;

                Trace.WriteLine("Number of categories: "+result.Categories.Count.ToString());

                // Zero categories is read as a symbol load, so a category load that finds none
                // lands in the else branch and only clears the list.
                if (result.Categories.Count != 0)
                {
                    categoriesDropDown.Items.Clear();
                    categoriesDropDown.Items.AddRange(result.Categories.ToArray());
                    // Raises SelectedIndexChanged, which loads the symbols of this first category.
                    categoriesDropDown.SelectedIndex = 0;
                }
                else
                {
                    this.Symbols.Items.Clear();

                    // Images are cleared along with the items, so the new image indexes start
                    // again from zero.
                    SymbolImages.Images.Clear();

                    //Now load the symbols
                    foreach (SymbolIndexEntry entry in result.Symbols)
                    {
                        this.Symbols.LargeImageList = SymbolImages;

                        SymbolImages.Images.Add((Image)entry.Icon);

                        SymbolItem item = new SymbolItem(entry);
                        // Points the item at the image just appended; for example, the third
                        // symbol gets index 2. The index stays with the item when the list sorts
                        // by name.
                        item.ImageIndex = SymbolImages.Images.Count - 1;
                        this.Symbols.Items.Add(item);
                    }
                }

                LoadingProgressBar.Enabled = false;
                // Swaps back from the loading panel to the categories panel.
                this.categoriesPanel.Visible = true;
                this.LoadingPanel.Visible = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error completing symbol load: "+ex.ToString());
            }

            Trace.WriteLine("RunWorderCompleted - DONE");
        }

        void Categories_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (symbolIsBeingLoaded)
                return;

            // The items are NameAndCount objects, so the category's Name is passed rather than the
            // item text.
            ApplicationSettings.SmartLoadingSymbolLibrary.NameAndCount x = categoriesDropDown.SelectedItem as ApplicationSettings.SmartLoadingSymbolLibrary.NameAndCount;
            LoadSymbols(x.Name);
        }
        void Symbols_ItemDrag(object sender, ItemDragEventArgs e)
        {
            CreateDragableSymbol(false, false);
        }

        void Symbols_DoubleClick(object sender, EventArgs e)
        {
            CreateDragableSymbol(true, false);
        }

        private void CreateDragableSymbol(bool fromClick,  bool stampMode)
        {
            // MultiSelect is off, so the first selected item is the only one; the symbol is read
            // from disk at this point, not when the list was filled.
            DraggingSymbolScreen.BeginDraggingSymbol(((SymbolItem)(object)Symbols.SelectedItems[0]).SymbolIndexEntry.ReadSymbolFromDisk(),  sketchPad, stampMode);
        }
        #endregion //Designer
    }
}
