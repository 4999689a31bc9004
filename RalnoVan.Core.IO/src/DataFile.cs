/*
 * Wraps a file path in a FileInfo and opens FileStreams on it through CreateStream overloads that
 * all end in the four-argument one, which sets access, mode and options from its flags. Device and
 * Network instances open and keep one read/write, delete-on-close stream from the constructor,
 * which Close releases once; Recording instances keep none. CopyTo reads this file through a
 * read-only stream and overwrites the target through a writable one.
 */
using System;
using System.IO;

namespace RalnoVan.Core.IO
{
    public class DataFile : IFile
    {
        const int BufferSize = 4096;

        FileInfo _fileInfo;
        FileType _fileType;
        Stream _stream;
        bool _closed;

        /// <summary>
        /// Opens a recording that already exists on disk.
        /// </summary>
        public DataFile(string fullName) : this(fullName, FileType.Recording)
        {
        }

        public DataFile(string fullName, FileType type)
        {
            _fileInfo = new FileInfo(fullName);
            _fileType = type;

            if (type == FileType.Device || type == FileType.Network)
            {
                // Goes through the two-flag overload, so readOnly is false: the file is opened or
                // created for read/write with a 16-byte buffer and removed when the stream closes.
                _stream = CreateStream(16, true);
            }
            else
            {
                // No stream is held, so marking it closed makes Close do nothing.
                _closed = true;
            }
        }

        public FileType FileType
        {
            get { return _fileType; }
        }

        public String Name
        {
            get { return Path.GetFileName(_fileInfo.FullName); }
        }

        public String FullName
        {
            get { return _fileInfo.FullName; }
        }

        public Stream CreateStream(bool deleteOnClose, bool readOnly)
        {
            return CreateStream(BufferSize, deleteOnClose, readOnly);
        }
        public Stream CreateStream(bool deleteOnClose)
        {
            return CreateStream(BufferSize, deleteOnClose);
        }

        public Stream CreateStream(int bufferSize, bool deleteOnClose)
        {
            return CreateStream(bufferSize, deleteOnClose, readOnly: false);
        }

        public Stream CreateStream(int bufferSize, bool deleteOnClose, bool readOnly)
        {
            FileStream stream = null;
            FileOptions options = FileOptions.RandomAccess;
            FileAccess access = FileAccess.Read;
            // Other handles may read, write or delete the file while this stream is open.
            FileShare share = FileShare.ReadWrite | FileShare.Delete;
            FileMode mode = FileMode.Open;

            if (deleteOnClose)
            {
                options |= FileOptions.DeleteOnClose;
            }

            if (!readOnly)
            {
                access |= FileAccess.Write;
                // Writable streams create a missing file, while read-only ones need it to exist.
                mode = FileMode.OpenOrCreate;
            }

            try
            {
                stream = new FileStream(this.FullName, mode, access, share, bufferSize, options);
            }
            catch (UnauthorizedAccessException)
            {
            }
            // Null when access is denied, and the caller gets no exception in that case.
            return stream;
        }

        /// <summary>
        /// Copies this data file to the specified target path.
        /// </summary>
        /// <param name="target">The file name of the destination file.</param>
        public void CopyTo(string target)
        {
            DataFile dest = new DataFile(target, FileType.Recording);
                        
            using (BinaryReader src = new BinaryReader(this.CreateStream(4906, false, true)))
                
            using (BinaryWriter output = new BinaryWriter(dest.CreateStream(BufferSize, false)))
            {
                // Truncates the target, because OpenOrCreate keeps existing bytes that a shorter
                // source would leave behind.
                output.BaseStream.SetLength(0);
                byte[] content = new byte[BufferSize];
                int bytesRead;
                // Read returns 0 only at end of stream, and each pass writes just the bytes read.
                while ((bytesRead = src.Read(content, 0, BufferSize)) != 0)
                {
                    output.Write(content, 0, bytesRead);
                }

                output.Flush();
            }
        }

        public void Close()
        {
            // The flag makes repeated calls harmless and skips instances that never opened a
            // stream.
            if (!_closed)
            {
                _closed = true;
                _stream.Close();
            }
        } 
    }
}
