/*
 * Preparation activity whose controller's user cookie is cleared on conflict.
 */
namespace Calvanex.Web.Controllers.Users
{
    public class EmployeePreparationActivity : EmployeeActivity
    {
        public EmployeePreparationActivity(UserController controller) : base(controller, EmployeeState.Preparation)
        {
        }
    }
}
