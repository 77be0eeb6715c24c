/*
 * Strategy contract for 5.4.5 profiles: TryChanged may replace the areas array through ref.
 */
namespace Calvanex.UpdatePolicies.From_5_4_3_2_To_5_4_5
{
    public interface IProfileExamAreasChangeStrategy
    {
        bool TryChanged(Profile_5_4_3_To_5_4_5 profile, ref string[] currentProfileAreas);
    }
}
