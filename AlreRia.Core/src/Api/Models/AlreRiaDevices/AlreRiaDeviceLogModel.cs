/*
 * Wraps one device log record as a model object; Dto exposes the record.
 */
using AlreRia.Core.Api.Models.Alerts;
using AlreRia.Core.ViewModels;
using MvvmCross.Core.ViewModels;

namespace AlreRia.Core.Api.Models.AlreRiaDevices
{
    public class AlreRiaDeviceLogModel   
    {
        public AlreRiaDeviceLogsDto Dto { get; set; }

        public AlreRiaDeviceLogModel(AlreRiaDeviceLogsDto dto, AkitaDeviceLogViewModel parent)
        {
            Dto = dto;
        }
    }
}
