using System;
using System.Collections.Generic;
using System.IO;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Services;

namespace Calvanex.Ldap.Services
{
    /// <summary>
    /// Сервис LDAP-сотрудников.
    /// </summary>
    public interface ILdapEmployeeService
    {
        /// <summary>
        /// Создать LDAP-сотрудника.
        /// </summary>
        /// <param name="employees">Сотрудники.</param> 
        /// <param name="ldapScheme">Схема LDAP-каталога.</param>
        /// <returns>Результат операции сохранения.</returns>
        EmployeesSaveResult AddEmployeeFromLdap(
            ICollection<Employee> employees, 
            LdapAuthScheme ldapScheme);

        /// <summary>
        /// Сохраняет LDAP-сотрудников по логинам из CSV.
        /// </summary>
        /// <param name="source">Источник данных для сохранения сотрудников</param>
        /// <param name="scheme">Схема</param>
        /// <param name="group">Группа</param>
        /// <param name="doNotAddAppointmentsToGroup">Не добавлять должности в группу.</param>
        /// <returns>Результат операции сохранения.</returns>
        EmployeesSaveResult SaveFromLdapByLoginsFromCsv(
            Stream source, 
            LdapAuthScheme scheme, 
            Group group, 
            ICollection<StudyFlow> studyFlows, 
            bool doNotAddAppointmentsToGroup);

        /// <summary>
        /// Обновить информацию о ползователе по информации из Active Directory.
        /// </summary>
        /// <param name="objects">Идентификаторы пользователей, которых нужно обновить.</param>
        /// <param name="groupId">Идентификатор группы, под которую будет проверяться должность.</param>
        ICollection<EmployeesSaveResult> UpdateEmployeesFromLdap(IEnumerable<Guid> objects, int? groupId);

        /// <summary>
        /// Собрать сообщение с информацией об обновлении пользователей.
        /// </summary>
        /// <param name="results">Результаты импорта</param>
        string ComposeUpdateMessage(ICollection<EmployeesSaveResult> results);
    }
}
