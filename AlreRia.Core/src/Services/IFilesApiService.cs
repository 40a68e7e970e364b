/*
 * Posts an image together with its UnknownVendor, or a scan log, as byte arrays. Each awaited call
 * returns a bool result.
 */
using AlreRia.Core.Api.Models;
using System.Threading.Tasks;

namespace AlreRia.Core.Services
{
    public interface IFilesApiService
    {
        Task<bool> PostMultiPartInfoAsync(string fileName, byte[] imageAsBytes, UnknownVendor vendor);

        Task<bool> PostMultiPartDevicesAsync(byte[] scanLog);
    }
}
