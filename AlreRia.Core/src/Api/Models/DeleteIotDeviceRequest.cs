/*
 * Internal request body naming the IoT device to delete by a string id.
 */
namespace AlreRia.Core.Api.Models
{
    class DeleteIotDeviceRequest
    {
        public string Id { get; set; }
    }
}
