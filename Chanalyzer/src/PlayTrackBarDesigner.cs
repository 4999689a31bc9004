using System.Windows.Forms.Design;

namespace Chanalyzer
{
    /// <summary>
    /// Design-time support for PlayTrackBar: the standard control designer.
    /// </summary>
    internal class PlayTrackBarDesigner : ControlDesigner
    {
    }
}
