using System.Windows.Forms;

namespace PriveNex
{
    /// <summary>
    /// Carries a stock label from the label list onto a SketchPad: dragged and dropped there, it
    /// becomes a note with the label's text at the drop point.
    /// </summary>
    internal static class DraggingLabelScreen
    {
        public static void BeginDraggingLabel(Label label, SketchPad sketchPad, bool stampMode)
        {
            if (sketchPad != null)
            {
                sketchPad.DoDragDrop(label, DragDropEffects.Copy);
            }
        }
    }
}
