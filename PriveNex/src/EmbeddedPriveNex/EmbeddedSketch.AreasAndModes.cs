/*
 * Handles the sidebar, the public interface a host uses to query areas and call commands, image
 * export, and switching between tablet and desktop layouts for the embedded sketch control.
 * Sidebar tab visibility is read back from the tab collection itself and written to
 * ApplicationSettings by SaveLabelAndSymbolSettings, so every toggle handler calls SetupButtons
 * and then that save. The public Get* methods all index into SketchPad.Document.Areas and convert
 * pixel-based sizes into the area's units. The tablet and desktop setups record currentIconState
 * first, because HideBordersToToolbars reads it to decide whether to place or hide the black
 * border-covering panels.
 */
#define DEBUG
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PriveNex;
using System.ServiceModel;
using PriveNex.Properties;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Xml;

namespace EmbeddedPriveNex
{
    public partial class EmbeddedSketch : UserControl
    {
        /// <summary>
        /// Syncs the toggle buttons with the current settings and tabs, and collapses the sidebar's
        /// split panel when none of the Labels, Symbols or Properties tabs is present, so an empty
        /// tab strip is never left showing.
        /// </summary>
        private void SetupButtons()
        {
            autoCompleteButton.Checked = ApplicationSettings.AutoSplitAreas;
            Settings_Shading.Checked = ApplicationSettings.ShowShading;
            Settings_Labels.Checked = Sidebar.TabPages.Contains(Sidebar_Labels);
            Settings_Symbols.Checked = Sidebar.TabPages.Contains(Sidebar_Symbols);
            Settings_Properties.Checked = Sidebar.TabPages.Contains(sideBar_Properties);

            if (!Settings_Labels.Checked && !Settings_Symbols.Checked && !Settings_Properties.Checked)
            {
                splitContainer1.Panel2Collapsed = true;
            }
            else
            {
                splitContainer1.Panel2Collapsed = false;
            }
        }

        /// <summary>
        /// Records which sidebar tab is selected in ApplicationSettings.MainTabShowingNow. Called
        /// after every tab add, remove or selection change so the stored value tracks what is on
        /// screen.
        /// </summary>
        private void SaveLabelAndSymbolSettings()
        {
            int tabsShowing = 0;
            if (Sidebar.TabPages.Contains(Sidebar_Symbols))
                tabsShowing++;
            if (Sidebar.TabPages.Contains(Sidebar_Labels))
                tabsShowing += 2;
            if (Sidebar.TabPages.Contains(sideBar_Properties))
                tabsShowing += 4;

            if (Sidebar.SelectedTab == Sidebar_Symbols)
                tabsShowing += 8;
            if (Sidebar.SelectedTab == Sidebar_Labels)
                tabsShowing += 16;
            if (Sidebar.SelectedTab == sideBar_Properties)
                tabsShowing += 32;

            // The three known tabs are stored under fixed names, no selection as "None", and any
            // other tab under its caption text.
            if (Sidebar.SelectedTab == null)
                ApplicationSettings.MainTabShowingNow = "None";
            else if (Sidebar.SelectedTab == Sidebar_Symbols)
                ApplicationSettings.MainTabShowingNow = "Symbols";
            else if (Sidebar.SelectedTab == Sidebar_Labels)
                ApplicationSettings.MainTabShowingNow = "Labels";
            else if (Sidebar.SelectedTab == sideBar_Properties)
                ApplicationSettings.MainTabShowingNow = "Properties";
            else
                ApplicationSettings.MainTabShowingNow = Sidebar.SelectedTab.Text;

        }

        /// <summary>
        /// Restores the tab selection saved by SaveLabelAndSymbolSettings, after removing tabs the
        /// custom code disallows.
        /// </summary>
        private void LoadLabelAndSymbolSettings()
        {
            string tab = ApplicationSettings.MainTabShowingNow;

            // Disallowed tabs are removed before selection so a saved "Symbols" or "Labels" cannot
            // select a tab the custom code forbids; the Contains checks below then fail and no tab
            // is selected.
            if (!PriveNex.Custom.CustomCode.GetCustomCode().AllowSymbols() && Sidebar.TabPages.Contains(Sidebar_Symbols))
                Sidebar.TabPages.Remove(Sidebar_Symbols);
            if (!PriveNex.Custom.CustomCode.GetCustomCode().AllowLabels() && Sidebar.TabPages.Contains(Sidebar_Labels))
                Sidebar.TabPages.Remove(Sidebar_Labels);

            // Only "Symbols" and "Labels" are restored; any other saved value, including
            // "Properties" and "None", leaves no tab selected.
            if (tab == "Symbols" && Sidebar.TabPages.Contains(Sidebar_Symbols))
                Sidebar.SelectedTab = Sidebar_Symbols;
            else if (tab == "Labels" && Sidebar.TabPages.Contains(Sidebar_Labels))
                Sidebar.SelectedTab = Sidebar_Labels;
            else
                Sidebar.SelectedTab = null;

        }

        /// <summary>
        /// Toggles the photometrics image: adds one when the document has none, otherwise asks for
        /// confirmation and removes it only on Yes.
        /// </summary>
        private void PhotometricsButton_Click(object sender, EventArgs e)
        {
            if (SketchPad.Document.PhotoMetricsImage == null)
            {
                SketchPad.AddPhotometricsImage(null);
            }
            else
            {
                if (MessageBox.Show("Are you sure you want to remove the photometrics image?", "Photometrics", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    SketchPad.RemovePhotometricsImage();
                }
            }
        }

        /// <summary>
        /// Area indexes used by the getters below run from 0 to this count minus one; an index
        /// outside that range fails in the list's indexer.
        /// </summary>
        public int GetAreaCount()
        {
            return SketchPad.Document.Areas.Count;
        }

        /// <summary>
        /// Size is held in square pixels, so it is divided by PixelsPerUnit twice to give square
        /// units. For example, Size 40000 with 20 pixels per unit gives 40000 / 20 = 2000, then
        /// 2000 / 20 = 100.
        /// </summary>
        public float GetAreaSize(int area)
        {
            return ((float)SketchPad.Document.Areas[area].Size / (float)SketchPad.Document.Areas[area].SizeUOM.PixelsPerUnit) / (float)SketchPad.Document.Areas[area].SizeUOM.PixelsPerUnit;
        }

        public float GetAreaMultiplier(int area)
        {
            return SketchPad.Document.Areas[area].Multiplier;
        }

        /// <summary>
        /// Property values and names come from the area's VerticalList by position, so the same
        /// propertyIndex pairs a name from GetAreaPropertyName with its value here; valid indexes
        /// run up to GetAreaPropertyCount minus one.
        /// </summary>
        public string GetAreaPropertyValue(int area, int propertyIndex)
        {
            VerticalList v = SketchPad.Document.Areas[area].VerticalList;
            return v[propertyIndex].Value;
        }

        public string GetAreaPropertyName(int area, int propertyIndex)
        {
            VerticalList v = SketchPad.Document.Areas[area].VerticalList;
            return v[propertyIndex].Key;
        }

        public int GetAreaPropertyCount(int area)
        {
            return SketchPad.Document.Areas[area].VerticalList.Count;
        }

        public string GetAreaName(int area)
        {
            return SketchPad.Document.Areas[area].Name;
        }

        /// <summary>
        /// Perimeter is a length in pixels, so it is divided by PixelsPerUnit once: 800 pixels at
        /// 20 per unit gives 40.
        /// </summary>
        public float GetAreaPerimeter(int area)
        {
            return (float)SketchPad.Document.Areas[area].Perimeter / SketchPad.Document.Areas[area].PerimeterUOM.PixelsPerUnit;
        }

        /// <summary>
        /// The count of lines making up the area, returned as a float.
        /// </summary>
        public float GetAreaWallCount(int area)
        {
            return SketchPad.Document.Areas[area].Lines.Count;
        }

        public bool GetIsLivingArea(int area)
        {
            return SketchPad.Document.Areas[area].LivingArea;
        }

        public string GetPerimeterUOM(int area)
        {
            return SketchPad.Document.Areas[area].PerimeterUOM.ToString();
        }

        public string GetAreaUOM(int area)
        {
            return SketchPad.Document.Areas[area].SizeUOM.ToString();
        }

        /// <summary>
        /// Formatted by the area's unit of measure, rounded to hundredths; the perimeter string
        /// below uses LengthMeasure with no rounding argument.
        /// </summary>
        public string GetAreaSizeAsString(int area)
        {
            return SketchPad.Document.Areas[area].SizeUOM.AreaMeasure(SketchPad.Document.Areas[area].Size, Rounding.Hundredths);
        }

        public string GetAreaPerimeterAsString(int area)
        {
            return SketchPad.Document.Areas[area].PerimeterUOM.LengthMeasure(SketchPad.Document.Areas[area].Perimeter);
        }

        /// <summary>
        /// Renders the current sketch into a width by height bitmap and returns it as
        /// Base64-encoded JPEG data. printOption 0 adds no extra pages, 1 adds the area summary,
        /// and 2 adds the summary and the breakdown page; any other value behaves as 0.
        /// </summary>
        public string Base64ImageDataWithOptions(int width, int height, int printOption)
        {
            Sketch r_Sketch = SketchPad.Document;
            // The grid line flag and the two print settings are captured first so they can be put
            // back after rendering.
            bool before = r_Sketch.GridLines;

            bool oldBreakdown = ApplicationSettings.PrintBreakdownPage;
            bool oldSummary = ApplicationSettings.PrintAreaSummary;


            MemoryStream ms = new MemoryStream();
            Bitmap tempImage = new Bitmap(width, height);

            // The print settings are global, so they are overridden only around the Frame.Display
            // call and restored immediately afterwards.
            ApplicationSettings.PrintBreakdownPage = printOption == 2;
            ApplicationSettings.PrintAreaSummary = printOption == 1 || printOption == 2;

            Frame.Display(r_Sketch, tempImage.Width, tempImage.Height,
            Graphics.FromImage(tempImage));

            ApplicationSettings.PrintBreakdownPage = oldBreakdown;
            ApplicationSettings.PrintAreaSummary = oldSummary;

            r_Sketch.GridLines = before;

            // The bitmap is encoded into the memory stream before being disposed; ms.ToArray then
            // gives the JPEG bytes for Base64 conversion.
            tempImage.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
            tempImage.Dispose();

            return Convert.ToBase64String(ms.ToArray());
        }

        /// <summary>
        /// Flips symbol visibility and brings the Symbols tab forward when it becomes shown, then
        /// refreshes the buttons and saves the tab state in that order.
        /// </summary>
        private void Settings_Symbols_Click(object sender, EventArgs e)
        {
            ShowSymbols = !ShowSymbols;
            if (ShowSymbols)
                Sidebar.SelectedTab = Sidebar_Symbols;
            SetupButtons();
            SaveLabelAndSymbolSettings();
        }

        /// <summary>
        /// Same sequence as the symbols toggle, for the Labels tab.
        /// </summary>
        private void Settings_Labels_Click(object sender, EventArgs e)
        {
            ShowLabels = !ShowLabels;
            if (ShowLabels)
                Sidebar.SelectedTab = Sidebar_Labels;
            SetupButtons();
            SaveLabelAndSymbolSettings();
        }

        /// <summary>
        /// Every selection change is saved so MainTabShowingNow always reflects the current tab.
        /// </summary>
        private void Sidebar_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveLabelAndSymbolSettings();
        }

        /// <summary>
        /// Enables or disables the whole control and its menus and toolbars; the sketch pad and
        /// sidebar are also hidden when disabled, not only greyed out. SetupButtons runs last so
        /// the sidebar collapse state is re-evaluated.
        /// </summary>
        internal void SetEnabled(bool value)
        {
            this.Enabled = value;
            this.MainMenu.Enabled = value;
            this.SketchPad.Enabled = value;
            this.SketchPad.Visible = value;
            this.Sidebar.Enabled = value;
            this.Sidebar.Visible = value;
            this.Editing.Enabled = value;
            this.Printing.Enabled = value;
            this.Files.Enabled = value;
            this.Tools.Enabled = value;
            this.Settings.Enabled = value;
            this.Help.Enabled = value;
            this.StatusBar.Enabled = value;
            SetupButtons();
        }

        /// <summary>
        /// Shows or hides the Properties tab by adding it to or removing it from the tab
        /// collection, selecting it when added, then refreshes and saves the tab state like the
        /// other toggles.
        /// </summary>
        private void propertiesButton_Click(object sender, EventArgs e)
        {
            if (Sidebar.TabPages.Contains(sideBar_Properties))
            {
                Sidebar.TabPages.Remove(sideBar_Properties);
            }
            else
            {
                Sidebar.TabPages.Add(sideBar_Properties);
                Sidebar.SelectedTab = sideBar_Properties;
            }
            SetupButtons();
            SaveLabelAndSymbolSettings();
        }

        /// <summary>
        /// A custom property is read from the area's property list (null when it has none of that
        /// name); a built-in one, named as its getter above without regard to case, through that getter.
        /// </summary>
        public string GetPropertyForArea(int area, string propertyName, bool custom)
        {
            if (custom)
                return SketchPad.Document.Areas[area].VerticalList.GetValue(propertyName);
            switch (propertyName.ToLower())
            {
                case "name":
                    return GetAreaName(area);
                case "size":
                    return GetAreaSizeAsString(area);
                case "perimeter":
                    return GetAreaPerimeterAsString(area);
                case "wallcount":
                    return GetAreaWallCount(area).ToString();
                case "islivingarea":
                    return GetIsLivingArea(area).ToString();
                case "multiplier":
                    return GetAreaMultiplier(area).ToString();
                case "areauom":
                    return GetAreaUOM(area);
                case "perimeteruom":
                    return GetPerimeterUOM(area);
            }
            // A built-in name not listed above returns null, the same result a custom lookup gives
            // for a missing property. A null propertyName fails at ToLower when custom is false.
            return null;
        }

        /// <summary>
        /// Returns the area object at that index in the document's area list.
        /// </summary>
        public IArea GetArea(int area)
        {
            return SketchPad.Document.Areas[area];
        }

        /// <summary>
        /// Dispatches a command from the host by name, matched without regard to case. Most
        /// commands return null; "overrideweblicence" returns a bool or, on an exception, the
        /// exception message as a string, so callers must check the result type. An unknown name
        /// throws.
        /// </summary>
        public object CallFunction(string functionName, string param1, string param2, string param3)
        {
            switch (functionName.ToLower())
            {
                case "test":
                    MessageBox.Show("Test Successful");
                    return null;
                case "enablephotometrics":
                    // Convert.ToBoolean accepts "true" or "false" in any case, returns false for
                    // null and throws FormatException for other text.
                    bool enable = Convert.ToBoolean(param1);
                    SketchPad.PhotometricsEnabled = enable;
                    this.PhotometricsButton.Visible = enable;
                    return null;
                case "enableincludeinperimeter":
                    // Turns the include-in-perimeter option on and registers "false" then "true"
                    // as the wall "perimeter" choices in the vertical list options.
                    ApplicationSettings.IncludeInPermiterOptionEnabled = true;
                    ApplicationSettings.AddVerticalListOption(ApplicationSettings.WallOrArea.Wall, "perimeter", "false");
                    ApplicationSettings.AddVerticalListOption(ApplicationSettings.WallOrArea.Wall, "perimeter", "true");
                    return null;
                case "autocomplete":
                    ApplicationSettings.AutoSplitAreas = Convert.ToBoolean(param1);
                    return null;
                case "overrideweblicence":
                    try
                    {
                        // param1 is decrypted and must parse as a date-time; text that does not
                        // parse returns false rather than throwing.
                        var d = PriveNex.SimpleEncryption.DecryptStringAES(param1);
                        // If the date format works..
                        DateTime final;
                        if (!DateTime.TryParse(d, out final))
                        {
                            return false;
                        }

                        // The two bounds lie one hour before and one hour after the current UTC
                        // time; the result is true only when the parsed time falls within that
                        // two-hour window, inclusive at both ends.
                        DateTime oneHourPlus = DateTime.UtcNow.AddHours(-1);
                        DateTime oneHourMinus = DateTime.UtcNow.AddHours(1);

                        var v = (final >= oneHourPlus && final <= oneHourMinus);

                        return v;
                    }
                    catch (Exception ex)
                    {
                        return ex.Message;
                    }
                case "launchprivenex":
                    MessageBox.Show("Launch");
                    return null;
                case "getdebugstring":
                    return DebugWindow.GetDebugMessages();
            }

            // Reached only when no case matched.
            throw new Exception("Invalid function name.");
        }

        /// <summary>
        /// Restyles one toolbar and its items for "small" (desktop) or any other size (tablet), and
        /// replaces each item's image with the resource named after the item text and size. The
        /// resource name is the item text with spaces removed plus "_" plus size, so "Zoom In" with
        /// "Large" looks up "ZoomIn_Large".
        /// </summary>
        private void UpdateButtonSizes(ToolStrip bar, string size)
        {
            Graphics graph = this.CreateGraphics();
            int pixelsPerInchX = Convert.ToInt32(graph.DpiX);

            if (size.ToLower() == "small")
            {
                bar.BackColor = desktopBackColor;
                bar.Padding = new System.Windows.Forms.Padding(1);
            }
            else
            {
                bar.BackColor = tabletBackColor;
                bar.Padding = new System.Windows.Forms.Padding(5);
            }

            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("PriveNex.Properties.Resources", System.Reflection.Assembly.GetAssembly(typeof(PriveNex.SketchPad)));

            foreach (ToolStripItem item in bar.Items)
            {
                // Target icon edge in pixels, a sixth of the screen's horizontal DPI: 96 DPI gives
                // 16 and 144 DPI gives 24.
                int size2 = pixelsPerInchX / 6;

                if (size.ToLower() == "small")
                {
                    item.ImageScaling = ToolStripItemImageScaling.None;
                    item.Padding = new System.Windows.Forms.Padding(1);
                    item.Margin = new System.Windows.Forms.Padding(1);
                    // Separators are shown in the small layout and hidden in the large one.
                    if (item is ToolStripSeparator)
                        item.Visible = true;
                }
                else
                {
                    item.ImageScaling = ToolStripItemImageScaling.None;
                    item.Padding = new System.Windows.Forms.Padding(5);
                    item.Margin = new System.Windows.Forms.Padding(3);
                    item.ImageTransparentColor = Color.Black;
                    if (item is ToolStripSeparator)
                        item.Visible = false;
                }
                object o = resources.GetObject(item.Text.Replace(" ", "") + "_" + size);

                // Found images are redrawn into a square bitmap of size2 pixels with bicubic
                // interpolation; items without a matching resource keep their current image and
                // are only logged.
                if (o != null)
                {
                    Image im = (Image)resources.GetObject(item.Text.Replace(" ", "") + "_" + size);
                    item.Image = im;

                    Bitmap bmp3; 
                    Image im3; 

                    bmp3 = new Bitmap(size2, size2); 

                    // Create a graphics object and use it to draw on the Bitmap
                    Graphics g3 = Graphics.FromImage(bmp3);
                    g3.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                    g3.DrawImage(im, 0, 0, size2, size2);
                    g3.Dispose();

                    // Create a new image object from the Bitmap object
                    im3 = bmp3;
                    item.Image = im3;
                }
                else
                {
                    Debug.WriteLine("button not found " + item.Name);
                }
            }
        }

        /// <summary>
        /// Switches to the tablet layout: large icons, tablet colours on every toolbar panel and
        /// status strip, white status text. currentIconState is set first because
        /// HideBordersToToolbars checks it to place the border panels.
        /// </summary>
        public void SetupTabletMode()
        {
            currentIconState = "Large";
            //Inking must be enabled before setting colours
            SketchPad.Inking = true;
            DockingContainer.TopToolStripPanel.BackColor = tabletBackColor;
            DockingContainer.LeftToolStripPanel.BackColor = tabletBackColor;
            DockingContainer.BottomToolStripPanel.BackColor = tabletBackColor;
            DockingContainer.RightToolStripPanel.BackColor = tabletBackColor;
            this.BackColor = tabletBackColor;
            StatusBar.BackColor = tabletBackColor;
            StatusBar.ForeColor = Color.White;
            statusStrip1.BackColor = tabletBackColor;
            statusStrip1.ForeColor = Color.White;
            // Shapes is resized with the others but has no border panels in HideBordersToToolbars.
            UpdateButtonSizes(Files, "Large");
            UpdateButtonSizes(Printing, "Large");
            UpdateButtonSizes(Settings, "Large");
            UpdateButtonSizes(Help, "Large");
            UpdateButtonSizes(Editing, "Large");
            UpdateButtonSizes(Tools, "Large");
            UpdateButtonSizes(Formatting, "Large");
            UpdateButtonSizes(Shapes, "Large");

            HideBordersToToolbars();
        }

        /// <summary>
        /// Covers toolbar edges with thin black panels in the large layout and hides them in the
        /// small one. The 21 panels, three each for Files, Printing, Editing, Tools, Formatting,
        /// Help and Settings, are created once on first call, and each panel's Tag holds the
        /// toolbar it covers.
        /// </summary>
        private void HideBordersToToolbars()
        {
            if (hide_border_bottom_files == null)
            {
                hide_border_bottom_files = new Panel();
                hide_border_bottom_files.Tag = Files;

                hide_border_bottom_printing = new Panel();
                hide_border_bottom_printing.Tag = Printing;

                hide_border_bottom_editing = new Panel();
                hide_border_bottom_editing.Tag = Editing;

                hide_border_bottom_tools = new Panel();
                hide_border_bottom_tools.Tag = Tools;

                hide_border_bottom_formatting = new Panel();
                hide_border_bottom_formatting.Tag = Formatting;

                hide_border_bottom_help = new Panel();
                hide_border_bottom_help.Tag = Help;

                hide_border_bottom_settings = new Panel();
                hide_border_bottom_settings.Tag = Settings;

                hide_border_right_files = new Panel();
                hide_border_right_files.Tag = Files;

                hide_border_right_printing = new Panel();
                hide_border_right_printing.Tag = Printing;

                hide_border_right_editing = new Panel();
                hide_border_right_editing.Tag = Editing;

                hide_border_right_tools = new Panel();
                hide_border_right_tools.Tag = Tools;

                hide_border_right_formatting = new Panel();
                hide_border_right_formatting.Tag = Formatting;

                hide_border_right_help = new Panel();
                hide_border_right_help.Tag = Help;

                hide_border_right_settings = new Panel();
                hide_border_right_settings.Tag = Settings;

                hide_border_top_files = new Panel();
                hide_border_top_files.Tag = Files;

                hide_border_top_printing = new Panel();
                hide_border_top_printing.Tag = Printing;

                hide_border_top_editing = new Panel();
                hide_border_top_editing.Tag = Editing;

                hide_border_top_tools = new Panel();
                hide_border_top_tools.Tag = Tools;

                hide_border_top_formatting = new Panel();
                hide_border_top_formatting.Tag = Formatting;

                hide_border_top_help = new Panel();
                hide_border_top_help.Tag = Help;

                hide_border_top_settings = new Panel();
                hide_border_top_settings.Tag = Settings;
            }
            Panel[] hide_border_bottom = new Panel[] { hide_border_bottom_files, hide_border_bottom_printing, hide_border_bottom_editing, hide_border_bottom_tools, hide_border_bottom_formatting, hide_border_bottom_help, hide_border_bottom_settings };
            Panel[] hide_border_right = new Panel[] { hide_border_right_files, hide_border_right_printing, hide_border_right_editing, hide_border_right_tools, hide_border_right_formatting, hide_border_right_help, hide_border_right_settings };
            Panel[] hide_border_top = new Panel[] { hide_border_top_files, hide_border_top_printing, hide_border_top_editing, hide_border_top_tools, hide_border_top_formatting, hide_border_top_help, hide_border_top_settings };

            // Any state other than "Large" or "Small" leaves the panels as they are.
            if (currentIconState == "Large")
            {
                // Bottom strips are 3 pixels high, span the toolbar's full width and sit on its
                // lower edge. Positions are recomputed on each call, which is why the size-changed
                // handler calls this method again.
                foreach (Panel p in hide_border_bottom)
                {
                    p.Visible = true;
                    ToolStrip t = (ToolStrip)p.Tag;
                    this.Controls.Add(p);
                    p.Parent = this;
                    p.BringToFront();
                    p.BackColor = Color.Black;
                    System.Drawing.Point pos = GetPositionInSelf(t);
                    p.Height = 3;
                    p.Width = t.Width;
                    p.Left = pos.X;
                    p.Top = pos.Y + t.Height - p.Height;
                }
                // Right strips are 3 pixels wide, run the toolbar's full height and sit on its
                // right edge.
                foreach (Panel p in hide_border_right)
                {
                    p.Visible = true;
                    ToolStrip t = (ToolStrip)p.Tag;
                    this.Controls.Add(p);
                    p.Parent = this;
                    p.BringToFront();
                    p.BackColor = Color.Black;
                    System.Drawing.Point pos = GetPositionInSelf(t);
                    p.Height = t.Height;
                    p.Width = 3;
                    p.Left = pos.X + t.Width - p.Width;
                    p.Top = pos.Y;
                }
                // Top panels are a 3 by 3 square covering only the toolbar's top-left corner.
                foreach (Panel p in hide_border_top)
                {
                    p.Visible = true;
                    ToolStrip t = (ToolStrip)p.Tag;
                    this.Controls.Add(p);
                    p.Parent = this;
                    p.BringToFront();
                    p.BackColor = Color.Black;
                    System.Drawing.Point pos = GetPositionInSelf(t);
                    p.Height = 3;
                    p.Width = 3;
                    p.Left = pos.X;
                    p.Top = pos.Y;
                }
            }
            else if (currentIconState == "Small")
            {
                foreach (Panel p in hide_border_bottom)
                {
                    p.Visible = false;
                }
                foreach (Panel p in hide_border_right)
                {
                    p.Visible = false;
                }
                foreach (Panel p in hide_border_top)
                {
                    p.Visible = false;
                }
            }
        }

        /// <summary>
        /// Converts a control's location into this control's coordinates by adding the location of
        /// each parent up to, but not including, this control. For example, a toolbar at (10, 0)
        /// inside a panel at (0, 30) gives (10, 30). The control must be inside this one; otherwise
        /// the walk reaches a null parent and throws.
        /// </summary>
        private System.Drawing.Point GetPositionInSelf(Control ctrl)
        {
            System.Drawing.Point p = ctrl.Location;

            for (Control parent = ctrl.Parent;
            parent != this;
            parent = parent.Parent)
            {
                p.Offset(parent.Location.X, parent.Location.Y);
            }
            return p;
        }

        /// <summary>
        /// Mirror of SetupTabletMode: small icons, desktop colours, black status text, and the
        /// border panels hidden because the state is now "Small".
        /// </summary>
        public void SetupDesktopMode()
        {
            currentIconState = "Small";
            //Inking must be enabled before setting colours
            SketchPad.Inking = false;
            DockingContainer.TopToolStripPanel.BackColor = desktopBackColor;
            DockingContainer.LeftToolStripPanel.BackColor = desktopBackColor;
            DockingContainer.BottomToolStripPanel.BackColor = desktopBackColor;
            DockingContainer.RightToolStripPanel.BackColor = desktopBackColor;
            this.BackColor = desktopBackColor;
            StatusBar.BackColor = desktopBackColor;
            StatusBar.ForeColor = Color.Black;
            statusStrip1.BackColor = desktopBackColor;
            statusStrip1.ForeColor = Color.Black;
            UpdateButtonSizes(Files, "Small");
            UpdateButtonSizes(Printing, "Small");
            UpdateButtonSizes(Settings, "Small");
            UpdateButtonSizes(Help, "Small");
            UpdateButtonSizes(Editing, "Small");
            UpdateButtonSizes(Tools, "Small");
            UpdateButtonSizes(Formatting, "Small");
            UpdateButtonSizes(Shapes, "Small");

            HideBordersToToolbars();
        }

        /// <summary>
        /// Toggles between the two layouts based on the current icon state. The control is hidden
        /// and layout suspended while the many property changes are made, then layout resumes and
        /// the control is shown once.
        /// </summary>
        private void tabletButton_Click(object sender, EventArgs e)
        {
            this.Visible = false;
            this.SuspendLayout();
            if (currentIconState == "Small")
            {
                SetupTabletMode();
            }
            else
            {
                SetupDesktopMode();
            }
            this.ResumeLayout();
            this.Visible = true;
        }

        /// <summary>
        /// Re-places the border panels after a resize, since toolbar positions and widths may have
        /// changed.
        /// </summary>
        private void EmbeddedSketch_SizeChanged(object sender, EventArgs e)
        {
            HideBordersToToolbars();
        }

        /// <summary>
        /// Stores the right-hand panel's width rather than the splitter distance, so it can be
        /// restored on a control of a different width: a 1000-pixel container with the splitter at
        /// 775 stores 225. Nothing is saved while the panel is collapsed.
        /// </summary>
        private void OnSplitterMoved(object sender, SplitterEventArgs e)
        {
            if (!splitContainer1.Panel2Collapsed)
            {
                int width = splitContainer1.Width - splitContainer1.SplitterDistance;
                ApplicationSettings.Set("RightToolBoxWidth", width, null);
            }
        }

        /// <summary>
        /// Shows the symbol and label toggles only when the custom code allows them, then restores
        /// the splitter.
        /// </summary>
        private void EmbeddedSketch_Load(object sender, EventArgs e)
        {
            Settings_Symbols.Visible = PriveNex.Custom.CustomCode.GetCustomCode().AllowSymbols();
            Settings_Labels.Visible = PriveNex.Custom.CustomCode.GetCustomCode().AllowLabels();
            SetSPlitterPosition();
        }

        /// <summary>
        /// Places the splitter so the right panel has its saved width, defaulting to 225. If that
        /// distance is rejected, for example because the control is too narrow, it retries with 225
        /// and finally falls back to a fixed distance of 100.
        /// </summary>
        private void SetSPlitterPosition()
        {
            int width = (int)ApplicationSettings.GetDefault("RightToolBoxWidth", 225);

            try
            {
                splitContainer1.SplitterDistance = splitContainer1.Width - width;
            }
            catch
            {
                try
                {
                    splitContainer1.SplitterDistance = splitContainer1.Width - 225;
                }
                catch
                {
                    splitContainer1.SplitterDistance = 100;
                }
            }
            // The handler is attached only after positioning, so the restore above is not itself
            // written back through OnSplitterMoved.
            splitContainer1.SplitterMoved += new SplitterEventHandler(OnSplitterMoved);
        }

        /// <summary>
        /// Opens the options dialog modally with the Disto tab preselected.
        /// </summary>
        private void distoButton_Click(object sender, EventArgs e)
        {
            Options s = new Options();
            //Make Disto Options page show first
            s.StartTab = s.distoTab;
            s.ShowDialog();
        }

        public void SetCallBackCommand(object cb)
        {
        }

        private void insertSvg_Click(object sender, EventArgs e)
        {
            SketchPad.InsertSvg();
        }

        public void TestCallBackCommand()
        {
        }

        /// <summary>
        /// Disposes the designer's components container only on an explicit dispose, then lets the
        /// base control release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
