using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Polygon.Decomposition
{
    /// <summary>
    /// Stores split lines keyed by themselves so that a duplicate line can be found again and its
    /// preference raised. Enumeration is sorted by preference whenever more than one line is held.
    /// </summary>
    public sealed class SplitLineCollection : ICollection<SplitLine>, ICollection
    {
        #region Fields

        /// <summary>
        /// Key and value are the same instance. Equality of SplitLine decides what counts as a
        /// duplicate, so two distinct objects describing the same cut share one slot.
        /// </summary>
        private IDictionary<SplitLine, SplitLine> items = new Dictionary<SplitLine, SplitLine>();

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of SplitLineCollection class.
        /// </summary>
        public SplitLineCollection()
        {
        }

        #endregion

        #region ICollection<SplitLine> Members

        /// <summary>
        /// Determines whether the <see cref="SplitLineCollection"/> object is read only. Always returns false.
        /// </summary>
        /// <value><c>false</c>.</value>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Adds an item to the collection.
        /// </summary>
        /// <param name="line">The object to add to the collection. <c>null</c> is ignored.</param>
        /// <remarks>
        /// <para>If the specified item already exists in the collection, its <see cref="SplitLine.Preference"/> is checked
        /// and updated to higher one, if necessary.</para>
        /// <para>If the item is <c>null</c> the method silently ignores it.</para>
        /// </remarks>
        /// <seealso cref="SplitLine.Preference"/>
        public void Add(SplitLine line)
        {
            //// return if the specified line is null
            if (line == null)
            {
                // A null line is dropped silently rather than rejected, so callers can pass an
                // unchecked result of a ray cast straight in.
                return;
            }

            //// if the collection already contains that line - update the priority and return
            if (this.Contains(line))
            {
                // The stored instance is fetched because it is the one the dictionary keeps.
                // Updating the incoming duplicate would leave the collection unchanged.
                SplitLine currentLine = this.items[line];
                // Only a higher preference is copied over, so re-adding a line never lowers its
                // rank.
                if (currentLine.Preference < line.Preference)
                {
                    currentLine.Preference = line.Preference;
                }
            }
            else
            {
                // Preference is changed in place on stored keys. Equality and hashing must
                // therefore not depend on Preference, or the key would be lost in the dictionary.
                this.items.Add(line, line);
            }
        }

        /// <summary>
        /// Removes all the items stored in the collection.
        /// </summary>
        public void Clear()
        {
            this.items.Clear();
        }

        /// <summary>
        /// Determines whether the collection contains the specified split line.
        /// </summary>
        /// <param name="line">The split line to locate.</param>
        /// <returns>
        ///     <c>true</c> if <paramref name="line"/> is found in the collection; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(SplitLine line)
        {
            return this.items.ContainsKey(line);
        }

        /// <summary>
        /// Copies entire collection to an one-dimensional array starting from the specified index of the target array.
        /// </summary>
        /// <param name="lines">One-dimensional array that is the destination of the elements copied from the collection.</param>
        /// <param name="startFrom">The zero-based index in array at which copying begins.</param>
        public void CopyTo(SplitLine[] lines, int startFrom)
        {
            if (lines == null)
            {
                throw new ArgumentNullException("lines");
            }

            // A non-zero lower bound would make index arithmetic from startFrom write outside the
            // intended range.
            if (lines.GetLowerBound(0) != 0)
            {
                throw new ArgumentException("Array must have zero-based indexing", "lines");
            }

            // startFrom equal to Length is allowed so that an empty collection can be copied to
            // the end of an array.
            if (startFrom < 0 || startFrom > lines.Length)
            {
                throw new ArgumentOutOfRangeException("startFrom", startFrom, "Starting index must be non-negative and less than length of the target array.");
            }

            // Room is checked before writing so that a failed copy leaves the target array
            // untouched.
            if ((lines.Length - startFrom) < this.Count)
            {
                throw new ArgumentException("Not enough space in the destination array.", "lines");
            }

            // Copying goes through the enumerator, so the array receives the lines in preference
            // order, not dictionary order.
            foreach (SplitLine item in this)
            {
                lines[startFrom++] = item;
            }
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the collection.
        /// </summary>
        /// <param name="line">The object to remove from the collection.</param>
        /// <returns><c>True</c> if <paramref name="line"/> was successfully remove from the collection; otherwise, <c>false</c>.
        /// This method also returns <c>false</c> if line is not found in the collection.</returns>
        public bool Remove(SplitLine line)
        {
            // Dictionary.Remove throws on a null key, so null is answered with false here instead.
            return line != null ? this.items.Remove(line) : false;
        }

        /// <summary>
        /// Returns an enumerator that iterates through the <see cref="SplitLineCollection"/>
        /// </summary>
        /// <returns>An <see cref="IEnumerator{SplitLine}"/> for the <see cref="SplitLineCollection"/>.</returns>
        IEnumerator<SplitLine> IEnumerable<SplitLine>.GetEnumerator()
        {
            // The cast holds because both branches of GetEnumerator return enumerators of
            // SplitLine.
            return (IEnumerator<SplitLine>)GetEnumerator();
        }

        #endregion

        #region ICollection Members

        /// <summary>
        /// Gets the number of items in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                return this.items.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether access to the collection is synchronized (thread safe).
        /// </summary>
        /// <value>Always <c>false</c>.</value>
        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the collection.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                // Locking on the collection itself. No member of this class takes the lock.
                return this;
            }
        }

        /// <summary>
        /// Copies entire collection to an one-dimensional array starting from the specified index of the target array.
        /// </summary>
        /// <param name="array">One-dimensional array that is the destination of the elements copied from the collection.</param>
        /// <param name="startFrom">The zero-based index in array at which copying begins.</param>
        void ICollection.CopyTo(Array array, int startFrom)
        {
            //// validate the client input
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            if (array.Rank != 1)
            {
                throw new ArgumentException("Array must be one-dimensional.", "array");
            }

            if (array.GetLowerBound(0) != 0)
            {
                throw new ArgumentException("Array must have zero-based indexing", "array");
            }

            if (startFrom < 0 || startFrom > array.Length)
            {
                throw new ArgumentOutOfRangeException("startFrom", startFrom, "Starting index must be non-negative and less than length of the target array.");
            }

            if ((array.Length - startFrom) < this.Count)
            {
                throw new ArgumentException("Not enough space in the destination array.", "array");
            }

            // A cast is used instead of element-by-element copying, so an object[] is rejected
            // even though it could hold SplitLine values.
            SplitLine[] sourceArray = array as SplitLine[];
            if (sourceArray == null)
            {
                throw new ArgumentException("The type of elements in the array must be SplitLine.", "array");
            }

            this.CopyTo(sourceArray, startFrom);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the <see cref="SplitLineCollection"/>
        /// </summary>
        /// <returns>An <see cref="IEnumerator"/> for the <see cref="SplitLineCollection"/>.</returns>
        public IEnumerator GetEnumerator()
        {
            //// avoid useless sorting when we have only one element in the collection
            if (this.Count <= 1)
            {
                // With zero or one line no ordering is needed, and the dictionary's key enumerator
                // is returned directly.
                return this.items.Keys.GetEnumerator();
            }

            //// give the user a collection sorted by preference
            System.Collections.Generic.List<SplitLine> sortedLines = new System.Collections.Generic.List<SplitLine>(this.items.Keys);
            // The sort works on a copy of the keys. Adding or changing preferences during
            // enumeration affects only later enumerations.
            sortedLines.Sort(SplitLineComparer);

            // The sort is not stable, so lines with equal preference may come out in any order.
            return sortedLines.GetEnumerator();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Compares two <see cref="SplitLine"/> objects taking into account their <see cref="SplitLine.Preference"/>.
        /// </summary>
        /// <param name="line1">The first split line of the comparison.</param>
        /// <param name="line2">The second split line of the comparison.</param>
        /// <returns>The value of -1, 0 and 1 if <paramref name="line1"/> is less than, equal to or greater
        /// than the <paramref name="line2"/>.</returns>
        private static int SplitLineComparer(SplitLine line1, SplitLine line2)
        {
            // it does not compare splitlines itself, it compares their preferences instead
            return line1 == null ? (line2 == null ? 0 : -1): line1.CompareTo(line2);
        }

        #endregion
    }
}
