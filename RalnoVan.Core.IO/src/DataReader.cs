using System;
using System.IO;

namespace RalnoVan.Core.IO
{
    /// <summary>
    /// Reads the header and the sweeps of a recording. The sweeps follow the header and end where
    /// the notes start, or at the end of the stream while it is still growing (a live source).
    /// Every read seeks under a lock, so iterators on several threads can share one reader.
    /// </summary>
    public class DataReader : IIterable<SweepData>, IDisposable
    {
        Stream _stream;
        BinaryReader _reader;
        DataHeader _header;

        public DataReader(Stream stream)
        {
            _stream = stream;
            _reader = new BinaryReader(stream);
            lock (_stream)
            {
                _stream.Position = 0;
                _header = DataHeader.Read(_reader);
            }
        }

        public DataHeader Header
        {
            get { return _header; }
        }

        /// <summary>
        /// The number of whole sweeps in the stream now.
        /// </summary>
        public int SweepCount
        {
            get
            {
                long end = _stream.Length;
                if (_header.NotesOffset >= DataHeader.Length && _header.NotesOffset < end)
                    end = _header.NotesOffset;

                return (int)Math.Max(0, (end - DataHeader.Length) / _header.SweepLength);
            }
        }

        /// <summary>
        /// Reads only the timestamp of the sweep at the given index.
        /// </summary>
        public DateTime ReadDateTime(long index)
        {
            lock (_stream)
            {
                _stream.Position = DataHeader.Length + index * _header.SweepLength;
                return SweepData.Read(_reader, 0).Timestamp;
            }
        }

        SweepData ReadSweep(long index)
        {
            lock (_stream)
            {
                _stream.Position = DataHeader.Length + index * _header.SweepLength;
                return SweepData.Read(_reader, _header.FrequencyPoints);
            }
        }

        public IIterator<SweepData> GetIterator()
        {
            return new Iterator(this);
        }

        public void Dispose()
        {
            _reader.Close();
        }

        /// <summary>
        /// Walks the sweeps by index; it starts before the first sweep, as an enumerator does.
        /// </summary>
        class Iterator : IIterator<SweepData>
        {
            DataReader _owner;
            int _position = -1;
            SweepData _current;

            public Iterator(DataReader owner)
            {
                _owner = owner;
            }

            public int Position
            {
                get { return _position; }
                set
                {
                    _position = value;
                    _current = null;
                }
            }

            public SweepData Current
            {
                get
                {
                    if (_current == null)
                        _current = _owner.ReadSweep(_position);
                    return _current;
                }
            }

            object System.Collections.IEnumerator.Current
            {
                get { return Current; }
            }

            public bool MoveNext()
            {
                if (_position + 1 >= _owner.SweepCount)
                    return false;
                Position = _position + 1;
                return true;
            }

            public bool MovePrev()
            {
                if (_position <= 0)
                    return false;
                Position = _position - 1;
                return true;
            }

            public void Reset()
            {
                Position = -1;
            }

            public void Dispose()
            {
            }
        }
    }
}
