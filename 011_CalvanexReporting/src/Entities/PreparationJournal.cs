/*
 * Plain data holders for employee preparation periods. PreparationJournal groups one employee's
 * periods as start and optional end pairs. PreparationJournalProtocol is a flat row that carries
 * one period together with the employee's personal, group, company, placement and appointment
 * details.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Reporting.Entities
{
    public class PreparationJournal
    {
        public Guid EmployeeId { get; set; }
        public string EmployeeFullName  { get; set; }
        /// <summary>
        /// A null end leaves the period open. The constructor sets an empty list, so pairs can be
        /// added at once without a null check.
        /// </summary>
        public List<(DateTime start, DateTime? end)> PreparationDatePairs { get; set; }
        public PreparationJournal()
        {
            PreparationDatePairs = new List<(DateTime start, DateTime? end)>();
        }
    }

    public class PreparationJournalProtocol
    {
        public int Id { get; set; }
        public Guid EmployeeId  { get; set; }
        public string EmployeeFullName { get; set; }
        public string Email { get; set; }
        public string Snils { get; set; }   
        public DateTime? Birthday { get; set; }
        public string Number { get; set; }
        public string GroupName { get; set; }
        public string CompanyName { get; set; }
        public string CompanyInn { get; set; }
        public string PlacementName { get; set; }
        public string AppointmentNames { get; set; }
        public string AppointmentsGroupChains { get; set; }
        public DateTime StartPreparationDate { get; set; }
        public DateTime? EndPreparationDate { get; set; }
    }
}
