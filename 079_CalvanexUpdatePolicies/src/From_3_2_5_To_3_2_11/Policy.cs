/*
 * Declares the 3.2.5 to 3.2.11 step; all its behaviour comes from PolicyBase.
 */
namespace Calvanex.UpdatePolicies.From_3_2_5_To_3_2_11
{
    [Calvanex.Core.Update.Policy("3.2.5", "3.2.11")]
    public class Policy : Calvanex.Core.Update.PolicyBase
    {
    }
}
