using System;
using System.Collections.Generic;
using System.IO;

using RalnoVan.Utils;

namespace RalnoVan.Core.IO
{
    /// <summary>
    /// Keeps the files that are open in the program, recordings and live sources alike, and tells
    /// listeners when one is added or removed. Files are known by their full path, whatever its
    /// letter case.
    /// </summary>
    public class FileManager
    {
        public event EventHandler<FileEventArgs> FileAdded;
        public event EventHandler<FileEventArgs> FileRemoved;

        List<IFile> _files = new List<IFile>();
        string _defaultPath = Path.GetTempPath();

        /// <summary>
        /// The folder where files of live sources are created.
        /// </summary>
        public string DefaultPath
        {
            get { return _defaultPath; }
            set { _defaultPath = value; }
        }

        /// <summary>
        /// Returns the file with the given full path, or null if it is not known.
        /// </summary>
        public IFile FindFile(string fullName)
        {
            lock (_files)
            {
                return _files.Find(file => String.Equals(file.FullName, fullName, StringComparison.OrdinalIgnoreCase));
            }
        }

        public void AddFile(IFile file)
        {
            lock (_files)
            {
                _files.Add(file);
            }
            EventsHelper.Fire(FileAdded, this, new FileEventArgs(file));
        }

        public void RemoveFile(IFile file)
        {
            bool removed;
            lock (_files)
            {
                removed = _files.Remove(file);
            }
            if (removed)
                EventsHelper.Fire(FileRemoved, this, new FileEventArgs(file));
        }
    }
}
