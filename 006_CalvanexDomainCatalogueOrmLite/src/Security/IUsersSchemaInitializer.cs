/*
 * Extends ISchemaInitializer for users: it fills default data for a node and creates a default
 * access level through the given repositories.
 */
using Calvanex.Domain.Common;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Security;

namespace Calvanex.Domain.Catalogue.OrmLite.Security
{
    public interface IUsersSchemaInitializer : ISchemaInitializer
    {
        void FillDefaultData(IUserRepository repository, Node node);

        void CreateDefaultAccessLevel(IRepository<AccessLevel, int> repository);
    }
}
