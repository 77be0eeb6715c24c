/*
 * Registers the 5.0.0 to 5.0.1 step through its Policy attribute, with catalogue schema 18 and
 * exam schema 28; it adds no overrides and only passes the connection factory on.
 */
using JALNOTIX.Core.Data;
using Calvanex.Core.Update;
using Calvanex.Domain.Catalogue.OrmLite.Repositories;
using JALNOTIX.Core.Data.NHibernate;
using ServiceStack.OrmLite;

namespace Calvanex.UpdatePolicies.From_5_0_0_To_5_0_1
{
    /* Приведения базы каталога к версии 18 */
    [Policy("5.0.0", "5.0.1", 2, CatalogueSchemaVersion = 18, ExamSchemaVersion = 28)]
    public class Policy : PolicyBase
    {
        public Policy(IDbConnectionFactory connectionFactory) : base(connectionFactory)
        {
        }
    }
}
