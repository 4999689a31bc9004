using System.Windows.Forms;
using PriveNex.Symbols;

namespace PriveNex
{
    /// <summary>
    /// Carries a symbol from the symbol list onto a SketchPad: dragged there, it is placed on the
    /// sketch at the drop point; chosen with no button held (a double click), in the middle of
    /// the pad.
    /// </summary>
    internal static class DraggingSymbolScreen
    {
        public static void BeginDraggingSymbol(Symbol symbol, SketchPad sketchPad, bool stampMode)
        {
            if (sketchPad == null)
                return;
            if (Control.MouseButtons == MouseButtons.None)
            {
                sketchPad.Insert(symbol, sketchPad.VisibleCenterCoordinate, "Insert Symbol");
            }
            else
            {
                sketchPad.DoDragDrop(symbol, DragDropEffects.Copy);
            }
        }
    }
}
