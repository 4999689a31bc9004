using System;
using System.Drawing;
using System.Windows.Forms;

namespace PriveNex.Tools
{
	/// <summary>
	/// The CircleTool class allows you to create circles by clicking and dragging from the center of the circle.
	/// </summary>
	public class CircleTool : KeyboardTool
	{

		#region Private Members
		private Area circle;
		private PointF centerPoint = PointF.Empty;
		private bool forSymbol = false;
		#endregion

        public CircleTool(SketchPad sketchPad) : base(sketchPad)
        {
        }

		public override string HelpText 
		{
			get {return "Circle Tool: Create a circle by starting at the center. Drag out the radius.";}
		}

		/// <summary>
		/// Whether the tool is circling a symbol or other object for placement in the document.
		/// </summary>
		public bool ForSymbol 
		{
			get {return forSymbol;}
			set {forSymbol = value;}
		}

		#region Event Handlers

		protected override void OnDown(bool snapping)
		{
            SketchPad.SaveUndoPoint("Circle Tool");
			// Suspend stops the area from reacting to each line as it is added; Resume below must
			// follow once all lines exist.
			circle = new Area(SketchPad.Document);
			circle.Suspend();

			if (snapping)
			{
				centerPoint = SketchPad.Document.Snap(PointF.Empty, StartingLocation, null, null, false, true);
			}
			else
			{
				centerPoint = StartingLocation;
			}


			//The circle is built from two arc lines whose arc height equals the radius.
			new Line(circle, centerPoint, centerPoint);
			// The second line starts where the first ends and ends where it starts, so the two
			// arcs close one loop around the center.
			new Line(circle, circle.Lines[0].End, circle.Lines[0].Start);

			if (ForSymbol)
			{
				circle.Lines[0].Width = 0.2f;
				circle.Lines[0].DimensionLabelVisible = false;
				circle.Lines[1].Width = 0.2f;
				circle.Lines[1].DimensionLabelVisible = false;
			}

			// Name and dimension labels stay hidden while dragging and are shown on release unless
			// the circle is for a symbol.
			circle.Resume();
			circle.NameLabel.Visible = false;
			circle.DimensionLabel.Visible = false;
			circle.BeginUndoTransaction("Shape");

			base.OnDown (snapping);
		}


		protected override void OnMove(PointF p, bool snapping)
		{
			if (!IsDown)
			{
				return;
			}

			base.OnMove(p, snapping);

			if (IsMoving)
			{

				// Radius is the drag distance from the center, e.g. center (10,10) and cursor
				// (13,14) give r = 5.
				float r = Math.Distance(centerPoint,Location);

				if (snapping)
				{
					r = SketchPad.Document.SnapDistance(r);
				}

				circle.Invalidate();
				// The shared endpoints sit at center.X - r and center.X + r, so each arc spans the
				// diameter and its height r makes a half circle.
				circle.Lines[0].Start.Location = new PointF(centerPoint.X - r,centerPoint.Y);
				circle.Lines[1].Start.Location = new PointF(centerPoint.X + r,centerPoint.Y);
				
				circle.Lines[0].ArcHeight = r;
				circle.Lines[1].ArcHeight = r;
				circle.Invalidate();
			}
		}

		protected override void OnUp()
		{
			//if the line's endpoints are the same remove it.

			if (circle != null)
			{
				// A release without dragging leaves both ends at the center; such a zero-size
				// circle is deleted rather than kept.
				if (Math.Distance(circle.Lines[0].Start.Location,circle.Lines[0].End.Location) < .001F)
				{
					circle.Delete();
				} 
				else 
				{
					// The undo transaction opened in OnDown is closed only for a kept circle.
					circle.EndUndoTransaction();
					circle.Resume();

					if (!ForSymbol)
					{
						circle.NameLabel.Visible = true;
						circle.DimensionLabel.Visible = true;

						circle.ShowProperties();
						SketchPad.Document.DeselectAll();
					}
				}
			}
			
			circle = null;
			base.OnUp ();
		}

		#endregion


	}
}
