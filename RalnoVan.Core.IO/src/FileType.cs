namespace RalnoVan.Core.IO
{
    /// <summary>
    /// This describes the method of accessing a file.  This is put here 
    /// because these methods cannot be easily derived from the path, which
    /// may or may not even exist.
    /// </summary>
    public enum FileType
    {
        /// <summary>
        /// A pre-existing file with a file system representation.
        /// </summary>
        Recording,
        /// <summary>
        /// A continuous stream from a device.  The amount of data availabe is unknown
        /// and there is no backing store.
        /// </summary>
        Device,
        /// <summary>
        /// A continuous stream from a network source.  The amount of data availabe is unknown
        /// and there is no backing store.
        /// </summary>
        Network
    }
}
