/*
 * Seven named scopes; Unknown is first and so the default value, 0.
 */
namespace Calvanex.Web.Controllers.Security
{
    public enum ThreadLocaleScope
    {
        Unknown,
        ExamAndPreparation,
        Administration,
        Splash,
        Auth,
        Briefing,
        Competition,
    }
}
