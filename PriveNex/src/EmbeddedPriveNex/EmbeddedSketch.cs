/*
 * A user control that hosts a SketchPad under a main menu, several toolbars, a status bar and a
 * Shapes picker, and implements IEmbeddedSketch for the hosting application. Most handlers pass a
 * click straight on to SketchPad, its Document or the static PriveNex.ApplicationSettings, so the
 * state they change lives in those objects and not in this control. SimpleLayout and WebLayout
 * place the toolbars and choose which ones show. The VisibleChanged and SketchPad_ToolChanged
 * handlers copy toolbar visibility and the current tool back into menu check marks and tool
 * buttons. Status bar setters write angle snap, unit and snap precision, and the Update methods
 * turn the current values back into status text and enabled states.
 */
using System;
using System.Windows.Forms;

namespace EmbeddedPriveNex
{
	public partial class EmbeddedSketch : UserControl, IEmbeddedSketch
	{
		/// <summary>
		/// Leaves MainMenu, Files, Printing and Settings hidden, and Editing, Help, Formatting and
		/// Tools shown. Files_Open and Files_Save are set visible even though their Files toolbar
		/// ends up hidden, which undoes the hiding WebLayout applies to them.
		/// </summary>
		public void SimpleLayout()
		{
			if (this.menuLayout != MenuLayouts.Simple) this.menuLayout = MenuLayouts.Simple;

			// Every toolbar is shown before it is positioned and the final visibility is applied
			// only afterwards. If the *_VisibleChanged handlers below are wired to these toolbars,
			// each change here also updates the Toolbars menu check marks.
			this.Files_Open.Visible = true;
			this.Files_Save.Visible = true;
			
			this.MainMenu.Visible = true;
			this.Files.Visible = true;
			this.Printing.Visible = true;
			this.Settings.Visible = true;
			this.Editing.Visible = true;
			this.Help.Visible = true;
			this.Formatting.Visible = true;
			this.Tools.Visible = true;

			// The order matters because each toolbar starts at the Right of the one placed before
			// it. For example, if MainMenu is 24 high and Files is 120 wide, Files sits at (0,24)
			// and Printing at (120,24). Settings goes below Files, and Tools shares the origin
			// with MainMenu.
			this.MainMenu.Location = new System.Drawing.Point(0, 0);
			this.Files.Location = new System.Drawing.Point(0, this.MainMenu.Bottom);
			this.Printing.Location = new System.Drawing.Point(this.Files.Right, this.MainMenu.Bottom);
			this.Editing.Location = new System.Drawing.Point(this.Printing.Right, this.MainMenu.Bottom);
			this.Formatting.Location = new System.Drawing.Point(this.Editing.Right, this.MainMenu.Bottom);
			this.Help.Location = new System.Drawing.Point(this.Formatting.Right, this.MainMenu.Bottom);
			this.Settings.Location = new System.Drawing.Point(0, this.Files.Bottom);
			this.Tools.Location = new System.Drawing.Point(0, 0);

			this.MainMenu.Visible = false;
			this.Files.Visible = false;
			this.Printing.Visible = false;
			this.Settings.Visible = false;
			this.Editing.Visible = true;
			this.Help.Visible = true;
			this.Formatting.Visible = true;
			this.Tools.Visible = true;
		}

		#region Toolbar Buttons
		/// <summary>
		/// Returns true if a matching item was found and shown, and false if no toolbar item has
		/// that name.
		/// </summary>
		public bool ShowToolbarButton(string name)
		{
			return ShowOrHideToolbarButton(this, name, true);
		}

		public bool HideToolbarButton(string name)
		{
			return ShowOrHideToolbarButton(this, name, false);
		}

		/// <summary>
		/// Searches c's child controls depth first for a toolbar item named name, comparing without
		/// regard to case, and sets its visibility on the first match. "FILES_OPEN", for example,
		/// matches an item named Files_Open. Only the top-level Items of each ToolStrip are
		/// checked, and only buttons, split buttons, drop-down buttons and status labels; menu
		/// items and entries inside drop-downs are never reached. name must not be null. Menus and
		/// status bars are searched as well, since MenuStrip and StatusStrip derive from ToolStrip.
		/// </summary>
		private bool ShowOrHideToolbarButton(Control c, string name, bool show)
		{
			foreach(Control cChild in c.Controls)
			{
				// A ToolStrip's own child controls are not searched. The recursion only goes into
				// controls that are not ToolStrips.
				if(cChild is ToolStrip)
				{
					foreach(ToolStripItem tItem in ((ToolStrip)cChild).Items)
					{
						if(tItem is ToolStripButton || tItem is ToolStripSplitButton || tItem is ToolStripStatusLabel || tItem is ToolStripDropDownButton)
						{
							if(tItem.Name.ToLower() == name.ToLower())
							{
								tItem.Visible = show;
								return true;
							}
						}
					}
				}
				else
				{
					// The search stops at the first match, so if two strips hold items with the
					// same name, only the first one reached in control order changes.
					bool p = ShowOrHideToolbarButton(cChild, name, show);
					if(p == true) return p;
				}
			}
			return false;
		}
		#endregion

		/// <summary>
		/// Like SimpleLayout, but it leaves Files and Printing shown and hides Help and Settings.
		/// It also hides the Open, Save and distoButton items, so in this layout a sketch can only
		/// be started and saved from the remaining buttons.
		/// </summary>
		public void WebLayout()
		{
			// Records the chosen layout in menuLayout.
			if(this.menuLayout != MenuLayouts.Web) this.menuLayout = MenuLayouts.Web;

			this.Files_Open.Visible = true;
			this.Files_Save.Visible = true;

			this.MainMenu.Visible = true;
			this.Files.Visible = true;
			this.Printing.Visible = true;
			this.Settings.Visible = true;
			this.Editing.Visible = true;
			this.Help.Visible = true;
			this.Formatting.Visible = true;
			this.Tools.Visible = true;

			this.MainMenu.Location = new System.Drawing.Point(0, 0);
			this.Files.Location = new System.Drawing.Point(0, this.MainMenu.Bottom);
			this.Printing.Location = new System.Drawing.Point(this.Files.Right, this.MainMenu.Bottom);
			this.Editing.Location = new System.Drawing.Point(this.Printing.Right, this.MainMenu.Bottom);
			this.Formatting.Location = new System.Drawing.Point(this.Editing.Right, this.MainMenu.Bottom);
			this.Help.Location = new System.Drawing.Point(this.Formatting.Right, this.MainMenu.Bottom);
			this.Settings.Location = new System.Drawing.Point(0, this.Files.Bottom);
			this.Tools.Location = new System.Drawing.Point(0, 0);

			this.MainMenu.Visible = false;
			this.Files.Visible = true;
			this.Printing.Visible = true;
			this.Settings.Visible = false;
			this.Editing.Visible = true;
			this.Help.Visible = false;
			this.Formatting.Visible = true;
			this.Tools.Visible = true;

			this.Files_Open.Visible = false;
			this.Files_Save.Visible = false;
			this.distoButton.Visible = false;
		}

		#region Toolbar Events
		/// <summary>
		/// A new sketch can only be started from this button in web mode, where it goes through
		/// NewWebSketch with ID 0. In any other mode the user only sees a message box.
		/// </summary>
		private void Files_New_Click(object sender, System.EventArgs e)
		{
			if(SketchPad.IsWeb)
			{
				NewWebSketch(0);
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("Feature Disabled");
			}
		}

		private void Files_Open_Click(object sender, System.EventArgs e)
		{
			Open();
		}

		/// <summary>
		/// In web mode this button saves through SaveAsEx, the same call the main menu's Save Image
		/// uses. Otherwise it calls the ordinary Save.
		/// </summary>
		private void Files_Save_Click(object sender, System.EventArgs e)
		{
			if(SketchPad.IsWeb)
			{
				SketchPad.SaveAsEx();
			}
			else
			{
				SketchPad.Save();
			}
		}

		private void Editing_Cut_Click(object sender, System.EventArgs e)
		{
			SketchPad.Cut();
		}

		private void Editing_Copy_Click(object sender, System.EventArgs e)
		{
			SketchPad.Copy();
		}

		private void Editing_Paste_Click(object sender, System.EventArgs e)
		{
			SketchPad.Paste();
		}

		private void Editing_Delete_Click(object sender, System.EventArgs e)
		{
			SketchPad.DeleteSelection();
		}

		/// <summary>
		/// The toolbar Undo and Redo buttons pass false. The interface methods and the drop-down
		/// entries further down call the overloads that take no argument.
		/// </summary>
		private void Editing_Undo_ButtonClick(object sender, System.EventArgs e)
		{
			SketchPad.Undo(false);
		}

		private void Editing_Redo_ButtonClick(object sender, System.EventArgs e)
		{
			SketchPad.Redo(false);
		}

		private void Tools_Pointer_Click(object sender, System.EventArgs e)
		{
			SketchPad.SketchTool = PriveNex.Tools.SketchTools.Pointer;
		}
		#endregion

		#region Main Menu Events
		/// <summary>
		/// In any mode other than desktop this menu item does nothing.
		/// </summary>
		private void MainMenu_File_New_Click(object sender, System.EventArgs e)
		{
			if(SketchPad.IsDesktop)
			{
				SketchPad.CreateBlankSketch();
			}
		}

		private void MainMenu_File_Open_Click(object sender, System.EventArgs e)
		{
			SketchPad.Open();
		}

		private void MainMenu_File_Save_Click(object sender, System.EventArgs e)
		{
			SketchPad.Save();
		}

		private void MainMenu_File_SaveAs_Click(object sender, System.EventArgs e)
		{
			SketchPad.SaveAs();	
		}

		private void MainMenu_File_SaveImage_Click(object sender, System.EventArgs e)
		{
			SketchPad.SaveAsEx();
		}
		private void MainMenu_File_CopySketchToClipboard_Click(object sender, System.EventArgs e)
		{
			SketchPad.CopySketchToClipboardAsImage();
		}

		private void MainMenu_File_Print_Click(object sender, System.EventArgs e)
		{
			SketchPad.Print();
		}

		private void MainMenu_File_Print_PrintPreview_Click(object sender, System.EventArgs e)
		{
			SketchPad.PrintPreview();
		}

		private void MainMenu_File_Print_PageSetup_Click(object sender, System.EventArgs e)
		{
			SketchPad.PageSetup();
		}

		/// <summary>
		/// Each click flips the stored print option. Nothing here updates a check mark, so the
		/// menu's display is kept elsewhere, if at all.
		/// </summary>
		private void MainMenu_File_Print_IncludeAreaBreakdown_Click(object sender, System.EventArgs e)
		{
			PriveNex.ApplicationSettings.PrintBreakdownPage = !PriveNex.ApplicationSettings.PrintBreakdownPage;
		}

		private void MainMenu_File_Print_IncludeAreaSummary_Click(object sender, System.EventArgs e)
		{
			PriveNex.ApplicationSettings.PrintAreaSummary = !PriveNex.ApplicationSettings.PrintAreaSummary;
		}

		private void MainMenu_Edit_Undo_Click(object sender, System.EventArgs e)
		{
			SketchPad.Undo(false);
		}

		private void MainMenu_Edit_Redo_Click(object sender, System.EventArgs e)
		{
			SketchPad.Redo(false);
		}

		private void MainMenu_Edit_Cut_Click(object sender, System.EventArgs e)
		{
			SketchPad.Cut();
		}

		private void MainMenu_Edit_Copy_Click(object sender, System.EventArgs e)
		{
			SketchPad.Copy();
		}

		private void MainMenu_Edit_Paste_Click(object sender, System.EventArgs e)
		{
			SketchPad.Paste();
		}

		private void MainMenu_Edit_Delete_Click(object sender, System.EventArgs e)
		{
			SketchPad.DeleteSelection();
		}

		private void MainMenu_Edit_Select_All_Click(object sender, System.EventArgs e)
		{
			SketchPad.Document.SelectAll();
		}

		/// <summary>
		/// The Toolbars menu only flips visibility. Its check marks follow through the matching
		/// *_VisibleChanged handler, and not in this method.
		/// </summary>
		private void MainMenu_Toolbars_Files_Click(object sender, System.EventArgs e)
		{
			Files.Visible = !Files.Visible;
		}

		private void MainMenu_Toolbars_Editing_Click(object sender, System.EventArgs e)
		{
			Editing.Visible = !Editing.Visible;
		}

		private void MainMenu_Toolbars_Settings_Click(object sender, System.EventArgs e)
		{
			Settings.Visible = !Settings.Visible;
		}

		private void MainMenu_Toolbars_Help_Click(object sender, System.EventArgs e)
		{
			Help.Visible = !Help.Visible;
		}

		private void MainMenu_Toolbars_Tools_Click(object sender, System.EventArgs e)
		{
			Tools.Visible = !Tools.Visible;
		}

		private void MainMenu_Toolbars_Formatting_Click(object sender, System.EventArgs e)
		{
			Formatting.Visible = !Formatting.Visible;
		}

		private void MainMenu_Toolbars_Printing_Click(object sender, System.EventArgs e)
		{
			Printing.Visible = !Printing.Visible;
		}

		private void Editing_VisibleChanged(object sender, System.EventArgs e)
		{
			MainMenu_Toolbars_Editing.Checked = Editing.Visible;
		}

		private void Tools_VisibleChanged(object sender, System.EventArgs e)
		{
			MainMenu_Toolbars_Tools.Checked = Tools.Visible;
		}

		private void Files_VisibleChanged(object sender, System.EventArgs e)
		{
			MainMenu_Toolbars_Files.Checked = Files.Visible;
		}

		private void Printing_VisibleChanged(object sender, System.EventArgs e)
		{
			MainMenu_Toolbars_Printing.Checked = Printing.Visible;
		}

		private void Help_VisibleChanged(object sender, System.EventArgs e)
		{
			MainMenu_Toolbars_Help.Checked = Help.Visible;
		}

		private void Settings_VisibleChanged(object sender, System.EventArgs e)
		{
			MainMenu_Toolbars_Settings.Checked = Settings.Visible;
		}

		private void Formatting_VisibleChanged(object sender, System.EventArgs e)
		{
			MainMenu_Toolbars_Formatting.Checked = Formatting.Visible;
		}

		/// <summary>
		/// Clears the check on every ToolStripButton on the Tools strip, then checks the button
		/// that matches the new tool's type. A tool type not listed leaves all of them unchecked.
		/// Items that are not ToolStripButtons keep their checked state.
		/// </summary>
		private void SketchPad_ToolChanged(PriveNex.Tools.Tool obj)
		{
			foreach(ToolStripItem tsiBtn in Tools.Items)
			{
				if(tsiBtn is ToolStripButton)
				{
					if(((ToolStripButton)tsiBtn).Checked) ((ToolStripButton)tsiBtn).Checked = false;
				}
			}

			if(obj is PriveNex.Tools.PointerTool) Tools_Pointer.Checked = true;
			// One WallTool type serves two buttons, told apart by InteriorWalls: false checks
			// Tools_Wall and true checks Tools_InteriorWall.
			if(obj is PriveNex.Tools.WallTool && !((PriveNex.Tools.WallTool)obj).InteriorWalls) Tools_Wall.Checked = true;
			if(obj is PriveNex.Tools.WallTool && ((PriveNex.Tools.WallTool)obj).InteriorWalls) Tools_InteriorWall.Checked = true;
			if(obj is PriveNex.Tools.ZoomTool) Tools_Zoom.Checked = true;
			if(obj is PriveNex.Tools.RulerTool) Tools_Ruler.Checked = true;
			if(obj is PriveNex.Tools.NoteTool) Tools_Note.Checked = true;
			if(obj is PriveNex.Tools.CircleTool) Tools_Circle.Checked = true;
			if(obj is PriveNex.Tools.RectangleTool) Tools_Rectangle.Checked = true;
			if(obj is PriveNex.Tools.AreaTool) Tools_Shape.Checked = true;
		}

		private void MainMenu_Edit_SubjectInfo_Click(object sender, System.EventArgs e)
		{
			SketchPad.EditSubjectInfo();
		}

		/// <summary>
		/// Selects every line of every area. Nothing is deselected first, so whatever was already
		/// selected is not explicitly cleared here.
		/// </summary>
		private void MainMenu_Edit_Select_Lines_Click(object sender, System.EventArgs e)
		{
			foreach(PriveNex.Area ta in SketchPad.Document.Areas)
			{
				foreach(PriveNex.Line tl in ta.Lines)
				{
					tl.Select();
				}
			}
		}

		private void MainMenu_Edit_Select_Areas_Click(object sender, System.EventArgs e)
		{
			foreach(PriveNex.Area ta in SketchPad.Document.Areas)
			{
				ta.Select();
			}
		}

		/// <summary>
		/// Both the name label and the dimension label of each area are selected.
		/// </summary>
		private void MainMenu_Edit_Select_AreaLabels_Click(object sender, System.EventArgs e)
		{
			foreach(PriveNex.Area ta in SketchPad.Document.Areas)
			{
				ta.NameLabel.Select();
				ta.DimensionLabel.Select();
			}
		}

		private void MainMenu_Edit_Select_WallDimensionLabels_Click(object sender, System.EventArgs e)
		{
			foreach(PriveNex.Area ta in SketchPad.Document.Areas)
			{
				foreach(PriveNex.Line tl in ta.Lines)
				{
					tl.dimensionLabel.Select();
				}
			}
		}


		/// <summary>
		/// Flips only the document's grid. The status bar Grid On/Off items below also write
		/// ApplicationSettings.GridLines.
		/// </summary>
		private void MainMenu_View_Grid_Click(object sender, System.EventArgs e)
		{
			SketchPad.Document.GridLines = !SketchPad.Document.GridLines;
		}

		/// <summary>
		/// Flips SketchPad.ShowShading. The Settings toolbar's Shading button flips
		/// ApplicationSettings.ShowShading instead.
		/// </summary>
		private void MainMenu_View_Shading_Click(object sender, System.EventArgs e)
		{
			SketchPad.ShowShading = !SketchPad.ShowShading;
		}

		private void MainMenu_View_CenterAndFit_Click(object sender, System.EventArgs e)
		{
			SketchPad.CenterAndFit();
		}

		private void MainMenu_View_AreaBreakdown_Click(object sender, System.EventArgs e)
		{
			SketchPad.ShowAreaBreakdown();
		}

		private void MainMenu_Insert_Image_Click(object sender, System.EventArgs e)
		{
			SketchPad.InsertPicture();
		}
		#endregion

		#region Main Menu (Tools) Events
		private void MainMenu_Tools_Pointer_Click(object sender, System.EventArgs e)
		{
			SketchPad.SketchTool = PriveNex.Tools.SketchTools.Pointer;
		}


		private void MainMenu_Tools_Wall_Click(object sender, System.EventArgs e)
		{
			SketchPad.SketchTool = PriveNex.Tools.SketchTools.ExteriorWall;
		}

		private void interiorWallToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			SketchPad.SketchTool = PriveNex.Tools.SketchTools.InteriorWall;
		}

		private void MainMenu_Tools_Note_Click(object sender, System.EventArgs e)
		{
			SketchPad.SketchTool = PriveNex.Tools.SketchTools.Note;
		}

		private void MainMenu_Tools_Shape_Click(object sender, System.EventArgs e)
		{
			SketchPad.SketchTool = PriveNex.Tools.SketchTools.AreaTool;
		}
		#endregion

		#region Status Bar Events
		/// <summary>
		/// Sets both the open document and the stored application setting.
		/// </summary>
		private void StatusBar_Grid_On_Click(object sender, System.EventArgs e)
		{
			SketchPad.Document.GridLines = true;
			PriveNex.ApplicationSettings.GridLines = true;
		}

		private void StatusBar_Grid_Off_Click(object sender, System.EventArgs e)
		{
			SketchPad.Document.GridLines = false;
			PriveNex.ApplicationSettings.GridLines = false;
		}

		private void StatusBar_AngleSnap_Off_Click(object sender, System.EventArgs e)
		{
			// A value of 0 is the Off state; UpdateStatusBarAngleSnapText shows it as "Off".
			SketchPad.Document.SnapToAngleDegrees = 0;
		}

		private void StatusBar_AngleSnap_OneDegree_Click(object sender, System.EventArgs e)
		{
			SketchPad.Document.SnapToAngleDegrees = 1;
		}

		private void StatusBar_AngleSnap_FiveDegrees_Click(object sender, System.EventArgs e)
		{
			SketchPad.Document.SnapToAngleDegrees = 5;
		}

		private void StatusBar_AngleSnap_FifteenDegrees_Click(object sender, System.EventArgs e)
		{
			SketchPad.Document.SnapToAngleDegrees = 15;
		}

		private void StatusBar_AngleSnap_FourtyFiveDegrees_Click(object sender, System.EventArgs e)
		{
			SketchPad.Document.SnapToAngleDegrees = 45;
		}

		/// <summary>
		/// Shows the label for the five values the status bar items can set. Any other
		/// SnapToAngleDegrees value leaves the previous text in place.
		/// </summary>
		private void UpdateStatusBarAngleSnapText()
		{
			switch(SketchPad.Document.SnapToAngleDegrees)
			{
				case 0: StatusBar_AngleSnap.Text = "Off"; break;
				case 1: StatusBar_AngleSnap.Text = "1 Degree"; break;
				case 45: StatusBar_AngleSnap.Text = "45 Degrees"; break;
				case 15: StatusBar_AngleSnap.Text = "15 Degrees"; break;
				case 5: StatusBar_AngleSnap.Text = "5 Degrees"; break;
			}
		}
		#endregion

		#region Toolbar Events
		private void Tools_Wall_Click(object sender, System.EventArgs e)
		{
			SketchPad.SketchTool = PriveNex.Tools.SketchTools.ExteriorWall;
		}

		private void Tools_InteriorWall_Click(object sender, System.EventArgs e)
		{
			SketchPad.SketchTool = PriveNex.Tools.SketchTools.InteriorWall;
		}

		private void Tools_Note_Click(object sender, System.EventArgs e)
		{
			SketchPad.SketchTool = PriveNex.Tools.SketchTools.Note;
		}

		private void Tools_Circle_Click(object sender, System.EventArgs e)
		{
			SketchPad.SketchTool = PriveNex.Tools.SketchTools.Circle;
		}

		private void Tools_Rectangle_Click(object sender, System.EventArgs e)
		{
			SketchPad.SketchTool = PriveNex.Tools.SketchTools.Rectangle;
		}

		/// <summary>
		/// A second click while the Shapes picker is open only closes it. Otherwise it starts a
		/// five-sided AreaTool and opens the picker so another side count can be chosen.
		/// </summary>
		private void Tools_Shape_Click(object sender, System.EventArgs e)
		{
			if(Shapes.Visible)
			{
				Shapes.Visible = false;
			}
			else
			{
				SketchPad.SketchTool = PriveNex.Tools.SketchTools.AreaTool;
				// SetCurrentTool runs after the SketchTool assignment, so the five-sided AreaTool
				// built here follows whatever tool that setter installs.
				SketchPad.SetCurrentTool(new PriveNex.Tools.AreaTool(SketchPad, 5));
				Shapes.Visible = true;
			}
		}

		private void Tools_Ruler_Click(object sender, System.EventArgs e)
		{
			SketchPad.SketchTool = PriveNex.Tools.SketchTools.Ruler;
		}

		private void Tools_Zoom_Click(object sender, System.EventArgs e)
		{
			SketchPad.SketchTool = PriveNex.Tools.SketchTools.Zoom;
		}

		private void Formatting_Bold_Click(object sender, System.EventArgs e)
		{
			// Flips the selection's flag and then reads it back for the button's check, so the
			// button shows the value the selection holds after the assignment.
			SketchPad.Document.Selection.Bold = !SketchPad.Document.Selection.Bold;
			this.Formatting_Bold.Checked = SketchPad.Document.Selection.Bold;
		}

		private void Formatting_Italics_Click(object sender, System.EventArgs e)
		{
			SketchPad.Document.Selection.Italics = !SketchPad.Document.Selection.Italics;
			this.Formatting_Italics.Checked = SketchPad.Document.Selection.Italics;
		}

		private void Formatting_Underline_Click(object sender, System.EventArgs e)
		{
			SketchPad.Document.Selection.Underline = !SketchPad.Document.Selection.Underline;
			this.Formatting_Underline.Checked = SketchPad.Document.Selection.Underline;
		}

		/// <summary>
		/// The dialog opens on the selection's current font colour. Cancel leaves the selection
		/// unchanged.
		/// </summary>
		private void Formatting_Color_Click(object sender, System.EventArgs e)
		{
			ColorPicker.Color = SketchPad.Document.Selection.FontColor;
			if(ColorPicker.ShowDialog() == DialogResult.OK) SketchPad.Document.Selection.FontColor = ColorPicker.Color;
		}

		private void Settings_CenterAndFit_Click(object sender, System.EventArgs e)
		{
			SketchPad.CenterAndFit();
		}

		private void Settings_AreaBreakdown_Click(object sender, System.EventArgs e)
		{
			SketchPad.ShowAreaBreakdown();
		}

		/// <summary>
		/// Feet and FeetAndInches enable the same five foot-based precision items and disable the
		/// three metric ones; Meters does the reverse. Any other UOMType leaves both the text and
		/// the enabled states unchanged.
		/// </summary>
		private void UpdateStatusBarUOMText()
		{
			switch(SketchPad.UOMType)
			{
				case PriveNex.UOMs.UOMType.Feet:
					this.StatusBar_Measurement.Text = "Standard (Decimal Feet)";
					StatusBar_Precision_Meter.Enabled = false;
					StatusBar_Precision_TenthMeter.Enabled = false;
					StatusBar_Precision_Centimeter.Enabled = false;
					StatusBar_Precision_Feet.Enabled = true;
					StatusBar_Precision_HalfFoot.Enabled = true;
					StatusBar_Precision_QuarterFoot.Enabled = true;
					StatusBar_Precision_TenthFoot.Enabled = true;
					StatusBar_Precision_Inch.Enabled = true;
					break;
				case PriveNex.UOMs.UOMType.FeetAndInches:
					this.StatusBar_Measurement.Text = "Standard (Feet & Inches)";
					StatusBar_Precision_Meter.Enabled = false;
					StatusBar_Precision_TenthMeter.Enabled = false;
					StatusBar_Precision_Centimeter.Enabled = false;
					StatusBar_Precision_Feet.Enabled = true;
					StatusBar_Precision_HalfFoot.Enabled = true;
					StatusBar_Precision_QuarterFoot.Enabled = true;
					StatusBar_Precision_TenthFoot.Enabled = true;
					StatusBar_Precision_Inch.Enabled = true;
					break;
				case PriveNex.UOMs.UOMType.Meters:
					this.StatusBar_Measurement.Text = "Metric";
					StatusBar_Precision_Meter.Enabled = true;
					StatusBar_Precision_TenthMeter.Enabled = true;
					StatusBar_Precision_Centimeter.Enabled = true;
					StatusBar_Precision_Feet.Enabled = false;
					StatusBar_Precision_HalfFoot.Enabled = false;
					StatusBar_Precision_QuarterFoot.Enabled = false;
					StatusBar_Precision_TenthFoot.Enabled = false;
					StatusBar_Precision_Inch.Enabled = false;
					break;
			}
		}

		private void StatusBar_Measurement_Metric_Click(object sender, System.EventArgs e)
		{
			SketchPad.UOMType = PriveNex.UOMs.UOMType.Meters;
		}

		private void StatusBar_Measurement_Decimal_Click(object sender, System.EventArgs e)
		{
			SketchPad.UOMType = PriveNex.UOMs.UOMType.Feet;
		}

		private void StatusBar_Measurement_Standard_Click(object sender, System.EventArgs e)
		{
			SketchPad.UOMType = PriveNex.UOMs.UOMType.FeetAndInches;
		}

		/// <summary>
		/// Matches the exact float literals the precision handlers below assign, so a value set any
		/// other way, such as 0.2f, leaves the text unchanged. 1f and 0.1f are shared by the metric
		/// and foot items, so the current UOMType picks the label. 0.5f and 0.25f only have foot
		/// labels.
		/// </summary>
		private void UpdateStatusBarPrecisionText()
		{
			if(SketchPad.Document.SnapPrecision == 1f)
			{
				if(SketchPad.UOMType == PriveNex.UOMs.UOMType.Meters)
					this.StatusBar_Precision.Text = "Meter";
				else
					this.StatusBar_Precision.Text = "Feet";
			}
			else if(SketchPad.Document.SnapPrecision == 0.5f)
			{
				this.StatusBar_Precision.Text = "1/2 Foot";
			}
			else if(SketchPad.Document.SnapPrecision == 0.25f)
			{
				this.StatusBar_Precision.Text = "1/4 Foot";
			}
			else if(SketchPad.Document.SnapPrecision == 0.1f)
			{
				if(SketchPad.UOMType == PriveNex.UOMs.UOMType.Meters)
					this.StatusBar_Precision.Text = "1/10 Meter";
				else
					this.StatusBar_Precision.Text = "1/10 Foot";
			}
			else if(SketchPad.Document.SnapPrecision == 0.083333336f)
			{
				this.StatusBar_Precision.Text = "Inch";
			}
			else if(SketchPad.Document.SnapPrecision == 0.01f)
			{
				this.StatusBar_Precision.Text = "Centimeter";
			}
		}

		/// <summary>
		/// Meter and Feet store the same 1f, and TenthMeter and TenthFoot the same 0.1f. Only the
		/// unit type tells them apart.
		/// </summary>
		private void StatusBar_Precision_Meter_Click(object sender, System.EventArgs e)
		{
			SketchPad.Document.SnapPrecision = 1f;
		}

		private void StatusBar_Precision_TenthMeter_Click(object sender, System.EventArgs e)
		{
			SketchPad.Document.SnapPrecision = 0.1f;
		}

		private void StatusBar_Precision_Centimeter_Click(object sender, System.EventArgs e)
		{
			SketchPad.Document.SnapPrecision = 0.01f;
		}

		private void StatusBar_Precision_Feet_Click(object sender, System.EventArgs e)
		{
			SketchPad.Document.SnapPrecision = 1f;
		}

		private void StatusBar_Precision_HalfFoot_Click(object sender, System.EventArgs e)
		{
			SketchPad.Document.SnapPrecision = 0.5f;
		}

		private void StatusBar_Precision_QuarterFoot_Click(object sender, System.EventArgs e)
		{
			SketchPad.Document.SnapPrecision = 0.25f;
		}

		private void StatusBar_Precision_TenthFoot_Click(object sender, System.EventArgs e)
		{
			SketchPad.Document.SnapPrecision = 0.1f;
		}

		private void StatusBar_Precision_Inch_Click(object sender, System.EventArgs e)
		{
			SketchPad.Document.SnapPrecision = 0.083333336f;
		}

		private void Printing_Print_Click(object sender, System.EventArgs e)
		{
			SketchPad.Print();
		}

		private void Printing_PrintPreview_Click(object sender, System.EventArgs e)
		{
			SketchPad.PrintPreview();
		}

		/// <summary>
		/// Flips the stored setting and then runs SetupButtons.
		/// </summary>
		private void Settings_Shading_Click(object sender, System.EventArgs e)
		{
			PriveNex.ApplicationSettings.ShowShading = !PriveNex.ApplicationSettings.ShowShading;
			SetupButtons();
		}

		/// <summary>
		/// Builds one entry per undo description, numbered from 1. Clicking the k-th entry calls
		/// Undo k times, so the third entry undoes three steps. The count is read from the clicked
		/// button, not from the loop variable.
		/// </summary>
		private void Editing_Undo_DropDownOpening(object sender, System.EventArgs e)
		{
			int i = 0;
			foreach(PriveNex.SketchPad.UndoRedoItem e2 in SketchPad.UndoDescriptions)
			{
				i++;
				UndoRedoToolStripButton tButt = new UndoRedoToolStripButton(e2.Description, e2.Icon, i);
				tButt.Click += delegate(object obj, EventArgs args)
				{
					for(int i2 = 0; i2 < ((UndoRedoToolStripButton)obj).UndoLevels; i2++)
					{
						SketchPad.Undo();
					}
				};

				Editing_Undo.DropDownItems.Add(tButt);
			}
		}

		/// <summary>
		/// The entries are removed when the drop-down closes, so each opening rebuilds them from
		/// the current descriptions and none are added twice.
		/// </summary>
		private void Editing_Undo_DropDownClosed(object sender, System.EventArgs e)
		{
			Editing_Undo.DropDownItems.Clear();
		}

		/// <summary>
		/// Mirrors the undo drop-down: the k-th entry calls Redo k times.
		/// </summary>
		private void Editing_Redo_DropDownOpening(object sender, System.EventArgs e)
		{
			int i = 0;
			foreach(PriveNex.SketchPad.UndoRedoItem e2 in SketchPad.RedoDescriptions)
			{
				i++;
				UndoRedoToolStripButton tButt = new UndoRedoToolStripButton(e2.Description, e2.Icon, i);
				tButt.Click += delegate(object obj, EventArgs args)
				{
					for(int i2 = 0; i2 < ((UndoRedoToolStripButton)obj).UndoLevels; i2++)
					{
						SketchPad.Redo();
					}
				};

				Editing_Redo.DropDownItems.Add(tButt);
			}
		}

		private void Editing_Redo_DropDownClosed(object sender, System.EventArgs e)
		{
			Editing_Redo.DropDownItems.Clear();
		}

		/// <summary>
		/// The three font handlers build the same font from the name and size boxes. They skip the
		/// update while SuspendFontUpdating is set. An ArgumentException, for example from a name
		/// that is still being typed, or a FormatException from a size that is not yet a number,
		/// is ignored, so the selection keeps its previous font.
		/// </summary>
		private void Formatting_Font_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// For example, an empty size box throws FormatException, and a size of "0" or a
				// font name the Font constructor rejects throws ArgumentException; both leave the
				// selection's font as it was. Convert.ToSingle parses the size with the current
				// culture.
				if(!SuspendFontUpdating) SketchPad.Document.Selection.Font = new System.Drawing.Font(Formatting_Font.Text, System.Convert.ToSingle(Formatting_FontSize.Text));
			}
			catch(ArgumentException)
			{
			}
			catch(FormatException)
			{
			}
		}

		private void Formatting_Font_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(!SuspendFontUpdating) SketchPad.Document.Selection.Font = new System.Drawing.Font(Formatting_Font.Text, System.Convert.ToSingle(Formatting_FontSize.Text));
			}
			catch(ArgumentException)
			{
			}
			catch(FormatException)
			{
			}
		}

		private void Formatting_FontSize_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(!SuspendFontUpdating) SketchPad.Document.Selection.Font = new System.Drawing.Font(Formatting_Font.Text, System.Convert.ToSingle(Formatting_FontSize.Text));
			}
			catch(ArgumentException)
			{
			}
			catch(FormatException)
			{
			}
		}

		private void Tools_InsertPhoto_Click(object sender, System.EventArgs e)
		{
			SketchPad.InsertPicture();
		}

		private void Help_Help_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start(HelpURL);
		}
		#endregion

		#region Interface Events
		/// <summary>
		/// Always throws. Hosts have to call NewWebSketch instead.
		/// </summary>
		public void CreateBlankSketch(string keyNotUsed, int sketchID)
		{
			throw new Exception("This function is no longer used. Please use NewWebSketch.");
		}

		/// <summary>
		/// HookupEvents runs on every call. UpdateSettings runs and the control is enabled only
		/// while it is still disabled, so later calls skip both.
		/// </summary>
		public void NewWebSketch(int sketchID)
		{
			HookupEvents();

			if(!this.Enabled)
			{
				UpdateSettings();
				this.Enabled = true;
			}
		}

		public void Undo()
		{
			SketchPad.Undo();
		}

		public void Redo()
		{
			SketchPad.Redo();
		}

		public void Cut()
		{
			SketchPad.Cut();
		}

		public void Copy()
		{
			SketchPad.Copy();
		}

		public void Paste()
		{
			SketchPad.Paste();
		}

		/// <summary>
		/// Calls SketchPad.Delete, while the Delete menu item and toolbar button call
		/// DeleteSelection.
		/// </summary>
		public void Delete()
		{
			SketchPad.Delete();
		}

		public void Print()
		{
			SketchPad.Print();
		}

		public void PrintPreview()
		{
			SketchPad.PrintPreview();
		}

		public bool Open()
		{
			return SketchPad.Open();
		}

		void IEmbeddedSketch.Help()
		{
			System.Diagnostics.Process.Start(HelpURL);
		}

		/// <summary>
		/// worker may be null, as it is from the public overload. Symbols reload only when the
		/// import reports true. Any exception is shown in a message box with the URL and the full
		/// exception text and is not rethrown, so the caller returns normally either way.
		/// </summary>
		internal void DownloadSymbols(string url, System.ComponentModel.BackgroundWorker worker)
		{
			try
			{
				bool result = SketchPad.ImportSymbolsFromURL(url, worker);
				if(result == true)
				{
					Symbols.Reload();
				}
			}
			catch(Exception error)
			{
				MessageBox.Show(
					"Error downloading symbols from: " + url + Environment.NewLine + Environment.NewLine + error.ToString()
					);
			}
		}

		public void DownloadSymbols(string url)
		{
			DownloadSymbols(url, null);
		}

		/// <summary>
		/// Passes on to the ApplicationSettings importers with the remaining arguments fixed as
		/// shown. These four methods catch nothing themselves.
		/// </summary>
		public void DownloadLabels(string url)
		{
			PriveNex.ApplicationSettings.ImportLabelsIfNeeded(null, url, null, true);
		}

		public void DownloadAreaProperties(string url)
		{
			PriveNex.ApplicationSettings.ImportAreaPropertiesIfNeeded(url, null);
		}

		public void DownloadWallProperties(string url)
		{
			PriveNex.ApplicationSettings.ImportWallPropertiesIfNeeded(url, null);
		}

		public void DownloadAreaTemplates(string url)
		{
			PriveNex.ApplicationSettings.ImportAreaTemplatesIfNeeded(url, null, true);
		}

		#endregion

		#region Shape Menu
		/// <summary>
		/// Starts an AreaTool with the given number of sides and closes the Shapes picker. Each
		/// Shapes_N item calls this method with its own N, from 5 to 12.
		/// </summary>
		private void ChooseShapeToolSides(int sides)
		{
			SketchPad.SketchTool = PriveNex.Tools.SketchTools.AreaTool;
			SketchPad.SetCurrentTool(new PriveNex.Tools.AreaTool(SketchPad, sides));
			Shapes.Visible = false;
		}

		private void Shapes_5_Click(object sender, System.EventArgs e)
		{
			ChooseShapeToolSides(5);
		}
		
		private void Shapes_6_Click(object sender, System.EventArgs e)
		{
			ChooseShapeToolSides(6);
		}


		private void Shapes_7_Click(object sender, System.EventArgs e)
		{
			ChooseShapeToolSides(7);
		}


		private void Shapes_8_Click(object sender, System.EventArgs e)
		{
			ChooseShapeToolSides(8);
		}


		private void Shapes_9_Click(object sender, System.EventArgs e)
		{
			ChooseShapeToolSides(9);
		}


		private void Shapes_10_Click(object sender, System.EventArgs e)
		{
			ChooseShapeToolSides(10);
		}


		private void Shapes_11_Click(object sender, System.EventArgs e)
		{
			ChooseShapeToolSides(11);
		}


		private void Shapes_12_Click(object sender, System.EventArgs e)
		{
			ChooseShapeToolSides(12);
		}
		#endregion

		#region Sketch Export

		/// <summary>
		/// Renders the sketch into a fixed 850 by 1350 bitmap, whatever the size of the control.
		/// The selection is cleared on a Sketch built from the document, not on SketchPad itself.
		/// The caller receives the bitmap and should dispose of it.
		/// </summary>
		public System.Drawing.Bitmap GetSketchAsBitMap()
		{
			System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(850, 1350);
			System.Drawing.Graphics g2 = System.Drawing.Graphics.FromImage(bitmap);
			PriveNex.Sketch sketch = new PriveNex.Sketch(SketchPad.Document);
			sketch.DeselectAll();
			PriveNex.Frame.Display(sketch, 850, 1350, g2);

			return bitmap;

		}

		public object cb
		{
			get { return _cb; }
			set { _cb = value; }
		}

		#endregion

		#region Permission Functions
		/// <summary>
		/// Always returns this fixed message.
		/// </summary>
		public string TestPriveNexPermissions()
		{
			return "This function is not available";
		}
		#endregion

		/// <summary>
		/// Flips the stored AutoSplitAreas setting, then runs SetupButtons, as the Shading button
		/// does.
		/// </summary>
		private void autoCompleteButton_Click(object sender, System.EventArgs e)
		{
			PriveNex.ApplicationSettings.AutoSplitAreas = !PriveNex.ApplicationSettings.AutoSplitAreas;
			SetupButtons();
		}

		public void LoadControl()
		{
		}
	}
}
