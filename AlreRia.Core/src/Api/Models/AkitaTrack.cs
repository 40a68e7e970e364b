using System;

namespace AlreRia.Core.Api.Models
{
    /// <summary>
    /// One event of the Akita's parcel tracking.
    /// </summary>
    public class AkitaTrack
    {
        public DateTime EventDT { get; set; }
    }
}
