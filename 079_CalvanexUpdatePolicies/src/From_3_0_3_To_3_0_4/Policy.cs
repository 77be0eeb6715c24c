/*
 * Declares the 3.0.3 to 3.0.4 step; all its behaviour comes from PolicyBase.
 */
using Calvanex.Core.Update;

namespace Calvanex.UpdatePolicies.From_3_0_3_To_3_0_4
{
    [Policy("3.0.3", "3.0.4")]
    public class Policy : PolicyBase
    {
    }
}
