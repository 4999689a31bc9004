/*
 * Models an end of a line that can be joined to an end of another line, so joined ends move, snap
 * and show the angle between their lines together. The ConnectedPoint setter keeps each join
 * two-way and clears the old partner; it may also call SwitchAround on the partner's line or move
 * that line into this point's area. Location changes, deletion, drag end and selection all act
 * through the setter or through the partner. In tablet mode the end point of a join draws an angle
 * pie or a right-angle mark. Desktop mode draws a dot, two angle labels and status circles.
 */
namespace PriveNex
{
	using System;
    using ObjC = System.Runtime.InteropServices.ComVisibleAttribute;
    using ObjClass = System.Runtime.InteropServices.ClassInterfaceAttribute;
    using ObjClassType = System.Runtime.InteropServices.ClassInterfaceType;
    using ObjG = System.Runtime.InteropServices.GuidAttribute;
    using ObjP = System.Runtime.InteropServices.ProgIdAttribute;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Xml.Serialization;
    using System.Diagnostics;
    using System.Runtime.Serialization;
		#region Point

		/// <summary>
		/// Class representing a point on a line
		/// </summary>
		[ObjC(true), ObjG("25E1FE11-5A27-4d5f-A709-1042BCDDE31F"), ObjClass(ObjClassType.None), Serializable, ObjP("Point")]
		public class Point : SnappingHandle
		{
            #region Member Variables

            /// <summary>
            /// The end joined to this one, or null when unjoined; kept two-way by the
            /// ConnectedPoint setter.
            /// </summary>
            private Point connectedPoint;


            /// <summary>
            /// Only read on a line's start point; the ShowAngle setter forwards from end points.
            /// </summary>
            private bool showAngle = false;
            /// <summary>
			/// Determines the width of point
			/// </summary>
			private float width = 1.0f;
			
			/// <summary>
			/// Set by DrawAngle to the area of the angle label, in sketch coordinates.
			/// </summary>
			RectangleF LabelLocation = RectangleF.Empty;
			
			/// <summary>
			/// Signed angle in degrees from the last pie drawn by DrawAngle; AdjustAngle treats it
			/// as the current angle. The right-angle branch leaves it unchanged.
			/// </summary>
			float AngleMeasure = 0;
			#endregion
			
			
			#region Constructors
			/// <summary>
			/// Constructor
			/// </summary>
			public Point ()
			{}
			
			/// <summary>
			/// Overloaded Constructor
			/// </summary>
			/// <param name="parent"></param>
			/// <param name="p"></param>
			public Point (SketchObject parent, PointF p)
				: base(parent, p)
			{}
			
			/// <summary>
			/// Copy constructor
			/// </summary>
			/// <param name="parent"></param>
			/// <param name="p"></param>
			public Point (SketchObject parent, Point p)
				: this (parent, p.Location)
			{
				// Takes the rest of p's state after its location has been copied.
				CopyInternals(p);
			}
			
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="info"></param>
			/// <param name="context"></param>
			public Point(SerializationInfo info, StreamingContext context)
				: base(info,context)
			{
			}
			#endregion
			
			#region Serialization

			internal override void Deserialize(SerializationInfo info, StreamingContext context)
		  {
		             base.Deserialize(info, context);
		             // Restoring the partner through the setter runs its linking steps rather than
		             // only storing the field.
		             this.ConnectedPoint = (Point)info.GetValue("ConnectedPoint", typeof(Point));
		  }

			internal override void Serialize(SerializationInfo info, StreamingContext context)
		        {
		            base.Serialize(info, context);
		            info.AddValue("ConnectedPoint", this.ConnectedPoint, typeof(Point));
		        }
			#endregion
			
			#region Properties
		 
			/// <summary>
			/// The X coordinate of this point
			/// </summary>
			public float X{
                get { return this.Location.X;}
            }
			
			/// <summary>
			/// The Y coordinate of this point
			/// </summary>
            public float Y{
                get { return this.Location.Y;}
            }
			
			/// <summary>
			/// A connected point is used when we need one point to move 
            /// bases on the position of another and vice-cersa. 
			/// </summary>
			public Point ConnectedPoint{
           
                get{return this.connectedPoint;}
            
				set{
						// Rejects joining a point to itself or to the other end of its own line.
						// Null passes, so assigning null disconnects.
						if (!Point.CanConnect(this,value))
						{
							return;
						}
						
                        if (value != this.connectedPoint)
                        {
							lock (this)
							{
								Invalidate();
										
								if (value != null)
								{
								
									if (value.ParentLine != null)
				                    {
				                        // For like-to-like joins (end to end or start to start),
				                        // SwitchAround is called on the partner's line with both
				                        // lines before the link is made.
				                        if ((value.ParentLine.End == value && ParentLine.End == this) ||
				                            (value.ParentLine.Start == value && ParentLine.Start == this))
				                        {
				                            value.ParentLine.SwitchAround (value.ParentLine, this.ParentLine);

				                        }
				                        
				                        // A partner from another area has its line moved into this
				                        // point's area; this is how connecting combines two areas.
				                        if (value.ParentArea != this.ParentArea)
				                        {
				                            value.ParentLine.Parent = this.ParentArea;
				                        }
				                    }
				                 }
				                                 
				                // The old partner's field is cleared directly after the new link is
				                // stored, so no reverse call comes back to this point.
				                Point oldPoint = connectedPoint;
                                connectedPoint = value;

                                if (connectedPoint != null)
                                {

                                    // Links the partner back. The partner's setter then calls this
                                    // setter with the value it already holds, and that call
                                    // returns at once, so the recursion ends after one round.
                                    connectedPoint.ConnectedPoint = this;
                                    // Only a new join records a modification; disconnecting does
                                    // not.
                                    Modify("Connected Point");
                                }

                                if (oldPoint != null)
                                {
                                    oldPoint.Invalidate();
                                    oldPoint.connectedPoint = null;
                                    oldPoint.Invalidate();
                                }
                                Invalidate();
                                                
							}
							
							
                        }
                        

                    }
			}
			
			
			private bool ShowAngle {
                get { 
                
                    return showAngle; 
                }
                set
                {
                    // The flag lives on start points. An end point passes it to its partner, and
                    // an unjoined end point ignores it.
                    if (this.ParentLine.Start == this)
                    {
						lock (this)
						{
							Invalidate();
                            showAngle = value;
							Invalidate();
						}
                    }else if (ConnectedPoint != null)
                    {
                        this.ConnectedPoint.ShowAngle = value;
                    }

                }
            }
			internal bool ShowingAngle {
				
                get
                {
                    // True only in tablet mode, for the end point of a join in a non-continuous
                    // area, when any of four is selected: this point, its line, the partner or the
                    // partner's line. The nested negations reduce to that OR.
                    if (ApplicationSettings.TabletMode)
                        if (this.ConnectedPoint != null)
                            if (this.ParentLine.End == this)
                                if (!this.ParentArea.Continuous)
                                    if (!(
                                          !(this.Selected || this.ParentLine.Selected || this.ConnectedPoint.Selected) &&
                                          !this.ConnectedPoint.ParentLine.Selected
                                        )
                                       )
                                        return true;
                    return false;
                                

                }
            }

			
			#endregion
			
			internal override RectangleF Bounds {
			    get {
			        Sketch sketch = ParentSketch;
			        if (sketch != null)
			        {
			            if (this.ShowingAngle && ApplicationSettings.TabletMode)
			            {
							
			                var view = sketch.GetSketchPad();
			                if (view != null)
			                {
			                    float magnification = 1/view.Magnification;    
			                    // A 200-unit square around the point, wide enough for the
			                    // 50-radius pie and the 70-unit guide line that DrawAngle paints.
			                    return new RectangleF(this.Location.X - 100, this.Location.Y - 100, 200, 200);
			                }
			            }
			        }
			 
			        // Otherwise, outside shapes, a 60-unit square around the point is used. This
			        // applies while the angle is shown, or while the end is loose and visual
			        // effects are on.
			        if (!InShape && (ShowAngle || (ConnectedPoint == null && sketch != null && sketch.VisualEffects)))
			        {
			            return new RectangleF(this.Location.X - 30, this.Location.Y - 30, 60,60);
			        }
			        else
			            return base.Bounds;
			    }
			}
		
		
			#region Event Handlers
			
			internal override void OnSelectionChange (SketchObject sender, bool selected)
			{
				if (ConnectedPoint != null)
				{
				    // Selection also shows the angles at the joins on the far ends of the
				    // partner's line and of this line, so the neighbouring angles appear too.
				    this.ShowAngle = selected;
				    if (this.ConnectedPoint.OtherPoint().ConnectedPoint != null)
				    {
				        this.ConnectedPoint.OtherPoint().ConnectedPoint.ShowAngle = selected;
				    }
				}
				
				if (OtherPoint().ConnectedPoint != null)
				{
				    OtherPoint().ConnectedPoint.ShowAngle = selected;
				}
				lock (this)
				{
					// The bounds depend on selection, so invalidating before and after the base
					// call repaints both the old and the new area.
					Invalidate();
					base.OnSelectionChange (sender, selected);
					Invalidate();
				}
			}
			/// <param name="location"></param>
			protected override void OnLocationChanged (PointF location)
			{
				if (ConnectedPoint != null)
				{
					// Drags the partner to the same spot so the join stays closed.
					ConnectedPoint.Location = location;
				}
				Modify("Moved Point");
				
				base.OnLocationChanged (location);
			}
			
			public override void MoveBy(PointF p)
			{
				if (this.Parent != null)
				{
					lock (this.Parent)
					{
                        // The whole line is invalidated before and after the move so both its old
                        // and new extents repaint.
                        this.Parent.Invalidate();
						base.MoveBy(p);
                        this.Parent.Invalidate();
					}
				}else
				{
					base.MoveBy (p);
				}
			}
			
			internal float Width {
				get { return width; }
				set { 
					lock (this)
					{
						// Width sets the dot size and the hit area, so both the old and the new
						// extent are repainted.
						Invalidate();
						this.width = value;
						Invalidate();
					}
				}
			}
			
			internal override void OnDraw (SketchDrawEventArgs e)
			{
				
				// Nothing is drawn for points inside a shape or while printing.
				if (InShape || e.Printing)
				    return;
				
				if (ApplicationSettings.TabletMode)
				{
					
		            // In tablet mode the start point of a join draws nothing, because the angle is
		            // drawn by the end point, matching ShowingAngle.
		            if (this.ParentLine.Start == this)
		                if (this.ConnectedPoint != null)
		                    return;
					
						if (ShowingAngle)
						{
							DrawAngle(e);
						}
				}else
				{
					
					
					
					float size = GetPulseSize();
			        // A dot of diameter 4 × Width centered on the point; a Width of 1 gives a
			        // 4-unit dot.
			        e.Graphics.FillEllipse(new SolidBrush(Constants.PointColor), this.Location.X - Width*2, this.Location.Y - Width*2, Width*4,Width*4);
			
					if (this.ShowAngle && ConnectedPoint != null)
			        {
						// Angle labels are shown only when both lines are straight.
						if (this.ParentLine.ArcHeight == 0 && this.ConnectedPoint.ParentLine.ArcHeight == 0)
						{
				            double Rads  = Math.RadiansToPoint (this.Location, this.OtherPoint().Location);
				            double Rads2 = Math.RadiansToPoint (this.Location, this.ConnectedPoint.OtherPoint().Location);
				            // Rads points along this line and Rads2 along the partner's line, both
				            // measured from this point; variance is the angle between them.
				            double variance = Rads2 - Rads;
				            
				            System.Drawing.Font f = new Font(System.Drawing.FontFamily.GenericSansSerif, 8, FontStyle.Bold);
				            if (!Double.IsNaN(variance))
				            {

				                // The two labels are the angle and what remains of a full turn.
				                // For example, Rads 0 and Rads2 π/2 give a variance of π/2, so d1
				                // is 90° and d2 is 270°.
				                double radsDifference = (System.Math.PI*2) - System.Math.Abs(variance);

				                string d1 = decimal.Round(System.Convert.ToDecimal(System.Math.Abs(variance) * (180 / System.Math.PI)), 0).ToString() + "\u00B0";
				                string d2 = decimal.Round(System.Convert.ToDecimal(System.Math.Abs(radsDifference) * (180 / System.Math.PI)), 0).ToString() + "\u00B0";

				                Matrix m = e.Graphics.Transform;
				                e.Graphics.TranslateTransform(this.Location.X, this.Location.Y);
				                double radsChange = System.Math.Abs(Rads2);
				                // radsChange picks the base direction for the labels. In the
				                // example, Rads2 = π/2 is neither below Rads nor in [-π/2, 0], so
				                // radsChange becomes |Rads| = 0. The rotation is then 180 + 45 +
				                // 90 = 315 degrees.
				                if (Rads2 >= 0 && Rads2 < Rads)
				                {
				                }
				                else if (Rads2 <= 0 && Rads2 >= -System.Math.PI/2)
				                {
				                    radsChange = -1 * radsChange;
				                }
				                else
				                {
				                    radsChange = System.Math.Abs(Rads);
				                }

				                if (Rads < 0 && Rads < Rads2)
				                {
				                    radsChange = Rads;
				                }

				                e.Graphics.RotateTransform(180 + System.Convert.ToSingle((radsChange + (System.Math.Abs(variance))/2) * (180 / System.Math.PI)) + 90);
				                float strWidth = e.Graphics.MeasureString(d1, f).Width;
				                SafeDrawing.SafeDrawString(e, d1, f, new SolidBrush(Constants.AngleColor), -(strWidth/2.0f), 10);
				                // The second label is drawn a half turn from the first, on the
				                // opposite side of the point.
				                e.Graphics.RotateTransform(180);
				                strWidth = e.Graphics.MeasureString(d2, f).Width;
				                SafeDrawing.SafeDrawString(e, d2, f, new SolidBrush(Constants.AngleColor), -(strWidth/2.0f), 10);
				                // Restores the saved transform so later drawing is not rotated.
				                e.Graphics.Transform = m;


				            }
				                
						}
			        }
			        
			        // drawLinedUpCircle takes precedence; otherwise a green-edged circle marks a
			        // loose end.
			        if (drawLinedUpCircle && ParentSketch.VisualEffects)
			        {
			            e.Graphics.FillEllipse(new SolidBrush(Constants.LinedUpPointPulseColor), this.Location.X - size/2, this.Location.Y - size/2, size,size);
			            e.Graphics.DrawEllipse(new Pen(Brushes.Red), this.Location.X - size/2, this.Location.Y - size/2, size,size);
			        }else if (this.ConnectedPoint == null && ParentSketch.VisualEffects)
			        {
			            e.Graphics.FillEllipse(new SolidBrush(Constants.EndPointColor), this.Location.X - size/2, this.Location.Y - size/2, size,size);
			            e.Graphics.DrawEllipse(new Pen(Brushes.Green), this.Location.X - size/2, this.Location.Y - size/2, size,size);
			        }
			        
						
					// Debug outline of the hit area; not drawn in symbol sketches.
					if ((e.Debug.Bounds || ApplicationSettings.DebugDrawBounds) && !(ParentSketch is Symbols.Symbol))
					{
				        RectangleF r = this.GetHitTestBounds(Width);
				        Pen op = new Pen(Constants.DefaultSelectedItemColor);
				        op.Width = 0.1f;
				        e.Graphics.DrawEllipse(op, r);
					}
			        
			        base.OnDraw (e);
				}
				
			
			}
			
			private void RecursiveAngleAddition(PointF aroundPoint, float angle)
			{
                // The walk stops at a start point. It also stops at an unjoined end, since no
                // further call is made.
                if (IsStartOfLine)
                    return;
                
			    // Turns the point by angle about aroundPoint, keeping its distance: the new
			    // direction is the old one plus angle.
			    this.Location = Math.PointAngleDistance(aroundPoint, Convert.ToSingle (Math.RadiansToPoint(aroundPoint, this.Location) + angle), Math.Distance(aroundPoint, this.Location));
			    
			    if (ConnectedPoint != null)
			    {
			        ConnectedPoint.OtherPoint().RecursiveAngleAddition(aroundPoint, angle);
			    }
			}
			#endregion
			
			internal void AdjustAngle (float angle)
			{
				Modify("Adjusted Angle");
				// Target for the far end of the partner's line: from this point, at the partner
				// line's length, turned by the change from AngleMeasure to angle with
				// AngleMeasure's sign kept. AngleMeasure 30 and angle 45 turn it by 15 degrees;
				// AngleMeasure -30 and angle 45 turn it by -15. Requires a connected point.
				PointF A = Math.PointAngleDistance(this.Location, Convert.ToSingle(Math.RadiansToPoint(this.Location, this.ConnectedPoint.OtherPoint().Location)) + Convert.ToSingle(Math.ConvertDegreesToRadians((this.AngleMeasure < 0 ? -1 : 1) * angle - this.AngleMeasure)), this.ConnectedPoint.ParentLine.Length);
				// The offset from the far end's current spot to the target, which is then applied
				// to that end and to everything joined after it.
				A = Math.SubtractPoints(A, this.ConnectedPoint.OtherPoint().Location);
				this.ConnectedPoint.OtherPoint().RecursiveTranslate(A);
			}
		
            internal override bool HitTest(PointF p)
            {
                return this.GetHitTestBounds(this.Width).Contains(p);
            }

          
            
            internal void RecursiveTranslate(PointF translation)
            {
                // Moving this point drags its partner along through OnLocationChanged. The call
                // then moves the far end of the partner's line by the same offset, so the chain
                // after this point shifts as a whole.
                this.Location = Math.AddPoints(this.Location, translation);
                
                // Only an end point continues the walk, so the walk follows the chain in its
                // start-to-end direction.
                if (IsEndOfLine && ConnectedPoint != null)
                {
                    ConnectedPoint.OtherPoint().RecursiveTranslate(translation);
                }
            }

          
          
            private void DrawAngle(SketchDrawEventArgs e)
            {
                Line line = ParentLine;
                // AngleOfLine is this line's direction from start to end; Angle2 points from this
                // point to the End of the partner's line.
                float AngleOfLine = Convert.ToSingle(Math.RadiansToPoint(line.Start.Location, line.End.Location));
                float Angle2 = Convert.ToSingle(Math.RadiansToPoint(Location, ConnectedPoint.ParentLine.End.Location));
                
                PointF P1 = Math.PointAngleDistance(Location, AngleOfLine, 70);
                Pen p = new Pen(Color.Red, 0.1f);
                p.DashStyle = DashStyle.Dash;
                p.DashPattern = new float[]{3,3};
                
                
                
                // For differences within a full turn this yields (-180, 180]; for example, -270
                // becomes 90 and 200 becomes -160.
                double variance = Math.ConvertRadiansToDegrees (Angle2 - AngleOfLine);
                if (variance < 0)
                    variance += 360;
                if (variance > 180)
                    variance -= 360;
                    
                // Within about 0.01 of 90 degrees either way, a right-angle square is drawn
                // instead of a pie.
                if (System.Math.Abs(variance) > 89.99 && System.Math.Abs(variance) < 90.001)
                {
                    PointF A = Math.PointAngleDistance(this.Location, Convert.ToSingle(AngleOfLine + (0.5 * Math.ConvertDegreesToRadians(variance))), 14.1f);
                    double Angle = AngleOfLine;
					// In these two cases the square's rotation is reduced by a quarter turn.
					if ((AngleOfLine > 0) && (Angle2 == 0) || (AngleOfLine < 0) && (Angle2 > System.Math.PI-.0001 && Angle2 < System.Math.PI+.0001))
					Angle -= System.Math.PI/2;
                    Matrix o = e.Graphics.Transform;
                    
                    e.Graphics.TranslateTransform(this.Location.X, this.Location.Y);
                    e.Graphics.RotateTransform(Convert.ToSingle(Math.ConvertRadiansToDegrees(Convert.ToSingle(Angle))));
                    LabelLocation = new RectangleF(0,0,20,20);
                    e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(75, Color.Red)), LabelLocation);
                    e.Graphics.DrawRectangle(new Pen(Color.Red, 0.1f), 0,0,20,20);
                    e.Graphics.Transform = o;
                    A.X -= 10;
                    A.Y -= 10;                
                    // The label area is a 20-unit square centered on A.
                    LabelLocation = new RectangleF(A, new SizeF(20,20));
                    
                }else
                {
                    PointF A = Math.PointAngleDistance(this.Location, Convert.ToSingle(AngleOfLine + (0.5 * Math.ConvertDegreesToRadians(variance))), 30);
                    // The pie has radius 50 and sweeps variance degrees from the line's direction,
                    // so the sign of variance sets the side.
                    e.Graphics.FillPie(new SolidBrush(Color.FromArgb(70, Color.Red)), this.Location.X - 50 , this.Location.Y  - 50, 100,100, Convert.ToSingle(Math.ConvertRadiansToDegrees(AngleOfLine)), Convert.ToSingle(variance));
                    string S = System.Math.Round(System.Math.Abs(variance), 1).ToString();
                    Font f = new Font(System.Drawing.FontFamily.GenericSansSerif, 6);
                    SizeF sz = e.Graphics.MeasureString(S, f);
                    A.X -= sz.Width/2;
                    A.Y -= sz.Height/2;
                    // Stored with its sign, for AdjustAngle.
                    AngleMeasure = Convert.ToSingle(variance);
                    LabelLocation = new RectangleF(A, sz);
                    // Padded by 5 on each side.
                    LabelLocation.Inflate(5,5);
                    e.Graphics.DrawString(S.ToString(), f, new SolidBrush(Color.Red), A);
                    
                }
                // A dashed 70-unit guide along this line's direction.
                e.Graphics.DrawLine(p, Location, P1);

            }
            
          
            protected override PointF OtherSnapToAngleHandle
            {
                get
                {
                    // A loose end offers its line's other end as the reference for angle snapping;
                    // a joined end offers PointF.Empty.
                    if (ConnectedPoint == null)
                    {
                        return OtherPoint().Location;
                    }else
                    {
                        return PointF.Empty;
                    }
                }
            }
        	
            void EndMoveFilter(PointScreen ps, SketchObject obj, PointF p)
			{
				
				if (obj == this)
					return;
				if (!(obj is Point))
				{
					return;
				}
				Point ptToCheck = (Point)obj;
				// Only other points that have no join of their own are candidates.
				if (ptToCheck.ConnectedPoint != null)
					return;
				
				float zoomFactor = GetMagnification();
				float Pixels = System.Math.Abs(Math.Distance(p, ((Point)obj).Location) * zoomFactor);
				float units  = System.Math.Abs(Math.Distance(p, ((Point)obj).Location));
				// Distance is judged in screen pixels, that is, units × magnification. At
				// magnification 2, 5 units is 10 pixels and passes; at magnification 3 it is 15
				// pixels and is rejected.
				if (Pixels > 14)
				{
					return;
				}
				
				// A point in the same area wins at once and ends the search. One in another area
				// is kept only if nothing was found before it.
				if ((((Point)obj).ParentArea == this.ParentArea))
				{
					ps.ClosestObject = obj;
					ps.Stop();
				}else
				{
					if (ps.ClosestObject == null)
						ps.ClosestObject = obj;
				}
				

			}
			
			public override void OnEndMove()
			{
				
				// Only a loose end tries to snap when a drag ends.
				if (ConnectedPoint == null)
				{
					Point other = (Point)PointScreen.GetObjectAtPoint(this.ParentSketch, this.Location, new PointScreen.PointScreenFilter(EndMoveFilter));
                	
                	if (other != null)
                	{
                		if (other.ParentArea == this.ParentArea)
                		{
							// Same area: the point snaps onto the other point and joins it, if
							// CanConnect allows.
							if (CanConnect(this, other))
							{
								this.Location = other.Location;
								this.ConnectedPoint = other;
							}
                			
                		}else
                		{
                			// Joining a point in another area moves that point's line into this
                			// area through the ConnectedPoint setter, so the user is asked first.
                			if (MessageBox.Show("Would you like to combine these areas?", "Combine Areas?", MessageBoxButtons.YesNo,MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
							{
								if (CanConnect(this, other))
								{
									this.Location = other.Location;
									this.ConnectedPoint = other;
									ParentSketch.DeselectAll();
								}
							}
                		
                		}
                        
                	}
				}
				

				
				base.OnEndMove();
			}
			
			/// <param name="p"></param>
			public override void OnStartMove(PointF p)
			{
			    base.OnStartMove(p);
			}
			
			#region Deletion
			public override void Delete()
			{
			    // Disconnecting first also clears the partner's link, so the partner is not left
			    // pointing at a deleted point.
			    ConnectedPoint = null;
			    base.Delete();
			}
			#endregion
			
			/// <summary>
			/// A point's parent is its line and the line's parent is its area; these casts fail if
			/// that nesting does not hold.
			/// </summary>
			internal Area ParentArea {get{return (Area)this.Parent.Parent;}}
			internal Line ParentLine {get{return (Line)this.Parent;}}
			
			internal Point OtherPoint()
			{
				Debug.Assert(ParentLine != null, "A point should not have a null parent line.");
				// Returns the opposite end of this point's own line.
				if (ParentLine.End == this)
				{
					return ParentLine.Start;
				}else
				{
					return ParentLine.End;
				}
			}
			
			internal bool IsStartOfLine 
			{
				get
				{
					if (ParentLine == null)
						return false;
					return ParentLine.Start == this;
				}
			}
			
			internal bool IsEndOfLine
			{
				get{
					if (ParentLine == null)
						return false;
					return ParentLine.End == this;
				}
			}
			
			internal static bool CanConnect (Point point1, Point point2)
			{
				// Returns false for the same point or for two ends of one line. A non-null point
				// paired with null returns true, which lets a disconnect through.
				if (point1 == point2)
					return false;
				
				if (point1 != null && point2 != null && 
				    point1.ParentLine != null && point2.ParentLine != null && 
				    point1.ParentLine == point2.ParentLine) 
					return false;
				
				return true;
			}

			internal override void OnContextMenu (SketchMenuEventArgs e)
			{
				Area area = ParentArea;
				Line line = ParentLine;
                Line connectedLine = null;
                if (connectedPoint != null)
                    connectedLine = connectedPoint.ParentLine;
                
				if (area != null && this.HitTest (e.Location))
				{
					
					
				    // The menu title names the area and this line's length, adding the joined
				    // line's length when there is one.
				    string msg = "End Point - " + area.Name + " (" + line.UOM.LengthMeasure(line.Length);
				    if (connectedLine != null)
				        msg += " and " + connectedLine.UOM.LengthMeasure(connectedLine.Length);
				    msg += ")";
                    ToolStripMenuItem pointMenu = new ToolStripMenuItem(msg);

                    // base.OnContextMenu runs before the point's entry is added, so the entry
                    // follows whatever the base adds.
                    base.OnContextMenu(e);
                    pointMenu.DropDownItems.Add(new ToolStripMenuItem("Select this Point", null, (a,b) => Select()));
                    pointMenu.DropDownItems.Add(new ToolStripSeparator());
                    e.ContextMenu.Items.Add(pointMenu);
				}
				else
					base.OnContextMenu (e);
			}	
		}
		#endregion
}
