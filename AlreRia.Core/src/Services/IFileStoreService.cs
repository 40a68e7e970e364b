/*
 * Both members take a path and return the file's contents as one whole byte array.
 */
namespace AlreRia.Core.Services
{
    public interface IFileStoreService
    {
        byte[] GetFileStream(string path);

        byte[] ReadAllbytes(string path);
    }
}
