/*
 * Declares the 5.2.0 to 5.2.1 step with exam schema version 33, overriding none of the PolicyBase
 * members.
 */
using Calvanex.Core.Update;

using JALNOTIX.Core;
using JALNOTIX.Core.Logging;

using ServiceStack.OrmLite;


namespace Calvanex.UpdatePolicies.From_5_2_0_To_5_2_1
{
	[Policy("5.2.0", "5.2.1", 7, CatalogueSchemaVersion = 20, ExamSchemaVersion = 33)]
	public class Policy : PolicyBase
	{
		public Policy(IDbConnectionFactory connectionFactory)
			: base(connectionFactory)
		{
		}
	}
}
