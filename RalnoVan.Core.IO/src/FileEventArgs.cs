using System;

namespace RalnoVan.Core.IO
{
    /// <summary>
    /// Carries the file that was added to or removed from the file manager.
    /// </summary>
    public class FileEventArgs : EventArgs
    {
        IFile _file;

        public IFile File
        {
            get { return _file; }
        }

        public FileEventArgs(IFile file)
        {
            _file = file;
        }
    }
}
