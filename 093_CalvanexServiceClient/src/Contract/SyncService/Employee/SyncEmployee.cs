/*
 * Contract for storing one briefing-side employee on the exam side. The request carries this
 * namespace's own Employee, with split name parts, number, company, group and absence flag. The
 * response reports the result as one of three sync states.
 */
using System;

namespace Calvanex.Service.Contract.SyncService.Employee
{
    /// <summary>
    /// POST api/sync/employee: an employee of the briefing side stored on the exam side
    /// (061 SyncService, 093 SyncEmployeeServiceClient, 057 CalvanexIntegrationService).
    /// </summary>
    public interface ISyncEmployee
    {
        SyncEmployeeResponse Post(SyncEmployee request);
    }

    public class SyncEmployee
    {
        public Employee Employee { get; set; }
    }

    public class SyncEmployeeResponse
    {
        public EmployeeSyncState Result { get; set; }
    }

    /// <summary>
    /// Three outcomes, so a caller can tell a new store from a repeat or a failure.
    /// </summary>
    public enum EmployeeSyncState
    {
        Synced,
        AlreadySynced,
        Error
    }

    public class Employee
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Surname { get; set; }

        public string ThirdName { get; set; }

        public string Number { get; set; }

        public string Company { get; set; }

        public string Group { get; set; }

        public bool IsAbsent { get; set; }
    }
}
