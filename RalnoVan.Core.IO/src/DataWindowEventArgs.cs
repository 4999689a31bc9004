using System;

namespace RalnoVan.Core.IO
{
    /// <summary>
    /// Tells which sweep an edge of a data window now rests on and, when the edge gave one up,
    /// which sweep left the window.
    /// </summary>
    public class DataWindowEventArgs : EventArgs
    {
        SweepData _current;
        SweepData _removed;

        public SweepData Current
        {
            get { return _current; }
        }

        /// <summary>
        /// The sweep that left the window, or null when one was added.
        /// </summary>
        public SweepData Removed
        {
            get { return _removed; }
        }

        public DataWindowEventArgs(SweepData added)
        {
            _current = added;
        }

        public DataWindowEventArgs(SweepData current, SweepData removed)
        {
            _current = current;
            _removed = removed;
        }
    }
}
