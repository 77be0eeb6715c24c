/*
 * Looks up topics by Guid and can also return the first topic.
 */
using System;
using Calvanex.Domain.Common;
using Calvanex.Domain.Catalogue.Entities.Pseudo;

namespace Calvanex.Domain.Catalogue
{
    public interface ITopicsProvider : IEntityProvider<Topic, Guid>
    {
        Topic GetFirst();
    }
}
