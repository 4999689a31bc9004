/*
 * Zooms the sketch pad with the mouse. Pressing creates a zoom-style selection box that follows
 * the drag. Releasing zooms to that box, or one wheel step in if the box is tiny, and a right
 * click zooms out one step.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PriveNex.Tools
{
	public class ZoomTool : Tool
	{
		/// <summary>
		/// Created in OnDown and deleted in OnUp, so it exists only while the tool is down.
		/// </summary>
		private SelectionBox selectionBox ;

		public ZoomTool(SketchPad sketchPad) : base (sketchPad)
		{

		}

		#region Overridden methods

		protected override void OnDown(bool snapping)
		{
			base.OnDown (snapping) ;

            selectionBox = new SelectionBox(Location, this.SketchPad.Document);
            selectionBox.ZoomBox = true;
        }

		protected override void OnUp()
		{
            // A box whose width plus height is under 30 counts as a plain click.
            if (selectionBox.Bounds.Width + selectionBox.Bounds.Height < 30)
                // user only did a click-click... no zoom... just treat as a mouse wheel zoom
                this.OnMouseWheelScroll(+1);
            else
                this.SketchPad.ZoomTo(selectionBox.Bounds) ;

			selectionBox.Delete() ;
			base.OnUp () ;
		}


		protected override void OnStartMove(bool snapping)
		{
			selectionBox.OnStartMove(Location) ;
			base.OnStartMove(snapping) ;
		}
		protected override void OnMove(PointF p, bool snapping)
		{
			if (!IsDown)
				return;

			selectionBox.OnMovedBy(p) ;
			base.OnMove(p, snapping);
		}

		protected override void OnRightClick(System.Drawing.Point ScreenLocation)
		{
			OnMouseWheelScroll(-1) ;
		}

		#endregion

		#region Properties
		public override string HelpText
		{
			get
			{
				return "Zoom Tool: Click to zoom, right click to zoom out, or drag a rectangle to specify what you want to see." ;
			}
		}
		#endregion
	}
}
