/*
 * Enumerates the drawing tools. Values start at 1, so a zero or default SketchTools value matches
 * no named tool.
 */
using System.Windows.Forms;
using System.Reflection;
using System.Drawing.Text;
using PriveNex.Source.Interfaces;
using PriveNex;

namespace PriveNex.Tools
{
    public enum SketchTools
    {
        None = 1,
        Pointer = 2,
        ExteriorWall = 3,
        InteriorWall = 4,
        Note = 5,
        Circle = 6,
        Rectangle = 7,
        AreaTool = 8,
        Symbol = 9,
        Zoom = 10,
        Ruler = 11,
        Pan = 12,
        Ink = 13
    }

}
