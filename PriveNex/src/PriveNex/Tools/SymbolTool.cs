/*
 * Reuses the wall tool's drawing behaviour to draw symbol lines, forcing each line's width to 0.2.
 */
using System.Windows.Forms;
using System.Drawing;
using PriveNex;

namespace PriveNex.Tools
{
	/// <summary>
	/// Summary description for SymbolTool.
	/// </summary>
	public class SymbolTool:WallTool
	{
		public SymbolTool(SketchPad sketchPad):base(sketchPad,false)
		{

		}

		protected override void OnStartMove(bool snapping)
		{
			base.OnStartMove (snapping);
			// The width is set again on every move, as well as here when the move starts.
			if (line != null)
			{
				line.Width = .2f;
			}
		}

		public override string HelpText
		{
			get { return "Symbol Tool: Use like the wall tool to draw lines for symbols."; }
		}

		protected override void OnMove(PointF p, bool snapping)
		{
			if (!IsDown)
				return;
			if (line != null)
			{
				line.Width = .2f;
			}
	

			base.OnMove (p, snapping);
		}

		protected override void OnEndMove()
		{
			base.OnEndMove ();
		}
	}
}
