/*
 * Describes one alert record with its ids, timestamps, message, handling status, the nested alert
 * type, handler and device records, a country and an optional severity.
 */
using System;
using AlreRia.Core.Api.Models;
namespace AlreRia.Core.Api.Models.Alerts
{
	public class AlertDto
	{
        public int? AlertId { get; set; }
        public DateTime Date { get; set; }
        public DateTime LastAlertArrivedAt { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Note is typed object, so it holds any assigned value without a fixed type.
        /// </summary>
        public object Note { get; set; }
        public int? DeviceId { get; set; }
        public int? AlreRiaDeviceId { get; set; }
        public int? AlertTypeId { get; set; }
        public AlertStatus Status { get; set; }
        /// <summary>
        /// HandledByUserId is typed object, while the nested HandledByUser keeps its id as a
        /// string.
        /// </summary>
        public object HandledByUserId { get; set; }
        public AlertTypeDto AlertType { get; set; }
        public HandledByUser HandledByUser { get; set; }
        public AlreRiaDeviceDto AlreRiaDevice { get; set; }
        public DeviceDto Device { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// Severity is nullable and stays null unless set, unlike the non-nullable Severity on
        /// AlertTypeDto.
        /// </summary>
        public AlertType? Severity { get; set; }
		public int? Counter { get; set; }
	}
}
