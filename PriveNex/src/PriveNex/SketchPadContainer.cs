/*
 * Hosts a SketchPad with a top ruler and a left ruler, each 16 pixels thick. The constructor
 * builds the controls, hides the rulers in tablet mode, and hands both rulers and the unit of
 * measure from application settings to the SketchPad. It then calls DoLayout to size the pad. Each
 * resize stretches the rulers to the control's width or height less 16, then calls DoLayout again.
 * DoLayout fills the whole client area when rulers are hidden, or places the pad just right of and
 * below the rulers otherwise.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using PriveNex.Tools;
using PriveNex.UOMs;
using System.ComponentModel;
using System.Xml.Serialization;

namespace PriveNex
{
	/// <summary>
	/// Hosts a SketchPad, and the required rulers for a standard PriveNex UI,
	/// along with events and methods to proxy to the SketchPad.
	/// </summary>
	[ToolboxItem(false)]
	public class SketchPadContainer : UserControl
	{
		#region Fields
		private SketchPad sketchPad;
		private Ruler TopRuler;
		private Ruler LeftRuler;

		private Boolean showRulers = true;
		#endregion

		#region Constructor
		/// <summary>
		/// Create a new SketchPadContainer
		/// </summary>
		public SketchPadContainer()
		{
			InitializeComponent();
			// Setting ShowRulers here only moves the pad and hides the rulers; DoLayout below sets
			// the pad's size.
			if (ApplicationSettings.TabletMode)
				this.ShowRulers = false;

			this.SketchPad.TopRuler = this.TopRuler;
			this.SketchPad.LeftRuler = this.LeftRuler;
			this.SketchPad.UOMType = UOM.GetUOMType(ApplicationSettings.UOM);

			DoLayout();
		}
		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region WinForms Code

		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.sketchPad = new PriveNex.SketchPad();
			this.TopRuler = new PriveNex.Ruler();
			this.LeftRuler = new PriveNex.Ruler();
			this.SuspendLayout();
			// 
			// sketchPad
			// 
			this.sketchPad.AllowDrop = true;
			this.sketchPad.AutoScroll = true;
			this.sketchPad.AutoScrollMinSize = new System.Drawing.Size(243, 243);
			this.sketchPad.BackColor = System.Drawing.Color.White;
			this.sketchPad.Cursor = System.Windows.Forms.Cursors.Cross;
			this.sketchPad.Location = new System.Drawing.Point(25, 31);
			this.sketchPad.Name = "sketchPad";
			this.sketchPad.Size = new System.Drawing.Size(236, 232);
			this.sketchPad.SketchTool = SketchTools.None;
			this.sketchPad.TabIndex = 2;
			// 
			// TopRuler
			// 
			this.TopRuler.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.TopRuler.Enabled = false;
			this.TopRuler.Location = new System.Drawing.Point(16, 0);
			this.TopRuler.Magnification = 1F;
			this.TopRuler.MajorGridSpacing = 10F;
			this.TopRuler.MaximumSize = new System.Drawing.Size(int.MaxValue, 16);
			this.TopRuler.MinimumSize = new System.Drawing.Size(0, 16);
			this.TopRuler.MinorGridSpacing = 1F;
			this.TopRuler.Name = "TopRuler";
			this.TopRuler.Offset = 0F;
			this.TopRuler.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.TopRuler.Size = new System.Drawing.Size(0, 16);
			this.TopRuler.TabIndex = 3;
			this.TopRuler.Text = "ruler1";
			this.TopRuler.VisibleMeasurement = false;
			// 
			// LeftRuler
			// 
			this.LeftRuler.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.LeftRuler.Enabled = false;
			this.LeftRuler.Location = new System.Drawing.Point(0, 16);
			this.LeftRuler.Magnification = 1F;
			this.LeftRuler.MajorGridSpacing = 10F;
			this.LeftRuler.MaximumSize = new System.Drawing.Size(16, int.MaxValue);
			this.LeftRuler.MinimumSize = new System.Drawing.Size(16, 0);
			this.LeftRuler.MinorGridSpacing = 1F;
			this.LeftRuler.Name = "LeftRuler";
			this.LeftRuler.Offset = 0F;
			this.LeftRuler.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.LeftRuler.Size = new System.Drawing.Size(16, 0);
			this.LeftRuler.TabIndex = 4;
			this.LeftRuler.Text = "ruler2";
			this.LeftRuler.VisibleMeasurement = false;
			// 
			// Document
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.LeftRuler);
			this.Controls.Add(this.TopRuler);
			this.Controls.Add(this.sketchPad);
			this.Name = "Document";
			this.Size = new System.Drawing.Size(300, 300);
			this.ResumeLayout(false);

		}

		#endregion

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Each ruler's minimum and maximum sizes fix its thickness at 16, so it spans the
			// control less the other ruler's thickness; a 300-wide control gives a 284-wide top
			// ruler.
			if(TopRuler.Width != Width-16)
			{
				TopRuler.Width = Width-16;
			}
			if(LeftRuler.Height != Height-16)
			{
				LeftRuler.Height = Height-16;
			}
			DoLayout();
		}

		/// <summary>
		/// Properly lay out the sketchpad and rulers on this control.
		/// </summary>
		private void DoLayout()
		{
			if (!ShowRulers)
			{
				// Without rulers:
				sketchPad.Location = new System.Drawing.Point(0, 0);
				sketchPad.Size = new Size(this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
			}
			else
			{
				// With rulers:
				sketchPad.Location = new System.Drawing.Point(LeftRuler.Right + 1, TopRuler.Height + 1);
				// With the designer positions, LeftRuler.Right is 16, so the pad starts at
				// (17,17); a 300x300 client area gives a 282x282 pad.
				sketchPad.Size = new Size(this.ClientRectangle.Width - sketchPad.Left - 1, this.ClientRectangle.Height - sketchPad.Top - 1);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Get the SketchPad for this document.
		/// </summary>
		public SketchPad SketchPad
		{
			get
			{
				return sketchPad;
			}
		}

		/// <summary>
		/// When true, show the rulers.
		/// </summary>
		public Boolean ShowRulers
		{
			get
			{
				return showRulers;
			}
			set
			{
				showRulers = value;
				// Only the pad's location changes here; its size is recomputed when DoLayout next
				// runs, as on a resize.
				if (!showRulers)
					sketchPad.Location = new System.Drawing.Point(0, 0);
				else
					sketchPad.Location = new System.Drawing.Point(LeftRuler.Width, TopRuler.Height);
				TopRuler.Visible = showRulers;
				LeftRuler.Visible = showRulers;
			}
		}

		#endregion
	}
}
