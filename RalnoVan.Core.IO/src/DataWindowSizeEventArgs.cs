/*
 * Carries a window size as a time span for event handlers; the value is set once in the
 * constructor and is only read afterwards.
 */
using System;

using RalnoVan.Core.Utils;


namespace RalnoVan.Core.IO
{
    public class DataWindowSizeEventArgs : EventArgs
    {        
        private TimeSpan _windowSize;
        public TimeSpan WindowSize
        {
            get { return _windowSize; }
        }

        public DataWindowSizeEventArgs(TimeSpan windowSize)
        {
            _windowSize = windowSize;
        }
    }
}
