/*
 * Describes the building a device belongs to: contact fields, location, the linked service
 * provider and user, a new-building flag, and the last recorded off-state time of its device.
 */
using System;
using AlreRia.Core.Api.Models;

namespace AlreRia.Core.Api.Models.Alerts
{
	public class BuildingDto
	{
        public int? BuildingId { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string Skype { get; set; }
        public string Location { get; set; }
        public int? ServiceProviderId { get; set; }
        public string UserId { get; set; }
        public bool? IsNew { get; set; }
        public string ServiceProvider { get; set; }
        /// <summary>
        /// User is typed object, unlike the string UserId, so it holds any assigned value without a
        /// fixed shape.
        /// </summary>
        public object User { get; set; }
        public DateTime? AkitaLastStateOffAt { get; set; }
	}
}
