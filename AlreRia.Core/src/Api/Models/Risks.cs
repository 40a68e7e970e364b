/*
 * Counts of risks at critical, high and medium severity.
 */
namespace AlreRia.Core.Api.Models
{
	public class Risks
	{
        public int Critical { get; set; }
        public int High { get; set; }
        public int Medium { get; set; }
	}
}
