/*
 * Abstract base for units of measure. Each subclass supplies pixels per unit, a name and an
 * abbreviation, and the shared code here turns pixel lengths and areas into text, ranks a unit's
 * snap precisions, and maps units to and from UOMType values and abbreviations. Lengths divide by
 * PixelsPerUnit and areas divide by its square. Units hold no instance state, so serialization
 * writes nothing and the static accessors hand out a fresh instance on each call.
 */
using System;
using System.Runtime.Serialization;
using System.Diagnostics;

namespace PriveNex.UOMs
{
    public abstract class UOM: ISerializable, IAreaUOM, ILinearUOM
    {
        public abstract float PixelsPerUnit
        {
            get;
        }

        public abstract String Name
        {
            get;
        }

        public abstract String Abbreviation
        {
            get;
        }

        /// <summary>
        /// Only feet-and-inches, feet and meters are mapped; any other UOMType throws.
        /// </summary>
        public static UOM GetUOMFromType(UOMType uomType)
        {
            switch (uomType)
            {
                case (UOMType.FeetAndInches):
                    return new StandardAndInches();
                case (UOMType.Feet):
                    return new Standard();
                case (UOMType.Meters):
                    return new Metric();
                default:
                    throw new Exception("Unknown UOM");
            }
        }

        /// <summary>
        /// Compares exact runtime types, so Acres, Hectares or any other subclass throws.
        /// </summary>
        public static UOMType GetUOMType(UOM uom)
        {
            if (uom.GetType() == typeof(StandardAndInches))
                return UOMType.FeetAndInches;
            else if (uom.GetType() == typeof(Standard))
                return UOMType.Feet;
            else if (uom.GetType() == typeof(Metric))
                return UOMType.Meters;
            else
                throw new Exception("Unknown UOM " + uom.GetType().Name);
        }

        #region Constructors
        public UOM() { }

        #endregion Constructors
        #region UOM Override

        public virtual String LengthMeasure(float length)
        {
            // For example, Metric at 50 pixels gives 50 / 22.9658 ≈ 2.177, rounded to 2.18, which
            // prints as 2.18m.
            String length2 = decimal.Round(Convert.ToDecimal(length / this.PixelsPerUnit), 2).ToString();
            // Drops a trailing .00 when the rounded text carries one.
            if (length2.EndsWith(".00"))
                length2 = length2.Substring(0, length2.Length - 3);
            return length2 + this.Abbreviation;
            
        }

        public virtual String LengthMeasureLong(float length)
        {
            return this.LengthMeasure(length);
        }

        public virtual String AreaMeasure(float area, Rounding rounding)
        {
            switch (rounding)
            {
                case (Rounding.Whole):
                    {
                        double areaInUnits = area / (this.PixelsPerUnit * this.PixelsPerUnit);
                        decimal areaInUnits2 = Convert.ToDecimal(areaInUnits);

                        // An exact half is nudged up by 0.01 because decimal.Round on its own
                        // rounds halves to even: Standard with 122.5 square pixels is 122.5 / 49 =
                        // 2.5, which becomes 2.51 and prints 3 rather than 2.
                        decimal rem = areaInUnits2 % 1.0m;
                        if (rem == Convert.ToDecimal(0.5))
                        {
                            areaInUnits2 += Convert.ToDecimal(0.01);
                        }

                        return decimal.Round(Convert.ToDecimal(areaInUnits2)).ToString() + " " + Abbreviation;
                    }
                case (Rounding.Tenths):
                    {
                        // One decimal place, with halves rounded to even.
                        return decimal.Round(Convert.ToDecimal(area / (this.PixelsPerUnit * this.PixelsPerUnit)), 1).ToString() + " " + Abbreviation;
                    }
                default:
                    {
                        // Any other Rounding value gives two decimal places.
                        return decimal.Round(Convert.ToDecimal(area / (this.PixelsPerUnit * this.PixelsPerUnit)), 2).ToString() + " " + Abbreviation;
                    }
            }
        }

        public override String ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// A single precision of 1 unit; subclasses with finer snap steps override this.
        /// </summary>
        public virtual UOMPrecision[] GetPrecisionOptions()
        {
            UOMPrecision ret = new UOMPrecision(1f, "Default");
            UOMPrecision[] items = { ret };
            return items;
        }

        public UOMPrecision MostPreciseSetting
        {
            get
            {
                UOMPrecision max = null;
                UOMPrecision[] items = this.GetPrecisionOptions();
                foreach (UOMPrecision p in items)
                {
                    // The smallest Precision value is the finest step, e.g. Centimeters at 0.01
                    // for Metric. On a tie the earlier option is kept, and an empty array gives
                    // null.
                    if (max == null || p.Precision < max.Precision)
                        max = p;
                }
                return max;
            }
        }

        public UOMPrecision LeastPreciseSetting
        {
            get
            {
                UOMPrecision max = null;
                UOMPrecision[] items = this.GetPrecisionOptions();
                foreach (UOMPrecision p in items)
                {
                    // The mirror of the above: the largest step wins, which is 1 for every unit
                    // shown.
                    if (max == null || p.Precision > max.Precision)
                        max = p;
                }
                return max;
            }
        }

        public static float GetPrecisionDividend(float snapValue)
        {
            // Number of snap steps per unit, e.g. 0.25 gives 4. In debug builds, a dividend
            // outside the listed set, which matches the shown precision options, fails the
            // assertion.
            float precisionDividend = 1 / snapValue;
            System.Diagnostics.Debug.Assert(Array.IndexOf(new float[] { 1, 2, 4, 10, 20, 100, 12 }, precisionDividend) >= 0, "Precision Dividend unknown: " + snapValue.ToString());
            return precisionDividend;
        }
        #endregion
        #region ISerializable Members

        /// <summary>
        /// Reads nothing, matching GetObjectData, which writes nothing.
        /// </summary>
        public UOM(SerializationInfo info, StreamingContext context)
        { }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
        #endregion

        #region Static
        /// <summary>
        /// Each access builds a new instance; Feet and DecimalFeet both return Standard.
        /// </summary>
        public static UOM Meters
        {
            get { return new Metric(); }
        }
        public static UOM Feet
        {
            get { return new Standard(); }
        }

        public static UOM FeetAndInches
        {
            get { return new StandardAndInches(); }
        }

        public static UOM DecimalFeet
        {
            get { return new Standard(); }
        }

        public static UOM Acres
        {
            get { return new Acres(); }
        }
        #endregion Static

        public static UOM GetUOMFromAbreviation(String abbreviation)
        {
            // Checked in order with case folded by ToUpper, and the first match wins, e.g. "acres"
            // and "ACRES" both give Acres; unmatched text throws.
            if(abbreviation.ToUpper() == new Acres().Abbreviation.ToUpper())
                return new Acres();
            else if (abbreviation.ToUpper() == new Hectares().Abbreviation.ToUpper())
                return new Hectares();
            else if (abbreviation.ToUpper() == new Metric().Abbreviation.ToUpper())
                return new Metric();
            else if (abbreviation.ToUpper() == new Standard().Abbreviation.ToUpper())
                return new Standard();
            else if (abbreviation.ToUpper() == new StandardAndInches().Abbreviation.ToUpper())
                return new StandardAndInches();
            else
                throw new Exception("Unknown UOM name: " + abbreviation);
        }
    }
}
