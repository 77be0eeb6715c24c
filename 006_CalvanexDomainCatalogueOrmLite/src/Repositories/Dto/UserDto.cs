/*
 * Extends the Users row with node Guids that OrmLite ignores, so they are never persisted with the
 * user.
 */
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using ServiceStack.DataAnnotations;
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("Users")]
    public class UserDto : User
    {
        [Ignore]
        public virtual IEnumerable<Guid> Nodes { get; set; }
    }
}
