/*
 * Lets the user drag out a regular polygon whose first edge runs from the press point to the
 * pointer. OnDown records the snapped start point and CreateArea builds an Area of `sides` lines.
 * Each OnMove moves the first edge's end and lays out the other vertices around a computed center.
 * OnUp calls KillArea, which keeps or deletes the shape. The `area` field holds the shape being
 * drawn and is null between drags.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using PriveNex;

namespace PriveNex.Tools
{
	/// <summary>
	/// Summary description for AreaTool.
	/// </summary>
	public class AreaTool:KeyboardTool
	{
		private Area area;
		private PointF startingPoint=PointF.Empty;
		private int sides=16;
		private bool forSymbol=false;
		
		public AreaTool(SketchPad sketchPad,int sides):base(sketchPad)
		{
			this.sides=sides;
		}

		public int Sides
		{
			get
			{
				return sides;
			}
			set
			{
				if (value!=sides)
				{
					// While a drag is in progress, the shape is rebuilt with the new count and
					// re-laid out at the current pointer position.
					if (!IsMoving)
					{
						Response("Area Tool: Number of sides: "+value);
						sides = value;
					}
					else
					{
						this.KillArea(true);
						sides = value;
						this.CreateArea();
						this.OnMove(PointF.Empty,true);
					}
					SketchPad.OnToolChanged(this);
				}
			}
		}

		/// <summary>
		/// Must run after startingPoint is set. Each new line starts at the previous line's end,
		/// and the last line's end is connected to the first line's start to close the outline.
		/// </summary>
		private void CreateArea()
		{
			area = new Area(SketchPad.Document);
			area.Suspend();
			//creates base line
			PointF p = SketchPad.Document.Snap(startingPoint,Location,null,null,false,true);
			Line l = new Line(area,startingPoint,p);
			if (ForSymbol)
			{
				l.Width = 0.2f;
				l.DimensionLabelVisible = false;
			}
			for (int i = 1; i<sides; i++)
			{
				Line li = new Line(area,area.Lines[i-1].End,startingPoint);
				if (ForSymbol)
				{
					area.Lines[i].Width = 0.2f;
					area.Lines[i].DimensionLabelVisible = false;
				}
			}
			area.Lines[sides-1].End.ConnectedPoint = area.Lines[0].Start;
			area.Resume();
			area.NameLabel.Visible = false;
			area.DimensionLabel.Visible = false;
			// The undo transaction opened here stays open until KillArea ends it.
			area.BeginUndoTransaction("Shape");
		}

		public bool ForSymbol
		{
			get
			{
				return forSymbol;
			}
			set
			{
				forSymbol = value;
			}
		}
		protected override void OnDown(bool snapping)
		{
			// The undo point is saved before the shape exists, so undoing removes the whole
			// polygon.
			SketchPad.SaveUndoPoint("Shape Tool");
			if(snapping)
			{
				startingPoint=SketchPad.Document.Snap(PointF.Empty,StartingLocation,null,null,false,true);
			}
			else
			{
				startingPoint=StartingLocation;
			}
			CreateArea();
			base.OnDown (snapping);
		}

		public override string HelpText
		{
			get { return "Area Tool: Draws regular polygons. Press a number to change the number of sides: 0-9 (0=10, 1=11, 2=12).";	}
		}

		internal override System.Windows.Forms.Cursor UpCursor
		{
			get { return Cursors.Cross; }
		}

		internal override System.Windows.Forms.Cursor DownCursor
		{
			get { return Cursors.Cross; }
		}

		protected override void OnMove(PointF p, bool snapping)
		{
			if (area == null)
			{
				// The rise/run rulers are shown on every move, even before the button is pressed.
				SketchPad.Document.DisplayRiseAndRunRulersOnSketch(Location,null,null);
			}
			else
			{
				SketchPad.Document.DisplayRiseAndRunRulersOnSketch(Location,area.Lines[0],area.Lines[1]);				
			}
			if (!this.IsDown)
				return;
			if (this.IsMoving)
			{
				lock(this)
				{
					PointF movedPoint;
					if(snapping)
					{
						movedPoint=SketchPad.Document.Snap(startingPoint,Location,area.Lines[0].End,area,false,true,true,false);
					}
					else
					{
						movedPoint=Location;
					}
					area.Invalidate();
					area.Lines[0].End.Location = movedPoint;
					// distance is the edge length, length is the circumradius and hyp is the
					// apothem. For a square with a 10-unit edge: length = 5/sin(45°) ≈ 7.07 and
					// hyp = 5/tan(45°) = 5.
					float distance = (Math.Distance(startingPoint,movedPoint));
					float length = distance/2/Convert.ToSingle(System.Math.Sin(System.Math.PI/Sides));
					float hyp = distance/2/Convert.ToSingle(System.Math.Tan(System.Math.PI/Sides));
					PointF center = Math.Midpoint(startingPoint,movedPoint);
					// A horizontal edge has no usable perpendicular slope, so the center is
					// shifted straight up or down by the apothem, depending on drag direction.
					if (System.Math.Abs(startingPoint.Y-movedPoint.Y)<.0001)
					{
						if (startingPoint.X>movedPoint.X)
						{
							center.Y-=hyp;
						}
						else
						{
							center.Y+=hyp;
						}
					}
					else
					{
						float slope = Math.InverseSlope(startingPoint,movedPoint);
						double rads = (Math.RadiansToPoint(startingPoint,movedPoint));
						// Negating the offset for edge angles in this range puts the center on the
						// matching side of the edge.
						if (rads>System.Math.PI/4 &&rads<5*System.Math.PI/4)
						{
							hyp *= -1;
						}
						center = Math.PointSlopeDistance(center,slope, hyp);
					}

					float per = 2*Convert.ToSingle(System.Math.PI)/Sides;
					float ang = Convert.ToSingle(Math.RadiansToPoint(center,movedPoint));
					// Vertices step 2π/sides around the center from the dragged point. The last
					// line needs no update because its end is connected to the first line's start.
					for (int i = 1; i<this.Sides-1; i++)
					{
						ang+=per;
						area.Lines[i].End.Location = new PointF(center.X+Convert.ToSingle(System.Math.Cos(ang)*length),center.Y+Convert.ToSingle(System.Math.Sin(ang)*length));	
					}	
					area.Invalidate();
				}
			}
			base.OnMove (p, snapping);
		}

		private  void KillArea(bool delete)
		{
			if (area != null)
			{
				area.EndUndoTransaction();
				area.Resume();
				if (delete)
				{
					area.Delete();
				}
				else
				{
					
					// A press without a drag leaves a zero-length first edge, so the shape is
					// discarded.
					if (Math.Distance(area.Lines[0].Start.Location,area.Lines[0].End.Location)<.001f)
					{
						area.Delete();
					}
					else if (!ForSymbol)
					{
						area.NameLabel.Visible = true;
						area.DimensionLabel.Visible = true;
						area.ShowProperties();
						SketchPad.Document.DeselectAll();
					}
				}
			}
			area = null;
		}

		protected override void OnUp()
		{
			KillArea(false);
			base.OnUp ();
		}
	}
	
	

}
