using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto
{
    /// <summary>
    /// The latest issue date and version stored for a material (null when it has none).
    /// </summary>
    public class GetMaxTimestampAndVersionDto
    {
        public DateTime? Timestamp { get; set; }

        public int? Version { get; set; }
    }
}
