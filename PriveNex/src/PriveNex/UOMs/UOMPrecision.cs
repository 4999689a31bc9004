/*
 * Pairs a snap step, in the owning unit, with the text shown for it; both are set only by the
 * constructor, and ToString returns the text so lists can show the object directly.
 */
using System;

namespace PriveNex.UOMs
{
    public class UOMPrecision
    {
        private float precision;
        private String description;

        public float Precision
        {
            get
            {
                return this.precision;
            }
        }

        public String Description
        {
            get
            {
                return this.description;
            }
        }

        public override string ToString()
        {
            return this.Description;
        }

        public UOMPrecision(float precision, String description)
        {
            this.precision = precision;
            this.description = description;
        }

    }
}
