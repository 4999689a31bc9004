/*
 * Gives a disposable handler a settable IFile to work on.
 */
using System;

namespace RalnoVan.Core.IO
{
    public interface IFileHandler :IDisposable
    {
        IFile File
        {
            get;
            set;
        }

    }
}
