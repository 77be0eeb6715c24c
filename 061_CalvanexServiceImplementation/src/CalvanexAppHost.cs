/*
 * Sets up a ServiceStack host for the request handlers in this assembly. The constructor keeps the
 * database and report engine. Configure, called by ServiceStack during Init, puts them in the Funq
 * container and maps each request type to its path and HTTP verb. Handlers get the unit of work
 * factory, the repository factory and, when present, the report engine from the container.
 */
using Calvanex.Reporting;
using Calvanex.Service.Contract.AppointmentService.GetAllAppointmentsProfilesBunch;
using Calvanex.Service.Contract.AppointmentService.GetAppointmentsProfiles;
using Calvanex.Service.Contract.EmployeeService.Exists;
using Calvanex.Service.Contract.KnowledgeControl.Journal;
using Calvanex.Service.Contract.KnowledgeControl.Schedule.FilterSchedule;
using Calvanex.Service.Contract.KnowledgeControl.Schedule.ForEmployee;
using Calvanex.Service.Contract.KnowledgeControl.Shift;
using Calvanex.Service.Contract.EmployeeService.Position;
using Calvanex.Service.Contract.PingService;
using Calvanex.Service.Contract.ProfileService;
using Calvanex.Service.Contract.ReportingService;
using Calvanex.Service.Contract.SyncService.Attempts;
using Calvanex.Service.Contract.SyncService.Employee;
using Funq;
using JALNOTIX.Core.Data;
using ServiceStack.WebHost.Endpoints;

namespace Calvanex.Service.Implementation
{
    /// <summary>
    /// The host of the services of this assembly under /api/ (the routes their clients in 093 call).
    /// The program creates it once at start with the module's database and report engine and calls Init.
    /// </summary>
    public class CalvanexAppHost : AppHostBase
    {
        private readonly IModuleDatabaseContext _database;
        private readonly IReportEngine _reportEngine;

        /// <summary>
        /// Passing this assembly to the base lets ServiceStack find the services defined beside the
        /// host.
        /// </summary>
        public CalvanexAppHost(IModuleDatabaseContext database, IReportEngine reportEngine)
            : base("Calvanex", typeof(CalvanexAppHost).Assembly)
        {
            _database = database;
            _reportEngine = reportEngine;
        }

        public override void Configure(Container container)
        {
            // Registered as instances, so every handler shares these factories for the host's
            // lifetime.
            container.Register(_database.UnitOfWorkFactory);
            container.Register(_database.RepositoryFactory);
            // Without a report engine nothing is registered for it, but the /reports/generate
            // route is still added.
            if (_reportEngine != null)
            {
                container.Register(_reportEngine);
            }

            // Each route binds a request DTO type to a path, and a request arriving there is
            // dispatched to the service for that type. Every route here is POST with the body as
            // the request, except /employees/exists/{EmployeeId}. That route is GET and fills
            // EmployeeId from the path, so /employees/exists/42 gives EmployeeId 42.
            Routes
                .Add<PingRequest>("/ping", "POST")
                .Add<GenerateReport>("/reports/generate", "POST")
                .Add<EmployeeExists>("/employees/exists/{EmployeeId}", "GET")
                .Add<AddEmployeePosition>("/employees/position/add", "POST")
                .Add<RemoveEmployeePositions>("/employees/position/remove", "POST")
                .Add<SyncFinishedAttempts>("/sync/attempts", "POST")
                .Add<SyncEmployee>("/sync/employee", "POST")
                .Add<GetAppointmentsProfiles>("/appointments/profiles", "POST")
                .Add<GetAllAppointmentsProfilesBunch>("/appointments/all-profiles-and-appointments-profiles", "POST")
                .Add<MapBriefingProfilesNamesByEnterpriseIds>("/profiles/map-profiles-names-by-ids", "POST")
                .Add<GetKnowledgeControlForEmployees>("/knowledge-control/employees/schedule-for", "POST")
                .Add<CountKnowledgeControlForEmployees>("/knowledge-control/employees/count-schedule-for", "POST")
                .Add<FilterSchedule>("/knowledge-control/schedule/filter", "POST")
                .Add<JournalData>("/knowledge-control/journal/filter", "POST")
                .Add<DeleteFromJournal>("/knowledge-control/journal/delete", "POST")
                .Add<ShiftProfileByName>("/knowledge-control/shift/profile", "POST")
                .Add<ShiftProfilesByPosition>("/knowledge-control/shift/position", "POST")
                .Add<ShiftProfileResultById>("/knowledge-control/shift/profile-result", "POST")
                .Add<BulkShiftProfilesByNames>("/knowledge-control/shift/profiles-by-names", "POST");
        }
    }
}
