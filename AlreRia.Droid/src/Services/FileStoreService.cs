using System.IO;
using AlreRia.Core.Services;

namespace AlreRia.Droid.Services
{
    /// <summary>
    /// File store service.
    /// </summary>
    public class FileStoreService : IFileStoreService
    {
        /// <summary>
        /// Gets the file stream.
        /// </summary>
        /// <returns>The file stream.</returns>
        /// <param name="path">Path.</param>
        public byte[] GetFileStream(string path)
        {
            using (FileStream fs = new FileStream (path, FileMode.Open, FileAccess.Read))
            using (BinaryReader br = new BinaryReader(fs))
            {
                // The length comes from the file system and is cast to int, so files larger than
                // int.MaxValue bytes do not fit. ReadBytes returns fewer bytes if the file is
                // shorter when read.
                long numBytes = new FileInfo(path).Length;
                byte[] buff = br.ReadBytes((int)numBytes);

                return buff;
            }
        }

        /// <summary>
        /// Reads all bytes.
        /// </summary>
        /// <returns>The all bytes.</returns>
        /// <param name="path">Path.</param>
        public byte[] ReadAllbytes(string path)
        {
            // Throws if the file is missing or unreadable.
            return File.ReadAllBytes(path);
        }
    }
}
