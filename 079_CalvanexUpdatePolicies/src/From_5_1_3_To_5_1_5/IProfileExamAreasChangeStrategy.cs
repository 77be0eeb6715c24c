
/*
 * Strategy contract: TryChanged may replace the profile's areas array through ref.
 */
namespace Calvanex.UpdatePolicies.From_5_1_3_To_5_1_5
{
    public interface IProfileExamAreasChangeStrategy
    {
        bool TryChanged(Profile515 profile, ref string[] currentProfileAreas);
    }
}
