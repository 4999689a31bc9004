using System;
using System.IO;

namespace RalnoVan.Core.IO
{
    /// <summary>
    /// A data source that DataWindow reads through CreateStream. FileType tells whether it is a
    /// recording on disk or a continuous device or network stream, since the path alone cannot show
    /// this. CreateStream may return null when the file cannot be read, and callers opening a
    /// stream should expect that.
    /// </summary>
    public interface IFile
    {
        /// <summary>
        /// The type of file.
        /// </summary>
        FileType FileType { get; }
        /// <summary>
        /// The simple name to display a user.
        /// </summary>
        String Name { get; }
        /// <summary>
        /// The full name. Should include path.
        /// </summary>
        String FullName { get; }
        /// <summary>
        /// Opens a readable stream to the file.
        /// </summary>
        /// <param name="deleteOnClose">Should the file be deleted when the stream is closed?</param>
        /// <returns>A readable stream containing the file contents or null if the
        /// file cannot be read.</returns>
        Stream CreateStream(bool deleteOnClose);

        /// <summary>
        /// Opens a readable stream to the file.
        /// </summary>
        /// <returns>A readable stream containing the file contents.</returns>
        Stream CreateStream(bool deleteOnClose, bool readOnly);


        /// <summary>
        /// Opens a readable stream to the file with the specified buffer size.
        /// </summary>
        /// <param name="bufferSize">The buffer size to open the stream with.</param>
        /// <param name="deleteOnClose">Should the file be deleted when the stream is closed?</param>
        /// <returns>A readable stream containing the file contents.</returns>
        Stream CreateStream(int bufferSize, bool deleteOnClose);
        /// <summary>
        /// Copies the file to the specified target.
        /// </summary>
        /// <param name="target">The target file name.</param>
        void CopyTo(string target);
        /// <summary>
        /// Closes file resources, such as file handles and synchronization primitives
        /// Multiple calls before the object is disposed are error.
        /// </summary>
        void Close();
    }
}
