/*
 * Ignores the strokes and only changes selection: with an object given, it deselects everything in
 * that object's sketch and selects the object; otherwise it clears the document's selection.
 */
using Microsoft.Ink;
using PriveNex;
using System.Diagnostics;

namespace PriveNex.Tools
{
	public class ClickHandler : InkHandler
	{
		private SketchObject m_obj;

		public ClickHandler(SketchObject obj)			
		{
			m_obj = obj;
		}

		public override void HandleStrokes(SketchPad sketchPad, InkCollector collector)
		{
			Debug.WriteLine("INK HANDLE: Click");
			if (m_obj != null)
			{
				m_obj.ParentSketch.DeselectAll();
				m_obj.Select();
			}
			else
			{
				sketchPad.Document.DeselectAll();
			}
		}
	}
}
