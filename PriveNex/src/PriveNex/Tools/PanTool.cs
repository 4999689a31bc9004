/*
 * Pans the sketch by dragging. When a move starts, it records the viewport origin and the screen
 * cursor position. On each later move while the button is down, it offsets the viewport by how far
 * the cursor has travelled and keeps the viewport size. The ready flag makes panning happen only
 * after a start has captured both baselines, and ending the move clears it.
 */
using System;

namespace PriveNex.Tools {
	public class PanTool : Tool {
		private System.Drawing.Point initialLocation;
		private System.Drawing.Point initialViewportLocation;
		private bool ready = false;
		
		public PanTool(SketchPad sketchPad) : base(sketchPad) {
		}

		protected override void OnStartMove(bool snapping) {			
			this.initialViewportLocation = this.SketchPad.ViewPort.Location;
			this.initialLocation = System.Windows.Forms.Cursor.Position;
			ready = true;
			System.Diagnostics.Debug.WriteLine("Initial Location: " + this.initialLocation.ToString());
			base.OnStartMove (snapping);
		}

		protected override void OnMove(System.Drawing.PointF p,	bool snapping) {
			// Screen coordinates from Cursor.Position are used rather than p, so the offset is
			// measured in pixels against the captured baseline.
			if(this.IsDown && ready) {
				// The offset is the baseline minus the current cursor, so it runs opposite to the
				// drag: viewport (0,0) with the cursor going from (100,50) to (110,50) gives a
				// viewport X of -10.
				this.SketchPad.ViewPort = new System.Drawing.Rectangle(
					Convert.ToInt32(initialViewportLocation.X + (initialLocation.X - System.Windows.Forms.Cursor.Position.X)),
					Convert.ToInt32(initialViewportLocation.Y + (initialLocation.Y - System.Windows.Forms.Cursor.Position.Y)),
					this.SketchPad.ViewPort.Width, 
					this.SketchPad.ViewPort.Height);
				System.Diagnostics.Debug.WriteLine("Cursor Location: " + System.Windows.Forms.Cursor.Position.ToString());
				this.SketchPad.Invalidate();
			}
			base.OnMove (p, snapping);
		}

		protected override void OnEndMove() {
			ready = false;
			base.OnEndMove ();
		}

		public override string HelpText {
			get {
				return "Use this tool to move around the sketch.";
			}
		}

		internal override System.Windows.Forms.Cursor UpCursor {
			get {
				return System.Windows.Forms.Cursors.Hand;
			}
		}

		internal override System.Windows.Forms.Cursor DownCursor {
			get {
				return System.Windows.Forms.Cursors.Hand;
			}
		}
	}

}
