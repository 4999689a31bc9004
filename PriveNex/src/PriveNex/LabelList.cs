#region using directives

using System;
using System.Runtime.Serialization;
#endregion

namespace PriveNex
{
    /// <summary>
    /// A list of labels, such as the stock labels a user can drop on a sketch.
    /// </summary>
    [Serializable]
    public sealed class LabelList : AutomatedList<Label>
    {
        public Label GetLabel(int index)
        {
            return (Label) InnerList[index];
        }

        public LabelList(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Each label is cloned, and duplicates are skipped because Add ignores items already
        /// present.
        /// </summary>
        public LabelList( LabelList labelList )
        {
            foreach (Label label in labelList)
            {
                Add((Label)label.Clone());
            }
        }

        public LabelList()
        {

        }
    }

}
