/*
 * Maps an employee's preparation periods to PreparationMonitoringResults, with a required employee
 * and start date, an optional end date and an IP address.
 */
using FluentNHibernate.Mapping;
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    /// <summary>
    /// Маппинг схемы данных информации для расчета времени использования режима подготовки для сотрудника
    /// </summary>
    public class PreparationMonitoringResultSchemaMap : ClassMap<PreparationMonitoringResult>
    {
        public PreparationMonitoringResultSchemaMap()
        {
            Table("PreparationMonitoringResults");

            Id(e => e.Id).GeneratedBy.Identity();

            // Each Index string lists index names separated by commas. Every column therefore gets
            // its own single-column index and also joins idx_pmr_emp_start_end, which spans
            // EmployeeId, StartPreparationDate and EndPreparationDate.
            Map(e => e.EmployeeId).Not.Nullable().Index("idx_pmr_employeeid, idx_pmr_emp_start_end");
            Map(e => e.StartPreparationDate).Not.Nullable().Index("idx_pmr_startpreparationdate, idx_pmr_emp_start_end");
            Map(e => e.EndPreparationDate).Index("idx_pmr_endpreparationdate, idx_pmr_emp_start_end");
            Map(e => e.IPAddress);
        }
    }
}
