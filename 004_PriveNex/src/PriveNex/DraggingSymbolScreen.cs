using System.Windows.Forms;
using PriveNex.Symbols;

namespace PriveNex
{
    /// <summary>
    /// Carries a symbol from the symbol list onto a SketchPad: dropped there, it is placed on the
    /// sketch at the drop point.
    /// </summary>
    internal static class DraggingSymbolScreen
    {
        public static void BeginDraggingSymbol(Symbol symbol, SketchPad sketchPad, bool stampMode)
        {
            if (sketchPad != null)
            {
                sketchPad.DoDragDrop(symbol, DragDropEffects.Copy);
            }
        }
    }
}
