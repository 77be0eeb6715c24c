/*
 * Registers the 5.0.1 to 5.0.5 step through its Policy attribute, with catalogue schema 19 and
 * exam schema 29; it adds no overrides and only passes the connection factory on.
 */
using JALNOTIX.Core.Data;
using Calvanex.Core.Update;
using Calvanex.Domain.Catalogue.OrmLite.Repositories;
using JALNOTIX.Core.Data.NHibernate;
using ServiceStack.OrmLite;

namespace Calvanex.UpdatePolicies.From_5_0_1_To_5_0_5
{
    /* Приведения базы каталога к версии 19 */
    [Policy("5.0.1", "5.0.5", 3, CatalogueSchemaVersion = 19, ExamSchemaVersion = 29)]
    public class Policy : PolicyBase
    {
        public Policy(IDbConnectionFactory connectionFactory) : base(connectionFactory)
        {
        }
    }
}
