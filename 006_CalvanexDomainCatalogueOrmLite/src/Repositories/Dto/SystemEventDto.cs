/*
 * Extends SystemEvent with two node name fields that OrmLite ignores; unlike SecurityEventDto it
 * sets no table alias.
 */
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    public class SystemEventDto : SystemEvent
    {
        [Ignore]
        public string NodeName { get; set; }

        [Ignore]
        public string NodeIdName { get; set; }
    }
}
