/*
 * Ink handler that applies the angle given at construction to the given point, ignoring the sketch
 * pad and strokes.
 */
namespace PriveNex.Tools {
	public class WallAngleInkHandler : InkHandler {
		private Point Point;
		private float m_angle;
		public WallAngleInkHandler(Point point, float angle) {
			Point = point;
			this.m_angle = angle;
		}

		public override void HandleStrokes(SketchPad sketchPad, Microsoft.Ink.InkCollector collector) {
			System.Diagnostics.Debug.WriteLine("INK HANDLE: Wall Angle");
			this.Point.AdjustAngle(this.m_angle);
		}
	}
}
