/*
 * Extends the SecurityEvents row with two node name fields that OrmLite ignores, so they never map
 * to columns and stay null unless code sets them.
 */
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("SecurityEvents")]
    public class SecurityEventDto : SecurityEvent
    {
        [Ignore]
        public string NodeName { get; set; }

        [Ignore]
        public string NodeIdName { get; set; }
    }
}
