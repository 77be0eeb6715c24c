namespace Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.Functions
{
    /// <summary>
    /// Обработка функции в шаблоне письма сотруднику для модуля "Учебные потоки"
    /// </summary>
    public class StudyFlowEmployeeNotificationTemplateFunction : INotificationTemplateFunction
    {
        private const string EndDateExist = "end-date-exist()";

        private readonly System.DateTime? _endDate;
        
        /// <summary>
        /// Обработка функции в шаблоне письма сотруднику для модуля "Учебные потоки"
        /// </summary>
        public StudyFlowEmployeeNotificationTemplateFunction(System.DateTime? endDate)
        {
            _endDate = endDate;
        }

        /// <summary>
        /// Recognises only end-date-exist(). Every other name gives false, since no function is
        /// wrapped.
        /// </summary>
        public bool Execute(string funcName, params string[] @params)
        {
            return funcName.Contains(EndDateExist) && _endDate.HasValue;
        }
    }
}
