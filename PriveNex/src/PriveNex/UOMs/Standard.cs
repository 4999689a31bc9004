/*
 * Decimal-feet unit for lengths and areas at 7 pixels per unit, with an empty abbreviation, so
 * lengths print as bare numbers; e.g. 35 pixels gives 5.
 */
using System;
using System.Runtime.Serialization;
namespace PriveNex.UOMs
{
    [Serializable]
    public class Standard : UOM, IAreaUOM, ILinearUOM
    {
        #region Constructors
        public Standard() { }

        public Standard(SerializationInfo info, StreamingContext context)
        : base(info, context)
        { }
        #endregion Constructors

        public override float PixelsPerUnit
        {
            get { return 7f; }
        }

        public override string Name
        {
            get
            {
                return "Standard (Decimal)";
            }
        }

        public override String Abbreviation
        {
            get
            {
                return "";
            }
        }
        public override UOMPrecision[] GetPrecisionOptions()
        {
            // Steps in feet; their dividends, 1, 2, 4 and 10, are among those that
            // GetPrecisionDividend accepts.
            UOMPrecision[] items = new UOMPrecision[4];
            items[0] = new UOMPrecision(1f, "Feet");
            items[1] = new UOMPrecision(1f / 2f, "1/2 Feet");
            items[2] = new UOMPrecision(1f / 4f, "1/4 Feet");
            items[3] = new UOMPrecision(1f / 10f, "1/10 Feet");
            return items;
        }
    }
}
