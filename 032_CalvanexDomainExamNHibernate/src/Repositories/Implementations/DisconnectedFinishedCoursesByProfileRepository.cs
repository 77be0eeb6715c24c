/*
 * Reads rows of FinishedCoursesByProfile, optionally limited to given employees and to passed
 * results. GetAll scans its untyped arguments for a filter object and turns it into a WHERE
 * clause. It then maps each reader row to FinishedCoursesByProfile, using fixed defaults for NULL
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JALNOTIX.Core.Data;
using Calvanex.Domain.LearningCenter.Views;
using JALNOTIX.Core.Data.NHibernate;


namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    /// <summary>
    /// Параметры фильтра завершённых курсов по профессиям
    /// </summary>
    public class FinishedCoursesByProfileFilterParams
    {
        /// <summary>
        /// Ids matched against ConcreteEmployeeId; null or an empty collection sets no employee
        /// limit.
        /// </summary>
        public ICollection<Guid> Employees { get; set; }
        public bool IncludeOnlyPassed { get; set; }
    }

    /// <summary>
    /// Репозитроий для работы с представлением
    /// </summary>
    public class DisconnectedFinishedCoursesByProfileRepository : BaseDisconnectedEntityRepository<FinishedCoursesByProfile>, IReadOnlyDisconnectedEntityRepository<FinishedCoursesByProfile>
    {
        public DisconnectedFinishedCoursesByProfileRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "FinishedCoursesByProfile")
        {

        }

        /// <summary>
        /// Выбор всех объектов по фильтру
        /// </summary>
        /// <param name="params">Содержит экземпляр класса <see cref="FinishedCoursesByProfileFilterParams"/></param>
        public ICollection<FinishedCoursesByProfile> GetAll(params object[] @params)
        {
            var crit = "";
            var onlyPassed = false;
            // Only FinishedCoursesByProfileFilterParams arguments count, and any other argument is
            // ignored. With several filters, the last one that has employees sets the id list,
            // while IncludeOnlyPassed applies if any filter sets it.
            foreach (var param in @params)
            {
                if (param is FinishedCoursesByProfileFilterParams filterParams)
                {
                    if (filterParams.Employees != null && filterParams.Employees.Count > 0)
                    {
                        // Each Guid is quoted, so ids A and B give "ConcreteEmployeeId IN ('A',
                        // 'B')".
                        crit = $"ConcreteEmployeeId IN ({string.Join(", ", filterParams.Employees.Select(e => string.Format("'{0}'", e)))})";
                    }
                    onlyPassed |= filterParams.IncludeOnlyPassed;
                }
            }
            if (onlyPassed)
            {
                var c = $" t.IsPassed = true ";
                if(string.IsNullOrEmpty(crit))
                {
                    crit = c;
                }
                else
                {
                    // With both parts, the clause reads "ConcreteEmployeeId IN ('A', 'B') AND
                    // t.IsPassed = true ". With neither, the query has no WHERE and returns every
                    // row.
                    crit = crit + " AND " + c;
                }
            }

            var sqlCommandText = $@"
SELECT 
t.Id,
t.MaterialUniqueId,
t.AttemptId,
t.ConcreteEmployeeId,
t.ProfileId,
t.FinishTime,
t.IsPassed
FROM {_table} t";
            sqlCommandText = !string.IsNullOrEmpty(crit) ? sqlCommandText + " WHERE " + crit + ";" : sqlCommandText + ";";
            // NULL columns map to defaults: Guid.Empty for the ids, 0 for ProfileId and false for
            // IsPassed. A NULL FinishTime becomes the local time at the moment the row is read.
            return _nativeDbConnection
                .GetList<FinishedCoursesByProfile>(sqlCommandText, reader =>
                    new FinishedCoursesByProfile
                    {
                        Id = reader.IsDBNull(0) ? null : reader.GetString(0),
                        MaterialUniqueId = reader.IsDBNull(1) ? Guid.Empty : reader.GetGuid(1),
                        AttemptId = reader.IsDBNull(2) ? Guid.Empty : reader.GetGuid(2),
                        ConcreteEmployeeId = reader.IsDBNull(3) ? Guid.Empty : reader.GetGuid(3),
                        ProfileId = reader.IsDBNull(4) ? 0 : reader.GetInt32(4),
                        FinishTime = reader.IsDBNull(5) ? DateTime.Now : reader.GetDateTime(5),
                        IsPassed = reader.IsDBNull(6) ? false : reader.GetBoolean(6)
                    })
                .ToList();
        }
    }
}
