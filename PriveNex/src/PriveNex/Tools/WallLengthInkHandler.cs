/*
 * Sets a wall line's length from ink, converting sketch units to pixels with the line's unit of
 * measure, and leaves lines in a continuous area unchanged.
 */
namespace PriveNex.Tools {
	public class WallLengthInkHandler : InkHandler {
		private Line m_line;
		private float m_length;
		public WallLengthInkHandler() {
		}

		public WallLengthInkHandler(Line line, float length) {
			this.m_line = line;
			this.m_length = length;
		}

		public override void HandleStrokes(SketchPad sketchPad, Microsoft.Ink.InkCollector collector) {
			System.Diagnostics.Debug.WriteLine("INK HANDLE: Wall Length");

			if(this.m_line != null) {
				if(this.m_line.ParentArea.Continuous)
					return;
				// The length is in the sketch's units; walls measure in pixels.
				this.m_line.Length = m_length * this.m_line.UOM.PixelsPerUnit;
			} else {
				// Without a preset line, the strokes must hit a Label that is its parent Line's
				// dimension label.
				SketchObject so = HitTest(sketchPad, collector);
				if(so == null) return;
				if(!(so is Label)) return;
				if(!(so.Parent is Line)) return;
				if((((Line) so.Parent).dimensionLabel != so)) return;

				float foo = 0;
				// The strokes' text must parse as a float: 12 with 10 pixels per unit gives a
				// length of 120.
				if(float.TryParse(collector.Ink.Strokes.ToString(), out foo)) {
					// Length can't be redefined for a continuous line
					if(!((Line) so.Parent).ParentArea.Continuous) 
					  ((Line) so.Parent).Length = foo * ((Line) so.Parent).UOM.PixelsPerUnit;
				}
			}
		}
	}
}
