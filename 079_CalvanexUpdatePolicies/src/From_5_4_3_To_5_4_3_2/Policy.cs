using Calvanex.Core;
using Calvanex.Core.Update;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using ServiceStack.OrmLite;

namespace Calvanex.UpdatePolicies.From_5_4_3_To_5_4_3_2
{
    /// <summary>
    /// Overrides nothing. Only base-class behaviour runs, at catalogue schema 29 and exam schema
    /// 48.
    /// </summary>
    [Core.Update.Policy("5.4.3", "5.4.3.2", 21, CatalogueSchemaVersion = 29, ExamSchemaVersion = 48)]
    public class Policy : Core.Update.PolicyBase
    {
        public Policy(IDbConnectionFactory connectionFactory) : base(connectionFactory)
        {
        }
    }
}
