/*
 * Describes an alert category: its id, name, severity, a system flag, and link, text and tag
 * fields about learning about and fixing it.
 */
using AlreRia.Core.Api.Models;
namespace AlreRia.Core.Api.Models.Alerts
{
    public class AlertTypeDto
    {
        public int? AlertTypeId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Non-nullable, so it takes the enum's default value when nothing is assigned.
        /// </summary>
        public AlertType Severity { get; set; }
        public bool IsSystem { get; set; }
        public string Link { get; set; }
        public string LearnLink { get; set; }
        public string HowToFix { get; set; }
        public string Tag { get; set; }
        public string LearnText { get; set; }
    }
}
