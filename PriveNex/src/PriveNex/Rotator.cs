/*
 * Draws a round grip for a rotatable sketch shape and turns the shape when the grip is dragged.
 * The grip sits _Length away from the shape's origin along the shape's rotation, and an angle of
 * zero places it straight above the origin. The grip subscribes to the shape's selection and
 * modification events to stay in place or delete itself. A drag runs OnStartMove, then OnMovedBy
 * for each step, then OnEndMove. Each step turns the pointer's angle around the origin into
 * degrees, snaps them when snapping is set, and writes them to the shape.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using M = PriveNex.Math;

namespace PriveNex
{
    public class Rotator : Handle
    {
        /// <summary>
        /// Distance from the origin to the grip centre; the constructors replace this default with
        /// the shape's RotatorHeight.
        /// </summary>
        private float _Length = 30;		
        const float MY_WIDTH = 12;		
        const float PEN_WIDTH = 1;		
        Pen oPen = new Pen(Color.Black, 0.1f);  
        /// <summary>
        /// Kept in radians, while the shape's Rotation is in degrees.
        /// </summary>
        private float _Rotation = 0;	
        private PointF _Origin;		
        /// <summary>
        /// Set by OnAboutToSelect so that the shape's next deselection leaves the grip alive once
        /// instead of deleting it.
        /// </summary>
        bool HoldOpen = false;		
        /// <summary>
        /// Pointer position during a drag, built up from OnStartMove's point plus every OnMovedBy
        /// delta.
        /// </summary>
        private PointF mouseLocation;	
        private IRotatable sourceObj;
        public Rotator(IRotatable parent)
        {
         
            // The parent must be a SketchObject at runtime, because the casts below fail on any
            // other IRotatable.
            StartConstructor();

            Constructor();			
			
            sourceObj = parent;			
            _Origin = sourceObj.Origin;
            _Rotation = (float)PriveNex.Math.ConvertDegreesToRadians(sourceObj.Rotation);
            _Length = parent.RotatorHeight;
            // The grip is placed after _Origin, _Rotation and _Length are read, because
            // HandleXOffset and HandleYOffset are computed from all three.
            Location = M.AddPoints(_Origin, new PointF(HandleXOffset, HandleYOffset));
            Parent = ((SketchObject)(object)parent).ParentSketch;			

            ((SketchObject)(object)parent).SelectionChange += new SketchObject.SelectionChangeEventHandler(Rotator_SelectionChange);
            ((SketchObject)(object)parent).Modified += new SketchObject.ModifiedEventHandler(Parent_Modified);

          
            EndConstructor();
        }

        /// <summary>
        /// Unlike the other constructor, this one keeps the given initialLocation and does not
        /// recompute Location from the rotation.
        /// </summary>
        public Rotator(IRotatable parent, PointF initialLocation)
            : base(((SketchObject)(object)parent).ParentSketch, initialLocation)
        {
         
            StartConstructor();

            Constructor();

			sourceObj = parent;			
            _Origin = sourceObj.Origin;
            _Rotation = (float)PriveNex.Math.ConvertDegreesToRadians(parent.Rotation);
            _Length = parent.RotatorHeight;

            ((SketchObject)(object)parent).SelectionChange += new SketchObject.SelectionChangeEventHandler(Rotator_SelectionChange);
            ((SketchObject)(object)parent).Modified += new SketchObject.ModifiedEventHandler(Parent_Modified);
            
           EndConstructor();
        }



        internal override void OnAboutToSelect()
        {
            // Selecting the grip can deselect its shape first, so this flag stops
            // Rotator_SelectionChange from deleting the grip partway through.
            HoldOpen = true;
            base.OnAboutToSelect();
        }

        void Rotator_SelectionChange(SketchObject sender, bool selected)
        {
            if (selected)
            {
                if (sender == sourceObj)
                {
                    // Reselecting the shape reloads length, origin, angle and sketch before moving
                    // the grip, since any of them may have changed.
                    _Length = sourceObj.RotatorHeight;
                    _Origin = sourceObj.Origin;
                    _Rotation = (float)PriveNex.Math.ConvertDegreesToRadians(sourceObj.Rotation);
                    Parent = ((SketchObject)(object)sourceObj).ParentSketch;					
                    Location = M.AddPoints(_Origin, new PointF(HandleXOffset, HandleYOffset));
                    Invalidate();										
                }
            }
            else
            {
                if (sender == sourceObj)
                {
                    if (!HoldOpen)
                    {												
                        Delete();
                    }
                    else
                    {
                        // The flag covers only one deselection and is cleared here, so a later
                        // deselection deletes the grip.
                        HoldOpen = false;
                    }
                }

            }
        }
        private void UpdateOrigin(RectangleF parentBounds)
        {
            lock (this)
            {
                // Invalidating before and after the move repaints both the old and the new grip
                // area.
                Invalidate();
                _Origin = sourceObj.Origin;
                Location = M.AddPoints(_Origin, new PointF(HandleXOffset, HandleYOffset));
                Invalidate();
            }
        }

        private float Rotation
        {
            get { return _Rotation; }
            set
            {
                lock (this)
                {
                    Invalidate();
                    // Changes of 0.01 radian (about 0.57°) or less are ignored, which limits
                    // repaints and writes to the shape during small pointer moves.
                    if (System.Math.Abs(value - _Rotation) > 0.01)
                    {
                        _Rotation = value;


                        if (ParentSketch.SnapToAngleDegrees == 0)
                        {
                            sourceObj.Rotation = System.Convert.ToSingle((180 / System.Math.PI) * _Rotation);
                        }
                        else
                        {
                            // ang is 180 divided by the snap size, so PI/ang is one snap step in
                            // radians. With a 15° snap, ang is 12 and the step is PI/12. A raw
                            // angle of 0.5 rad gives 0.5/0.2618 = 1.91, which rounds to 2, so the
                            // shape gets 30°.
                            float ang = 180 / ((float)ParentSketch.SnapToAngleDegrees);
                            sourceObj.Rotation =
                                System.Convert.ToSingle((180 / System.Math.PI) * (System.Math.Round((_Rotation / (System.Math.PI / ang)))) *
                                    (System.Math.PI / ang));
                        }
                    }
                    // Only the shape's Rotation is snapped; _Rotation keeps the raw pointer angle
                    // until OnEndMove reloads it.
                    Invalidate();
                }
            }
        }

        public PointF Origin
        {
            get { return _Origin; }
            set
            {
                lock (this)
                {
                    // Force the changed object to paint its updated area
                    this.Invalidate();
                    _Origin = value;
                    // Force this object to paint the area it is drawing in
                    this.Invalidate();
                }
            }
        }

        internal override void OnDraw(SketchObject.SketchDrawEventArgs e)
        {
            float Magnification = GetMagnification();

            // Dividing by magnification keeps the outline about one screen pixel wide at every
            // zoom level.
            float lineThickness = 1 / Magnification;  
            Pen penLineThickness = new Pen(Color.Black, lineThickness);

            Constants.DrawCircleWithFade(e.Graphics, this.Bounds, Color.White, Color.LimeGreen, penLineThickness);

            base.OnDraw(e);
        }

      

        internal override void OnSelectionChange(SketchObject sender, bool selected)
        {
            if (this == sender)
            {
                if (!selected)
                {
                    // Deselecting the grip itself always deletes it, whatever HoldOpen holds.
                    Delete();
                }
            }

            base.OnSelectionChange(sender, selected);
        }

        private float HandleXOffset
        {
            // Subtracting PI/2 makes rotation zero point up: cos(-PI/2) is 0 and sin(-PI/2) is -1,
            // so the offset is (0, -_Length).
            get { return System.Convert.ToSingle(_Length * System.Math.Cos(_Rotation - (System.Math.PI / 2))); }
        }

        private float HandleYOffset
        {
            get { return System.Convert.ToSingle(_Length * System.Math.Sin(_Rotation - (System.Math.PI / 2))); }
        }



        public override void OnStartMove(PointF p)
        {
            this.mouseLocation = p;
            // Marks the shape as being rotated until OnEndMove clears the flag.
            sourceObj.Rotating = true;
            base.OnStartMove(p);
        }

        public override void OnMovedBy(PointF obj)
        {
            mouseLocation = M.AddPoints(mouseLocation, obj);
            base.OnMovedBy(obj);


            // Adding PI/2 undoes the quarter turn that the offset properties subtract, so the grip
            // lands on the line from the origin to the pointer.
            Rotation = System.Convert.ToSingle(RadiansToPoint(_Origin, mouseLocation) + System.Convert.ToSingle(System.Math.PI / 2));
            Location = new PointF(_Origin.X + HandleXOffset, _Origin.Y + HandleYOffset);
        }

        public override void OnEndMove()
        {
            sourceObj.Rotating = false;

            // After the drag, the grip takes its state from the shape, so it shows the snapped
            // angle rather than the raw pointer angle.
            _Length = sourceObj.RotatorHeight;
            _Origin = sourceObj.Origin;
            _Rotation = (float)PriveNex.Math.ConvertDegreesToRadians(sourceObj.Rotation);
            Location = PriveNex.Math.AddPoints(_Origin, new PointF(HandleXOffset, HandleYOffset));

            base.OnEndMove();
        }

        /// <summary>
        /// A grip that is gone stops following its shape; selecting the shape alone again makes a
        /// new one.
        /// </summary>
        internal override void OnDeleted(SketchObject.EventArgs e)
        {
            ((SketchObject)(object)sourceObj).SelectionChange -= new SketchObject.SelectionChangeEventHandler(Rotator_SelectionChange);
            ((SketchObject)(object)sourceObj).Modified -= new SketchObject.ModifiedEventHandler(Parent_Modified);
            base.OnDeleted(e);
        }

        private void Parent_Modified(SketchObject sender, SketchObject.SketchModifiedEventArgs e)
        {
            // Label font and visibility changes do not move the shape, so the grip ignores them.
            if (e.Description != Constants.ModifyConstants.LABEL_FONT_CHANGED &&
              e.Description != Constants.ModifyConstants.OBJECT_VISIBILITY_CHANGED)
            {
                   
                UpdateOrigin(sender.Bounds);				
                // Length and angle are reloaded after UpdateOrigin, so the Location set next uses
                // values that are all current.
                _Length = sourceObj.RotatorHeight;
                _Rotation = (float)PriveNex.Math.ConvertDegreesToRadians(sourceObj.Rotation);
                Location = M.AddPoints(_Origin, new PointF(HandleXOffset, HandleYOffset));				
				
            }
        }
		
		
		

        /// <summary>
        /// determine the coordinates of a point rotated about an arbitrary origin
        /// </summary>
        /// <param name="point">The initial point</param>
        /// <param name="origin">The arbitrary origin to base the rotation on</param>
        /// <param name="angle">The angle to rotate the initial point, clockwise in radians</param>
        /// <returns>A PointF that is the rotation of orgPoint around origin by angle</returns>
        public static PointF RotatePoint(PointF point, PointF origin, float angle)
        {
            // Straight-line distance from the origin, which the rotation keeps unchanged.
            float distance = (float)System.Math.Sqrt(
                System.Math.Pow((point.X - origin.X), 2) + //the distance from the point to the center
                System.Math.Pow((point.Y - origin.Y), 2));
            float angleToPoint =
                System.Convert.ToSingle(RadiansToPoint(origin, point) + (System.Math.PI / 2));
            // The same quarter-turn offset is added here and taken away in the cosine and sine, so
            // the result lies at the original distance and turned by angle.
            float newAngle = angleToPoint + angle;
            PointF result = new PointF(System.Convert.ToSingle(origin.X + distance * System.Math.Cos(newAngle - (System.Math.PI / 2))),
                System.Convert.ToSingle(origin.Y + distance * System.Math.Sin(newAngle - (System.Math.PI / 2))));
            return result;
        }


        /// <summary>
        /// Determines the angle, in clockwise radians, from Point A to point B
        /// </summary>
        /// <param name="Center">Point A</param>
        /// <param name="ToPoint">Point B</param>
        /// <returns>Angle of rotation in clockwise radians</returns>
        public static double RadiansToPoint(PointF Center, PointF ToPoint)
        {
            return M.RadiansToPoint(Center, ToPoint);
        }



        internal override RectangleF Bounds
        {
            get
            {
                float magnification = GetMagnification();
                // A radius of 6 divided by magnification keeps the grip 12 screen units wide at
                // any zoom; at magnification 2 the radius is 3 sketch units.
                float circleRadius = 6f / magnification;
                return new RectangleF((Location.X) - circleRadius, (Location.Y) - circleRadius, 2 * circleRadius, 2 * circleRadius);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        public SketchObject DEBUG_SOURCE_OBJECT
        {
            get
            {
                // Returns the shape this grip turns, cast back to SketchObject.
                return (SketchObject)(object)sourceObj;
            }
        }
    }
}
