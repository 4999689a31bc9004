using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PriveNex.Controls;
using PriveNex.Tools;
using PriveNex;

namespace EmbeddedPriveNex
{
    public partial class EmbeddedSketch : UserControl, IEmbeddedSketch
    {
        #region appearance controls

        /// <summary>
        /// Builds the toolbars, menus, status bar, sketch pad and sidebar; all layout stays
        /// suspended until every child is added.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EmbeddedSketch));
            this.DockingContainer = new ToolStripContainer();
            this.StatusBar = new StatusStrip();
            this.StatusBar_Spacer = new ToolStripStatusLabel();
            this.StatusBar_MeasurementLabel = new ToolStripStatusLabel();
            this.StatusBar_Measurement = new ToolStripDropDownButton();
            this.StatusBar_Measurement_Metric = new ToolStripMenuItem();
            this.StatusBar_Measurement_Decimal = new ToolStripMenuItem();
            this.StatusBar_Measurement_Standard = new ToolStripMenuItem();
            this.StatusBar_Precision_Label = new ToolStripStatusLabel();
            this.StatusBar_Precision = new ToolStripDropDownButton();
            this.StatusBar_Precision_Inch = new ToolStripMenuItem();
            this.StatusBar_Precision_TenthFoot = new ToolStripMenuItem();
            this.StatusBar_Precision_QuarterFoot = new ToolStripMenuItem();
            this.StatusBar_Precision_HalfFoot = new ToolStripMenuItem();
            this.StatusBar_Precision_Feet = new ToolStripMenuItem();
            this.StatusBar_Precision_Centimeter = new ToolStripMenuItem();
            this.StatusBar_Precision_TenthMeter = new ToolStripMenuItem();
            this.StatusBar_Precision_Meter = new ToolStripMenuItem();
            this.StatusBar_AngleSnap_Label = new ToolStripStatusLabel();
            this.StatusBar_AngleSnap = new ToolStripDropDownButton();
            this.StatusBar_AngleSnap_Off = new ToolStripMenuItem();
            this.StatusBar_AngleSnap_OneDegree = new ToolStripMenuItem();
            this.StatusBar_AngleSnap_FiveDegrees = new ToolStripMenuItem();
            this.StatusBar_AngleSnap_FifteenDegrees = new ToolStripMenuItem();
            this.StatusBar_AngleSnap_FourtyFiveDegrees = new ToolStripMenuItem();
            this.StatusBar_Grid_Label = new ToolStripStatusLabel();
            this.StatusBar_Grid = new ToolStripDropDownButton();
            this.StatusBar_Grid_On = new ToolStripMenuItem();
            this.StatusBar_Grid_Off = new ToolStripMenuItem();
            this.splitContainer1 = new SplitContainer();
            this.SketchPad = new SketchPad();
            this.statusStrip1 = new StatusStrip();
            this.changeStatusLabel = new ToolStripStatusLabel();
            this.Sidebar = new TabControlNoFlicker();
            this.Sidebar_Symbols = new TabPage();
            this.Symbols = new SymbolList();
            this.Sidebar_Labels = new TabPage();
            this.Labels = new PriveNex.Controls.LabelList();
            this.sideBar_Properties = new TabPage();
            this.SidebarImages = new System.Windows.Forms.ImageList(this.components);
            this.Tools = new ToolStrip();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.Tools_Pointer = new ToolStripButton();
            this.Tools_Wall = new ToolStripButton();
            this.Tools_InteriorWall = new ToolStripButton();
            this.Tools_Note = new ToolStripButton();
            this.Tools_Circle = new ToolStripButton();
            this.Tools_Rectangle = new ToolStripButton();
            this.Tools_Shape = new ToolStripButton();
            this.Tools_Ruler = new ToolStripButton();
            this.Tools_Zoom = new ToolStripButton();
            this.Shapes = new ToolStrip();
            this.Shapes_5 = new ToolStripButton();
            this.Shapes_6 = new ToolStripButton();
            this.Shapes_7 = new ToolStripButton();
            this.Shapes_8 = new ToolStripButton();
            this.Shapes_9 = new ToolStripButton();
            this.Shapes_10 = new ToolStripButton();
            this.Shapes_11 = new ToolStripButton();
            this.Shapes_12 = new ToolStripButton();
            this.MainMenu = new MenuStrip();
            this.MainMenu_File = new ToolStripMenuItem();
            this.MainMenu_File_New = new ToolStripMenuItem();
            this.MainMenu_File_Open = new ToolStripMenuItem();
            this.MainMenu_File_Split1 = new ToolStripSeparator();
            this.MainMenu_File_Save = new ToolStripMenuItem();
            this.MainMenu_File_SaveAs = new ToolStripMenuItem();
            this.MainMenu_File_SaveImage = new ToolStripMenuItem();
            this.MainMenu_File_Split2 = new ToolStripSeparator();
            this.MainMenu_File_CopySketchToClipboard = new ToolStripMenuItem();
            this.MainMenu_File_Split3 = new ToolStripSeparator();
            this.MainMenu_File_Print = new ToolStripMenuItem();
            this.MainMenu_File_Print_PrintPreview = new ToolStripMenuItem();
            this.MainMenu_File_Print_PageSetup = new ToolStripMenuItem();
            this.MainMenu_File_Print_Split1 = new ToolStripSeparator();
            this.MainMenu_File_Print_IncludeAreaBreakdown = new ToolStripMenuItem();
            this.MainMenu_File_Print_IncludeAreaSummary = new ToolStripMenuItem();
            this.MainMenu_Edit = new ToolStripMenuItem();
            this.MainMenu_Edit_Undo = new ToolStripMenuItem();
            this.MainMenu_Edit_Redo = new ToolStripMenuItem();
            this.MainMenu_Edit_Split1 = new ToolStripSeparator();
            this.MainMenu_Edit_Cut = new ToolStripMenuItem();
            this.MainMenu_Edit_Copy = new ToolStripMenuItem();
            this.MainMenu_Edit_Paste = new ToolStripMenuItem();
            this.MainMenu_Edit_Delete = new ToolStripMenuItem();
            this.MainMenu_Edit_Split2 = new ToolStripSeparator();
            this.MainMenu_Edit_Select = new ToolStripMenuItem();
            this.MainMenu_Edit_Select_All = new ToolStripMenuItem();
            this.MainMenu_Edit_Select_Lines = new ToolStripMenuItem();
            this.MainMenu_Edit_Select_Areas = new ToolStripMenuItem();
            this.MainMenu_Edit_Select_AreaLabels = new ToolStripMenuItem();
            this.MainMenu_Edit_Select_WallDimensionLabels = new ToolStripMenuItem();
            this.MainMenu_Edit_Split3 = new ToolStripSeparator();
            this.MainMenu_Edit_SubjectInfo = new ToolStripMenuItem();
            this.MainMenu_View = new ToolStripMenuItem();
            this.MainMenu_View_Grid = new ToolStripMenuItem();
            this.MainMenu_View_Shading = new ToolStripMenuItem();
            this.MainMenu_View_Split2 = new ToolStripSeparator();
            this.MainMenu_View_CenterAndFit = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.MainMenu_View_AreaBreakdown = new ToolStripMenuItem();
            this.MainMenu_Insert = new ToolStripMenuItem();
            this.MainMenu_Insert_Image = new ToolStripMenuItem();
            this.MainMenu_Format = new ToolStripMenuItem();
            this.MainMenu_Format_Font = new ToolStripMenuItem();
            this.MainMenu_Format_Split1 = new ToolStripSeparator();
            this.MainMenu_Format_TextColor = new ToolStripMenuItem();
            this.MainMenu_Format_Split2 = new ToolStripSeparator();
            this.MainMenu_Format_Bold = new ToolStripMenuItem();
            this.MainMenu_Format_Italics = new ToolStripMenuItem();
            this.MainMenu_Format_Underline = new ToolStripMenuItem();
            this.MainMenu_Tools = new ToolStripMenuItem();
            this.MainMenu_Tools_Pointer = new ToolStripMenuItem();
            this.MainMenu_Tools_Wall = new ToolStripMenuItem();
            this.interiorWallToolStripMenuItem = new ToolStripMenuItem();
            this.MainMenu_Tools_Note = new ToolStripMenuItem();
            this.circleToolStripMenuItem = new ToolStripMenuItem();
            this.rectangleToolStripMenuItem = new ToolStripMenuItem();
            this.MainMenu_Tools_Shape = new ToolStripMenuItem();
            this.rulerToolStripMenuItem = new ToolStripMenuItem();
            this.zoomToolStripMenuItem = new ToolStripMenuItem();
            this.MainMenu_Toolbars = new ToolStripMenuItem();
            this.MainMenu_Toolbars_MainMenu = new ToolStripMenuItem();
            this.MainMenu_Toolbars_Split1 = new ToolStripSeparator();
            this.MainMenu_Toolbars_Files = new ToolStripMenuItem();
            this.MainMenu_Toolbars_Printing = new ToolStripMenuItem();
            this.MainMenu_Toolbars_Editing = new ToolStripMenuItem();
            this.MainMenu_Toolbars_Settings = new ToolStripMenuItem();
            this.MainMenu_Toolbars_Help = new ToolStripMenuItem();
            this.MainMenu_Toolbars_Split2 = new ToolStripSeparator();
            this.MainMenu_Toolbars_Tools = new ToolStripMenuItem();
            this.MainMenu_Toolbars_Formatting = new ToolStripMenuItem();
            this.MainMenu_Toolbars_Split3 = new ToolStripSeparator();
            this.MainMenu_Toolbars_StatusBar = new ToolStripMenuItem();
            this.MainMenu_Toolbars_Split4 = new ToolStripSeparator();
            this.MainMenu_Toolbars_Symbols = new ToolStripMenuItem();
            this.MainMenu_Toolbars_Labels = new ToolStripMenuItem();
            this.MainMenu_Toolbars_Colors = new ToolStripMenuItem();
            this.MainMenu_Help = new ToolStripMenuItem();
            this.MainMenu_Help_GettingStartedGuide = new ToolStripMenuItem();
            this.MainMenu_Help_OnlineManual = new ToolStripMenuItem();
            this.MainMenu_Help_Split1 = new ToolStripSeparator();
            this.MainMenu_Help_AboutPriveNex = new ToolStripMenuItem();
            this.Editing = new ToolStrip();
            this.Editing_Cut = new ToolStripButton();
            this.Editing_Copy = new ToolStripButton();
            this.Editing_Paste = new ToolStripButton();
            this.Editing_Delete = new ToolStripButton();
            this.Editing_Split1 = new ToolStripSeparator();
            this.Editing_Undo = new ToolStripSplitButton();
            this.Editing_Redo = new ToolStripSplitButton();
            this.Files = new ToolStrip();
            this.Files_New = new ToolStripButton();
            this.Files_Open = new ToolStripButton();
            this.Files_Save = new ToolStripButton();
            this.Printing = new ToolStrip();
            this.Printing_Print = new ToolStripButton();
            this.Printing_PrintPreview = new ToolStripButton();
            this.Help = new ToolStrip();
            this.Help_Help = new ToolStripButton();
            this.Settings = new ToolStrip();
            this.Settings_Shading = new ToolStripButton();
            this.Settings_Split1 = new ToolStripSeparator();
            this.Settings_Symbols = new ToolStripButton();
            this.Settings_Labels = new ToolStripButton();
            this.Settings_Properties = new ToolStripButton();
            this.Settings_Split2 = new ToolStripSeparator();
            this.insertImage = new ToolStripButton();
            this.insertSvg = new ToolStripButton();
            this.Settings_AreaBreakdown = new ToolStripButton();
            this.PhotometricsButton = new ToolStripButton();
            this.Settings_CenterAndFit = new ToolStripButton();
            this.autoCompleteButton = new ToolStripButton();
            this.tabletButton = new ToolStripButton();
            this.distoButton = new ToolStripButton();
            this.Formatting = new ToolStrip();
            this.Formatting_Icon = new ToolStripButton();
            this.Formatting_Font = new ToolStripComboBox();
            this.Formatting_FontSize = new ToolStripComboBox();
            this.Formatting_Split1 = new ToolStripSeparator();
            this.Formatting_Bold = new ToolStripButton();
            this.Formatting_Italics = new ToolStripButton();
            this.Formatting_Underline = new ToolStripButton();
            this.Formatting_Split2 = new ToolStripSeparator();
            this.Formatting_Color = new ToolStripButton();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.ColorPicker = new System.Windows.Forms.ColorDialog();
            this.FontPicker = new System.Windows.Forms.FontDialog();
            this.DockingContainer.BottomToolStripPanel.SuspendLayout();
            this.DockingContainer.ContentPanel.SuspendLayout();
            this.DockingContainer.LeftToolStripPanel.SuspendLayout();
            this.DockingContainer.TopToolStripPanel.SuspendLayout();
            this.DockingContainer.SuspendLayout();
            this.StatusBar.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.Sidebar.SuspendLayout();
            this.Sidebar_Symbols.SuspendLayout();
            this.Sidebar_Labels.SuspendLayout();
            this.Tools.SuspendLayout();
            this.Shapes.SuspendLayout();
            this.MainMenu.SuspendLayout();
            this.Editing.SuspendLayout();
            this.Files.SuspendLayout();
            this.Printing.SuspendLayout();
            this.Help.SuspendLayout();
            this.Settings.SuspendLayout();
            this.Formatting.SuspendLayout();
            this.SuspendLayout();
            // 
            // DockingContainer
            // 
            // 
            // DockingContainer.BottomToolStripPanel
            // 
            this.DockingContainer.BottomToolStripPanel.Controls.Add(this.StatusBar);
            // 
            // DockingContainer.ContentPanel
            // 
            this.DockingContainer.ContentPanel.Controls.Add(this.splitContainer1);
            this.DockingContainer.ContentPanel.Margin = new Padding(4,5,4,5);
            this.DockingContainer.ContentPanel.Size = new System.Drawing.Size(1206, 562);
            this.DockingContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // DockingContainer.LeftToolStripPanel
            // 
            this.DockingContainer.LeftToolStripPanel.Controls.Add(this.Tools);
            this.DockingContainer.LeftToolStripPanel.Controls.Add(this.Shapes);
            this.DockingContainer.Location = new System.Drawing.Point(0, 0);
            this.DockingContainer.Margin = new Padding(4,5,4,5);
            this.DockingContainer.Name = "DockingContainer";
            this.DockingContainer.Size = new System.Drawing.Size(1234, 752);
            this.DockingContainer.TabIndex = 0;
            this.DockingContainer.Text = "toolStripContainer1";
            // 
            // DockingContainer.TopToolStripPanel
            // 
            this.DockingContainer.TopToolStripPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.DockingContainer.TopToolStripPanel.Controls.Add(this.MainMenu);
            this.DockingContainer.TopToolStripPanel.Controls.Add(this.Editing);
            this.DockingContainer.TopToolStripPanel.Controls.Add(this.Files);
            this.DockingContainer.TopToolStripPanel.Controls.Add(this.Printing);
            this.DockingContainer.TopToolStripPanel.Controls.Add(this.Help);
            this.DockingContainer.TopToolStripPanel.Controls.Add(this.Settings);
            this.DockingContainer.TopToolStripPanel.Controls.Add(this.Formatting);
            // 
            // StatusBar
            // 
            this.StatusBar.Dock = System.Windows.Forms.DockStyle.None;
            this.StatusBar.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.StatusBar.Items.AddRange(new ToolStripItem[] {
            this.StatusBar_Spacer,
            this.StatusBar_MeasurementLabel,
            this.StatusBar_Measurement,
            this.StatusBar_Precision_Label,
            this.StatusBar_Precision,
            this.StatusBar_AngleSnap_Label,
            this.StatusBar_AngleSnap,
            this.StatusBar_Grid_Label,
            this.StatusBar_Grid});
            this.StatusBar.Location = new System.Drawing.Point(0, 0);
            this.StatusBar.Name = "StatusBar";
            this.StatusBar.Size = new System.Drawing.Size(1234, 31);
            this.StatusBar.SizingGrip = false;
            this.StatusBar.TabIndex = 0;
            // 
            // StatusBar_Spacer
            // 
            this.StatusBar_Spacer.Name = "StatusBar_Spacer";
            this.StatusBar_Spacer.Size = new System.Drawing.Size(420, 26);
            this.StatusBar_Spacer.Spring = true;
            // 
            // StatusBar_MeasurementLabel
            // 
            this.StatusBar_MeasurementLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StatusBar_MeasurementLabel.Name = "StatusBar_MeasurementLabel";
            this.StatusBar_MeasurementLabel.Size = new System.Drawing.Size(134, 26);
            this.StatusBar_MeasurementLabel.Text = "Measurement:";
            // 
            // StatusBar_Measurement
            // 
            this.StatusBar_Measurement.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.StatusBar_Measurement.DropDownItems.AddRange(new ToolStripItem[] {
            this.StatusBar_Measurement_Metric,
            this.StatusBar_Measurement_Decimal,
            this.StatusBar_Measurement_Standard});
            this.StatusBar_Measurement.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.StatusBar_Measurement.Name = "StatusBar_Measurement";
            this.StatusBar_Measurement.ShowDropDownArrow = false;
            this.StatusBar_Measurement.Size = new System.Drawing.Size(209, 29);
            this.StatusBar_Measurement.Text = "Standard (Feet && Inches)";
            // 
            // StatusBar_Measurement_Metric
            // 
            this.StatusBar_Measurement_Metric.Name = "StatusBar_Measurement_Metric";
            this.StatusBar_Measurement_Metric.Size = new System.Drawing.Size(289, 30);
            this.StatusBar_Measurement_Metric.Text = "Metric";
            this.StatusBar_Measurement_Metric.Click += new System.EventHandler(this.StatusBar_Measurement_Metric_Click);
            // 
            // StatusBar_Measurement_Decimal
            // 
            this.StatusBar_Measurement_Decimal.Name = "StatusBar_Measurement_Decimal";
            this.StatusBar_Measurement_Decimal.Size = new System.Drawing.Size(289, 30);
            this.StatusBar_Measurement_Decimal.Text = "Standard (Decimal Feet)";
            this.StatusBar_Measurement_Decimal.Click += new System.EventHandler(this.StatusBar_Measurement_Decimal_Click);
            // 
            // StatusBar_Measurement_Standard
            // 
            this.StatusBar_Measurement_Standard.Name = "StatusBar_Measurement_Standard";
            this.StatusBar_Measurement_Standard.Size = new System.Drawing.Size(289, 30);
            this.StatusBar_Measurement_Standard.Text = "Standard (Feet && Inches)";
            this.StatusBar_Measurement_Standard.Click += new System.EventHandler(this.StatusBar_Measurement_Standard_Click);
            // 
            // StatusBar_Precision_Label
            // 
            this.StatusBar_Precision_Label.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StatusBar_Precision_Label.Name = "StatusBar_Precision_Label";
            this.StatusBar_Precision_Label.Size = new System.Drawing.Size(94, 26);
            this.StatusBar_Precision_Label.Text = "Precision:";
            // 
            // StatusBar_Precision
            // 
            this.StatusBar_Precision.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.StatusBar_Precision.DropDownItems.AddRange(new ToolStripItem[] {
            this.StatusBar_Precision_Inch,
            this.StatusBar_Precision_TenthFoot,
            this.StatusBar_Precision_QuarterFoot,
            this.StatusBar_Precision_HalfFoot,
            this.StatusBar_Precision_Feet,
            this.StatusBar_Precision_Centimeter,
            this.StatusBar_Precision_TenthMeter,
            this.StatusBar_Precision_Meter});
            this.StatusBar_Precision.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.StatusBar_Precision.Name = "StatusBar_Precision";
            this.StatusBar_Precision.ShowDropDownArrow = false;
            this.StatusBar_Precision.Size = new System.Drawing.Size(49, 29);
            this.StatusBar_Precision.Text = "Feet";
            // 
            // StatusBar_Precision_Inch
            // 
            this.StatusBar_Precision_Inch.Name = "StatusBar_Precision_Inch";
            this.StatusBar_Precision_Inch.Size = new System.Drawing.Size(184, 30);
            this.StatusBar_Precision_Inch.Text = "Inches";
            this.StatusBar_Precision_Inch.Click += new System.EventHandler(this.StatusBar_Precision_Inch_Click);
            // 
            // StatusBar_Precision_TenthFoot
            // 
            this.StatusBar_Precision_TenthFoot.Name = "StatusBar_Precision_TenthFoot";
            this.StatusBar_Precision_TenthFoot.Size = new System.Drawing.Size(184, 30);
            this.StatusBar_Precision_TenthFoot.Text = "1/10 Feet";
            this.StatusBar_Precision_TenthFoot.Click += new System.EventHandler(this.StatusBar_Precision_TenthFoot_Click);
            // 
            // StatusBar_Precision_QuarterFoot
            // 
            this.StatusBar_Precision_QuarterFoot.Name = "StatusBar_Precision_QuarterFoot";
            this.StatusBar_Precision_QuarterFoot.Size = new System.Drawing.Size(184, 30);
            this.StatusBar_Precision_QuarterFoot.Text = "1/4 Feet";
            this.StatusBar_Precision_QuarterFoot.Click += new System.EventHandler(this.StatusBar_Precision_QuarterFoot_Click);
            // 
            // StatusBar_Precision_HalfFoot
            // 
            this.StatusBar_Precision_HalfFoot.Name = "StatusBar_Precision_HalfFoot";
            this.StatusBar_Precision_HalfFoot.Size = new System.Drawing.Size(184, 30);
            this.StatusBar_Precision_HalfFoot.Text = "1/2 Feet";
            this.StatusBar_Precision_HalfFoot.Click += new System.EventHandler(this.StatusBar_Precision_HalfFoot_Click);
            // 
            // StatusBar_Precision_Feet
            // 
            this.StatusBar_Precision_Feet.Name = "StatusBar_Precision_Feet";
            this.StatusBar_Precision_Feet.Size = new System.Drawing.Size(184, 30);
            this.StatusBar_Precision_Feet.Text = "Feet";
            this.StatusBar_Precision_Feet.Click += new System.EventHandler(this.StatusBar_Precision_Feet_Click);
            // 
            // StatusBar_Precision_Centimeter
            // 
            this.StatusBar_Precision_Centimeter.Name = "StatusBar_Precision_Centimeter";
            this.StatusBar_Precision_Centimeter.Size = new System.Drawing.Size(184, 30);
            this.StatusBar_Precision_Centimeter.Text = "Centimeter";
            this.StatusBar_Precision_Centimeter.Click += new System.EventHandler(this.StatusBar_Precision_Centimeter_Click);
            // 
            // StatusBar_Precision_TenthMeter
            // 
            this.StatusBar_Precision_TenthMeter.Name = "StatusBar_Precision_TenthMeter";
            this.StatusBar_Precision_TenthMeter.Size = new System.Drawing.Size(184, 30);
            this.StatusBar_Precision_TenthMeter.Text = "1/10 Meter";
            this.StatusBar_Precision_TenthMeter.Click += new System.EventHandler(this.StatusBar_Precision_TenthMeter_Click);
            // 
            // StatusBar_Precision_Meter
            // 
            this.StatusBar_Precision_Meter.Name = "StatusBar_Precision_Meter";
            this.StatusBar_Precision_Meter.Size = new System.Drawing.Size(184, 30);
            this.StatusBar_Precision_Meter.Text = "Meter";
            this.StatusBar_Precision_Meter.Click += new System.EventHandler(this.StatusBar_Precision_Meter_Click);
            // 
            // StatusBar_AngleSnap_Label
            // 
            this.StatusBar_AngleSnap_Label.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StatusBar_AngleSnap_Label.Name = "StatusBar_AngleSnap_Label";
            this.StatusBar_AngleSnap_Label.Size = new System.Drawing.Size(114, 26);
            this.StatusBar_AngleSnap_Label.Text = "Angle Snap:";
            // 
            // StatusBar_AngleSnap
            // 
            this.StatusBar_AngleSnap.DropDownItems.AddRange(new ToolStripItem[] {
            this.StatusBar_AngleSnap_Off,
            this.StatusBar_AngleSnap_OneDegree,
            this.StatusBar_AngleSnap_FiveDegrees,
            this.StatusBar_AngleSnap_FifteenDegrees,
            this.StatusBar_AngleSnap_FourtyFiveDegrees});
            this.StatusBar_AngleSnap.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.StatusBar_AngleSnap.Name = "StatusBar_AngleSnap";
            this.StatusBar_AngleSnap.ShowDropDownArrow = false;
            this.StatusBar_AngleSnap.Size = new System.Drawing.Size(106, 29);
            this.StatusBar_AngleSnap.Text = "15 Degrees";
            // 
            // StatusBar_AngleSnap_Off
            // 
            this.StatusBar_AngleSnap_Off.Name = "StatusBar_AngleSnap_Off";
            this.StatusBar_AngleSnap_Off.Size = new System.Drawing.Size(186, 30);
            this.StatusBar_AngleSnap_Off.Text = "Off";
            this.StatusBar_AngleSnap_Off.Click += new System.EventHandler(this.StatusBar_AngleSnap_Off_Click);
            // 
            // StatusBar_AngleSnap_OneDegree
            // 
            this.StatusBar_AngleSnap_OneDegree.Name = "StatusBar_AngleSnap_OneDegree";
            this.StatusBar_AngleSnap_OneDegree.Size = new System.Drawing.Size(186, 30);
            this.StatusBar_AngleSnap_OneDegree.Text = "1 Degree";
            this.StatusBar_AngleSnap_OneDegree.Click += new System.EventHandler(this.StatusBar_AngleSnap_OneDegree_Click);
            // 
            // StatusBar_AngleSnap_FiveDegrees
            // 
            this.StatusBar_AngleSnap_FiveDegrees.Name = "StatusBar_AngleSnap_FiveDegrees";
            this.StatusBar_AngleSnap_FiveDegrees.Size = new System.Drawing.Size(186, 30);
            this.StatusBar_AngleSnap_FiveDegrees.Text = "5 Degrees";
            this.StatusBar_AngleSnap_FiveDegrees.Click += new System.EventHandler(this.StatusBar_AngleSnap_FiveDegrees_Click);
            // 
            // StatusBar_AngleSnap_FifteenDegrees
            // 
            this.StatusBar_AngleSnap_FifteenDegrees.Name = "StatusBar_AngleSnap_FifteenDegrees";
            this.StatusBar_AngleSnap_FifteenDegrees.Size = new System.Drawing.Size(186, 30);
            this.StatusBar_AngleSnap_FifteenDegrees.Text = "15 Degrees";
            this.StatusBar_AngleSnap_FifteenDegrees.Click += new System.EventHandler(this.StatusBar_AngleSnap_FifteenDegrees_Click);
            // 
            // StatusBar_AngleSnap_FourtyFiveDegrees
            // 
            this.StatusBar_AngleSnap_FourtyFiveDegrees.Name = "StatusBar_AngleSnap_FourtyFiveDegrees";
            this.StatusBar_AngleSnap_FourtyFiveDegrees.Size = new System.Drawing.Size(186, 30);
            this.StatusBar_AngleSnap_FourtyFiveDegrees.Text = "45 Degrees";
            this.StatusBar_AngleSnap_FourtyFiveDegrees.Click += new System.EventHandler(this.StatusBar_AngleSnap_FourtyFiveDegrees_Click);
            // 
            // StatusBar_Grid_Label
            // 
            this.StatusBar_Grid_Label.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StatusBar_Grid_Label.Name = "StatusBar_Grid_Label";
            this.StatusBar_Grid_Label.Size = new System.Drawing.Size(53, 26);
            this.StatusBar_Grid_Label.Text = "Grid:";
            // 
            // StatusBar_Grid
            // 
            this.StatusBar_Grid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.StatusBar_Grid.DropDownItems.AddRange(new ToolStripItem[] {
            this.StatusBar_Grid_On,
            this.StatusBar_Grid_Off});
            this.StatusBar_Grid.Image = ((System.Drawing.Image)(resources.GetObject("StatusBar_Grid.Image")));
            this.StatusBar_Grid.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.StatusBar_Grid.Name = "StatusBar_Grid";
            this.StatusBar_Grid.ShowDropDownArrow = false;
            this.StatusBar_Grid.Size = new System.Drawing.Size(40, 29);
            this.StatusBar_Grid.Text = "On";
            // 
            // StatusBar_Grid_On
            // 
            this.StatusBar_Grid_On.Name = "StatusBar_Grid_On";
            this.StatusBar_Grid_On.Size = new System.Drawing.Size(122, 30);
            this.StatusBar_Grid_On.Text = "On";
            this.StatusBar_Grid_On.Click += new System.EventHandler(this.StatusBar_Grid_On_Click);
            // 
            // StatusBar_Grid_Off
            // 
            this.StatusBar_Grid_Off.Name = "StatusBar_Grid_Off";
            this.StatusBar_Grid_Off.Size = new System.Drawing.Size(122, 30);
            this.StatusBar_Grid_Off.Text = "Off";
            this.StatusBar_Grid_Off.Click += new System.EventHandler(this.StatusBar_Grid_Off_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new Padding(4,5,4,5);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.SketchPad);
            this.splitContainer1.Panel1.Controls.Add(this.statusStrip1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.Sidebar);
            this.splitContainer1.Size = new System.Drawing.Size(1206, 562);
            this.splitContainer1.SplitterDistance = 982;
            this.splitContainer1.SplitterWidth = 6;
            this.splitContainer1.TabIndex = 3;
            // 
            // SketchPad
            // 
            this.SketchPad.AllowDrop = true;
            this.SketchPad.AreaList = null;
            this.SketchPad.AutoScroll = true;
            this.SketchPad.AutoScrollMinSize = new System.Drawing.Size(578, 304);
            this.SketchPad.BackColor = System.Drawing.Color.White;
            this.SketchPad.Cursor = System.Windows.Forms.Cursors.Cross;
            this.SketchPad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SketchPad.Inking = false;
            this.SketchPad.LabelList = null;
            this.SketchPad.Location = new System.Drawing.Point(0, 0);
            this.SketchPad.Margin = new Padding(4,5,4,5);
            this.SketchPad.Name = "SketchPad";
            this.SketchPad.PhotometricsEnabled = true;
            this.SketchPad.Size = new System.Drawing.Size(982, 532);
            this.SketchPad.SymbolList = null;
            this.SketchPad.TabIndex = 2;
            this.SketchPad.WebStorageURL = "";
            this.SketchPad.ToolChanged += new Action<Tool>(SketchPad_ToolChanged);
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.changeStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 532);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(2, 0, 21, 0);
            this.statusStrip1.Size = new System.Drawing.Size(982, 30);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // changeStatusLabel
            // 
            this.changeStatusLabel.Name = "changeStatusLabel";
            this.changeStatusLabel.Size = new System.Drawing.Size(200, 25);
            this.changeStatusLabel.Text = "CHANGE STATUS LABEL";
            // 
            // Sidebar
            // 
            this.Sidebar.Controls.Add(this.Sidebar_Symbols);
            this.Sidebar.Controls.Add(this.Sidebar_Labels);
            this.Sidebar.Controls.Add(this.sideBar_Properties);
            this.Sidebar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Sidebar.ImageList = this.SidebarImages;
            this.Sidebar.Location = new System.Drawing.Point(0, 0);
            this.Sidebar.Margin = new Padding(4,5,4,5);
            this.Sidebar.Name = "Sidebar";
            this.Sidebar.SelectedIndex = 0;
            this.Sidebar.Size = new System.Drawing.Size(218, 562);
            this.Sidebar.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            this.Sidebar.TabIndex = 3;
            this.Sidebar.SelectedIndexChanged += new System.EventHandler(this.Sidebar_SelectedIndexChanged);
            // 
            // Sidebar_Symbols
            // 
            this.Sidebar_Symbols.Controls.Add(this.Symbols);
            this.Sidebar_Symbols.ImageIndex = 1;
            this.Sidebar_Symbols.Location = new System.Drawing.Point(4, 29);
            this.Sidebar_Symbols.Margin = new Padding(4,5,4,5);
            this.Sidebar_Symbols.Name = "Sidebar_Symbols";
            this.Sidebar_Symbols.Padding = new Padding(4,5,4,5);
            this.Sidebar_Symbols.Size = new System.Drawing.Size(210, 529);
            this.Sidebar_Symbols.TabIndex = 0;
            this.Sidebar_Symbols.ToolTipText = "Symbols";
            this.Sidebar_Symbols.UseVisualStyleBackColor = true;
            // 
            // Symbols
            // 
            this.Symbols.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Symbols.Location = new System.Drawing.Point(4, 5);
            this.Symbols.Margin = new Padding(4,5,4,5);
            this.Symbols.Name = "Symbols";
            this.Symbols.Size = new System.Drawing.Size(202, 519);
            this.Symbols.SketchPad = null;
            this.Symbols.TabIndex = 0;
            // 
            // Sidebar_Labels
            // 
            this.Sidebar_Labels.Controls.Add(this.Labels);
            this.Sidebar_Labels.ImageIndex = 0;
            this.Sidebar_Labels.Location = new System.Drawing.Point(4, 29);
            this.Sidebar_Labels.Margin = new Padding(4,5,4,5);
            this.Sidebar_Labels.Name = "Sidebar_Labels";
            this.Sidebar_Labels.Padding = new Padding(4,5,4,5);
            this.Sidebar_Labels.Size = new System.Drawing.Size(210, 529);
            this.Sidebar_Labels.TabIndex = 1;
            this.Sidebar_Labels.ToolTipText = "Labels";
            this.Sidebar_Labels.UseVisualStyleBackColor = true;
            // 
            // Labels
            // 
            this.Labels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Labels.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Labels.Location = new System.Drawing.Point(4, 5);
            this.Labels.Margin = new Padding(4,5,4,5);
            this.Labels.MultiSelect = false;
            this.Labels.Name = "Labels";
            this.Labels.Size = new System.Drawing.Size(202, 519);
            this.Labels.SketchPad = null;
            this.Labels.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.Labels.TabIndex = 0;
            this.Labels.UseCompatibleStateImageBehavior = false;
            this.Labels.View = System.Windows.Forms.View.List;
            // 
            // sideBar_Properties
            // 
            this.sideBar_Properties.ImageIndex = 2;
            this.sideBar_Properties.Location = new System.Drawing.Point(4, 29);
            this.sideBar_Properties.Margin = new Padding(4,5,4,5);
            this.sideBar_Properties.Name = "sideBar_Properties";
            this.sideBar_Properties.Padding = new Padding(4,5,4,5);
            this.sideBar_Properties.Size = new System.Drawing.Size(210, 529);
            this.sideBar_Properties.TabIndex = 2;
            this.sideBar_Properties.UseVisualStyleBackColor = true;
            // 
            // SidebarImages
            // 
            this.SidebarImages.Images.Add(((System.Drawing.Image)(resources.GetObject("SidebarImages.Images"))));
            this.SidebarImages.Images.Add(((System.Drawing.Image)(resources.GetObject("SidebarImages.Images1"))));
            this.SidebarImages.Images.Add(((System.Drawing.Image)(resources.GetObject("SidebarImages.Images2"))));
            this.SidebarImages.TransparentColor = System.Drawing.Color.Transparent;
            this.SidebarImages.Images.SetKeyName(0, "Labels_Small.png");
            this.SidebarImages.Images.SetKeyName(1, "Symbols_Small.png");
            this.SidebarImages.Images.SetKeyName(2, "Colors_Small.png");
            // 
            // Tools
            // 
            this.Tools.Dock = System.Windows.Forms.DockStyle.None;
            this.Tools.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.Tools.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.Tools.Items.AddRange(new ToolStripItem[] {
            this.toolStripSeparator1,
            this.Tools_Pointer,
            this.Tools_Wall,
            this.Tools_InteriorWall,
            this.Tools_Note,
            this.Tools_Circle,
            this.Tools_Rectangle,
            this.Tools_Shape,
            this.Tools_Ruler,
            this.Tools_Zoom});
            this.Tools.Location = new System.Drawing.Point(0, 3);
            this.Tools.Name = "Tools";
            this.Tools.Padding = new System.Windows.Forms.Padding(0);
            this.Tools.Size = new System.Drawing.Size(28, 287);
            this.Tools.TabIndex = 5;
            this.Tools.VisibleChanged += new System.EventHandler(this.Tools_VisibleChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(27, 6);
            // 
            // Tools_Pointer
            // 
            this.Tools_Pointer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Tools_Pointer.Image = global::PriveNex.Properties.Resources.Pointer_Small;
            this.Tools_Pointer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Tools_Pointer.Name = "Tools_Pointer";
            this.Tools_Pointer.Size = new System.Drawing.Size(27, 28);
            this.Tools_Pointer.Text = "Pointer";
            this.Tools_Pointer.ToolTipText = "Pointer Tool";
            this.Tools_Pointer.Click += new System.EventHandler(this.Tools_Pointer_Click);
            // 
            // Tools_Wall
            // 
            this.Tools_Wall.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Tools_Wall.Image = global::PriveNex.Properties.Resources.ExteriorWall_Small;
            this.Tools_Wall.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Tools_Wall.Name = "Tools_Wall";
            this.Tools_Wall.Size = new System.Drawing.Size(27, 28);
            this.Tools_Wall.Text = "Walls";
            this.Tools_Wall.ToolTipText = "Wall Tool";
            this.Tools_Wall.Click += new System.EventHandler(this.Tools_Wall_Click);
            // 
            // Tools_InteriorWall
            // 
            this.Tools_InteriorWall.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Tools_InteriorWall.Image = global::PriveNex.Properties.Resources.InteriorWall_Small;
            this.Tools_InteriorWall.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Tools_InteriorWall.Name = "Tools_InteriorWall";
            this.Tools_InteriorWall.Size = new System.Drawing.Size(27, 28);
            this.Tools_InteriorWall.Text = "Interior";
            this.Tools_InteriorWall.ToolTipText = "Interior Wall Tool";
            this.Tools_InteriorWall.Click += new System.EventHandler(this.Tools_InteriorWall_Click);
            // 
            // Tools_Note
            // 
            this.Tools_Note.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Tools_Note.Image = global::PriveNex.Properties.Resources.Note_Small;
            this.Tools_Note.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Tools_Note.Name = "Tools_Note";
            this.Tools_Note.Size = new System.Drawing.Size(27, 28);
            this.Tools_Note.Text = "Note";
            this.Tools_Note.ToolTipText = "Note Tool";
            this.Tools_Note.Click += new System.EventHandler(this.Tools_Note_Click);
            // 
            // Tools_Circle
            // 
            this.Tools_Circle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Tools_Circle.Image = global::PriveNex.Properties.Resources.Circle;
            this.Tools_Circle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Tools_Circle.Name = "Tools_Circle";
            this.Tools_Circle.Size = new System.Drawing.Size(27, 28);
            this.Tools_Circle.Text = "Shapes_Circle";
            this.Tools_Circle.ToolTipText = "Circle Tool";
            this.Tools_Circle.Click += new System.EventHandler(this.Tools_Circle_Click);
            // 
            // Tools_Rectangle
            // 
            this.Tools_Rectangle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Tools_Rectangle.Image = global::PriveNex.Properties.Resources.Square;
            this.Tools_Rectangle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Tools_Rectangle.Name = "Tools_Rectangle";
            this.Tools_Rectangle.Size = new System.Drawing.Size(27, 28);
            this.Tools_Rectangle.Text = "Shapes_Rectangle";
            this.Tools_Rectangle.ToolTipText = "Rectangle Tool";
            this.Tools_Rectangle.Click += new System.EventHandler(this.Tools_Rectangle_Click);
            // 
            // Tools_Shape
            // 
            this.Tools_Shape.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Tools_Shape.Image = global::PriveNex.Properties.Resources.Pentagon;
            this.Tools_Shape.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Tools_Shape.Name = "Tools_Shape";
            this.Tools_Shape.Size = new System.Drawing.Size(27, 28);
            this.Tools_Shape.Text = "Shapes_Pentagon";
            this.Tools_Shape.ToolTipText = "Pentagon Tool";
            this.Tools_Shape.Click += new System.EventHandler(this.Tools_Shape_Click);
            // 
            // Tools_Ruler
            // 
            this.Tools_Ruler.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Tools_Ruler.Image = global::PriveNex.Properties.Resources.Ruler_Small;
            this.Tools_Ruler.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Tools_Ruler.Name = "Tools_Ruler";
            this.Tools_Ruler.Size = new System.Drawing.Size(27, 28);
            this.Tools_Ruler.Text = "Ruler";
            this.Tools_Ruler.ToolTipText = "Ruler Tool";
            this.Tools_Ruler.Click += new System.EventHandler(this.Tools_Ruler_Click);
            // 
            // Tools_Zoom
            // 
            this.Tools_Zoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Tools_Zoom.Image = global::PriveNex.Properties.Resources.Zoom_Small;
            this.Tools_Zoom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Tools_Zoom.Name = "Tools_Zoom";
            this.Tools_Zoom.Size = new System.Drawing.Size(27, 28);
            this.Tools_Zoom.Text = "Zoom";
            this.Tools_Zoom.ToolTipText = "Zoom Tool";
            this.Tools_Zoom.Click += new System.EventHandler(this.Tools_Zoom_Click);
            // 
            // Shapes
            // 
            this.Shapes.Dock = System.Windows.Forms.DockStyle.None;
            this.Shapes.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.Shapes.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.Shapes.Items.AddRange(new ToolStripItem[] {
            this.Shapes_5,
            this.Shapes_6,
            this.Shapes_7,
            this.Shapes_8,
            this.Shapes_9,
            this.Shapes_10,
            this.Shapes_11,
            this.Shapes_12});
            this.Shapes.Location = new System.Drawing.Point(23, 3);
            this.Shapes.Name = "Shapes";
            this.Shapes.Size = new System.Drawing.Size(227, 31);
            this.Shapes.TabIndex = 6;
            this.Shapes.Visible = false;
            // 
            // Shapes_5
            // 
            this.Shapes_5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Shapes_5.Image = global::PriveNex.Properties.Resources.Shapes_Pentagon_Small;
            this.Shapes_5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Shapes_5.Name = "Shapes_5";
            this.Shapes_5.Size = new System.Drawing.Size(28, 28);
            this.Shapes_5.Text = "Shapes_5Sides";
            this.Shapes_5.ToolTipText = "5 Sides";
            this.Shapes_5.Click += new System.EventHandler(this.Shapes_5_Click);
            // 
            // Shapes_6
            // 
            this.Shapes_6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Shapes_6.Image = global::PriveNex.Properties.Resources.Shapes_6Sides_Small;
            this.Shapes_6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Shapes_6.Name = "Shapes_6";
            this.Shapes_6.Size = new System.Drawing.Size(28, 28);
            this.Shapes_6.Text = "6 Sides";
            this.Shapes_6.Click += new System.EventHandler(this.Shapes_6_Click);
            // 
            // Shapes_7
            // 
            this.Shapes_7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Shapes_7.Image = global::PriveNex.Properties.Resources.Shapes_7Sides_Small;
            this.Shapes_7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Shapes_7.Name = "Shapes_7";
            this.Shapes_7.Size = new System.Drawing.Size(28, 28);
            this.Shapes_7.Text = "7 Sides";
            this.Shapes_7.Click += new System.EventHandler(this.Shapes_7_Click);
            // 
            // Shapes_8
            // 
            this.Shapes_8.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Shapes_8.Image = global::PriveNex.Properties.Resources.Shapes_8Sides_Small;
            this.Shapes_8.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Shapes_8.Name = "Shapes_8";
            this.Shapes_8.Size = new System.Drawing.Size(28, 28);
            this.Shapes_8.Text = "8 Sides";
            this.Shapes_8.Click += new System.EventHandler(this.Shapes_8_Click);
            // 
            // Shapes_9
            // 
            this.Shapes_9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Shapes_9.Image = global::PriveNex.Properties.Resources.Shapes_9Sides_Small;
            this.Shapes_9.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Shapes_9.Name = "Shapes_9";
            this.Shapes_9.Size = new System.Drawing.Size(28, 28);
            this.Shapes_9.Text = "9 Sides";
            this.Shapes_9.Click += new System.EventHandler(this.Shapes_9_Click);
            // 
            // Shapes_10
            // 
            this.Shapes_10.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Shapes_10.Image = global::PriveNex.Properties.Resources.Shapes_10Sides_Small;
            this.Shapes_10.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Shapes_10.Name = "Shapes_10";
            this.Shapes_10.Size = new System.Drawing.Size(28, 28);
            this.Shapes_10.Text = "Shapes_10Sides";
            this.Shapes_10.ToolTipText = "10 Sides";
            this.Shapes_10.Click += new System.EventHandler(this.Shapes_10_Click);
            // 
            // Shapes_11
            // 
            this.Shapes_11.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Shapes_11.Image = global::PriveNex.Properties.Resources.Shapes_11Sides_Small;
            this.Shapes_11.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Shapes_11.Name = "Shapes_11";
            this.Shapes_11.Size = new System.Drawing.Size(28, 28);
            this.Shapes_11.Text = "11 Sides";
            this.Shapes_11.Click += new System.EventHandler(this.Shapes_11_Click);
            // 
            // Shapes_12
            // 
            this.Shapes_12.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Shapes_12.Image = global::PriveNex.Properties.Resources.Shapes_12Sides_Small;
            this.Shapes_12.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Shapes_12.Name = "Shapes_12";
            this.Shapes_12.Size = new System.Drawing.Size(28, 28);
            this.Shapes_12.Text = "12 Sides";
            this.Shapes_12.Click += new System.EventHandler(this.Shapes_12_Click);
            // 
            // MainMenu
            // 
            this.MainMenu.Dock = System.Windows.Forms.DockStyle.None;
            this.MainMenu.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.MainMenu.Items.AddRange(new ToolStripItem[] {
            this.MainMenu_File,
            this.MainMenu_Edit,
            this.MainMenu_View,
            this.MainMenu_Insert,
            this.MainMenu_Format,
            this.MainMenu_Tools,
            this.MainMenu_Toolbars,
            this.MainMenu_Help});
            this.MainMenu.Location = new System.Drawing.Point(0, 126);
            this.MainMenu.Name = "MainMenu";
            this.MainMenu.Size = new System.Drawing.Size(1234, 33);
            this.MainMenu.TabIndex = 0;
            this.MainMenu.Text = "Main Menu";
            // 
            // MainMenu_File
            // 
            this.MainMenu_File.DropDownItems.AddRange(new ToolStripItem[] {
            this.MainMenu_File_New,
            this.MainMenu_File_Open,
            this.MainMenu_File_Split1,
            this.MainMenu_File_Save,
            this.MainMenu_File_SaveAs,
            this.MainMenu_File_SaveImage,
            this.MainMenu_File_Split2,
            this.MainMenu_File_CopySketchToClipboard,
            this.MainMenu_File_Split3,
            this.MainMenu_File_Print});
            this.MainMenu_File.Name = "MainMenu_File";
            this.MainMenu_File.Size = new System.Drawing.Size(50, 29);
            this.MainMenu_File.Text = "File";
            // 
            // MainMenu_File_New
            // 
            this.MainMenu_File_New.Image = global::PriveNex.Properties.Resources.New_Small;
            this.MainMenu_File_New.Name = "MainMenu_File_New";
            this.MainMenu_File_New.Size = new System.Drawing.Size(300, 30);
            this.MainMenu_File_New.Text = "New";
            this.MainMenu_File_New.Click += new System.EventHandler(this.MainMenu_File_New_Click);
            // 
            // MainMenu_File_Open
            // 
            this.MainMenu_File_Open.Image = global::PriveNex.Properties.Resources.Open_Small;
            this.MainMenu_File_Open.Name = "MainMenu_File_Open";
            this.MainMenu_File_Open.Size = new System.Drawing.Size(300, 30);
            this.MainMenu_File_Open.Text = "Open";
            this.MainMenu_File_Open.Click += new System.EventHandler(this.MainMenu_File_Open_Click);
            // 
            // MainMenu_File_Split1
            // 
            this.MainMenu_File_Split1.Name = "MainMenu_File_Split1";
            this.MainMenu_File_Split1.Size = new System.Drawing.Size(297, 6);
            // 
            // MainMenu_File_Save
            // 
            this.MainMenu_File_Save.Image = global::PriveNex.Properties.Resources.Save_Small;
            this.MainMenu_File_Save.Name = "MainMenu_File_Save";
            this.MainMenu_File_Save.Size = new System.Drawing.Size(300, 30);
            this.MainMenu_File_Save.Text = "Save";
            this.MainMenu_File_Save.Click += new System.EventHandler(this.MainMenu_File_Save_Click);
            // 
            // MainMenu_File_SaveAs
            // 
            this.MainMenu_File_SaveAs.Image = global::PriveNex.Properties.Resources.SaveAs_Small;
            this.MainMenu_File_SaveAs.Name = "MainMenu_File_SaveAs";
            this.MainMenu_File_SaveAs.Size = new System.Drawing.Size(300, 30);
            this.MainMenu_File_SaveAs.Text = "Save As...";
            this.MainMenu_File_SaveAs.Click += new System.EventHandler(this.MainMenu_File_SaveAs_Click);
            // 
            // MainMenu_File_SaveImage
            // 
            this.MainMenu_File_SaveImage.Name = "MainMenu_File_SaveImage";
            this.MainMenu_File_SaveImage.Size = new System.Drawing.Size(300, 30);
            this.MainMenu_File_SaveImage.Text = "Save Image...";
            this.MainMenu_File_SaveImage.Click += new System.EventHandler(this.MainMenu_File_SaveImage_Click);
            // 
            // MainMenu_File_Split2
            // 
            this.MainMenu_File_Split2.Name = "MainMenu_File_Split2";
            this.MainMenu_File_Split2.Size = new System.Drawing.Size(297, 6);
            // 
            // MainMenu_File_CopySketchToClipboard
            // 
            this.MainMenu_File_CopySketchToClipboard.Name = "MainMenu_File_CopySketchToClipboard";
            this.MainMenu_File_CopySketchToClipboard.Size = new System.Drawing.Size(300, 30);
            this.MainMenu_File_CopySketchToClipboard.Text = "Copy Sketch to Clipboard";
            this.MainMenu_File_CopySketchToClipboard.Click += new System.EventHandler(this.MainMenu_File_CopySketchToClipboard_Click);
            // 
            // MainMenu_File_Split3
            // 
            this.MainMenu_File_Split3.Name = "MainMenu_File_Split3";
            this.MainMenu_File_Split3.Size = new System.Drawing.Size(297, 6);
            // 
            // MainMenu_File_Print
            // 
            this.MainMenu_File_Print.DropDownItems.AddRange(new ToolStripItem[] {
            this.MainMenu_File_Print_PrintPreview,
            this.MainMenu_File_Print_PageSetup,
            this.MainMenu_File_Print_Split1,
            this.MainMenu_File_Print_IncludeAreaBreakdown,
            this.MainMenu_File_Print_IncludeAreaSummary});
            this.MainMenu_File_Print.Name = "MainMenu_File_Print";
            this.MainMenu_File_Print.Size = new System.Drawing.Size(300, 30);
            this.MainMenu_File_Print.Text = "Print";
            this.MainMenu_File_Print.Click += new System.EventHandler(this.MainMenu_File_Print_Click);
            // 
            // MainMenu_File_Print_PrintPreview
            // 
            this.MainMenu_File_Print_PrintPreview.Name = "MainMenu_File_Print_PrintPreview";
            this.MainMenu_File_Print_PrintPreview.Size = new System.Drawing.Size(287, 30);
            this.MainMenu_File_Print_PrintPreview.Text = "Print Preview";
            this.MainMenu_File_Print_PrintPreview.Click += new System.EventHandler(this.MainMenu_File_Print_PrintPreview_Click);
            // 
            // MainMenu_File_Print_PageSetup
            // 
            this.MainMenu_File_Print_PageSetup.Name = "MainMenu_File_Print_PageSetup";
            this.MainMenu_File_Print_PageSetup.Size = new System.Drawing.Size(287, 30);
            this.MainMenu_File_Print_PageSetup.Text = "Page Setup";
            this.MainMenu_File_Print_PageSetup.Click += new System.EventHandler(this.MainMenu_File_Print_PageSetup_Click);
            // 
            // MainMenu_File_Print_Split1
            // 
            this.MainMenu_File_Print_Split1.Name = "MainMenu_File_Print_Split1";
            this.MainMenu_File_Print_Split1.Size = new System.Drawing.Size(284, 6);
            // 
            // MainMenu_File_Print_IncludeAreaBreakdown
            // 
            this.MainMenu_File_Print_IncludeAreaBreakdown.Name = "MainMenu_File_Print_IncludeAreaBreakdown";
            this.MainMenu_File_Print_IncludeAreaBreakdown.Size = new System.Drawing.Size(287, 30);
            this.MainMenu_File_Print_IncludeAreaBreakdown.Text = "Include Area Breakdown";
            this.MainMenu_File_Print_IncludeAreaBreakdown.Click += new System.EventHandler(this.MainMenu_File_Print_IncludeAreaBreakdown_Click);
            // 
            // MainMenu_File_Print_IncludeAreaSummary
            // 
            this.MainMenu_File_Print_IncludeAreaSummary.Name = "MainMenu_File_Print_IncludeAreaSummary";
            this.MainMenu_File_Print_IncludeAreaSummary.Size = new System.Drawing.Size(287, 30);
            this.MainMenu_File_Print_IncludeAreaSummary.Text = "Include Area Summary";
            this.MainMenu_File_Print_IncludeAreaSummary.Click += new System.EventHandler(this.MainMenu_File_Print_IncludeAreaSummary_Click);
            // 
            // MainMenu_Edit
            // 
            this.MainMenu_Edit.DropDownItems.AddRange(new ToolStripItem[] {
            this.MainMenu_Edit_Undo,
            this.MainMenu_Edit_Redo,
            this.MainMenu_Edit_Split1,
            this.MainMenu_Edit_Cut,
            this.MainMenu_Edit_Copy,
            this.MainMenu_Edit_Paste,
            this.MainMenu_Edit_Delete,
            this.MainMenu_Edit_Split2,
            this.MainMenu_Edit_Select,
            this.MainMenu_Edit_Split3,
            this.MainMenu_Edit_SubjectInfo});
            this.MainMenu_Edit.Name = "MainMenu_Edit";
            this.MainMenu_Edit.Size = new System.Drawing.Size(54, 29);
            this.MainMenu_Edit.Text = "Edit";
            // 
            // MainMenu_Edit_Undo
            // 
            this.MainMenu_Edit_Undo.Image = global::PriveNex.Properties.Resources.Undo_Small;
            this.MainMenu_Edit_Undo.Name = "MainMenu_Edit_Undo";
            this.MainMenu_Edit_Undo.ShortcutKeys = ((Keys)((Keys.Control | Keys.Z)));
            this.MainMenu_Edit_Undo.Size = new System.Drawing.Size(201, 30);
            this.MainMenu_Edit_Undo.Text = "Undo";
            this.MainMenu_Edit_Undo.Click += new System.EventHandler(this.MainMenu_Edit_Undo_Click);
            // 
            // MainMenu_Edit_Redo
            // 
            this.MainMenu_Edit_Redo.Image = global::PriveNex.Properties.Resources.Redo_Small;
            this.MainMenu_Edit_Redo.Name = "MainMenu_Edit_Redo";
            this.MainMenu_Edit_Redo.ShortcutKeys = ((Keys)((Keys.Control | Keys.Y)));
            this.MainMenu_Edit_Redo.Size = new System.Drawing.Size(201, 30);
            this.MainMenu_Edit_Redo.Text = "Redo";
            this.MainMenu_Edit_Redo.Click += new System.EventHandler(this.MainMenu_Edit_Redo_Click);
            // 
            // MainMenu_Edit_Split1
            // 
            this.MainMenu_Edit_Split1.Name = "MainMenu_Edit_Split1";
            this.MainMenu_Edit_Split1.Size = new System.Drawing.Size(198, 6);
            // 
            // MainMenu_Edit_Cut
            // 
            this.MainMenu_Edit_Cut.Image = global::PriveNex.Properties.Resources.Cut_Small;
            this.MainMenu_Edit_Cut.Name = "MainMenu_Edit_Cut";
            this.MainMenu_Edit_Cut.ShortcutKeys = ((Keys)((Keys.Control | Keys.X)));
            this.MainMenu_Edit_Cut.Size = new System.Drawing.Size(201, 30);
            this.MainMenu_Edit_Cut.Text = "Cut";
            this.MainMenu_Edit_Cut.Click += new System.EventHandler(this.MainMenu_Edit_Cut_Click);
            // 
            // MainMenu_Edit_Copy
            // 
            this.MainMenu_Edit_Copy.Image = global::PriveNex.Properties.Resources.Copy_Small;
            this.MainMenu_Edit_Copy.Name = "MainMenu_Edit_Copy";
            this.MainMenu_Edit_Copy.ShortcutKeys = ((Keys)((Keys.Control | Keys.C)));
            this.MainMenu_Edit_Copy.Size = new System.Drawing.Size(201, 30);
            this.MainMenu_Edit_Copy.Text = "Copy";
            this.MainMenu_Edit_Copy.Click += new System.EventHandler(this.MainMenu_Edit_Copy_Click);
            // 
            // MainMenu_Edit_Paste
            // 
            this.MainMenu_Edit_Paste.Image = global::PriveNex.Properties.Resources.Paste_Small;
            this.MainMenu_Edit_Paste.Name = "MainMenu_Edit_Paste";
            this.MainMenu_Edit_Paste.ShortcutKeys = ((Keys)((Keys.Control | Keys.V)));
            this.MainMenu_Edit_Paste.Size = new System.Drawing.Size(201, 30);
            this.MainMenu_Edit_Paste.Text = "Paste";
            this.MainMenu_Edit_Paste.Click += new System.EventHandler(this.MainMenu_Edit_Paste_Click);
            // 
            // MainMenu_Edit_Delete
            // 
            this.MainMenu_Edit_Delete.Image = global::PriveNex.Properties.Resources.Delete_Small;
            this.MainMenu_Edit_Delete.Name = "MainMenu_Edit_Delete";
            this.MainMenu_Edit_Delete.Size = new System.Drawing.Size(201, 30);
            this.MainMenu_Edit_Delete.Text = "Delete";
            this.MainMenu_Edit_Delete.Click += new System.EventHandler(this.MainMenu_Edit_Delete_Click);
            // 
            // MainMenu_Edit_Split2
            // 
            this.MainMenu_Edit_Split2.Name = "MainMenu_Edit_Split2";
            this.MainMenu_Edit_Split2.Size = new System.Drawing.Size(198, 6);
            // 
            // MainMenu_Edit_Select
            // 
            this.MainMenu_Edit_Select.DropDownItems.AddRange(new ToolStripItem[] {
            this.MainMenu_Edit_Select_All,
            this.MainMenu_Edit_Select_Lines,
            this.MainMenu_Edit_Select_Areas,
            this.MainMenu_Edit_Select_AreaLabels,
            this.MainMenu_Edit_Select_WallDimensionLabels});
            this.MainMenu_Edit_Select.Name = "MainMenu_Edit_Select";
            this.MainMenu_Edit_Select.Size = new System.Drawing.Size(201, 30);
            this.MainMenu_Edit_Select.Text = "Select";
            // 
            // MainMenu_Edit_Select_All
            // 
            this.MainMenu_Edit_Select_All.Name = "MainMenu_Edit_Select_All";
            this.MainMenu_Edit_Select_All.Size = new System.Drawing.Size(273, 30);
            this.MainMenu_Edit_Select_All.Text = "All";
            this.MainMenu_Edit_Select_All.Click += new System.EventHandler(this.MainMenu_Edit_Select_All_Click);
            // 
            // MainMenu_Edit_Select_Lines
            // 
            this.MainMenu_Edit_Select_Lines.Name = "MainMenu_Edit_Select_Lines";
            this.MainMenu_Edit_Select_Lines.Size = new System.Drawing.Size(273, 30);
            this.MainMenu_Edit_Select_Lines.Text = "Lines";
            this.MainMenu_Edit_Select_Lines.Click += new System.EventHandler(this.MainMenu_Edit_Select_Lines_Click);
            // 
            // MainMenu_Edit_Select_Areas
            // 
            this.MainMenu_Edit_Select_Areas.Name = "MainMenu_Edit_Select_Areas";
            this.MainMenu_Edit_Select_Areas.Size = new System.Drawing.Size(273, 30);
            this.MainMenu_Edit_Select_Areas.Text = "Areas";
            this.MainMenu_Edit_Select_Areas.Click += new System.EventHandler(this.MainMenu_Edit_Select_Areas_Click);
            // 
            // MainMenu_Edit_Select_AreaLabels
            // 
            this.MainMenu_Edit_Select_AreaLabels.Name = "MainMenu_Edit_Select_AreaLabels";
            this.MainMenu_Edit_Select_AreaLabels.Size = new System.Drawing.Size(273, 30);
            this.MainMenu_Edit_Select_AreaLabels.Text = "Area Labels";
            this.MainMenu_Edit_Select_AreaLabels.Click += new System.EventHandler(this.MainMenu_Edit_Select_AreaLabels_Click);
            // 
            // MainMenu_Edit_Select_WallDimensionLabels
            // 
            this.MainMenu_Edit_Select_WallDimensionLabels.Name = "MainMenu_Edit_Select_WallDimensionLabels";
            this.MainMenu_Edit_Select_WallDimensionLabels.Size = new System.Drawing.Size(273, 30);
            this.MainMenu_Edit_Select_WallDimensionLabels.Text = "Wall Dimension Labels";
            this.MainMenu_Edit_Select_WallDimensionLabels.Click += new System.EventHandler(this.MainMenu_Edit_Select_WallDimensionLabels_Click);
            // 
            // MainMenu_Edit_Split3
            // 
            this.MainMenu_Edit_Split3.Name = "MainMenu_Edit_Split3";
            this.MainMenu_Edit_Split3.Size = new System.Drawing.Size(198, 6);
            // 
            // MainMenu_Edit_SubjectInfo
            // 
            this.MainMenu_Edit_SubjectInfo.Image = global::PriveNex.Properties.Resources.SubjectInfo_Small;
            this.MainMenu_Edit_SubjectInfo.Name = "MainMenu_Edit_SubjectInfo";
            this.MainMenu_Edit_SubjectInfo.Size = new System.Drawing.Size(201, 30);
            this.MainMenu_Edit_SubjectInfo.Text = "Subject Info";
            this.MainMenu_Edit_SubjectInfo.Click += new System.EventHandler(this.MainMenu_Edit_SubjectInfo_Click);
            // 
            // MainMenu_View
            // 
            this.MainMenu_View.DropDownItems.AddRange(new ToolStripItem[] {
            this.MainMenu_View_Grid,
            this.MainMenu_View_Shading,
            this.MainMenu_View_Split2,
            this.MainMenu_View_CenterAndFit,
            this.toolStripMenuItem1,
            this.MainMenu_View_AreaBreakdown});
            this.MainMenu_View.Name = "MainMenu_View";
            this.MainMenu_View.Size = new System.Drawing.Size(61, 29);
            this.MainMenu_View.Text = "View";
            // 
            // MainMenu_View_Grid
            // 
            this.MainMenu_View_Grid.Checked = true;
            this.MainMenu_View_Grid.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MainMenu_View_Grid.Image = global::PriveNex.Properties.Resources.Grid_Small;
            this.MainMenu_View_Grid.Name = "MainMenu_View_Grid";
            this.MainMenu_View_Grid.Size = new System.Drawing.Size(225, 30);
            this.MainMenu_View_Grid.Text = "Grid";
            this.MainMenu_View_Grid.Click += new System.EventHandler(this.MainMenu_View_Grid_Click);
            // 
            // MainMenu_View_Shading
            // 
            this.MainMenu_View_Shading.Checked = true;
            this.MainMenu_View_Shading.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MainMenu_View_Shading.Image = global::PriveNex.Properties.Resources.Shading_Small;
            this.MainMenu_View_Shading.Name = "MainMenu_View_Shading";
            this.MainMenu_View_Shading.Size = new System.Drawing.Size(225, 30);
            this.MainMenu_View_Shading.Text = "Shading";
            this.MainMenu_View_Shading.Click += new System.EventHandler(this.MainMenu_View_Shading_Click);
            // 
            // MainMenu_View_Split2
            // 
            this.MainMenu_View_Split2.Name = "MainMenu_View_Split2";
            this.MainMenu_View_Split2.Size = new System.Drawing.Size(222, 6);
            // 
            // MainMenu_View_CenterAndFit
            // 
            this.MainMenu_View_CenterAndFit.Image = global::PriveNex.Properties.Resources.CenterAndFit_Small;
            this.MainMenu_View_CenterAndFit.Name = "MainMenu_View_CenterAndFit";
            this.MainMenu_View_CenterAndFit.Size = new System.Drawing.Size(225, 30);
            this.MainMenu_View_CenterAndFit.Text = "Center && Fit";
            this.MainMenu_View_CenterAndFit.Click += new System.EventHandler(this.MainMenu_View_CenterAndFit_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(222, 6);
            // 
            // MainMenu_View_AreaBreakdown
            // 
            this.MainMenu_View_AreaBreakdown.Image = global::PriveNex.Properties.Resources.AreaBreakdown_Small;
            this.MainMenu_View_AreaBreakdown.Name = "MainMenu_View_AreaBreakdown";
            this.MainMenu_View_AreaBreakdown.Size = new System.Drawing.Size(225, 30);
            this.MainMenu_View_AreaBreakdown.Text = "Area Breakdown";
            this.MainMenu_View_AreaBreakdown.Click += new System.EventHandler(this.MainMenu_View_AreaBreakdown_Click);
            // 
            // MainMenu_Insert
            // 
            this.MainMenu_Insert.DropDownItems.AddRange(new ToolStripItem[] {
            this.MainMenu_Insert_Image});
            this.MainMenu_Insert.Name = "MainMenu_Insert";
            this.MainMenu_Insert.Size = new System.Drawing.Size(68, 29);
            this.MainMenu_Insert.Text = "Insert";
            // 
            // MainMenu_Insert_Image
            // 
            this.MainMenu_Insert_Image.Image = global::PriveNex.Properties.Resources.InsertImage_Small;
            this.MainMenu_Insert_Image.Name = "MainMenu_Insert_Image";
            this.MainMenu_Insert_Image.Size = new System.Drawing.Size(144, 30);
            this.MainMenu_Insert_Image.Text = "Photo";
            this.MainMenu_Insert_Image.Click += new System.EventHandler(this.MainMenu_Insert_Image_Click);
            // 
            // MainMenu_Format
            // 
            this.MainMenu_Format.DropDownItems.AddRange(new ToolStripItem[] {
            this.MainMenu_Format_Font,
            this.MainMenu_Format_Split1,
            this.MainMenu_Format_TextColor,
            this.MainMenu_Format_Split2,
            this.MainMenu_Format_Bold,
            this.MainMenu_Format_Italics,
            this.MainMenu_Format_Underline});
            this.MainMenu_Format.Name = "MainMenu_Format";
            this.MainMenu_Format.Size = new System.Drawing.Size(81, 29);
            this.MainMenu_Format.Text = "Format";
            // 
            // MainMenu_Format_Font
            // 
            this.MainMenu_Format_Font.Image = global::PriveNex.Properties.Resources.Formatting_Small;
            this.MainMenu_Format_Font.Name = "MainMenu_Format_Font";
            this.MainMenu_Format_Font.Size = new System.Drawing.Size(174, 30);
            this.MainMenu_Format_Font.Text = "Font";
            // 
            // MainMenu_Format_Split1
            // 
            this.MainMenu_Format_Split1.Name = "MainMenu_Format_Split1";
            this.MainMenu_Format_Split1.Size = new System.Drawing.Size(171, 6);
            // 
            // MainMenu_Format_TextColor
            // 
            this.MainMenu_Format_TextColor.Image = global::PriveNex.Properties.Resources.TextColor_Small;
            this.MainMenu_Format_TextColor.Name = "MainMenu_Format_TextColor";
            this.MainMenu_Format_TextColor.Size = new System.Drawing.Size(174, 30);
            this.MainMenu_Format_TextColor.Text = "Text Color";
            this.MainMenu_Format_TextColor.Click += new System.EventHandler(this.Formatting_Color_Click);
            // 
            // MainMenu_Format_Split2
            // 
            this.MainMenu_Format_Split2.Name = "MainMenu_Format_Split2";
            this.MainMenu_Format_Split2.Size = new System.Drawing.Size(171, 6);
            // 
            // MainMenu_Format_Bold
            // 
            this.MainMenu_Format_Bold.Image = global::PriveNex.Properties.Resources.Bold_Small;
            this.MainMenu_Format_Bold.Name = "MainMenu_Format_Bold";
            this.MainMenu_Format_Bold.Size = new System.Drawing.Size(174, 30);
            this.MainMenu_Format_Bold.Text = "Bold";
            this.MainMenu_Format_Bold.Click += new System.EventHandler(this.Formatting_Bold_Click);
            // 
            // MainMenu_Format_Italics
            // 
            this.MainMenu_Format_Italics.Image = global::PriveNex.Properties.Resources.Italics_Small;
            this.MainMenu_Format_Italics.Name = "MainMenu_Format_Italics";
            this.MainMenu_Format_Italics.Size = new System.Drawing.Size(174, 30);
            this.MainMenu_Format_Italics.Text = "Italics";
            this.MainMenu_Format_Italics.Click += new System.EventHandler(this.Formatting_Italics_Click);
            // 
            // MainMenu_Format_Underline
            // 
            this.MainMenu_Format_Underline.Image = global::PriveNex.Properties.Resources.Underline_Small;
            this.MainMenu_Format_Underline.Name = "MainMenu_Format_Underline";
            this.MainMenu_Format_Underline.Size = new System.Drawing.Size(174, 30);
            this.MainMenu_Format_Underline.Text = "Underline";
            this.MainMenu_Format_Underline.Click += new System.EventHandler(this.Formatting_Underline_Click);
            // 
            // MainMenu_Tools
            // 
            this.MainMenu_Tools.DropDownItems.AddRange(new ToolStripItem[] {
            this.MainMenu_Tools_Pointer,
            this.MainMenu_Tools_Wall,
            this.interiorWallToolStripMenuItem,
            this.MainMenu_Tools_Note,
            this.circleToolStripMenuItem,
            this.rectangleToolStripMenuItem,
            this.MainMenu_Tools_Shape,
            this.rulerToolStripMenuItem,
            this.zoomToolStripMenuItem});
            this.MainMenu_Tools.Name = "MainMenu_Tools";
            this.MainMenu_Tools.Size = new System.Drawing.Size(65, 29);
            this.MainMenu_Tools.Text = "Tools";
            // 
            // MainMenu_Tools_Pointer
            // 
            this.MainMenu_Tools_Pointer.Image = global::PriveNex.Properties.Resources.Pointer_Small;
            this.MainMenu_Tools_Pointer.Name = "MainMenu_Tools_Pointer";
            this.MainMenu_Tools_Pointer.Size = new System.Drawing.Size(191, 30);
            this.MainMenu_Tools_Pointer.Text = "Pointer";
            this.MainMenu_Tools_Pointer.Click += new System.EventHandler(this.MainMenu_Tools_Pointer_Click);
            // 
            // MainMenu_Tools_Wall
            // 
            this.MainMenu_Tools_Wall.Image = global::PriveNex.Properties.Resources.ExteriorWall_Small;
            this.MainMenu_Tools_Wall.Name = "MainMenu_Tools_Wall";
            this.MainMenu_Tools_Wall.Size = new System.Drawing.Size(191, 30);
            this.MainMenu_Tools_Wall.Text = "Wall";
            this.MainMenu_Tools_Wall.Click += new System.EventHandler(this.MainMenu_Tools_Wall_Click);
            // 
            // interiorWallToolStripMenuItem
            // 
            this.interiorWallToolStripMenuItem.Name = "interiorWallToolStripMenuItem";
            this.interiorWallToolStripMenuItem.Size = new System.Drawing.Size(191, 30);
            this.interiorWallToolStripMenuItem.Text = "Interior Wall";
            this.interiorWallToolStripMenuItem.Click += new System.EventHandler(this.interiorWallToolStripMenuItem_Click);
            // 
            // MainMenu_Tools_Note
            // 
            this.MainMenu_Tools_Note.Image = global::PriveNex.Properties.Resources.Note_Small;
            this.MainMenu_Tools_Note.Name = "MainMenu_Tools_Note";
            this.MainMenu_Tools_Note.Size = new System.Drawing.Size(191, 30);
            this.MainMenu_Tools_Note.Text = "Note";
            this.MainMenu_Tools_Note.Click += new System.EventHandler(this.MainMenu_Tools_Note_Click);
            // 
            // circleToolStripMenuItem
            // 
            this.circleToolStripMenuItem.Image = global::PriveNex.Properties.Resources.Circle;
            this.circleToolStripMenuItem.Name = "circleToolStripMenuItem";
            this.circleToolStripMenuItem.Size = new System.Drawing.Size(191, 30);
            this.circleToolStripMenuItem.Text = "Circle";
            this.circleToolStripMenuItem.Click += new System.EventHandler(this.Tools_Circle_Click);
            // 
            // rectangleToolStripMenuItem
            // 
            this.rectangleToolStripMenuItem.Image = global::PriveNex.Properties.Resources.Square;
            this.rectangleToolStripMenuItem.Name = "rectangleToolStripMenuItem";
            this.rectangleToolStripMenuItem.Size = new System.Drawing.Size(191, 30);
            this.rectangleToolStripMenuItem.Text = "Rectangle";
            this.rectangleToolStripMenuItem.Click += new System.EventHandler(this.Tools_Rectangle_Click);
            // 
            // MainMenu_Tools_Shape
            // 
            this.MainMenu_Tools_Shape.Image = global::PriveNex.Properties.Resources.Pentagon;
            this.MainMenu_Tools_Shape.Name = "MainMenu_Tools_Shape";
            this.MainMenu_Tools_Shape.Size = new System.Drawing.Size(191, 30);
            this.MainMenu_Tools_Shape.Text = "Shape";
            this.MainMenu_Tools_Shape.Click += new System.EventHandler(this.MainMenu_Tools_Shape_Click);
            // 
            // rulerToolStripMenuItem
            // 
            this.rulerToolStripMenuItem.Image = global::PriveNex.Properties.Resources.Ruler_Small;
            this.rulerToolStripMenuItem.Name = "rulerToolStripMenuItem";
            this.rulerToolStripMenuItem.Size = new System.Drawing.Size(191, 30);
            this.rulerToolStripMenuItem.Text = "Ruler";
            this.rulerToolStripMenuItem.Click += new System.EventHandler(this.Tools_Ruler_Click);
            // 
            // zoomToolStripMenuItem
            // 
            this.zoomToolStripMenuItem.Image = global::PriveNex.Properties.Resources.Zoom_Small;
            this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
            this.zoomToolStripMenuItem.Size = new System.Drawing.Size(191, 30);
            this.zoomToolStripMenuItem.Text = "Zoom";
            this.zoomToolStripMenuItem.Click += new System.EventHandler(this.Tools_Zoom_Click);
            // 
            // MainMenu_Toolbars
            // 
            this.MainMenu_Toolbars.DropDownItems.AddRange(new ToolStripItem[] {
            this.MainMenu_Toolbars_MainMenu,
            this.MainMenu_Toolbars_Split1,
            this.MainMenu_Toolbars_Files,
            this.MainMenu_Toolbars_Printing,
            this.MainMenu_Toolbars_Editing,
            this.MainMenu_Toolbars_Settings,
            this.MainMenu_Toolbars_Help,
            this.MainMenu_Toolbars_Split2,
            this.MainMenu_Toolbars_Tools,
            this.MainMenu_Toolbars_Formatting,
            this.MainMenu_Toolbars_Split3,
            this.MainMenu_Toolbars_StatusBar,
            this.MainMenu_Toolbars_Split4,
            this.MainMenu_Toolbars_Symbols,
            this.MainMenu_Toolbars_Labels,
            this.MainMenu_Toolbars_Colors});
            this.MainMenu_Toolbars.Name = "MainMenu_Toolbars";
            this.MainMenu_Toolbars.Size = new System.Drawing.Size(91, 29);
            this.MainMenu_Toolbars.Text = "Toolbars";
            // 
            // MainMenu_Toolbars_MainMenu
            // 
            this.MainMenu_Toolbars_MainMenu.Checked = true;
            this.MainMenu_Toolbars_MainMenu.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MainMenu_Toolbars_MainMenu.Enabled = false;
            this.MainMenu_Toolbars_MainMenu.Name = "MainMenu_Toolbars_MainMenu";
            this.MainMenu_Toolbars_MainMenu.Size = new System.Drawing.Size(185, 30);
            this.MainMenu_Toolbars_MainMenu.Text = "Main Menu";
            // 
            // MainMenu_Toolbars_Split1
            // 
            this.MainMenu_Toolbars_Split1.Name = "MainMenu_Toolbars_Split1";
            this.MainMenu_Toolbars_Split1.Size = new System.Drawing.Size(182, 6);
            // 
            // MainMenu_Toolbars_Files
            // 
            this.MainMenu_Toolbars_Files.Checked = true;
            this.MainMenu_Toolbars_Files.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MainMenu_Toolbars_Files.Name = "MainMenu_Toolbars_Files";
            this.MainMenu_Toolbars_Files.Size = new System.Drawing.Size(185, 30);
            this.MainMenu_Toolbars_Files.Text = "Files";
            this.MainMenu_Toolbars_Files.Click += new System.EventHandler(this.MainMenu_Toolbars_Files_Click);
            // 
            // MainMenu_Toolbars_Printing
            // 
            this.MainMenu_Toolbars_Printing.Checked = true;
            this.MainMenu_Toolbars_Printing.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MainMenu_Toolbars_Printing.Name = "MainMenu_Toolbars_Printing";
            this.MainMenu_Toolbars_Printing.Size = new System.Drawing.Size(185, 30);
            this.MainMenu_Toolbars_Printing.Text = "Printing";
            this.MainMenu_Toolbars_Printing.Click += new System.EventHandler(this.MainMenu_Toolbars_Printing_Click);
            // 
            // MainMenu_Toolbars_Editing
            // 
            this.MainMenu_Toolbars_Editing.Checked = true;
            this.MainMenu_Toolbars_Editing.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MainMenu_Toolbars_Editing.Name = "MainMenu_Toolbars_Editing";
            this.MainMenu_Toolbars_Editing.Size = new System.Drawing.Size(185, 30);
            this.MainMenu_Toolbars_Editing.Text = "Editing";
            this.MainMenu_Toolbars_Editing.Click += new System.EventHandler(this.MainMenu_Toolbars_Editing_Click);
            // 
            // MainMenu_Toolbars_Settings
            // 
            this.MainMenu_Toolbars_Settings.Checked = true;
            this.MainMenu_Toolbars_Settings.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MainMenu_Toolbars_Settings.Name = "MainMenu_Toolbars_Settings";
            this.MainMenu_Toolbars_Settings.Size = new System.Drawing.Size(185, 30);
            this.MainMenu_Toolbars_Settings.Text = "Settings";
            this.MainMenu_Toolbars_Settings.Click += new System.EventHandler(this.MainMenu_Toolbars_Settings_Click);
            // 
            // MainMenu_Toolbars_Help
            // 
            this.MainMenu_Toolbars_Help.Checked = true;
            this.MainMenu_Toolbars_Help.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MainMenu_Toolbars_Help.Name = "MainMenu_Toolbars_Help";
            this.MainMenu_Toolbars_Help.Size = new System.Drawing.Size(185, 30);
            this.MainMenu_Toolbars_Help.Text = "Help";
            this.MainMenu_Toolbars_Help.Click += new System.EventHandler(this.MainMenu_Toolbars_Help_Click);
            // 
            // MainMenu_Toolbars_Split2
            // 
            this.MainMenu_Toolbars_Split2.Name = "MainMenu_Toolbars_Split2";
            this.MainMenu_Toolbars_Split2.Size = new System.Drawing.Size(182, 6);
            // 
            // MainMenu_Toolbars_Tools
            // 
            this.MainMenu_Toolbars_Tools.Checked = true;
            this.MainMenu_Toolbars_Tools.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MainMenu_Toolbars_Tools.Name = "MainMenu_Toolbars_Tools";
            this.MainMenu_Toolbars_Tools.Size = new System.Drawing.Size(185, 30);
            this.MainMenu_Toolbars_Tools.Text = "Tools";
            this.MainMenu_Toolbars_Tools.Click += new System.EventHandler(this.MainMenu_Toolbars_Tools_Click);
            // 
            // MainMenu_Toolbars_Formatting
            // 
            this.MainMenu_Toolbars_Formatting.Checked = true;
            this.MainMenu_Toolbars_Formatting.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MainMenu_Toolbars_Formatting.Name = "MainMenu_Toolbars_Formatting";
            this.MainMenu_Toolbars_Formatting.Size = new System.Drawing.Size(185, 30);
            this.MainMenu_Toolbars_Formatting.Text = "Formatting";
            this.MainMenu_Toolbars_Formatting.Click += new System.EventHandler(this.MainMenu_Toolbars_Formatting_Click);
            // 
            // MainMenu_Toolbars_Split3
            // 
            this.MainMenu_Toolbars_Split3.Name = "MainMenu_Toolbars_Split3";
            this.MainMenu_Toolbars_Split3.Size = new System.Drawing.Size(182, 6);
            // 
            // MainMenu_Toolbars_StatusBar
            // 
            this.MainMenu_Toolbars_StatusBar.Checked = true;
            this.MainMenu_Toolbars_StatusBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MainMenu_Toolbars_StatusBar.Name = "MainMenu_Toolbars_StatusBar";
            this.MainMenu_Toolbars_StatusBar.Size = new System.Drawing.Size(185, 30);
            this.MainMenu_Toolbars_StatusBar.Text = "Status Bar";
            // 
            // MainMenu_Toolbars_Split4
            // 
            this.MainMenu_Toolbars_Split4.Name = "MainMenu_Toolbars_Split4";
            this.MainMenu_Toolbars_Split4.Size = new System.Drawing.Size(182, 6);
            // 
            // MainMenu_Toolbars_Symbols
            // 
            this.MainMenu_Toolbars_Symbols.Checked = true;
            this.MainMenu_Toolbars_Symbols.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MainMenu_Toolbars_Symbols.Name = "MainMenu_Toolbars_Symbols";
            this.MainMenu_Toolbars_Symbols.Size = new System.Drawing.Size(185, 30);
            this.MainMenu_Toolbars_Symbols.Text = "Symbols";
            // 
            // MainMenu_Toolbars_Labels
            // 
            this.MainMenu_Toolbars_Labels.Checked = true;
            this.MainMenu_Toolbars_Labels.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MainMenu_Toolbars_Labels.Name = "MainMenu_Toolbars_Labels";
            this.MainMenu_Toolbars_Labels.Size = new System.Drawing.Size(185, 30);
            this.MainMenu_Toolbars_Labels.Text = "Labels";
            // 
            // MainMenu_Toolbars_Colors
            // 
            this.MainMenu_Toolbars_Colors.Checked = true;
            this.MainMenu_Toolbars_Colors.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MainMenu_Toolbars_Colors.Name = "MainMenu_Toolbars_Colors";
            this.MainMenu_Toolbars_Colors.Size = new System.Drawing.Size(185, 30);
            this.MainMenu_Toolbars_Colors.Text = "Colors";
            // 
            // MainMenu_Help
            // 
            this.MainMenu_Help.DropDownItems.AddRange(new ToolStripItem[] {
            this.MainMenu_Help_GettingStartedGuide,
            this.MainMenu_Help_OnlineManual,
            this.MainMenu_Help_Split1,
            this.MainMenu_Help_AboutPriveNex});
            this.MainMenu_Help.Name = "MainMenu_Help";
            this.MainMenu_Help.Size = new System.Drawing.Size(61, 29);
            this.MainMenu_Help.Text = "Help";
            // 
            // MainMenu_Help_GettingStartedGuide
            // 
            this.MainMenu_Help_GettingStartedGuide.Image = global::PriveNex.Properties.Resources.Manual_Small;
            this.MainMenu_Help_GettingStartedGuide.Name = "MainMenu_Help_GettingStartedGuide";
            this.MainMenu_Help_GettingStartedGuide.Size = new System.Drawing.Size(266, 30);
            this.MainMenu_Help_GettingStartedGuide.Text = "Getting Started Guide";
            // 
            // MainMenu_Help_OnlineManual
            // 
            this.MainMenu_Help_OnlineManual.Image = global::PriveNex.Properties.Resources.OnlineHelp_Small;
            this.MainMenu_Help_OnlineManual.Name = "MainMenu_Help_OnlineManual";
            this.MainMenu_Help_OnlineManual.Size = new System.Drawing.Size(266, 30);
            this.MainMenu_Help_OnlineManual.Text = "Online Manual";
            // 
            // MainMenu_Help_Split1
            // 
            this.MainMenu_Help_Split1.Name = "MainMenu_Help_Split1";
            this.MainMenu_Help_Split1.Size = new System.Drawing.Size(263, 6);
            // 
            // MainMenu_Help_AboutPriveNex
            // 
            this.MainMenu_Help_AboutPriveNex.Image = global::PriveNex.Properties.Resources.Help_Small;
            this.MainMenu_Help_AboutPriveNex.Name = "MainMenu_Help_AboutPriveNex";
            this.MainMenu_Help_AboutPriveNex.Size = new System.Drawing.Size(266, 30);
            this.MainMenu_Help_AboutPriveNex.Text = "About PriveNex";
            this.MainMenu_Help_AboutPriveNex.Click += new System.EventHandler(this.MainMenu_Help_AboutPriveNex_Click);
            // 
            // Editing
            // 
            this.Editing.Dock = System.Windows.Forms.DockStyle.None;
            this.Editing.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.Editing.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.Editing.Items.AddRange(new ToolStripItem[] {
            this.Editing_Cut,
            this.Editing_Copy,
            this.Editing_Paste,
            this.Editing_Delete,
            this.Editing_Split1,
            this.Editing_Undo,
            this.Editing_Redo});
            this.Editing.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.Editing.Location = new System.Drawing.Point(3, 0);
            this.Editing.Name = "Editing";
            this.Editing.Size = new System.Drawing.Size(209, 31);
            this.Editing.TabIndex = 3;
            this.Editing.VisibleChanged += new System.EventHandler(this.Editing_VisibleChanged);
            // 
            // Editing_Cut
            // 
            this.Editing_Cut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Editing_Cut.Image = global::PriveNex.Properties.Resources.Cut_Small;
            this.Editing_Cut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Editing_Cut.Name = "Editing_Cut";
            this.Editing_Cut.Size = new System.Drawing.Size(28, 28);
            this.Editing_Cut.Text = "Cut";
            this.Editing_Cut.Click += new System.EventHandler(this.Editing_Cut_Click);
            // 
            // Editing_Copy
            // 
            this.Editing_Copy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Editing_Copy.Image = global::PriveNex.Properties.Resources.Copy_Small;
            this.Editing_Copy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Editing_Copy.Name = "Editing_Copy";
            this.Editing_Copy.Size = new System.Drawing.Size(28, 28);
            this.Editing_Copy.Text = "Copy";
            this.Editing_Copy.Click += new System.EventHandler(this.Editing_Copy_Click);
            // 
            // Editing_Paste
            // 
            this.Editing_Paste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Editing_Paste.Image = global::PriveNex.Properties.Resources.Paste_Small;
            this.Editing_Paste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Editing_Paste.Name = "Editing_Paste";
            this.Editing_Paste.Size = new System.Drawing.Size(28, 28);
            this.Editing_Paste.Text = "Paste";
            this.Editing_Paste.Click += new System.EventHandler(this.Editing_Paste_Click);
            // 
            // Editing_Delete
            // 
            this.Editing_Delete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Editing_Delete.Image = global::PriveNex.Properties.Resources.Delete_Small;
            this.Editing_Delete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Editing_Delete.Name = "Editing_Delete";
            this.Editing_Delete.Size = new System.Drawing.Size(28, 28);
            this.Editing_Delete.Text = "Delete";
            this.Editing_Delete.Click += new System.EventHandler(this.Editing_Delete_Click);
            // 
            // Editing_Split1
            // 
            this.Editing_Split1.Name = "Editing_Split1";
            this.Editing_Split1.Size = new System.Drawing.Size(6, 23);
            // 
            // Editing_Undo
            // 
            this.Editing_Undo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Editing_Undo.Image = global::PriveNex.Properties.Resources.Undo_Small;
            this.Editing_Undo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Editing_Undo.Name = "Editing_Undo";
            this.Editing_Undo.Size = new System.Drawing.Size(45, 28);
            this.Editing_Undo.Text = "Undo";
            this.Editing_Undo.ButtonClick += new System.EventHandler(this.Editing_Undo_ButtonClick);
            this.Editing_Undo.DropDownClosed += new System.EventHandler(this.Editing_Undo_DropDownClosed);
            this.Editing_Undo.DropDownOpening += new System.EventHandler(this.Editing_Undo_DropDownOpening);
            // 
            // Editing_Redo
            // 
            this.Editing_Redo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Editing_Redo.Image = global::PriveNex.Properties.Resources.Redo_Small;
            this.Editing_Redo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Editing_Redo.Name = "Editing_Redo";
            this.Editing_Redo.Size = new System.Drawing.Size(45, 28);
            this.Editing_Redo.Text = "Redo";
            this.Editing_Redo.ButtonClick += new System.EventHandler(this.Editing_Redo_ButtonClick);
            this.Editing_Redo.DropDownClosed += new System.EventHandler(this.Editing_Redo_DropDownClosed);
            this.Editing_Redo.DropDownOpening += new System.EventHandler(this.Editing_Redo_DropDownOpening);
            // 
            // Files
            // 
            this.Files.Dock = System.Windows.Forms.DockStyle.None;
            this.Files.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.Files.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.Files.Items.AddRange(new ToolStripItem[] {
            this.Files_New,
            this.Files_Open,
            this.Files_Save});
            this.Files.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.Files.Location = new System.Drawing.Point(3, 31);
            this.Files.Name = "Files";
            this.Files.Size = new System.Drawing.Size(85, 31);
            this.Files.TabIndex = 1;
            this.Files.VisibleChanged += new System.EventHandler(this.Files_VisibleChanged);
            // 
            // Files_New
            // 
            this.Files_New.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Files_New.Image = global::PriveNex.Properties.Resources.New_Small;
            this.Files_New.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Files_New.Name = "Files_New";
            this.Files_New.Size = new System.Drawing.Size(28, 28);
            this.Files_New.Text = "New";
            this.Files_New.Click += new System.EventHandler(this.Files_New_Click);
            // 
            // Files_Open
            // 
            this.Files_Open.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Files_Open.Image = global::PriveNex.Properties.Resources.Open_Small;
            this.Files_Open.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Files_Open.Name = "Files_Open";
            this.Files_Open.Size = new System.Drawing.Size(28, 28);
            this.Files_Open.Text = "Open";
            this.Files_Open.Click += new System.EventHandler(this.Files_Open_Click);
            // 
            // Files_Save
            // 
            this.Files_Save.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Files_Save.Image = global::PriveNex.Properties.Resources.Save_Small;
            this.Files_Save.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Files_Save.Name = "Files_Save";
            this.Files_Save.Size = new System.Drawing.Size(28, 28);
            this.Files_Save.Text = "Save";
            this.Files_Save.Click += new System.EventHandler(this.Files_Save_Click);
            // 
            // Printing
            // 
            this.Printing.Dock = System.Windows.Forms.DockStyle.None;
            this.Printing.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.Printing.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.Printing.Items.AddRange(new ToolStripItem[] {
            this.Printing_Print,
            this.Printing_PrintPreview});
            this.Printing.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.Printing.Location = new System.Drawing.Point(93, 31);
            this.Printing.Name = "Printing";
            this.Printing.Size = new System.Drawing.Size(57, 31);
            this.Printing.TabIndex = 2;
            this.Printing.VisibleChanged += new System.EventHandler(this.Printing_VisibleChanged);
            // 
            // Printing_Print
            // 
            this.Printing_Print.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Printing_Print.Image = global::PriveNex.Properties.Resources.Print_Small;
            this.Printing_Print.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Printing_Print.Name = "Printing_Print";
            this.Printing_Print.Size = new System.Drawing.Size(28, 28);
            this.Printing_Print.Text = "Print";
            this.Printing_Print.Click += new System.EventHandler(this.Printing_Print_Click);
            // 
            // Printing_PrintPreview
            // 
            this.Printing_PrintPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Printing_PrintPreview.Image = global::PriveNex.Properties.Resources.PrintPreview_Small;
            this.Printing_PrintPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Printing_PrintPreview.Name = "Printing_PrintPreview";
            this.Printing_PrintPreview.Size = new System.Drawing.Size(28, 28);
            this.Printing_PrintPreview.Text = "PrintPreview";
            this.Printing_PrintPreview.Click += new System.EventHandler(this.Printing_PrintPreview_Click);
            // 
            // Help
            // 
            this.Help.Dock = System.Windows.Forms.DockStyle.None;
            this.Help.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.Help.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.Help.Items.AddRange(new ToolStripItem[] {
            this.Help_Help});
            this.Help.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.Help.Location = new System.Drawing.Point(4, 62);
            this.Help.Name = "Help";
            this.Help.Size = new System.Drawing.Size(29, 31);
            this.Help.TabIndex = 4;
            this.Help.VisibleChanged += new System.EventHandler(this.Help_VisibleChanged);
            // 
            // Help_Help
            // 
            this.Help_Help.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Help_Help.Image = global::PriveNex.Properties.Resources.Help_Small;
            this.Help_Help.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Help_Help.Name = "Help_Help";
            this.Help_Help.Size = new System.Drawing.Size(28, 28);
            this.Help_Help.Text = "Help";
            this.Help_Help.Click += new System.EventHandler(this.Help_Help_Click);
            // 
            // Settings
            // 
            this.Settings.Dock = System.Windows.Forms.DockStyle.None;
            this.Settings.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.Settings.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.Settings.Items.AddRange(new ToolStripItem[] {
            this.Settings_Shading,
            this.Settings_Split1,
            this.Settings_Symbols,
            this.Settings_Labels,
            this.Settings_Properties,
            this.Settings_Split2,
            this.insertImage,
            this.insertSvg,
            this.Settings_AreaBreakdown,
            this.PhotometricsButton,
            this.Settings_CenterAndFit,
            this.autoCompleteButton,
            this.tabletButton,
            this.distoButton});
            this.Settings.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.Settings.Location = new System.Drawing.Point(358, 93);
            this.Settings.Margin = new System.Windows.Forms.Padding(10);
            this.Settings.Name = "Settings";
            this.Settings.Size = new System.Drawing.Size(321, 31);
            this.Settings.TabIndex = 7;
            this.Settings.VisibleChanged += new System.EventHandler(this.Settings_VisibleChanged);
            // 
            // Settings_Shading
            // 
            this.Settings_Shading.Checked = true;
            this.Settings_Shading.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Settings_Shading.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Settings_Shading.Image = global::PriveNex.Properties.Resources.Shading_Small;
            this.Settings_Shading.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Settings_Shading.Name = "Settings_Shading";
            this.Settings_Shading.Size = new System.Drawing.Size(28, 28);
            this.Settings_Shading.Text = "Shading";
            this.Settings_Shading.ToolTipText = "Show Shading on Incomplete Areas";
            this.Settings_Shading.Click += new System.EventHandler(this.Settings_Shading_Click);
            // 
            // Settings_Split1
            // 
            this.Settings_Split1.Name = "Settings_Split1";
            this.Settings_Split1.Size = new System.Drawing.Size(6, 23);
            // 
            // Settings_Symbols
            // 
            this.Settings_Symbols.Checked = true;
            this.Settings_Symbols.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Settings_Symbols.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Settings_Symbols.Image = global::PriveNex.Properties.Resources.Symbols_Small;
            this.Settings_Symbols.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Settings_Symbols.Name = "Settings_Symbols";
            this.Settings_Symbols.Size = new System.Drawing.Size(28, 28);
            this.Settings_Symbols.Text = "Symbols";
            this.Settings_Symbols.Click += new System.EventHandler(this.Settings_Symbols_Click);
            // 
            // Settings_Labels
            // 
            this.Settings_Labels.Checked = true;
            this.Settings_Labels.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Settings_Labels.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Settings_Labels.Image = global::PriveNex.Properties.Resources.Labels_Small;
            this.Settings_Labels.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Settings_Labels.Name = "Settings_Labels";
            this.Settings_Labels.Size = new System.Drawing.Size(28, 28);
            this.Settings_Labels.Text = "Labels";
            this.Settings_Labels.Click += new System.EventHandler(this.Settings_Labels_Click);
            // 
            // Settings_Properties
            // 
            this.Settings_Properties.Checked = true;
            this.Settings_Properties.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Settings_Properties.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Settings_Properties.Image = global::PriveNex.Properties.Resources.Colors_Small;
            this.Settings_Properties.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Settings_Properties.Name = "Settings_Properties";
            this.Settings_Properties.Size = new System.Drawing.Size(28, 28);
            this.Settings_Properties.Text = "Colors";
            this.Settings_Properties.Click += new System.EventHandler(this.propertiesButton_Click);
            // 
            // Settings_Split2
            // 
            this.Settings_Split2.Name = "Settings_Split2";
            this.Settings_Split2.Size = new System.Drawing.Size(6, 23);
            // 
            // insertImage
            // 
            this.insertImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.insertImage.Image = global::PriveNex.Properties.Resources.InsertImage_Small;
            this.insertImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.insertImage.Name = "insertImage";
            this.insertImage.Size = new System.Drawing.Size(28, 28);
            this.insertImage.Text = "Insert Image";
            this.insertImage.Click += new System.EventHandler(this.MainMenu_Insert_Image_Click);
            // 
            // insertSvg
            // 
            this.insertSvg.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.insertSvg.Image = ((System.Drawing.Image)(resources.GetObject("insertSvg.Image")));
            this.insertSvg.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.insertSvg.Name = "insertSvg";
            this.insertSvg.Size = new System.Drawing.Size(28, 28);
            this.insertSvg.Text = "Insert SVG File";
            this.insertSvg.Click += new System.EventHandler(this.insertSvg_Click);
            // 
            // Settings_AreaBreakdown
            // 
            this.Settings_AreaBreakdown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Settings_AreaBreakdown.Image = global::PriveNex.Properties.Resources.AreaBreakdown_Small;
            this.Settings_AreaBreakdown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Settings_AreaBreakdown.Name = "Settings_AreaBreakdown";
            this.Settings_AreaBreakdown.Size = new System.Drawing.Size(28, 28);
            this.Settings_AreaBreakdown.Text = "Area Breakdown";
            this.Settings_AreaBreakdown.Click += new System.EventHandler(this.Settings_AreaBreakdown_Click);
            // 
            // PhotometricsButton
            // 
            this.PhotometricsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PhotometricsButton.Image = global::PriveNex.Properties.Resources.Photometrics_Small;
            this.PhotometricsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PhotometricsButton.Name = "PhotometricsButton";
            this.PhotometricsButton.Size = new System.Drawing.Size(28, 28);
            this.PhotometricsButton.Text = "Photometrics";
            this.PhotometricsButton.Click += new System.EventHandler(this.PhotometricsButton_Click);
            // 
            // Settings_CenterAndFit
            // 
            this.Settings_CenterAndFit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Settings_CenterAndFit.Image = global::PriveNex.Properties.Resources.CenterAndFit_Small;
            this.Settings_CenterAndFit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Settings_CenterAndFit.Name = "Settings_CenterAndFit";
            this.Settings_CenterAndFit.Size = new System.Drawing.Size(28, 28);
            this.Settings_CenterAndFit.Text = "Center And Fit";
            this.Settings_CenterAndFit.Click += new System.EventHandler(this.Settings_CenterAndFit_Click);
            // 
            // autoCompleteButton
            // 
            this.autoCompleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.autoCompleteButton.Image = global::PriveNex.Properties.Resources.AutoComplete_Large;
            this.autoCompleteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.autoCompleteButton.Name = "autoCompleteButton";
            this.autoCompleteButton.Size = new System.Drawing.Size(28, 28);
            this.autoCompleteButton.Text = "Auto Complete";
            this.autoCompleteButton.Click += new System.EventHandler(this.autoCompleteButton_Click);
            // 
            // tabletButton
            // 
            this.tabletButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tabletButton.Image = ((System.Drawing.Image)(resources.GetObject("tabletButton.Image")));
            this.tabletButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tabletButton.Name = "tabletButton";
            this.tabletButton.Size = new System.Drawing.Size(28, 28);
            this.tabletButton.Text = "Tablet Mode";
            this.tabletButton.Click += new System.EventHandler(this.tabletButton_Click);
            // 
            // distoButton
            // 
            this.distoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.distoButton.Image = global::PriveNex.Properties.Resources.laserpointer;
            this.distoButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.distoButton.Name = "distoButton";
            this.distoButton.Size = new System.Drawing.Size(28, 28);
            this.distoButton.Text = "Disto Options";
            this.distoButton.Visible = false;
            this.distoButton.Click += new System.EventHandler(this.distoButton_Click);
            // 
            // Formatting
            // 
            this.Formatting.Dock = System.Windows.Forms.DockStyle.None;
            this.Formatting.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.Formatting.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.Formatting.Items.AddRange(new ToolStripItem[] {
            this.Formatting_Icon,
            this.Formatting_Font,
            this.Formatting_FontSize,
            this.Formatting_Split1,
            this.Formatting_Bold,
            this.Formatting_Italics,
            this.Formatting_Underline,
            this.Formatting_Split2,
            this.Formatting_Color});
            this.Formatting.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.Formatting.Location = new System.Drawing.Point(3, 93);
            this.Formatting.Name = "Formatting";
            this.Formatting.Size = new System.Drawing.Size(355, 33);
            this.Formatting.TabIndex = 6;
            this.Formatting.VisibleChanged += new System.EventHandler(this.Formatting_VisibleChanged);
            // 
            // Formatting_Icon
            // 
            this.Formatting_Icon.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Formatting_Icon.Enabled = false;
            this.Formatting_Icon.Image = global::PriveNex.Properties.Resources.Formatting_Small;
            this.Formatting_Icon.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Formatting_Icon.Name = "Formatting_Icon";
            this.Formatting_Icon.Size = new System.Drawing.Size(28, 30);
            this.Formatting_Icon.Text = "Formatting";
            // 
            // Formatting_Font
            // 
            this.Formatting_Font.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Formatting_Font.Enabled = false;
            this.Formatting_Font.Name = "Formatting_Font";
            this.Formatting_Font.Size = new System.Drawing.Size(121, 33);
            this.Formatting_Font.SelectedIndexChanged += new System.EventHandler(this.Formatting_Font_SelectedIndexChanged);
            this.Formatting_Font.TextChanged += new System.EventHandler(this.Formatting_Font_TextChanged);
            // 
            // Formatting_FontSize
            // 
            this.Formatting_FontSize.Enabled = false;
            this.Formatting_FontSize.Items.AddRange(new object[] {
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20",
            "24",
            "26",
            "28",
            "30",
            "34",
            "42",
            "68",
            "72"});
            this.Formatting_FontSize.Name = "Formatting_FontSize";
            this.Formatting_FontSize.Size = new System.Drawing.Size(75, 33);
            this.Formatting_FontSize.TextChanged += new System.EventHandler(this.Formatting_FontSize_TextChanged);
            // 
            // Formatting_Split1
            // 
            this.Formatting_Split1.Name = "Formatting_Split1";
            this.Formatting_Split1.Size = new System.Drawing.Size(6, 33);
            // 
            // Formatting_Bold
            // 
            this.Formatting_Bold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Formatting_Bold.Enabled = false;
            this.Formatting_Bold.Image = global::PriveNex.Properties.Resources.Bold_Small;
            this.Formatting_Bold.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Formatting_Bold.Name = "Formatting_Bold";
            this.Formatting_Bold.Size = new System.Drawing.Size(28, 30);
            this.Formatting_Bold.Text = "Bold";
            this.Formatting_Bold.ToolTipText = "Bold";
            this.Formatting_Bold.Click += new System.EventHandler(this.Formatting_Bold_Click);
            // 
            // Formatting_Italics
            // 
            this.Formatting_Italics.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Formatting_Italics.Enabled = false;
            this.Formatting_Italics.Image = global::PriveNex.Properties.Resources.Italics_Small;
            this.Formatting_Italics.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Formatting_Italics.Name = "Formatting_Italics";
            this.Formatting_Italics.Size = new System.Drawing.Size(28, 30);
            this.Formatting_Italics.Text = "Italics";
            this.Formatting_Italics.ToolTipText = "Italics";
            this.Formatting_Italics.Click += new System.EventHandler(this.Formatting_Italics_Click);
            // 
            // Formatting_Underline
            // 
            this.Formatting_Underline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Formatting_Underline.Enabled = false;
            this.Formatting_Underline.Image = global::PriveNex.Properties.Resources.Underline_Small;
            this.Formatting_Underline.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Formatting_Underline.Name = "Formatting_Underline";
            this.Formatting_Underline.Size = new System.Drawing.Size(28, 30);
            this.Formatting_Underline.Text = "Underline";
            this.Formatting_Underline.ToolTipText = "Underline";
            this.Formatting_Underline.Click += new System.EventHandler(this.Formatting_Underline_Click);
            // 
            // Formatting_Split2
            // 
            this.Formatting_Split2.Name = "Formatting_Split2";
            this.Formatting_Split2.Size = new System.Drawing.Size(6, 33);
            // 
            // Formatting_Color
            // 
            this.Formatting_Color.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Formatting_Color.Enabled = false;
            this.Formatting_Color.Image = global::PriveNex.Properties.Resources.TextColor_Small;
            this.Formatting_Color.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Formatting_Color.Name = "Formatting_Color";
            this.Formatting_Color.Size = new System.Drawing.Size(28, 30);
            this.Formatting_Color.Text = "Text Color";
            this.Formatting_Color.ToolTipText = "Text Color";
            this.Formatting_Color.Click += new System.EventHandler(this.Formatting_Color_Click);
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(192, 74);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(192, 74);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // EmbeddedSketch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DockingContainer);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "EmbeddedSketch";
            this.Size = new System.Drawing.Size(1234, 752);
            this.Load += new System.EventHandler(this.EmbeddedSketch_Load);
            this.SizeChanged += new System.EventHandler(this.EmbeddedSketch_SizeChanged);
            this.DockingContainer.BottomToolStripPanel.ResumeLayout(false);
            this.DockingContainer.BottomToolStripPanel.PerformLayout();
            this.DockingContainer.ContentPanel.ResumeLayout(false);
            this.DockingContainer.LeftToolStripPanel.ResumeLayout(false);
            this.DockingContainer.LeftToolStripPanel.PerformLayout();
            this.DockingContainer.TopToolStripPanel.ResumeLayout(false);
            this.DockingContainer.TopToolStripPanel.PerformLayout();
            this.DockingContainer.ResumeLayout(false);
            this.DockingContainer.PerformLayout();
            this.StatusBar.ResumeLayout(false);
            this.StatusBar.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.Sidebar.ResumeLayout(false);
            this.Sidebar_Symbols.ResumeLayout(false);
            this.Sidebar_Labels.ResumeLayout(false);
            this.Tools.ResumeLayout(false);
            this.Tools.PerformLayout();
            this.Shapes.ResumeLayout(false);
            this.Shapes.PerformLayout();
            this.MainMenu.ResumeLayout(false);
            this.MainMenu.PerformLayout();
            this.Editing.ResumeLayout(false);
            this.Editing.PerformLayout();
            this.Files.ResumeLayout(false);
            this.Files.PerformLayout();
            this.Printing.ResumeLayout(false);
            this.Printing.PerformLayout();
            this.Help.ResumeLayout(false);
            this.Help.PerformLayout();
            this.Settings.ResumeLayout(false);
            this.Settings.PerformLayout();
            this.Formatting.ResumeLayout(false);
            this.Formatting.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
