/*
 * Event arguments that carry one SweepData, set at construction and exposed read-only.
 */
using System;

namespace RalnoVan.Core.IO
{
    public class ReaderEventArgs : EventArgs
    {
        SweepData _sweep;

        public SweepData Sweep
        {
            get { return _sweep; }
        }

        public ReaderEventArgs(SweepData sweep)
        {
            _sweep = sweep;
        }
    }
}
