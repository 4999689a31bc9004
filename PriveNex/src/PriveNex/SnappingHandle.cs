/*
 * A serializable Handle that tracks leftover movement and decides on each Pulse whether to draw an
 * alignment circle when it shares an exact X or Y with another point. Pulse checks against the
 * sketch's selected point. When this handle is the selected one, it checks against line endpoints
 * in the sketch's areas and a RiseAndRunRuler, and it repaints only when the answer changes. The
 * constructors pass straight through to Handle, including the serialization one.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
namespace PriveNex
{
	[Serializable]
	public class SnappingHandle : Handle
	{
		/// <summary>
		/// Remainder of requested movement; cleared whenever selection changes.
		/// </summary>
		PointF movedBy;
		protected bool drawLinedUpCircle = false;

		public SnappingHandle()
			: base()
		{
		}
		public SnappingHandle(PointF location)
			: base(location)
		{
		}
		public SnappingHandle(SketchObject parent, PointF location)
			: base(parent, location)
		{
		}
		public SnappingHandle(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		internal override void OnSelectionChange(SketchObject sender, bool selected)
		{
			this.movedBy = PointF.Empty;
			base.OnSelectionChange(sender, selected);
		}
		protected virtual PointF OtherSnapToAngleHandle
		{
			get
			{
				return PointF.Empty;
			}
		}
		public override void MoveBy(PointF p)
		{
			this.movedBy = PriveNex.Math.AddPoints(this.movedBy, p);
			PointF oldLocation = this.Location;
			PointF newTestLocation = oldLocation;
			newTestLocation = PriveNex.Math.AddPoints(this.Location, p);
			
			if (newTestLocation != oldLocation)
			{
				Location = newTestLocation;
				// The new location is the old one plus p, so this resets movedBy to its value
				// before the call whenever the location changes; p only accumulates when adding it
				// leaves the location unchanged.
				this.movedBy = Math.SubtractPoints(Math.AddPoints(oldLocation, movedBy), newTestLocation);
			}
		}
		public override void OnEndMove()
		{
			base.OnEndMove();
		}
		internal void Pulse()
		{
			bool newDrawLinedUpCircle = false;
			if (this.ParentSketch.VisualEffects && ParentSketch.SelectedPoint != null && ArePointsLinedUp(ParentSketch.SelectedPoint, this))
			{ 
				newDrawLinedUpCircle = true;
			}
			else if (this.ParentSketch.VisualEffects && this == ParentSketch.SelectedPoint && IsLinedUpWithAnotherPoint())
			{
				newDrawLinedUpCircle = true;
			}
			if (newDrawLinedUpCircle != drawLinedUpCircle)
			{
				drawLinedUpCircle = newDrawLinedUpCircle;
				this.Invalidate();
			}
		}
		
		/// <summary>
		/// Uses exact float equality on X or Y. Two Points are first excluded when they share a
		/// line or are joined through connected points, so only pairs that could have a line drawn
		/// between them count.
		/// </summary>
		private static bool ArePointsLinedUp(SnappingHandle p1, SnappingHandle p2)
		{
			if (p1 == null || p2 == null) return false;
			if (p1 == p2) return false;
			
			//only display if there is a theoretical line that can be drawn between the two points
			if (p1 is Point && p2 is Point)
			{
				Point point1 = p1 as Point;
				Point point2 = p2 as Point;
				if (point1.ParentLine == point2.ParentLine)
					return false;
				if (point1.ConnectedPoint != null && point1.ConnectedPoint.ParentLine == point2.ParentLine)
					return false;
				if (point1.ConnectedPoint != null && point1.ConnectedPoint.OtherPoint().ConnectedPoint != null && point1.ConnectedPoint.OtherPoint().ConnectedPoint == point2)
					return false;
				if (point1.OtherPoint().ConnectedPoint != null && point1.OtherPoint().ConnectedPoint == point2)
					return false;
				
			}

			if (p1.Location.X == p2.Location.X ||
				p1.Location.Y == p2.Location.Y)
				return true;
			return false;
		}
		private bool IsLinedUpWithAnotherPoint()
		{
			foreach (Area area in this.ParentSketch.Areas)
			{
				foreach (Line line in area.Lines)
				{
					if (ArePointsLinedUp(this, line.Start)) return true;
					if (ArePointsLinedUp(this, line.End)) return true;
				}
			}
			// The first RiseAndRunRuler found decides the result, aligned or not; later ones are
			// not checked.
			foreach (SketchObject control in ParentSketch.Controls)
			{
				if (control is RiseAndRunRuler)
				{
					RiseAndRunRuler rarControl = control as RiseAndRunRuler;
					if (Location.X == rarControl.Start.Location.X ||
						Location.Y == rarControl.Start.Location.Y ||
						Location.X == rarControl.End.Location.X ||
						Location.Y == rarControl.End.Location.Y)
						return true;
					return false;
				}
			}

			return false;
		}

		internal override void OnDraw(SketchObject.SketchDrawEventArgs e)
		{
			// For a selected handle on a FreeformLine, a 2 by 2 dot centred on the location is
			// drawn before the base drawing.
			if (this.Parent is FreeformLine && Selected)
			{
				e.Graphics.FillEllipse(
					new SolidBrush(Constants.PointColor),
					Location.X - 1,
					Location.Y - 1,
					2,
					2
				);
			}
			base.OnDraw(e);
		}
	}
}
