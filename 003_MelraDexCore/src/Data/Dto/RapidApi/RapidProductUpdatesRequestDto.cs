using System.Collections.Generic;

namespace MelraDex.Core.Data.Dto.RapidApi
{
    /// <summary>
    /// This is the DTO (Data Transfer Object) for a request which carries rapid product updates.
    /// </summary>
    public class RapidProductUpdatesRequestDto
    {
        /// <summary>
        /// Gets or sets the collection of rapid product updates.
        /// </summary>
        public IEnumerable<RapidProductUpdatesDto> Products { get; set; }
    }
}
