using System.Drawing;

namespace Chanalyzer
{
    /// <summary>
    /// A marker on one frequency point. Each marker gets its own id; the collection gives it its
    /// colour, and a view sets InMotion while the user drags it.
    /// </summary>
    public class Marker
    {
        private static int _nextId;
        private int _id;
        private int _freqPt;
        private bool _inMotion;
        private Color _color;

        public Marker(int freqPt)
        {
            _freqPt = freqPt;
            _id = _nextId++;
        }

        public int Id
        {
            get { return _id; }
        }

        public int FreqPt
        {
            get { return _freqPt; }
            set { _freqPt = value; }
        }

        public bool InMotion
        {
            get { return _inMotion; }
            set { _inMotion = value; }
        }

        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }
    }
}
