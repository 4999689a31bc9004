/*
 * A drag rectangle on the sketch that starts selected at one point and grows as its End corner is
 * moved, drawn dashed and translucent in red for a zoom box, blue otherwise. When it loses
 * selection and is not a zoom box, it selects the covered area of the parent sketch and deletes
 * itself.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing.Drawing2D;

namespace PriveNex
{
	[Serializable]
	public class SelectionBox:SketchObject
	{
		public SelectionBox(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

		public SelectionBox(PointF start, Sketch sketch)
		{
			Start = start;
			End = start;
			Parent = sketch;
			Select();
		}

		PointF Start;
		PointF End;
		
		internal override RectangleF Bounds
		{
			get
			{
				// Built from both corners, so the bounds stay valid when the drag goes up or left
				// of Start.
				return Math.AddPointToRectangle(new RectangleF(Start, SizeF.Empty), End);
			}
		}

		private bool zoomBox = false;
		public bool ZoomBox
		{
			get
			{
				return zoomBox;
			}
			set
			{
				zoomBox = value;
			}
		}

		internal override void OnDraw(SketchDrawEventArgs e)
		{
			SmoothingMode original = e.Graphics.SmoothingMode;
			e.Graphics.SmoothingMode = SmoothingMode.None;

			// Insets 0.1 per side; bounds 10x5 draw as 9.8x4.8.
			float x = Bounds.X + 0.10f;
			float y = Bounds.Y + 0.10f;
			float width = Bounds.Width - 0.20f;
			float height = Bounds.Height - 0.20f;

			Color color = ZoomBox ? Color.Red : Color.Blue;                       

			Pen pen = new Pen(color);
			pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

			// Alpha 50 of 255 gives a see-through fill in the outline colour.
			Color bcolor = Color.FromArgb(50, ZoomBox ? Color.Red : Color.Blue);
			Brush brush = new SolidBrush(bcolor);

			try
			{
				e.Graphics.DrawRectangle(pen, x, y, width, height);
				e.Graphics.FillRectangle(brush, x, y, width, height);
			}
			catch (OutOfMemoryException exc)
			{
				Trace.WriteLine("Out of memory exception occured while drawing the selection. It may not have been drawn." + exc.ToString());
			}

			e.Graphics.SmoothingMode = original;
			base.OnDraw(e);
		}

		protected override void OnRectangularSelection(RectangleF rect)
		{
			//do nothing so that a new selection rectangle
			//is not created after this one
		}

		internal override void OnSelectionChange(SketchObject sender, Boolean selected)
		{
			base.OnSelectionChange(sender, selected);

			if (!selected && !ZoomBox)
			{
				// A click without a drag has zero width or height, so nothing is selected, but the
				// box is still deleted.
				if (Bounds.Width > 0 && Bounds.Height > 0)
				{
					ParentSketch.SelectRectangle(Bounds);
				}
				Delete();
			}
		}
		public override void MoveBy(PointF p)
		{
			lock (this)
			{
				Invalidate();
				// Only End moves, so a drag resizes from the fixed Start; invalidating before and
				// after repaints both old and new areas.
				End = Math.AddPoints(End, p);
				Invalidate();
			}
			base.MoveBy(p);
		}
		public override void OnEndMove()
		{
			base.OnEndMove();
			// Dropping selection here leads into the unselected branch of OnSelectionChange.
			Deselect();
		}
	}
}
