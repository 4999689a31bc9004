/*
 * Builds the sketch control and keeps its status bar, formatting toolbar and sidebar in step with
 * the sketch on its sketch pad, and answers the host's calls. The constructor links the symbol
 * list, label list, properties panel and custom code to one SketchPad, then applies the user's
 * settings and seeds the status line from the current tool. Each tool change runs HookupEvents,
 * which moves the document event handlers to whatever sketch is now shown and refreshes the status
 * bar and font controls from it. The public members mostly pass through to SketchPad or to
 * ApplicationSettings, changing sidebar tabs and buttons where a list or tab changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PriveNex;
using PriveNex.Controls;
using PriveNex.Licensing;
using PriveNex.Source.User_Controls;
using PriveNex.Tools;

namespace EmbeddedPriveNex
{
    /// <summary>
    /// The fields of the control (first those InitializeComponent fills), its construction, the
    /// link between the status bar and formatting toolbar and the sketch shown, and the rest of
    /// IEmbeddedSketch.
    /// </summary>
    public partial class EmbeddedSketch : UserControl, IEmbeddedSketch
    {
        #region appearance fields

        private IContainer components;
        private ToolStripContainer DockingContainer;
        private StatusStrip StatusBar;
        private ToolStripStatusLabel StatusBar_Spacer;
        private ToolStripStatusLabel StatusBar_MeasurementLabel;
        /// <summary>
        /// The constructor hooks every item of this drop-down to UpdateStatusBar, so picking a unit
        /// refreshes all the status texts, not only this one.
        /// </summary>
        private ToolStripDropDownButton StatusBar_Measurement;
        private ToolStripMenuItem StatusBar_Measurement_Metric;
        private ToolStripMenuItem StatusBar_Measurement_Decimal;
        private ToolStripMenuItem StatusBar_Measurement_Standard;
        private ToolStripStatusLabel StatusBar_Precision_Label;
        private ToolStripDropDownButton StatusBar_Precision;
        private ToolStripMenuItem StatusBar_Precision_Inch;
        private ToolStripMenuItem StatusBar_Precision_TenthFoot;
        private ToolStripMenuItem StatusBar_Precision_QuarterFoot;
        private ToolStripMenuItem StatusBar_Precision_HalfFoot;
        private ToolStripMenuItem StatusBar_Precision_Feet;
        private ToolStripMenuItem StatusBar_Precision_Centimeter;
        private ToolStripMenuItem StatusBar_Precision_TenthMeter;
        private ToolStripMenuItem StatusBar_Precision_Meter;
        private ToolStripStatusLabel StatusBar_AngleSnap_Label;
        private ToolStripDropDownButton StatusBar_AngleSnap;
        private ToolStripMenuItem StatusBar_AngleSnap_Off;
        private ToolStripMenuItem StatusBar_AngleSnap_OneDegree;
        private ToolStripMenuItem StatusBar_AngleSnap_FiveDegrees;
        private ToolStripMenuItem StatusBar_AngleSnap_FifteenDegrees;
        private ToolStripMenuItem StatusBar_AngleSnap_FourtyFiveDegrees;
        private ToolStripStatusLabel StatusBar_Grid_Label;
        private ToolStripDropDownButton StatusBar_Grid;
        private ToolStripMenuItem StatusBar_Grid_On;
        private ToolStripMenuItem StatusBar_Grid_Off;
        private SplitContainer splitContainer1;
        /// <summary>
        /// The single pad every other part works through: Symbols, Labels, the properties panel and
        /// the custom code are all given this instance in the constructor, and SketchData, Open and
        /// the status bar all read its Document.
        /// </summary>
        private SketchPad SketchPad;
        /// <summary>
        /// Holds changeStatusLabel, which shows the current tool's help text and then whatever text
        /// the tool sends through its Feedback event.
        /// </summary>
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel changeStatusLabel;
        /// <summary>
        /// Its tabs change at run time: ShowSidebarTab adds or removes the symbol, label and
        /// properties pages, and the constructor appends a page for the custom panel when there is
        /// one.
        /// </summary>
        private TabControlNoFlicker Sidebar;
        private TabPage Sidebar_Symbols;
        internal SymbolList Symbols;
        private TabPage Sidebar_Labels;
        internal PriveNex.Controls.LabelList Labels;
        private TabPage sideBar_Properties;
        private ImageList SidebarImages;
        /// <summary>
        /// Together with Shapes, its layout style is replaced in the constructor right after
        /// InitializeComponent, so any style set there does not last.
        /// </summary>
        private ToolStrip Tools;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton Tools_Pointer;
        private ToolStripButton Tools_Wall;
        private ToolStripButton Tools_InteriorWall;
        private ToolStripButton Tools_Note;
        private ToolStripButton Tools_Circle;
        private ToolStripButton Tools_Rectangle;
        private ToolStripButton Tools_Shape;
        private ToolStripButton Tools_Ruler;
        private ToolStripButton Tools_Zoom;
        private ToolStrip Shapes;
        private ToolStripButton Shapes_5;
        private ToolStripButton Shapes_6;
        private ToolStripButton Shapes_7;
        private ToolStripButton Shapes_8;
        private ToolStripButton Shapes_9;
        private ToolStripButton Shapes_10;
        private ToolStripButton Shapes_11;
        private ToolStripButton Shapes_12;
        private MenuStrip MainMenu;
        private ToolStripMenuItem MainMenu_File;
        private ToolStripMenuItem MainMenu_File_New;
        private ToolStripMenuItem MainMenu_File_Open;
        private ToolStripSeparator MainMenu_File_Split1;
        private ToolStripMenuItem MainMenu_File_Save;
        private ToolStripMenuItem MainMenu_File_SaveAs;
        private ToolStripMenuItem MainMenu_File_SaveImage;
        private ToolStripSeparator MainMenu_File_Split2;
        private ToolStripMenuItem MainMenu_File_CopySketchToClipboard;
        private ToolStripSeparator MainMenu_File_Split3;
        private ToolStripMenuItem MainMenu_File_Print;
        private ToolStripMenuItem MainMenu_File_Print_PrintPreview;
        private ToolStripMenuItem MainMenu_File_Print_PageSetup;
        private ToolStripSeparator MainMenu_File_Print_Split1;
        private ToolStripMenuItem MainMenu_File_Print_IncludeAreaBreakdown;
        private ToolStripMenuItem MainMenu_File_Print_IncludeAreaSummary;
        private ToolStripMenuItem MainMenu_Edit;
        private ToolStripMenuItem MainMenu_Edit_Undo;
        private ToolStripMenuItem MainMenu_Edit_Redo;
        private ToolStripSeparator MainMenu_Edit_Split1;
        private ToolStripMenuItem MainMenu_Edit_Cut;
        private ToolStripMenuItem MainMenu_Edit_Copy;
        private ToolStripMenuItem MainMenu_Edit_Paste;
        private ToolStripMenuItem MainMenu_Edit_Delete;
        private ToolStripSeparator MainMenu_Edit_Split2;
        private ToolStripMenuItem MainMenu_Edit_Select;
        private ToolStripMenuItem MainMenu_Edit_Select_All;
        private ToolStripMenuItem MainMenu_Edit_Select_Lines;
        private ToolStripMenuItem MainMenu_Edit_Select_Areas;
        private ToolStripMenuItem MainMenu_Edit_Select_AreaLabels;
        private ToolStripMenuItem MainMenu_Edit_Select_WallDimensionLabels;
        private ToolStripSeparator MainMenu_Edit_Split3;
        private ToolStripMenuItem MainMenu_Edit_SubjectInfo;
        private ToolStripMenuItem MainMenu_View;
        private ToolStripMenuItem MainMenu_View_Grid;
        private ToolStripMenuItem MainMenu_View_Shading;
        private ToolStripSeparator MainMenu_View_Split2;
        private ToolStripMenuItem MainMenu_View_CenterAndFit;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem MainMenu_View_AreaBreakdown;
        private ToolStripMenuItem MainMenu_Insert;
        private ToolStripMenuItem MainMenu_Insert_Image;
        private ToolStripMenuItem MainMenu_Format;
        private ToolStripMenuItem MainMenu_Format_Font;
        private ToolStripSeparator MainMenu_Format_Split1;
        private ToolStripMenuItem MainMenu_Format_TextColor;
        private ToolStripSeparator MainMenu_Format_Split2;
        private ToolStripMenuItem MainMenu_Format_Bold;
        private ToolStripMenuItem MainMenu_Format_Italics;
        private ToolStripMenuItem MainMenu_Format_Underline;
        private ToolStripMenuItem MainMenu_Tools;
        private ToolStripMenuItem MainMenu_Tools_Pointer;
        private ToolStripMenuItem MainMenu_Tools_Wall;
        private ToolStripMenuItem interiorWallToolStripMenuItem;
        private ToolStripMenuItem MainMenu_Tools_Note;
        private ToolStripMenuItem circleToolStripMenuItem;
        private ToolStripMenuItem rectangleToolStripMenuItem;
        private ToolStripMenuItem MainMenu_Tools_Shape;
        private ToolStripMenuItem rulerToolStripMenuItem;
        private ToolStripMenuItem zoomToolStripMenuItem;
        private ToolStripMenuItem MainMenu_Toolbars;
        private ToolStripMenuItem MainMenu_Toolbars_MainMenu;
        private ToolStripSeparator MainMenu_Toolbars_Split1;
        private ToolStripMenuItem MainMenu_Toolbars_Files;
        private ToolStripMenuItem MainMenu_Toolbars_Printing;
        private ToolStripMenuItem MainMenu_Toolbars_Editing;
        private ToolStripMenuItem MainMenu_Toolbars_Settings;
        private ToolStripMenuItem MainMenu_Toolbars_Help;
        private ToolStripSeparator MainMenu_Toolbars_Split2;
        private ToolStripMenuItem MainMenu_Toolbars_Tools;
        private ToolStripMenuItem MainMenu_Toolbars_Formatting;
        private ToolStripSeparator MainMenu_Toolbars_Split3;
        private ToolStripMenuItem MainMenu_Toolbars_StatusBar;
        private ToolStripSeparator MainMenu_Toolbars_Split4;
        private ToolStripMenuItem MainMenu_Toolbars_Symbols;
        private ToolStripMenuItem MainMenu_Toolbars_Labels;
        private ToolStripMenuItem MainMenu_Toolbars_Colors;
        private ToolStripMenuItem MainMenu_Help;
        private ToolStripMenuItem MainMenu_Help_GettingStartedGuide;
        private ToolStripMenuItem MainMenu_Help_OnlineManual;
        private ToolStripSeparator MainMenu_Help_Split1;
        private ToolStripMenuItem MainMenu_Help_AboutPriveNex;
        private ToolStrip Editing;
        private ToolStripButton Editing_Cut;
        private ToolStripButton Editing_Copy;
        private ToolStripButton Editing_Paste;
        private ToolStripButton Editing_Delete;
        private ToolStripSeparator Editing_Split1;
        private ToolStripSplitButton Editing_Undo;
        private ToolStripSplitButton Editing_Redo;
        private ToolStrip Files;
        private ToolStripButton Files_New;
        private ToolStripButton Files_Open;
        private ToolStripButton Files_Save;
        private ToolStrip Printing;
        private ToolStripButton Printing_Print;
        private ToolStripButton Printing_PrintPreview;
        private ToolStrip Help;
        private ToolStripButton Help_Help;
        private ToolStrip Settings;
        private ToolStripButton Settings_Shading;
        private ToolStripSeparator Settings_Split1;
        private ToolStripButton Settings_Symbols;
        private ToolStripButton Settings_Labels;
        private ToolStripButton Settings_Properties;
        private ToolStripSeparator Settings_Split2;
        private ToolStripButton insertImage;
        private ToolStripButton insertSvg;
        private ToolStripButton Settings_AreaBreakdown;
        private ToolStripButton PhotometricsButton;
        private ToolStripButton Settings_CenterAndFit;
        private ToolStripButton autoCompleteButton;
        private ToolStripButton tabletButton;
        private ToolStripButton distoButton;
        /// <summary>
        /// Only the font, size, bold, italics, underline and colour items are switched on and off
        /// by Selection_FontFormattableChanged; the icon and separators keep their state.
        /// </summary>
        private ToolStrip Formatting;
        private ToolStripButton Formatting_Icon;
        /// <summary>
        /// Filled in the constructor with one ComboFontItem for each installed font family, in the
        /// order FontFamily.Families returns them.
        /// </summary>
        private ToolStripComboBox Formatting_Font;
        private ToolStripComboBox Formatting_FontSize;
        private ToolStripSeparator Formatting_Split1;
        private ToolStripButton Formatting_Bold;
        private ToolStripButton Formatting_Italics;
        private ToolStripButton Formatting_Underline;
        private ToolStripSeparator Formatting_Split2;
        private ToolStripButton Formatting_Color;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private ColorDialog ColorPicker;
        private FontDialog FontPicker;

        #endregion

        /// <summary>
        /// Read back through MenuLayout; ComplexLayout stores Complex here after SimpleLayout has
        /// run.
        /// </summary>
        private MenuLayouts menuLayout;
        private string HelpURL = "http://help.example/privenex/";
        /// <summary>
        /// Raised only while Selection_FontFormattableChanged writes the selection's font into the
        /// formatting controls, and lowered again in its finally block.
        /// </summary>
        private bool SuspendFontUpdating;
        private bool lockAreaTypes;
        private object _cb;

        /// <summary>
        /// The toolbar colours of the desktop and of the tablet (large, light on dark) look.
        /// </summary>
        private Color desktopBackColor = SystemColors.Control;
        private Color tabletBackColor = Color.Black;

        /// <summary>
        /// "Small" (desktop) or "Large" (tablet): the toolbar icons shown.
        /// </summary>
        private string currentIconState;

        /// <summary>
        /// The sketch whose changes the status bar and the formatting toolbar follow.
        /// </summary>
        private Sketch hookedDocument;

        /// <summary>
        /// Black strips over the toolbar edges in the tablet look (HideBordersToToolbars).
        /// </summary>
        private Panel hide_border_bottom_files, hide_border_bottom_printing, hide_border_bottom_editing, hide_border_bottom_tools,
            hide_border_bottom_formatting, hide_border_bottom_help, hide_border_bottom_settings;
        private Panel hide_border_right_files, hide_border_right_printing, hide_border_right_editing, hide_border_right_tools,
            hide_border_right_formatting, hide_border_right_help, hide_border_right_settings;
        private Panel hide_border_top_files, hide_border_top_printing, hide_border_top_editing, hide_border_top_tools,
            hide_border_top_formatting, hide_border_top_help, hide_border_top_settings;

        /// <summary>
        /// The steps run in a fixed order: InitializeComponent must create the fields before
        /// anything touches them, the lists must be linked to the pad before UpdateSettings reloads
        /// them, and the two tool-changed calls at the end stand in for the event the first tool
        /// never raised, so the status line and the document hooks are set up from the start.
        /// </summary>
        public EmbeddedSketch()
        {
            InitializeComponent();
            // As Windows' tool strip panels do, the strips of the left panel stand upright and the
            // top panel is as high as its rows (Mono's leaves the strips across, resizing them
            // without end once their look is set, and sizes the top panel by the strips' places).
            Tools.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            Shapes.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            DockingContainer.TopToolStripPanel.AutoSize = false;

            // The link runs both ways: each list is given the pad, and the pad is given the symbol
            // list.
            Symbols.SketchPad = SketchPad;
            Labels.SketchPad = SketchPad;
            SketchPad.SymbolList = Symbols;
            foreach (FontFamily family in FontFamily.Families)
            {
                Formatting_Font.Items.Add(new ComboFontItem(family));
            }
            // The properties panel exists only in code, so it is built here, bound to the same pad
            // and docked into its tab.
            sideBar_Properties.Controls.Add(new PriveNexProperties { Dock = DockStyle.Fill, SketchPad = SketchPad });

            // Setup comes first, then the pad is made active, then the panel is requested, so the
            // panel is asked for only once the custom code is configured and knows the pad.
            PriveNex.Custom.CustomCode custom = PriveNex.Custom.CustomCode.GetCustomCode();
            custom.RunCustomSetup();
            custom.SetActiveSketchPad(SketchPad);
            UserControl customPanel = custom.GetCustomPanel(SketchPad);
            // A null panel means no extra tab; otherwise the tab takes its caption from the
            // panel's Text.
            if (customPanel != null)
            {
                TabPage page = new TabPage(customPanel.Text);
                customPanel.Dock = DockStyle.Fill;
                page.Controls.Add(customPanel);
                Sidebar.TabPages.Add(page);
            }

            // A new sketch comes with a fresh tool, so a tool change is also where a new sketch is
            // met. The unit's choices change the texts of the precision as well.
            SketchPad.ToolChanged += SketchPad_ToolChangedStatus;
            // Only the items present after InitializeComponent get this handler; a refresh of the
            // whole bar is enough because the precision choices depend on the unit.
            foreach (ToolStripItem item in StatusBar_Measurement.DropDownItems)
            {
                item.Click += delegate { UpdateStatusBar(); };
            }
            // The check marks are read from the current document and pad each time the menu opens,
            // so nothing has to keep them in step between openings.
            MainMenu_View.DropDownOpening += delegate
            {
                MainMenu_View_Grid.Checked = SketchPad.Document.GridLines;
                MainMenu_View_Shading.Checked = SketchPad.ShowShading;
            };
            // Likewise read fresh from ApplicationSettings each time, so a change made elsewhere
            // shows on the next opening.
            MainMenu_File_Print.DropDownOpening += delegate
            {
                MainMenu_File_Print_IncludeAreaBreakdown.Checked = ApplicationSettings.PrintBreakdownPage;
                MainMenu_File_Print_IncludeAreaSummary.Checked = ApplicationSettings.PrintAreaSummary;
            };

            // Runs before the tool-changed calls below, so the label and area lists and the mode's
            // look are set when the status line is first filled.
            UpdateSettings();
            SketchPad_ToolChanged(SketchPad.CurrentTool);
            SketchPad_ToolChangedStatus(SketchPad.CurrentTool);
        }

        #region Settings and events

        /// <summary>
        /// Applies the user's settings: stock labels and area templates, the sidebar tabs, the
        /// toolbar buttons and the desktop or tablet look.
        /// </summary>
        private void UpdateSettings()
        {
            // Both lists are replaced with the stock templates; a list brought in earlier by
            // ImportLabels or ImportAreas gives way to them when this runs again.
            SketchPad.LabelList = ApplicationSettings.LabelTemplates;
            SketchPad.AreaList = ApplicationSettings.AreaTemplates;
            // The label sidebar needs the new list and then a reload to show it; ImportLabels
            // repeats the same two steps.
            Labels.SetList(SketchPad.LabelList);
            Labels.Reload();
            LoadLabelAndSymbolSettings();
            SetupButtons();
            // Exactly one of the two looks is applied, chosen by the TabletMode setting at the
            // moment of the call.
            if (ApplicationSettings.TabletMode)
                SetupTabletMode();
            else
                SetupDesktopMode();
        }

        /// <summary>
        /// Follows the sketch shown: its snapping, angle and grid in the status bar, and its
        /// selection's fonts in the formatting toolbar.
        /// </summary>
        private void HookupEvents()
        {
            // Called on every tool change, so it must do nothing when the sketch is the same one;
            // otherwise each call would add the four handlers again and every change would update
            // the bar several times.
            Sketch document = SketchPad.Document;
            if (document == hookedDocument)
                return;
            // The old sketch is unhooked before the new one is hooked, so a replaced sketch no
            // longer writes into the status bar or the formatting toolbar; on the first call there
            // is nothing to unhook.
            if (hookedDocument != null)
            {
                hookedDocument.SnapPrecisionChanged -= Document_SnapPrecisionChanged;
                hookedDocument.SnapToAngleChanged -= Document_SnapToAngleChanged;
                hookedDocument.GridLinesChanged -= Document_GridLinesChanged;
                hookedDocument.Selection.FontFormattableChanged -= Selection_FontFormattableChanged;
            }
            hookedDocument = document;
            document.SnapPrecisionChanged += Document_SnapPrecisionChanged;
            document.SnapToAngleChanged += Document_SnapToAngleChanged;
            document.GridLinesChanged += Document_GridLinesChanged;
            document.Selection.FontFormattableChanged += Selection_FontFormattableChanged;
            // After the hooks are moved, both displays are refreshed at once, since the new sketch
            // raises no events for the values it already has.
            UpdateStatusBar();
            Selection_FontFormattableChanged(document.Selection.FontFormattable);
        }

        /// <summary>
        /// The grid text has no separate updater, so the grid handler is called directly with the
        /// document's current setting.
        /// </summary>
        private void UpdateStatusBar()
        {
            UpdateStatusBarUOMText();
            UpdateStatusBarPrecisionText();
            UpdateStatusBarAngleSnapText();
            Document_GridLinesChanged(SketchPad.Document.GridLines);
        }

        private void Document_SnapPrecisionChanged(float precision)
        {
            UpdateStatusBarPrecisionText();
        }

        private void Document_SnapToAngleChanged(int degrees)
        {
            UpdateStatusBarAngleSnapText();
        }

        private void Document_GridLinesChanged(bool gridLines)
        {
            StatusBar_Grid.Text = gridLines ? "On" : "Off";
        }

        /// <summary>
        /// The formatting toolbar works on a selection of text only, and shows its font.
        /// </summary>
        private void Selection_FontFormattableChanged(bool formattable)
        {
            // The flag is set before any control is touched and cleared in finally, so it cannot
            // stay raised if reading the selection throws.
            SuspendFontUpdating = true;
            try
            {
                foreach (ToolStripItem item in new ToolStripItem[] { Formatting_Font, Formatting_FontSize, Formatting_Bold, Formatting_Italics, Formatting_Underline, Formatting_Color })
                {
                    item.Enabled = formattable;
                }
                // When the selection cannot be formatted, or has no single font, the font name and
                // size boxes keep their last text; only their enabled state changes.
                Font font = formattable ? SketchPad.Document.Selection.Font : null;
                if (font != null)
                {
                    Formatting_Font.Text = font.Name;
                    Formatting_FontSize.Text = font.SizeInPoints.ToString();
                }
                // The three style checks are read from the selection even when it is not
                // formattable, so they still show its state while greyed out.
                Formatting_Bold.Checked = SketchPad.Document.Selection.Bold;
                Formatting_Italics.Checked = SketchPad.Document.Selection.Italics;
                Formatting_Underline.Checked = SketchPad.Document.Selection.Underline;
            }
            finally
            {
                SuspendFontUpdating = false;
            }
        }

        /// <summary>
        /// Shows what the tool says (its help, a distance being typed) below the sketch.
        /// </summary>
        private void SketchPad_ToolChangedStatus(Tool tool)
        {
            // Tool changes are also where a new sketch shows up, so the document hooks are checked
            // first.
            HookupEvents();
            // A null tool leaves the status text as it was.
            if (tool != null)
            {
                // The help text is shown first, and each later Feedback message from the tool
                // replaces it in the same label.
                tool.Feedback += delegate(string text) { changeStatusLabel.Text = text; };
                changeStatusLabel.Text = tool.HelpText;
            }
        }

        /// <summary>
        /// The dialog is modal over this control and is disposed when it closes.
        /// </summary>
        private void MainMenu_Help_AboutPriveNex_Click(object sender, EventArgs e)
        {
            using (About about = new About())
            {
                about.ShowDialog(this);
            }
        }

        #endregion

        #region Interface

        /// <summary>
        /// SimpleLayout sets the placement first; this method then records Complex and shows the
        /// main menu and the files, printing and settings toolbars on top of it.
        /// </summary>
        public void ComplexLayout()
        {
            // Placed as in SimpleLayout; the complex layout then shows the toolbars it hides.
            SimpleLayout();
            this.menuLayout = MenuLayouts.Complex;

            this.MainMenu.Visible = true;
            this.Files.Visible = true;
            this.Printing.Visible = true;
            this.Settings.Visible = true;
        }

        /// <summary>
        /// The getter returns only what the layout methods last stored; the setter runs the
        /// matching method and ignores any value outside the three cases.
        /// </summary>
        public MenuLayouts MenuLayout
        {
            get { return menuLayout; }
            set
            {
                switch (value)
                {
                    case MenuLayouts.Simple: SimpleLayout(); break;
                    case MenuLayouts.Complex: ComplexLayout(); break;
                    case MenuLayouts.Web: WebLayout(); break;
                }
            }
        }

        public void CreateBlankSketch()
        {
            SketchPad.CreateBlankSketch();
        }

        /// <summary>
        /// Opens file as File, Open does with the file chosen.
        /// </summary>
        public bool Open(string file)
        {
            // The result is SketchPad.Open's own result, passed back unchanged.
            return SketchPad.Open(file);
        }

        /// <summary>
        /// Loads the web sketch sketchID from the web saving service at url as Open does; once
        /// loaded, it is saved back there. A sketch that is not loaded (no service, its licence
        /// refused) stays off the web.
        /// </summary>
        public bool OpenWebSketch(string url, string sketchID)
        {
            // The address and the ID must both be set before the parameterless Open, which loads
            // from them.
            SketchPad.WebStorageURL = url;
            SketchPad.Document.WebSketchID = sketchID;
            if (SketchPad.Open())
                return true;
            // On failure only the storage address is cleared; the ID stays on the document, but
            // with no address the sketch is not saved to the web.
            SketchPad.WebStorageURL = "";
            return false;
        }

        /// <summary>
        /// The sketch as a PriveNex file in base 64 text.
        /// </summary>
        public string SketchData
        {
            // Each read serializes the whole document again, so the host should keep the string
            // rather than read it repeatedly.
            get { return SketchPad.Document.ToBase64String(); }
            // The pad gets a new document object; the status bar follows it only after
            // HookupEvents runs on the next tool change.
            set { SketchPad.Document = Sketch.FromBase64String(value); }
        }

        public void ImportSymbols(string url)
        {
            // Has the same effect as the DownloadSymbols call it makes.
            DownloadSymbols(url);
        }

        public void ImportLabels(string url)
        {
            // Passes null as the second argument, then refreshes the label sidebar as
            // UpdateSettings does; the list replaces the pad's current labels.
            SketchPad.LabelList = ApplicationSettings.ImportLabelsFromURL(url, null);
            Labels.SetList(SketchPad.LabelList);
            Labels.Reload();
        }

        public void ImportAreas(string url)
        {
            // Only the pad's area list changes; no sidebar shows areas, so nothing has to be
            // reloaded here.
            SketchPad.AreaList = ApplicationSettings.ImportAreaTemplatesFromURL(url, null);
        }

        /// <summary>
        /// Registers this copy to name when serial is its serial number.
        /// </summary>
        public bool License(string name, string serial)
        {
            // The name and serial are written to the settings only after they validate; on failure
            // the stored registration is left as it was.
            if (!SerialNumberValidator.Validate(name, serial))
                return false;
            ApplicationSettings.DesktopUserName = name;
            ApplicationSettings.DesktopSerialNumber = serial;
            return true;
        }

        public bool AreaDefinitionsLoaded
        {
            // False both when no list is set and when the list is empty.
            get { return SketchPad.AreaList != null && SketchPad.AreaList.Count > 0; }
        }

        public bool LockAreaTypes
        {
            get { return lockAreaTypes; }
            set { lockAreaTypes = value; }
        }

        public bool ShowSymbols
        {
            // Visibility here means the page is in the sidebar's tab collection, so a page that
            // was removed reports false.
            get { return Sidebar.TabPages.Contains(Sidebar_Symbols); }
            set { ShowSidebarTab(Sidebar_Symbols, value); }
        }

        public bool ShowLabels
        {
            get { return Sidebar.TabPages.Contains(Sidebar_Labels); }
            set { ShowSidebarTab(Sidebar_Labels, value); }
        }

        public bool ShowProperties
        {
            get { return Sidebar.TabPages.Contains(sideBar_Properties); }
            set { ShowSidebarTab(sideBar_Properties, value); }
        }

        /// <summary>
        /// A page that is shown again is appended and so moves to the last tab; SetupButtons runs
        /// in every case to keep the toolbar buttons in step with the tabs.
        /// </summary>
        private void ShowSidebarTab(TabPage page, bool show)
        {
            if (show && !Sidebar.TabPages.Contains(page))
                Sidebar.TabPages.Add(page);
            else if (!show)
                Sidebar.TabPages.Remove(page);
            SetupButtons();
        }

        public string Base64ImageData(int width, int height)
        {
            // Uses options value 0, so the same image data as Base64ImageDataWithOptions gives
            // with that value.
            return Base64ImageDataWithOptions(width, height, 0);
        }

        #endregion
    }
}
