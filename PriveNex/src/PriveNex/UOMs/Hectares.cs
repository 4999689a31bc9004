/*
 * Area-only unit that divides a pixel area by 2296.5593 squared and labels the result "Hectares";
 * GetUOMType has no case for it, and it keeps the base Default precision.
 */
using System;
using System.Runtime.Serialization;
namespace PriveNex.UOMs
{
    [Serializable]
    public class Hectares : UOM, IAreaUOM
    {
        public override float PixelsPerUnit
        {
            get { return 2296.5593f; }
        }
        #region Constructors
        public Hectares() { }

        public Hectares(SerializationInfo info, StreamingContext context)
        : base(info, context)
        { }
        #endregion Constructors
        public override string Name
        {
            get
            {
                return "Hectares";
            }
        }

        public override String Abbreviation
        {
            get
            {
                return "Hectares";
            }
        }
    }
}
