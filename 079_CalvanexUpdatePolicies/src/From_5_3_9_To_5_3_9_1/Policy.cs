using ServiceStack.OrmLite;

namespace Calvanex.UpdatePolicies.From_5_3_9_To_5_3_9_1
{
    /// <summary>
    /// Overrides nothing, so only base-class behaviour runs for this step.
    /// </summary>
    [Core.Update.Policy("5.3.9", "5.3.9.1", 17, CatalogueSchemaVersion = 26, ExamSchemaVersion = 44)]
    public class Policy : Core.Update.PolicyBase
    {
        public Policy(IDbConnectionFactory connectionFactory) : base(connectionFactory)
        {
        }
    }
}
