/*
 * Exam activity; the parameterless form has no controller, so it never deletes cookies.
 */
namespace Calvanex.Web.Controllers.Users
{
    public class EmployeeExamActivity : EmployeeActivity
    {
        public EmployeeExamActivity(UserController controller) : base(controller, EmployeeState.Exam)
        {
        }

        public EmployeeExamActivity() : base(EmployeeState.Exam)
        {
            
        }
    }
}
