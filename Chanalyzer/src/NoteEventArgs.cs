/*
 * Event data that carries a Note and a flag telling whether that note already existed.
 */
namespace Chanalyzer
{
    using System;
    public class NoteEventArgs : EventArgs
    {
        private Note _note;
        private bool _isExistingNote;

        public Note Note
        {
            get { return _note; }
        }

        public bool IsExistingNote
        {
            get { return _isExistingNote; }
        }

        /// <summary>
        /// Leaves IsExistingNote at its default of false.
        /// </summary>
        public NoteEventArgs(Note note)
        {
            _note = note;
        }

        public NoteEventArgs(Note note, bool isExistingNote)
        {
            _note = note;
            _isExistingNote = isExistingNote;
        }
    }
}
