/*
 * Activity filter with explicit values All 0, Active 1 and NotActive 2, plus three material header
 * kinds.
 */
namespace Calvanex.Web.Controllers.Materials 
{
    public enum ActivityListEnum
    {
        All = 0,
        Active = 1,
        NotActive = 2
    }

    public enum MaterialHeaderEnum
    {
        Courses,
        Trainings,
        Normatives
    }
}
