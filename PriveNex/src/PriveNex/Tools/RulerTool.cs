/*
 * Draws a rise-and-run ruler with a press, drag and release. Pressing deselects everything, saves
 * an undo point and creates a ruler with both ends at the press point, snapped if asked, and the
 * end selected. Dragging while down and moving moves that end to the cursor, also snapped if
 * asked. Releasing deletes a ruler shorter than 0.001, deselects the end and drops the reference.
 * Up only passes the release on once enough time has passed since the ruler was created.
 */
using System;
using _Math = PriveNex.Math;

namespace PriveNex.Tools {
	public class RulerTool : KeyboardTool {
	
		private RiseAndRunRuler ruler;
		private System.DateTime rulerCreated;
		private System.Drawing.PointF startingCorner = System.Drawing.PointF.Empty;
	
		#region constructor

		public RulerTool(SketchPad sketchPad) : base(sketchPad) {
		}

		#endregion

		#region Properties
		public override string HelpText {
			get {
				return "Ruler Tool: Creates vertical, horizontal, or diagonal rulers on you sketch.";
			}
		}
		#endregion

		#region Events
		#region Drawing events
		protected override void OnDown(bool snapping) {
			// deselect everything
			this.SketchPad.Document.DeselectAll();
			this.SketchPad.SaveUndoPoint("Draw Ruler");
			if(snapping) {
				startingCorner = this.SketchPad.Document.Snap(
					System.Drawing.PointF.Empty,
					this.StartingLocation,
					null,
					null,
					false,
					true);
			} else {
				startingCorner = this.StartingLocation;
			}
			// The creation time is read by Up to tell a quick click from a drag.
			rulerCreated = System.DateTime.Now;
			ruler = new RiseAndRunRuler(this.SketchPad.Document);

			ruler.Start.Location = startingCorner;
			ruler.End.Location = startingCorner;
			ruler.End.Select();	// select the end
			base.OnDown (snapping);
		}

		protected override void OnMove(System.Drawing.PointF p, bool snapping) {
			if(false == IsDown) {
				return;
			}
			if(IsMoving) {
				System.Drawing.PointF snappedLocation;
				if(snapping) {
					// startingCorner and the ruler itself are passed to Snap here, unlike on
					// press, where no ruler exists yet.
					snappedLocation = this.SketchPad.Document.Snap(startingCorner,
						this.Location,
						null,
						ruler,
						false,
						true);
				} else {
					snappedLocation = this.Location;
				}

				// The end is moved by the gap between target and current location: an end at (5,5)
				// with a target of (8,9) moves by (3,4).
				System.Drawing.PointF Movement = _Math.SubtractPoints(snappedLocation, ruler.End.Location);
				ruler.End.MoveBy(Movement);
				this.SketchPad.Document.PulsePoints();
			}

			base.OnMove (p, snapping);
		}

		protected override void OnUp() {
			// It's gotta be long enough, to ensure the user isn't just double clicking
			if(null != this.ruler) {
				// A ruler whose ends are nearly the same point is removed before the reference is
				// cleared.
				if(_Math.Distance(this.ruler.Start.Location, this.ruler.End.Location) < 0.001f) {
					this.ruler.Delete();
				}
			}
			if(null != this.ruler) {
				ruler.End.Deselect();
			}
			// not drawing anything right now
			ruler = null;
			// Resetting to MinValue makes the elapsed time in Up very large, so a later release
			// with no new press passes the time check.
			rulerCreated = System.DateTime.MinValue;
			base.OnUp ();
		}

		public override void Up() {
			// A release within WallTool.SECONDS_TO_DRAG_TO_EXIT_CLICK_CLICK of creation is not
			// passed to the base tool.
			if((System.DateTime.Now - this.rulerCreated).TotalSeconds > WallTool.SECONDS_TO_DRAG_TO_EXIT_CLICK_CLICK) {
				base.Up ();
			}
		}
		#endregion
		#endregion

		#region Cursor
		internal override System.Windows.Forms.Cursor UpCursor {
			get {
				return System.Windows.Forms.Cursors.Cross;
			}
		}

		internal override System.Windows.Forms.Cursor DownCursor {
			get {
				return System.Windows.Forms.Cursors.Cross;
			}
		}
		#endregion
	}
}
