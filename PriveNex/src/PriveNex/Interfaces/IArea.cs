using System.Runtime.InteropServices;

namespace PriveNex
{
    /// <summary>
    /// The COM face of an Area, as the embedded control hands it out.
    /// </summary>
    [ComVisible(true)]
    public interface IArea
    {
    }
}
