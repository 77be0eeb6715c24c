/*
 * Two scopes for the 5.3.0 step, with the fixed values 0 and 1.
 */
namespace Calvanex.UpdatePolicies.From_5_2_7_To_5_3_0
{
    public enum CalvanexScope530
    {
        Administration = 0,
        ExamOrPreparation = 1
    }
}
