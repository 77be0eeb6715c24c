/*
 * Writes employee rows with parameterized SQL built from the inherited column list. Insert adds
 * each employee as a new row. Update first deletes the employee's profile and study flow link
 * rows, then overwrites its columns. Both use Parameters, which pairs each written column with a
 * value taken from the employee by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// Writes employees ("employee") of a node's database. Updating an employee first removes its
    /// profile links (Employee___Profile) and study flow links (Studyflow___Employee).
    /// </summary>
    public class RemovableProfilesAndStudyFlowDisconnectedEmployeeRepository : DisconnectedEmployeeRepository,
        IDisconnectedEntityRepositoryWithInsert<Employee>,
        IDisconnectedEntityRepositoryWithUpdate<Employee>
    {
        /// <summary>
        /// Holds the names from the base class's Columns, trimmed, with the first one dropped;
        /// Insert names Id and DateCreated in its SQL itself. The list is built once per type, so
        /// every statement uses the same order.
        /// </summary>
        private static readonly string[] WrittenColumns = Columns.Split(',').Select(c => c.Trim()).Skip(1).ToArray();

        public RemovableProfilesAndStudyFlowDisconnectedEmployeeRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection)
        {
        }

        public void Insert(params Employee[] entities)
        {
            foreach (var employee in entities)
            {
                var parameters = Parameters(employee);
                // With written columns A and B, the text is "INSERT INTO t (Id, DateCreated, A, B)
                // VALUES (@Id, @DateCreated, @A, @B)", and one statement runs per employee.
                _nativeDbConnection.ExecuteUpdate(
                    $"INSERT INTO {_table} (Id, DateCreated, {string.Join(", ", WrittenColumns)}) VALUES (@Id, @DateCreated, {string.Join(", ", WrittenColumns.Select(c => "@" + c))})", parameters);
            }
        }

        public void Update(params Employee[] entities)
        {
            foreach (var employee in entities)
            {
                var parameters = Parameters(employee);
                // The link rows are deleted before the row is updated, so an updated employee
                // keeps no profile or study flow links; DateCreated is left as stored.
                _nativeDbConnection.ExecuteUpdate("DELETE FROM employee___profile WHERE EmployeeId = @Id", parameters);
                _nativeDbConnection.ExecuteUpdate("DELETE FROM studyflow___employee WHERE EmployeeId = @Id", parameters);
                _nativeDbConnection.ExecuteUpdate(
                    $"UPDATE {_table} SET {string.Join(", ", WrittenColumns.Select(c => c + " = @" + c))} WHERE Id = @Id", parameters);
            }
        }

        private static Dictionary<string, object> Parameters(Employee e)
        {
            // The order here must match WrittenColumns, because values[i] is bound to
            // WrittenColumns[i]. More columns than values throws IndexOutOfRangeException.
            var values = new object[]
            {
                e.IsActive, e.Name, e.Surname, e.GivenName, e.Group?.Id, e.Login, e.Password, e.Number, e.Email, e.Company?.Id, e.Appointment?.Id,
                e.KnowledgeControlReason.ToString(), e.Placement?.Id, e.Snils, e.Birthday, e.UILocale, e.IsAnonymous, e.Citizenship, e.IdentificationNumber,
                e.AdditionalProperty_0, e.AdditionalProperty_1, e.AdditionalProperty_2, e.AdditionalProperty_3, e.AdditionalProperty_4, e.LdapSchemeId,
                e.IsAbsent, e.BlockExam, e.BlockExamPreparation, e.IsVerified, e.PersonalDataConfirmed, e.ProcessingPersonalDataConsented,
                e.AutoKnowledgeControlReason, e.DoNotInheritIndirectProfiles, e.ChangeInProfileEntitiesDate, e.IsNotificationsDisabled
            };
            var parameters = new Dictionary<string, object> { { "@Id", e.Id }, { "@DateCreated", e.DateCreated } };
            // A null value, such as a missing Group or Company, is sent as DBNull.Value;
            // KnowledgeControlReason is sent as the text of its enum name.
            for (var i = 0; i < WrittenColumns.Length; i++)
                parameters["@" + WrittenColumns[i]] = values[i] ?? DBNull.Value;
            return parameters;
        }
    }
}
