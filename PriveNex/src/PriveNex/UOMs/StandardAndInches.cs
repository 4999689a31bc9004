/*
 * Feet-and-inches variant of Standard: it keeps Standard's 7 pixels per unit and empty
 * abbreviation, but prints lengths as whole feet plus an inch fraction and offers inches as its
 * finest snap.
 */
using System;
using System.Runtime.Serialization;
    
namespace PriveNex.UOMs
{
    [Serializable]
    public class StandardAndInches : Standard, IAreaUOM, ILinearUOM
    {
        #region Constructors
        public StandardAndInches() { }

        public StandardAndInches(SerializationInfo info, StreamingContext context)
        : base(info, context)
        { }
        #endregion Constructors

        #region UOM Override
        public override string Name
        {
            get
            {
                return "Standard (Feet & Inches)";
            }
        }

        public override string LengthMeasure(float length)
        {
            // The sign is dropped, so -35 and 35 pixels print the same.
            if (length < 0)
                length *= -1;
            decimal preDecimalRaw = Convert.ToDecimal(length / this.PixelsPerUnit);
            decimal preDecimal = Decimal.Truncate(preDecimalRaw);
            // The fractional foot in inches: e.g. 38.5 pixels is 5.5 feet, giving 5 feet and 6
            // inches before Math.Fraction formats the inches.
            decimal postDecimal = (preDecimalRaw - preDecimal) * 12;
            string postStr = Math.Fraction(postDecimal);
            // A fraction that formats as a full 12 inches is carried into the feet.
            if (postStr == "12")
            {
                postStr = "0";
                preDecimal += 1;
            }
            if (postStr == "0")
                return preDecimal.ToString() + "'";
            else
                return preDecimal.ToString() + "' " + postStr + "\"";
        }

        public override string LengthMeasureLong(float length)
        {
            string s = this.LengthMeasure(length);
            // Turns 5' 6" into 5 Feet, 6 Inches; a whole-foot result such as 5' has no "' " to
            // match and keeps its mark.
            s = s.Replace("' ", " Feet, ");
            s = s.Replace("\"", " Inches");
            return s;
        }

        public override UOMPrecision[] GetPrecisionOptions()
        {
            UOMPrecision[] items = new UOMPrecision[4];
            items[0] = new UOMPrecision(1f, "Feet");
            items[1] = new UOMPrecision(1f / 2f, "1/2 Feet");
            items[2] = new UOMPrecision(1f / 4f, "1/4 Feet");
            items[3] = new UOMPrecision(1f / 12f, "Inches");
            return items;
        }

        #endregion UOM Override
    }
}
