/*
 * Lists the unit systems and defines serializable length and area formatters; each reports a
 * pixels-per-unit scale and turns a value into display text.
 */
using System.Runtime.Serialization;
using PriveNex;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace PriveNex.UOMs
{
    public enum UOMType
    {
        FeetAndInches,
        Feet,
        Meters,
        Unknown
    }

    public interface ILinearUOM : ISerializable
    {
        float PixelsPerUnit { get; }
        string LengthMeasure(float length);
    }

    public interface IAreaUOM : ISerializable
    {
        float PixelsPerUnit { get; }
        /// <summary>
        /// The rounding argument selects whole, tenths or hundredths precision for the result.
        /// </summary>
        string AreaMeasure(float area, Rounding rounding);
    }
}
