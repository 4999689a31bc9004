using System.Runtime.InteropServices;

namespace PriveNex
{
    /// <summary>
    /// The COM face of a Sketch.
    /// </summary>
    [ComVisible(true)]
    public interface ISketch
    {
    }
}
