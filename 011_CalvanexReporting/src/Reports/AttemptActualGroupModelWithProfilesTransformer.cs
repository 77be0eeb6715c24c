using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Reporting.Orl;
using Calvanex.Reporting.Services;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Extensions;
using System;
using System.Collections.Generic;

namespace Calvanex.Reporting.Reports
{
    /// <summary>
    /// Трансформер моделей с профилями
    /// </summary>
    public partial class AttemptActualGroupModelWithProfilesTransformer : IModelTransformer
    {
        /// <summary>
        /// Получить запрос на материалы и пользователей 
        /// (используется при дефолтной выгрузке и выгрузке шаблонов).
        /// </summary>
        /// <param name="attempts">Список попыток сдачи по курсам.</param>
        /// <returns>Словарь для запроса.</returns>
        private (IReadOnlyCollection<Guid> courses, ICollection<Guid> employees) MakeMaterialsAndEmployeesFilters
            (ICollection<FlattenedExamAttemptSchema> attempts)
        {
            // The sets drop duplicates, so many attempts on the same course or by the same
            // employee give one id each.
            var courses = new HashSet<Guid>();
            var employees = new HashSet<Guid>();

            foreach (var attempt in attempts)
            {
                // The course id comes from the mapped test's UniqueId.
                courses.Add(attempt.TestMapped.UniqueId);
                employees.Add(attempt.ConcreteEmployeeId);
            }

            return (courses, employees);
        }
    }
}
