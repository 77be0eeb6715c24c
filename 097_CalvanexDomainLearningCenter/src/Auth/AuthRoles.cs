/*
 * Numbers the authorization roles 0 to 3, from Anonymous up to Administrator.
 */
namespace Calvanex.Domain.LearningCenter.Auth
{
    public enum AuthRoles : int
    {
        Anonymous = 0,
        User = 1,
        Teacher = 2,
        Administrator = 3
    }
}
