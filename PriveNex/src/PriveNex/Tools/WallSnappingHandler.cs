/*
 * Handles a snap gesture by switching to the exterior wall tool, then replaying a press at the
 * target's From point and a release at the target's location.
 */
namespace PriveNex.Tools {
	public class WallSnappingHandler : InkHandler {
		private SnappingTarget m_target;

		public WallSnappingHandler(SnappingTarget target) {
			m_target = target;
		}

		public override void HandleStrokes(SketchPad sketchPad, Microsoft.Ink.InkCollector collector) {
			System.Diagnostics.Debug.WriteLine("INK HANDLE: Wall Snap");
			sketchPad.SketchTool = SketchTools.ExteriorWall;
			sketchPad.CurrentTool.Location = m_target.From.Location;
			sketchPad.CurrentTool.Down(true);
			sketchPad.CurrentTool.Location = m_target.Location;
			sketchPad.CurrentTool.Up();
		}
	}
}
