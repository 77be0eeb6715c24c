/*
 * Registers the 5.3.5 to 5.3.6 step at priority 15, tagged with catalogue schema 25 and exam
 * schema 42. It overrides no PolicyBase member, so only base-class behaviour runs.
 */
using Npgsql;
using Calvanex.Core;
using Calvanex.Core.Update;
using Calvanex.UpdatePolicies.From_5_3_3_To_5_3_5;
using JALNOTIX.Core;
using ServiceStack.OrmLite;

namespace Calvanex.UpdatePolicies.From_5_3_5_To_5_3_6
{
  [Policy(from: "5.3.5", to: "5.3.6", priority: 15, CatalogueSchemaVersion = 25, ExamSchemaVersion = 42)]
  public class Policy : PolicyBase
  {
    public Policy(IDbConnectionFactory connectionFactory) : base(connectionFactory) { }
  }
}
