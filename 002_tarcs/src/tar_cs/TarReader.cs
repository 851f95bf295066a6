using System.IO;

namespace tar_cs
{
    /// <summary>
    /// Reads a tar archive from a stream and unpacks it into a folder; the work is done by System.Formats.Tar.
    /// </summary>
    public class TarReader
    {
        private readonly Stream inStream;

        public TarReader(Stream tarredData)
        {
            inStream = tarredData;
        }

        /// <summary>
        /// Writes every entry of the archive under destDirectory, replacing files already there.
        /// An entry that would land outside destDirectory throws an IOException.
        /// </summary>
        public void ReadToEnd(string destDirectory)
        {
            Directory.CreateDirectory(destDirectory);
            System.Formats.Tar.TarFile.ExtractToDirectory(inStream, destDirectory, true);
        }
    }
}
