/*
 * Checks that making the cached employee twice for one unchanged employee stores one snapshot,
 * with his company and both positions. GetOrCreate runs each factory call in its own write unit of
 * work, commits it and then releases the session, so the second call and the final read both reach
 * the committed rows. Each test gets a new ExamDatabase, whose Dispose drops that test's schema.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Exam.NHibernate.Attempts;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Xunit;

namespace Calvanex.ExamDomain.Tests
{
    /// <summary>
    /// The stored snapshot of an employee that attempts and profile results point to: an employee
    /// who has not changed gets the snapshot made for him the first time, with his company.
    /// </summary>
    public class CachedEmployeeTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for every test, so each test gets its own node and
        /// schema.
        /// </summary>
        private readonly ExamDatabase _database = new ExamDatabase();

        public void Dispose()
        {
            _database.Dispose();
        }

        /// <summary>
        /// The appointments' groups as the learning center keeps them: one row per appointment in a
        /// group.
        /// </summary>
        private sealed class AppointmentGroups : IReadOnlyDisconnectedEntityRepositoryWithParams<AppoinmentGroup, AppoinmentGroupFilter>
        {
            /// <summary>
            /// The rows are kept as passed in and are never changed, so every GetAll call filters
            /// the same set.
            /// </summary>
            private readonly ICollection<AppoinmentGroup> _rows;

            public AppointmentGroups(params AppoinmentGroup[] rows)
            {
                _rows = rows;
            }

            public ICollection<AppoinmentGroup> GetAll(AppoinmentGroupFilter parameter)
            {
                // Only the ids in the filter are kept, and ids with no row simply drop out. In
                // this test the filter holds 1 and 2 but only 1 has a row, so only the Electrician
                // row comes back.
                return _rows.Where(r => parameter.AppointmentIds.Contains(r.AppointmentId)).ToList();
            }
        }

        /// <summary>
        /// Commit must come before Release: releasing first would end the session before the
        /// snapshot's rows are written.
        /// </summary>
        private CachedEmployeeSchema GetOrCreate(CachedEmployeeFactory factory, Employee employee)
        {
            using (var uow = _database.UnitsOfWork.CreateWrite())
            {
                var cachedEmployee = factory.GetOrCreateCachedEmployee(employee);
                uow.Commit();
                _database.Release();
                return cachedEmployee;
            }
        }

        [Fact]
        public void Employee_WithAnAppointmentOutsideGroups_AndACompanyWithoutINN_KeepsOneSnapshotWithItsCompany()
        {
            var nativeDbConnection = new NativeDbConnectionBasedOnExternalSessionManager(_database.Sessions.GetSessionManager());
            // Only appointment 1 belongs to a group here, so Fitter exercises an appointment that
            // is outside every group.
            var factory = new CachedEmployeeFactory(_database.Repositories,
                new AppointmentGroups(new AppoinmentGroup { AppointmentId = 1, AppointmentName = "Electrician", GroupPath = "Plant / Shop 1" }),
                new OptimisticLockDisconnectedCachedCompanySchemaRepository(nativeDbConnection),
                new OptimisticLockDisconnectedCachedPlacementSchemaRepository(nativeDbConnection));
            // The company has a name only and no INN, which is the case named by the test.
            var employee = new Employee
            {
                Name = "Ivan", Surname = "Petrov", GivenName = "Sergeevich", Number = "T-1",
                Company = new Company { Name = "Energy Grid" }
            };
            employee.Appointments.Add(new Appointment { Id = 1, Name = "Electrician" });
            employee.Appointments.Add(new Appointment { Id = 2, Name = "Fitter" });

            var first = GetOrCreate(factory, employee);
            var second = GetOrCreate(factory, employee);

            // Equal ids show that the second call found the snapshot made by the first call
            // instead of making another one.
            Assert.Equal(first.Id, second.Id);
            using (_database.UnitsOfWork.CreateRead())
            {
                var snapshots = _database.Repositories.CreateFor<CachedEmployeeSchema, int>().Where(e => e.Surname == "Petrov").ToList();
                Assert.Single(snapshots);
                Assert.Equal("Energy Grid", snapshots[0].CompanyMapped?.Name);
                // The names are sorted before the comparison, so the order in which the positions
                // were stored does not matter.
                Assert.Equal(new[] { "Electrician", "Fitter" }, snapshots[0].PositionsListMapped.Select(p => p.Name).OrderBy(n => n).ToArray());
            }
        }
    }
}
