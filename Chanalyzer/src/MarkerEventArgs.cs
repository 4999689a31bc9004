/*
 * Event data that carries one Marker, set once in the constructor and exposed read-only.
 */
using System;

namespace Chanalyzer
{
    public class MarkerEventArgs : EventArgs
    {
        private Marker _marker;

        public Marker marker
        {
            get { return _marker; }
        }

        public MarkerEventArgs(Marker marker)
        {
            _marker = marker;
        }
    }
}
