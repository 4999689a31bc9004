/*
 * Wraps a non-generic ArrayList as a typed collection that raises events when items are added,
 * removed or reordered, and sets Modified on those changes. Add rejects duplicates. Remove fires
 * Removing before the item leaves and Removed after, and Clear reuses Remove. Insert, RemoveAt and
 * the explicit ICollection<T> members change the list without raising events. Serialization stores
 * only the inner list.
 */
#region using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;

#endregion

namespace PriveNex
{
    [Serializable()]
    public class AutomatedList<T> : ICollection<T>, ISerializable
    {
        /// <summary>
        /// Set by Add, Insert, Remove and the move methods, and cleared only through the setter. It
        /// is not serialized, so a deserialized list starts false.
        /// </summary>
        private bool modified = false;

        public bool Modified
        {
            get { return modified; }
            set { modified = value; }
        }

        protected ArrayList InnerList = new ArrayList();

        public AutomatedList()
        {
            
        }

        public T this[int index]
        {
            get { return (T)InnerList[index]; }
            set { InnerList[index] = value; }
        }

        internal virtual void OnControlRemoved(T obj)
        {
            if (ControlRemoved != null) ControlRemoved(obj);
        }

        internal virtual void OnControlOrderChanged(T obj)
        {
            if (ControlOrderChanged != null) ControlOrderChanged(obj);
        }

        internal virtual void OnControlRemoving(T obj)
        {
            if (ControlRemoving != null) ControlRemoving(obj);
        }

        internal virtual void OnControlAdded(T obj)
        {
            if (ControlAdded != null) ControlAdded(obj);
        }

        public event Action<T> ControlAdded;
        public event Action<T> ControlRemoved;
        public event Action<T> ControlRemoving;
        public event Action<T> ControlOrderChanged;

        /// <summary>
        /// Returns the new index, e.g. adding c to [a, b] returns 2. An equal item already present
        /// gives -1, raises no ControlAdded and leaves Modified unchanged.
        /// </summary>
        public int Add(T value)
        {
            if (!InnerList.Contains(value))
            {
                int index = InnerList.Add(value);
                OnControlAdded(value);
                //设置修改标志位
                modified = true;
                return index;
            }
            else
                return -1;
        }


        public void Clear()
        {
            // Always removes the head through Remove, so every item raises its removing and
            // removed events. An empty list raises nothing and leaves Modified unchanged.
            while (InnerList.Count != 0)
                this.Remove((T)InnerList[0]);
        }

        public int IndexOf(T value)
        {
            return InnerList.IndexOf(value);
        }

        internal void Insert(int index, T value)
        {
            InnerList.Insert(index, value);
            //设置修改标志位
            modified = true;
        }


        public virtual void Remove(T value)
        {
            OnControlRemoving(value);
            InnerList.Remove(value);
            //设置修改标志位
            modified = true;
            OnControlRemoved(value);
            
        }

        /// <summary>
        /// Swaps the item with its predecessor, e.g. moving c in [a, b, c] gives [a, c, b]. The
        /// first item stays put and raises no event.
        /// </summary>
        public virtual void MoveUp(T value)
        {
            int index = InnerList.IndexOf(value);
            if (index == 0) return;

            T o = (T)InnerList[index - 1];
            InnerList[index] = o;
            InnerList[index - 1] = value;

            //设置修改标志位
            modified = true;

            OnControlOrderChanged(value);
        }

        /// <summary>
        /// Mirror of MoveUp: the last item stays put, and any other item swaps with its successor
        /// before ControlOrderChanged fires.
        /// </summary>
        public virtual void MoveDown(T value)
        {
            int index = InnerList.IndexOf(value);
            if (index == InnerList.Count - 1) return;

            T o =(T) InnerList[index + 1];
            InnerList[index] = o;
            InnerList[index + 1] = value;

            //设置修改标志位
            modified = true;

            OnControlOrderChanged(value);
        }

        internal void RemoveAt(int index)
        {
            InnerList.RemoveAt(index);
        }

        public bool Contains(T value)
        {
            return InnerList.Contains(value);
        }

        public int Count
        {
            get { return InnerList.Count; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public void CopyTo(Array array, int index)
        {
            InnerList.CopyTo(array, index);
        }

        /// <summary>
        /// Adds the source's added, removed and removing handlers on top of any already subscribed
        /// here; ControlOrderChanged handlers are not carried over. A null source does nothing.
        /// </summary>
        public void CopyEvents(AutomatedList<T> sourceList)
        {
            if (sourceList != null)
            {
                ControlAdded += sourceList.ControlAdded;
                ControlRemoved += sourceList.ControlRemoved;
                ControlRemoving += sourceList.ControlRemoving;
            }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            foreach (object item in InnerList)
                yield return (T)item;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return InnerList.GetEnumerator();
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("List", InnerList, typeof(ArrayList));
        }

        /// <summary>
        /// Field initializers run before this body, so the fresh ArrayList is replaced by the
        /// stored one and Modified is false.
        /// </summary>
        public AutomatedList(SerializationInfo info, StreamingContext context)
        {
            InnerList = (ArrayList)info.GetValue("List", typeof(ArrayList));
        }

        internal ArrayList GetInnerList()
        {
            return InnerList;
        }

        #region ICollection<T> Members

        /// <summary>
        /// Goes straight to the inner list, so through the interface duplicates are accepted, no
        /// event fires and Modified is unchanged.
        /// </summary>
        void ICollection<T>.Add(T item)
        {
            InnerList.Add(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            InnerList.CopyTo(array, arrayIndex);
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Reports whether the item was present; unlike the public Remove it raises no events and
        /// leaves Modified alone.
        /// </summary>
        bool ICollection<T>.Remove(T item)
        {
            if (InnerList.Contains(item))
            {
                InnerList.Remove(item);
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region IEnumerable<T> Members

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
