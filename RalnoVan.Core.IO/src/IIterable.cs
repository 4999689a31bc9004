/*
 * Extends IEnumerator with backward stepping and a settable position, and lets IIterable types
 * hand out such iterators.
 */
using System.Collections.Generic;

namespace RalnoVan.Core.IO
{
    public interface IIterable<T>
    {
        IIterator<T> GetIterator();
    }

    public interface IIterator<T>: IEnumerator<T>
    {
        bool MovePrev();
        int Position { get; set; }
    }
}
