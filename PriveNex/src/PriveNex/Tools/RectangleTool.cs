/*
 * Draws a rectangular Area by dragging from one corner to the opposite one. A press builds a
 * closed loop of four zero-length lines and opens an undo transaction. Each move stretches the
 * loop to the pointer. Release either discards a rectangle with no width or height, or commits it
 * and shows its labels and properties. The rectangle field holds the shape only between press and
 * release.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using PriveNex.Tools;

namespace PriveNex.Tools
{
	/// <summary>
	/// A tool for adding a rectangular area to the sketch.
	/// </summary>
	public class RectangleTool : KeyboardTool
	{
		/// <summary>
		/// Constructs a new tool in the context of the given sketchpad.
		/// </summary>
        public RectangleTool(SketchPad sketchPad)
            : base(sketchPad)
        {
        }

		
		public override string HelpText 
		{
			get {return "Rectangle Tool: Create a rectangular area by dragging from one corner to the opposite corner.";}
		}

		//Private members

		Area rectangle;
		/// <summary>
		/// The fixed corner of the drag, snapped on press when snapping is on.
		/// </summary>
		PointF startingCorner = PointF.Empty;
		bool forSymbol = false;

        #region Overridden properties

        internal override System.Windows.Forms.Cursor UpCursor
        {
            get
            {
                return Cursors.Cross;
            }
        }

        internal override System.Windows.Forms.Cursor DownCursor
        {
            get
            {
                return Cursors.Cross;
            }
        } 

        #endregion

        #region Public Members

        public bool ForSymbol 
		{
			get {return forSymbol;}
			set {forSymbol = value;}
		}
	

		protected override void OnDown(bool snapping)
		{
            SketchPad.SaveUndoPoint("Draw Rectangle");
			rectangle = new Area(SketchPad.Document);
			rectangle.Suspend();

			if (snapping)
			{
				startingCorner = SketchPad.Document.Snap(PointF.Empty, StartingLocation, null, null, false, true);	
			}
			else
			{
				startingCorner = StartingLocation;
			}

			// Each line starts at the previous line's End and the last closes back to the first
			// Start, so only the three End points need moving while dragging.
			new Line(rectangle, startingCorner, startingCorner);
			new Line(rectangle, rectangle.Lines[0].End, startingCorner);
			new Line(rectangle, rectangle.Lines[1].End, startingCorner);
			new Line(rectangle, rectangle.Lines[2].End, rectangle.Lines[0].Start);

			// Symbol outlines use thin lines with no dimension labels, and OnUp also leaves their
			// name and dimension labels hidden.
			if (ForSymbol)
			{
				rectangle.Lines[0].Width = 0.2f;
				rectangle.Lines[0].DimensionLabelVisible = false;
				rectangle.Lines[1].Width = 0.2f;
				rectangle.Lines[1].DimensionLabelVisible = false;
				rectangle.Lines[2].Width = 0.2f;
				rectangle.Lines[2].DimensionLabelVisible = false;
				rectangle.Lines[3].Width = 0.2f;
				rectangle.Lines[3].DimensionLabelVisible = false;
			}

			rectangle.Resume();
			rectangle.NameLabel.Visible = false;
			rectangle.DimensionLabel.Visible = false;
			rectangle.BeginUndoTransaction("Shape");
            

			base.OnDown (snapping);
		}

		protected override void OnMove(PointF p, bool snapping)
		{
			if (rectangle == null)
			{
                // Rise and run rulers follow the pointer even when no rectangle is being drawn;
                // during a drag they measure the second and third sides.
                SketchPad.Document.DisplayRiseAndRunRulersOnSketch(Location, null, null);
			}
			else
			{
                SketchPad.Document.DisplayRiseAndRunRulersOnSketch(Location, rectangle.Lines[1], rectangle.Lines[2]);
            }
			if (!IsDown)
			{
				return;
			}

			if (IsMoving)
			{
				PointF l;

				rectangle.Invalidate();

				if (snapping)
				{
					l = SketchPad.Document.Snap(startingCorner, Location, rectangle.Lines[1].End, rectangle,  false, true, false, true);	
				} 
				else 
				{
					l = Location;
				}
				
				rectangle.Lines[0].End.Location = new PointF(l.X,rectangle.Lines[0].End.Location.Y);
				rectangle.Lines[1].End.Location = l;
				rectangle.Lines[2].End.Location = new PointF(rectangle.Lines[2].End.X,l.Y);

				rectangle.Invalidate();
			}

			base.OnMove (p, snapping);
		}

		protected override void OnUp()
		{
			//if the rectangle's points are the same remove it.

			if (rectangle != null)
			{
				if ( Math.Distance(rectangle.Lines[0].Start.Location,rectangle.Lines[0].End.Location) < .001F ||
					Math.Distance(rectangle.Lines[1].Start.Location,rectangle.Lines[1].End.Location) < .001F)
				{
					rectangle.Delete();
				} 
				else 
				{
					rectangle.EndUndoTransaction();
					rectangle.Resume();

					if (!ForSymbol)
					{
						rectangle.NameLabel.Visible = true;
						rectangle.DimensionLabel.Visible = true;

						rectangle.ShowProperties();
						SketchPad.Document.DeselectAll();
					}
				}
			}			
			rectangle = null;
			base.OnUp ();
		}

		/// <summary>
		/// Reads the first corner of the rectangle being drawn, so it is only usable between press
		/// and release.
		/// </summary>
		private PointF RectangleStartingPoint
		{
			get {return rectangle.Lines[0].Start.Location;}
		} 

        #endregion
    }
}
