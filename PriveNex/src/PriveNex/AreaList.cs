/*
 * Keeps a sketch's Area items in an AutomatedList. Its constructors build a new list from an
 * existing one, either by cloning each area or by rebinding each area to a given Sketch.
 */
#region using directives

using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
#endregion

namespace PriveNex
{
    [Serializable]
    [Guid("25E1FE11-5A27-4d5f-A709-1042BCDDE30A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("AreaList")]
    public sealed class AreaList : AutomatedList<Area>
    {
        public Area GetArea(int index)
        {
            return (Area) InnerList[index];
        }

        public AreaList(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public AreaList(Sketch sketch, AreaList areaList )
        {
            foreach (Area area in areaList)
            {
                // Each source area is rebuilt against the given sketch, then its statistics are
                // updated through the last slot, which is where Add appends.
                Add(new Area(sketch,area));
                this[Count - 1].UpdateStatistics();
            }
        }

        /// <summary>
        /// 以Arealist为基础建立新实体
        /// </summary>
        /// <param name="areaList"></param>
        public AreaList( AreaList areaList )
        {
            foreach (Area area in areaList)
            {
                Add((Area)area.Clone());
            }
        }

        public AreaList()
        {

        }
    }

}
