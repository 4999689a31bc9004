using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PriveNex.Symbols;

namespace PriveNex
{
    [Serializable]
    public class ObjectList : AutomatedList<SketchObject>, ISerializable
    {
        private AutomatedList<SketchObject> SuspendedDeletes = new AutomatedList<SketchObject>();
        private bool Suspended = false;

        public ObjectList(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public ObjectList()
        {
        }

        /// <summary>
        /// The new list holds the same object references as this one, minus temporary objects.
        /// </summary>
        public ObjectList CloneAndRemoveTemp()
        {
            ObjectList newOL = new ObjectList();
            foreach (SketchObject obj in this)
            {
                if (!obj.IsTempObject)
                    newOL.Add(obj);
            }

            return newOL;
        }

        /// <summary>
        /// This is to be used during draging parents.  Currently this is used because the drag and drop uses a temporary child.
        /// Therefore, the child list doesn't resemble exactly what is seen, and care must be taking not to delete the parent
        /// while not representing it in the parents children.
        /// </summary>
        internal void SuspendDeletes()
        {
            Suspended = true;
        }

        internal void ResumeDeletes()
        {
            // base.Remove is needed because Suspended is still true here, and this.Remove would
            // queue the object again.
            foreach (SketchObject delete in SuspendedDeletes)
            {
                base.Remove(delete);
            }
            SuspendedDeletes.Clear();
            // Cleared and reset only after the queued removals run, so the list is not changed
            // while it is being enumerated.
            Suspended = false;
        }

        public override void Remove(SketchObject value)
        {
            if (!Suspended)
            {
                base.Remove(value);
            }
            else
            {
                // While suspended, removals are only queued and the object stays in the list until
                // ResumeDeletes.
                SuspendedDeletes.Add(value);
            }
        }
    }
}
