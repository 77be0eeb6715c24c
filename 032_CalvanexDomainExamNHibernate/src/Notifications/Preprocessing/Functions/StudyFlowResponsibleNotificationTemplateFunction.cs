/*
 * Answers two conditions from counts fixed at construction; each is true only when its count is
 * above zero. It wraps no other function, so any other condition name gives false.
 */
namespace Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.Functions
{
    /// <summary>
    /// Обработка функции в шаблоне письма ответственному для модуля "Учебные потоки"
    /// </summary>
    public class StudyFlowResponsibleNotificationTemplateFunction : INotificationTemplateFunction
    {
        private const string UnassignedProfilesByEmployeesExists = "unassigned-profiles-by-employees-exists()";

        private const string UnaddedEmployeesExists = "unadded-employees-exists()";

        private readonly int _unassignedProfilesCount;

        private readonly int _unaddedEmployeesCount;

        /// <summary>
        /// Обработка функции в шаблоне письма ответственному для модуля "Учебные потоки"
        /// </summary>
        public StudyFlowResponsibleNotificationTemplateFunction(int unassignedProfilesCount, int unaddedEmployeesCount)
        {
            _unassignedProfilesCount = unassignedProfilesCount;
            _unaddedEmployeesCount = unaddedEmployeesCount;
        }
        
        public bool Execute(string funcName, params string[] @params)
        {
            // Checked first, so a condition text holding both names is answered by the
            // unassigned-profiles count alone.
            if (funcName.Contains(UnassignedProfilesByEmployeesExists)) 
                return _unassignedProfilesCount > 0;
            
            // Returns false both for an unknown name and for a zero or negative count.
            return funcName.Contains(UnaddedEmployeesExists) && _unaddedEmployeesCount > 0;
        }
    }
}
