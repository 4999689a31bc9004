/*
 * Meter unit for both lengths and areas. Lengths are pixels divided by 22.9658 with the suffix m,
 * and areas divide by that value squared. Four snap precisions run from whole meters down to
 * centimeters.
 */
using System;
using System.Runtime.Serialization;

namespace PriveNex.UOMs
{
    [Serializable]
    public class Metric : UOM, IAreaUOM, ILinearUOM
    {
        #region Constructors
        public Metric() { }

        public Metric(SerializationInfo info, StreamingContext context)
        : base(info, context)
        { }
        #endregion Constructors
        
        public override float PixelsPerUnit
        {
            get { return 22.9658f; }
        }

        public override string Name
        {
            get
            {
                return "Metric (meters)";
            }
        }

        public override String Abbreviation
        {
            get
            {
                return "m";
            }
        }

        public override UOMPrecision[] GetPrecisionOptions()
        {
            // Precision is the step in meters; GetPrecisionDividend turns these steps into 1, 10,
            // 20 and 100.
            UOMPrecision[] items = new UOMPrecision[4];
            items[0] = new UOMPrecision(1f, "Meters");
            items[1] = new UOMPrecision(1f / 10f, "1/10 Meter");
            items[2] = new UOMPrecision(1f / 20f, "1/20 Meter");
            items[3] = new UOMPrecision(1f / 100f, "Centimeters");
            return items;
        }
    }
}
