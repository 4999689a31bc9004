/*
 * Area-only unit whose area text divides a pixel area by 1460.97 squared and labels it "Acres";
 * with no precision override, it keeps the base single Default option.
 */
using System;
using System.Runtime.Serialization;
namespace PriveNex.UOMs
{
    [Serializable]
    public class Acres : UOM, IAreaUOM
    {
        public override float PixelsPerUnit
        {
            get { return 1460.97f; }
        }
        #region Constructors
        public Acres() { }

        public Acres(SerializationInfo info, StreamingContext context)
        : base(info, context)
        { }
        #endregion Constructors
        public override string Name
        {
            get
            {
                return "Acres";
            }
        }

        public override String Abbreviation
        {
            get
            {
                return "Acres";
            }
        }
    }
}
