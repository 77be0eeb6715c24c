using System.Collections.Generic;

namespace Calvanex.Domain.Exam.ProfileResults
{
    /// <summary>
    /// Полная запись о сдаче профиля: информация о профиле, результаты курсов, дополнительные события
    /// </summary>
    public class ProfileResultInfo
    {
        /// <summary>
        /// ФИО сотрудника
        /// </summary>
        public string EmployeeFullName { get; set; }

        /// <summary>
        /// Название профиля
        /// </summary>
        public string ProfileName { get; set; }

        /// <summary>
        /// Название компании
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// Должность
        /// </summary>
        public string AppointmentName { get; set; }

        /// <summary>
        /// Курсы, сдаваемые в рамках профиля
        /// </summary>
        public IEnumerable<CourseResult> Courses { get; set; }

        /// <summary>
        /// Дополнительные события, сдаваемые в рамках профиля
        /// </summary>
        public IEnumerable<EventResult> Events { get; set; }
    }
}
