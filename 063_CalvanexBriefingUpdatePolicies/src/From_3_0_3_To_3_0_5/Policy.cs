/*
 * Registers the 3.0.3 to 3.0.5 update step, which overrides nothing, so every stage runs as
 * PolicyBase defines it.
 */
using Calvanex.Core.Update;
using JALNOTIX.Core.Data;
using NHibernate;
using JALNOTIX.Core.Data.NHibernate;
using NHibernate.Transform;
using NHibernate.Linq;
using Calvanex.Briefing.Domain.Repositories;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.UpdatePolicies.From_3_0_3_To_3_0_5
{
    [Policy("3.0.3", "3.0.5")]
	public class Policy : PolicyBase
	{
        
	}
}
