/*
 * Keeps Note objects in a Hashtable keyed by their Id, with a flag that tracks changes. Add sets
 * the flag only for notes not marked existing, Remove always sets it, and ResetModified clears it.
 * Count, Add, Remove, the indexer and GetEnumerator lock on the instance, but Contains, Modified
 * and ResetModified do not.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Chanalyzer
{
    public class NoteCollection : IEnumerable<Note>
    {
        private Hashtable _noteList;
        private bool _modified;

        public NoteCollection()
        {
            _noteList = new Hashtable(30);
        }

        public int Count
        {
            get
            {
                lock (this)
                {
                    return _noteList.Count;
                }
            }
        }

        public bool Modified
        {
            get { return _modified; }
        }

        public bool Contains(uint id)
        {
            return _noteList.Contains((int) id);
        }

        public void ResetModified()
        {
            _modified = false;
        }

        /// <summary>
        /// Returns false and changes nothing when a note with the same Id is already stored;
        /// passing existing as true adds without setting Modified.
        /// </summary>
        public bool Add(Note note, bool existing)
        {
            bool added = false;

            lock (this)
            {
                if (!_noteList.Contains(note.Id))
                {
                    _noteList.Add(note.Id, note);
                    added = true;

                    if (!existing)
                    {
                        _modified = true;
                    }
                }
            }

            return added;
        }

        /// <summary>
        /// Always sets Modified and returns true, even when no note with that Id was stored; only
        /// an exception, such as from a null note, returns false.
        /// </summary>
        public bool Remove(Note note)
        {
            try
            {
                lock (this)
                {
                    _noteList.Remove(note.Id);
                    _modified = true;
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public Note this[uint id]
        {
            get
            {
                lock (this)
                {
                    // A missing id yields null, because the Hashtable indexer returns null for an
                    // absent key.
                    return (Note) _noteList[(int) id];
                }
            }
        }      

        public IEnumerator GetEnumerator()
        {
            // The lock covers only creating the enumerator. Iteration runs unlocked, and a
            // Hashtable enumerator throws if the table changes during iteration.
            lock (this)
            {
                return _noteList.Values.GetEnumerator();
            }
        }

        IEnumerator<Note> IEnumerable<Note>.GetEnumerator()
        {
            IEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                yield return (Note)enumerator.Current;
            }
        }
    }
}
