/*
 * A timestamped text note with a sequential id. Setting TimeStamp or Description to a different
 * value marks the note Modified, but the constructor's initial values do not.
 */
using System;
using RalnoVan.Core.IO;

namespace Chanalyzer
{
    public class Note
    {
        /// <summary>
        /// Shared across all notes in the process; it feeds the id of each new note.
        /// </summary>
        private static int _nextUid;
        private int _id;
        private bool _modified;
        private DateTime _timeStamp;
        private string _description;

        public DateTime TimeStamp
        {
            get { return _timeStamp;}
            set
            {
                if ( _timeStamp != value )
                {
                    _timeStamp = value;
                    _modified = true;
                }
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                if ( _description != value )
                {
                    _description = value;
                    _modified = true;
                }
            }
        }

        public bool Modified
        {
            get { return _modified; }
        }

        public int Id
        {
            get { return _id; }
        }

        public Note(DateTime timeStamp, string description)
        {
            _timeStamp = timeStamp;
            _description = description;
            // Ids start at 0 and increase by one for each Note constructed.
            _id = _nextUid++;
        }
    }
}
