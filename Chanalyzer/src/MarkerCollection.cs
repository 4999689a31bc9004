/*
 * Keeps a list of markers placed at frequency points and raises events when markers are added or
 * removed. Every member locks on the collection instance, and enumeration walks a copy taken under
 * the lock. The usual entry is toggleMarkerVisibility: a point near an existing marker removes
 * that marker, and any other point in range adds a new one. Add gives each new marker the next
 * color from a fixed palette in rotation. MarkerAdded is raised while the lock is held, so its
 * handlers run inside the lock; MarkerRemoved is raised after the lock is released.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;

namespace Chanalyzer
{
    public class MarkerCollection : IEnumerable<Marker>
    {
        private List<Marker> _markerList = new List<Marker>();
        private int _colorIndex = 0;
        /// <summary>
        /// Nine colors; _colorIndex steps through them in order and wraps, so the tenth marker
        /// added gets the first color again.
        /// </summary>
        private static Color[] _colors = { Color.FromArgb(255, 0, 0), Color.FromArgb(255, 140, 68), Color.FromArgb(224, 224, 0), Color.FromArgb(251, 170, 208), Color.FromArgb(158, 243, 173), Color.FromArgb(0, 165, 165), Color.FromArgb(201, 86, 255), Color.Blue, Color.FromArgb(67,135, 99) };
        /// <summary>
        /// Match tolerance in frequency points: a lookup at 10 finds a marker anywhere from 8 to
        /// 12.
        /// </summary>
        private int _markerRadius = 2;
        /// <summary>
        /// Inclusive upper bound for toggles; points below 0 or above it are ignored.
        /// </summary>
        private int _maxFreqPt;
        public MarkerCollection(int maxFreqPt) {
            _maxFreqPt = maxFreqPt;
        }
        public event EventHandler<MarkerEventArgs> MarkerAdded;
        public event EventHandler<MarkerEventArgs> MarkerRemoved;

        public int Count
        {
            get
            {
                int count;
                lock (this) {
                    count = _markerList.Count;
                }
                return count;
            }
        }

        public Marker this[int index]
        {
            get
            {
                Marker marker;
                lock (this) {
                    marker = _markerList[index];
                }
                return marker;
            }
        }

        /// <summary>
        /// Returns the first marker in list order whose InMotion is set, or null if none is.
        /// </summary>
        public Marker MarkerInMotion
        {
            get
            {
                lock (this) {
                    foreach (Marker marker in _markerList) {
                        if (marker.InMotion) {
                            return marker;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Example: with a marker at 52, a call at 50 removes it; a call at 55 finds nothing within
        /// 2 points and adds a new marker at 55. Monitor locks are reentrant, so the nested locks
        /// taken by FindByFreqPt, Add and Remove do not block this thread.
        /// </summary>
        public void toggleMarkerVisibility(int freqPt) {
            lock (this) {
                if (freqPt >= 0 && freqPt <= _maxFreqPt) {
                    Marker marker = FindByFreqPt(freqPt);
                    if (marker != null) {
                        this.Remove(marker);
                    }
                    else {
                        marker = new Marker(freqPt);
                        this.Add(marker);
                    }
                }
            }
        }

        public void StopAllMotion()
        {
            lock (this) {
                foreach (Marker marker in _markerList) {
                    marker.InMotion = false;
                }
            }
        }

        public Marker FindByFreqPt(int freqPt)
        {
            lock (this) {
                foreach (Marker marker in _markerList) {
                    // When several markers lie within range, the first one in list order is
                    // returned.
                    if (marker.FreqPt >= freqPt - _markerRadius
                     && marker.FreqPt <= freqPt + _markerRadius) {
                        return marker;
                    }
                }
            }
            return null;
        }

        public Marker FindById(int id)
        {
            lock (this) {
                foreach (Marker marker in _markerList) {
                    if (marker.Id == id) {
                        return marker;
                    }
                }
            }
            return null;
        }

        public IEnumerator<Marker> GetEnumerator()
        {
            IEnumerator<Marker> enumerator;
            lock (this) {
                // The list is copied under the lock. The copy is walked outside the lock.
                enumerator = new List<Marker>(_markerList).GetEnumerator();
            }
            return enumerator;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public bool Add(Marker marker)
        {
            bool added = false;
            lock (this) {
                // Contains uses the marker's equality, so adding a marker that is already present
                // returns false and does not use up a color.
                if (!_markerList.Contains(marker)) {
                    marker.Color = _colors[_colorIndex];
                    _colorIndex++;
                    _colorIndex = _colorIndex % _colors.Length;
                    _markerList.Add(marker);
                    added = true;
                    OnMarkerAdded(marker);
                }
            }
            return added;
        }

        public bool Remove(Marker marker)
        {
            bool wasRemoved;
            lock (this) {
                wasRemoved = _markerList.Remove(marker);
            }
            // Raised whether or not the marker was in the list, so handlers may receive markers
            // that were never stored.
            OnMarkerRemoved(marker);
            return wasRemoved;
        }

        public Marker Find(Predicate<Marker> matchFunction)
        {
            Marker marker;
            lock (this) {
                // List.Find returns null when nothing matches.
                marker = _markerList.Find(matchFunction);
            }
            return marker;
        }

        public bool Contains(Marker marker)
        {
            bool contains;
            lock (this) {
                contains = _markerList.Contains(marker);
            }
            return contains;
        }

        private void OnMarkerAdded(Marker marker)
        {
            if (MarkerAdded != null) {
                MarkerAdded(this, new MarkerEventArgs(marker));
            }
        }

        private void OnMarkerRemoved(Marker marker)
        {
            if (MarkerRemoved != null) {
                MarkerRemoved(this, new MarkerEventArgs(marker));
            }
        }
    }
}
