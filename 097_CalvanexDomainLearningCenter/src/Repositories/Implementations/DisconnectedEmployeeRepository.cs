/*
 * Reads employees by id and attaches their company, placement, group and appointments from
 * dictionaries the caller has already loaded, so no other table is queried here. The ids read from
 * columns 5, 10, 11 and 13 of the employee row serve only as keys into those dictionaries. Map
 * sets the row's own values, and GetAll adds the references.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// Reads employees ("employee") of a node's database with their company, placement, group and
    /// appointments taken from the dictionaries handed in (a missing key leaves the reference null,
    /// or the appointments empty).
    /// </summary>
    public class DisconnectedEmployeeRepository : BaseDisconnectedEntityRepository<Employee>
    {
        /// <summary>
        /// The order of these names fixes the ordinals read in Map and GetAll: 0 Id, 5 GroupId, 10
        /// CompanyId, 11 AppointmentId, 13 PlacementId, 35 IsNotificationsDisabled. Inserting or
        /// moving a column shifts every later ordinal.
        /// </summary>
        protected const string Columns = @"Id, IsActive, Name, Surname, GivenName, GroupId, Login, Password, Number, Email, CompanyId, AppointmentId,
       KnowledgeControlReason, PlacementId, Snils, Birthday, UILocale, IsAnonymous, Citizenship, IdentificationNumber,
       AdditionalProperty_0, AdditionalProperty_1, AdditionalProperty_2, AdditionalProperty_3, AdditionalProperty_4, LdapSchemeId,
       IsAbsent, BlockExam, BlockExamPreparation, IsVerified, PersonalDataConfirmed, ProcessingPersonalDataConsented,
       AutoKnowledgeControlReason, DoNotInheritIndirectProfiles, ChangeInProfileEntitiesDate, IsNotificationsDisabled";

        public DisconnectedEmployeeRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "employee")
        {
        }

        /// <summary>
        /// Null ids read every employee.
        /// </summary>
        public ICollection<Employee> GetAll(IDictionary<int, Company> companiesById,
                                           IDictionary<Guid, List<Appointment>> appointmentsByEmployeeId,
                                           IDictionary<int, Group> groupsById,
                                           ICollection<Guid> employeeIds,
                                           IDictionary<int, Placement> placementsById)
        {
            // An empty id list returns at once without a query, while null reads every employee.
            if (employeeIds != null && employeeIds.Count == 0)
                return new List<Employee>();

            var parameters = new Dictionary<string, object>();
            // The ids are made distinct before MakeWhereIN. There is no ORDER BY, so rows come in
            // the database's order.
            var where = employeeIds == null ? string.Empty : $" WHERE Id IN ({MakeWhereIN(employeeIds.Distinct(), "@id", parameters)})";

            return _nativeDbConnection.GetList($"SELECT {Columns} FROM {_table}{where}", parameters, r =>
                {
                    var employee = Map(r);
                    employee.Company = Lookup(companiesById, r, 10);
                    // The current appointment is picked from the employee's own list in
                    // appointmentsByEmployeeId, not from all appointments. With a list holding ids
                    // 3 and 7, an AppointmentId of 7 picks the entry with id 7. An AppointmentId
                    // of 9, a null column, or no list for the employee gives null.
                    employee.Appointment = appointmentsByEmployeeId != null && appointmentsByEmployeeId.TryGetValue(employee.Id, out var own) && !r.IsDBNull(11)
                        ? own.FirstOrDefault(a => a.Id == r.GetInt32(11))
                        : null;
                    employee.Placement = Lookup(placementsById, r, 13);
                    employee.Group = Lookup(groupsById, r, 5);
                    // ToList gives the employee a new list, so changing it does not change the
                    // list in the dictionary. An employee with no entry gets an empty list rather
                    // than null.
                    employee.Appointments = appointmentsByEmployeeId != null && appointmentsByEmployeeId.TryGetValue(employee.Id, out var appointments)
                        ? appointments.ToList()
                        : new List<Appointment>();
                    return employee;
                })
                .ToList();
        }

        private static T Lookup<T>(IDictionary<int, T> byId, IDataReader r, int ordinal) where T : class
        {
            // A null dictionary, a null column or an id missing from the dictionary all give null.
            // With companiesById holding only id 1, a CompanyId of 2 leaves Company null.
            return byId != null && !r.IsDBNull(ordinal) && byId.TryGetValue(r.GetInt32(ordinal), out var value) ? value : null;
        }

        /// <summary>
        /// The employee's own columns (the references are left to the caller).
        /// </summary>
        protected static Employee Map(IDataReader r)
        {
            // Null booleans read as false, null texts as null, and a null
            // ChangeInProfileEntitiesDate as DateTime's default. A KnowledgeControlReason name
            // that is not a member of the enum makes Enum.Parse throw and ends the read.
            return new Employee
            {
                Id = r.GetGuid(0),
                IsActive = Bool(r, 1),
                Name = Text(r, 2),
                Surname = Text(r, 3),
                GivenName = Text(r, 4),
                Login = Text(r, 6),
                Password = Text(r, 7),
                Number = Text(r, 8),
                Email = Text(r, 9),
                KnowledgeControlReason = r.IsDBNull(12) ? default(KnowledgeControlReason) : (KnowledgeControlReason)Enum.Parse(typeof(KnowledgeControlReason), r.GetString(12)),
                Snils = Text(r, 14),
                Birthday = r.IsDBNull(15) ? (DateTime?)null : r.GetDateTime(15),
                UILocale = Text(r, 16),
                IsAnonymous = Bool(r, 17),
                Citizenship = Text(r, 18),
                IdentificationNumber = Text(r, 19),
                AdditionalProperty_0 = Text(r, 20),
                AdditionalProperty_1 = Text(r, 21),
                AdditionalProperty_2 = Text(r, 22),
                AdditionalProperty_3 = Text(r, 23),
                AdditionalProperty_4 = Text(r, 24),
                LdapSchemeId = r.IsDBNull(25) ? (int?)null : r.GetInt32(25),
                IsAbsent = Bool(r, 26),
                BlockExam = Bool(r, 27),
                BlockExamPreparation = Bool(r, 28),
                IsVerified = Bool(r, 29),
                PersonalDataConfirmed = Bool(r, 30),
                ProcessingPersonalDataConsented = Bool(r, 31),
                AutoKnowledgeControlReason = Bool(r, 32),
                DoNotInheritIndirectProfiles = Bool(r, 33),
                ChangeInProfileEntitiesDate = r.IsDBNull(34) ? default(DateTime) : r.GetDateTime(34),
                IsNotificationsDisabled = Bool(r, 35)
            };
        }

        private static string Text(IDataReader r, int ordinal)
        {
            return r.IsDBNull(ordinal) ? null : r.GetString(ordinal);
        }

        private static bool Bool(IDataReader r, int ordinal)
        {
            return !r.IsDBNull(ordinal) && r.GetBoolean(ordinal);
        }
    }
}
