/*
 * Common shape of directory records: a generic id, a name, an active flag and a node Guid.
 */
using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
    public interface IDirectorySchema<TId>
    {
        TId Id { get; set; }

        string Name { get; set; }

        bool IsActive { get; set; }

        Guid NodeId { get; set; }
    }
}
