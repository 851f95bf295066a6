using System.IO;

namespace tar_cs
{
    /// <summary>
    /// Concrete implementation of IArchiveDataWriter
    /// </summary>
    /// <seealso cref="IArchiveDataWriter" />
    internal class DataWriter : IArchiveDataWriter
    {
        /// <summary>
        /// work copy for manipulation in manipulation methods
        /// </summary>
        private readonly long size;

        /// <summary>
        /// bytes remining to be written before the "padding" limit is reached
        /// </summary>
        private long remainingBytes;

        /// <summary>
        /// Source data to be written to archive file
        /// </summary>
        private readonly Stream stream;

        /// <summary>
        /// used to signal the caller that no more can be written
        /// </summary>
        private bool canWrite = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataWriter"/> class.
        /// </summary>
        /// <param name="data">Input Data to be written to archive file</param>
        /// <param name="dataSizeInBytes">Size of input data to be written</param>
        public DataWriter(Stream data, long dataSizeInBytes)
        {
            this.size = dataSizeInBytes;
            this.remainingBytes = this.size;
            this.stream = data;
        }

        #region IArchiveDataWriter Members

        /// <summary>
        /// Writes at most the bytes left, always from buffer offset 0, and returns the number
        /// written. Once size is reached, the next call returns -1 and clears CanWrite. Example:
        /// size 1000 and count 512 give 512, then 488, then -1.
        /// </summary>
        public int Write(byte[] buffer, int count)
        {
            if(this.remainingBytes == 0)
            {
                this.canWrite = false;
                return -1;
            }
            int bytes;
            if(this.remainingBytes - count < 0)
            {
                // The cast stays in int range because remainingBytes is below count here.
                bytes = (int)this.remainingBytes;
            }
            else
            {
                bytes = count;
            }
            stream.Write(buffer, 0, bytes);
            remainingBytes = remainingBytes - bytes;
            return bytes;
        }

        /// <summary>
        /// Gets the flag indicating if more data can be written
        /// </summary>
        public bool CanWrite
        {
            get { return this.canWrite; }
        }

        #endregion
    }
}
