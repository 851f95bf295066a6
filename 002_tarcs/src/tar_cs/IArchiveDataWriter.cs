namespace tar_cs
{
    /// <summary>
    /// Writes an entry's data into an archive, a block at a time.
    /// </summary>
    public interface IArchiveDataWriter
    {
        /// <summary>
        /// Writes up to count bytes from buffer; returns the number written, or -1 when nothing more can be written.
        /// </summary>
        int Write(byte[] buffer, int count);

        /// <summary>
        /// Gets the flag indicating if more data can be written
        /// </summary>
        bool CanWrite { get; }
    }
}
