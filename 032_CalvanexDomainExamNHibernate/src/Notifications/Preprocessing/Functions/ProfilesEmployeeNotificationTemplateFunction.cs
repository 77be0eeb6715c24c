/*
 * Adds overdue and upcoming profile conditions for employee notifications on top of a wrapped
 * function, using counts fixed at construction. Each is true only for a count above zero, so zero
 * or negative counts give false. Any other condition name is passed with its parameters to the
 * wrapped function.
 */
namespace Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.Functions
{
    public class ProfilesEmployeeNotificationTemplateFunction : INotificationTemplateFunction
    {
        private const string HasOverdueProfiles = "has-overdue-profiles()";
        private const string HasUpcommingProfiles = "has-upcomming-profiles()";
        
        private readonly INotificationTemplateFunction _function;
        private readonly int _overdueCount;
        private readonly int _upcommingCount;

        public ProfilesEmployeeNotificationTemplateFunction(INotificationTemplateFunction function, 
                                                            int overdueCount,
                                                            int upcommingCount)
        { 
            _function = function;
            _overdueCount = overdueCount;
            _upcommingCount = upcommingCount;
        }

        public bool Execute(string funcName, params string[] @params)
        {
            if (funcName.Contains(HasOverdueProfiles))
                return _overdueCount > 0;

            if (funcName.Contains(HasUpcommingProfiles))
                return _upcommingCount > 0;
            
            return _function.Execute(funcName, @params);
        }
    }
}
