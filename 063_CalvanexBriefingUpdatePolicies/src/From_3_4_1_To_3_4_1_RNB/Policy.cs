/*
 * Declares the step from 3.4.1 to 3.4.1.RNB without any overrides, so only the behaviour inherited
 * from the base class runs.
 */
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Core.Update;
using Calvanex.Domain.Common;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Logging;

namespace Calvanex.Briefing.UpdatePolicies.From_3_4_1_To_3_4_1_RNB
{
    [Policy("3.4.1", "3.4.1.RNB")]
    public class Policy : PolicyBase
    {
    }
}
