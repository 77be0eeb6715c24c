using System;
using System.Collections.Generic;

namespace Calvanex.Ldap.Services
{
    /// <summary>
    /// Сервис ролей системных пользователей LDAP-каталога.
    /// </summary>
    public interface ILdapSystemUserGroupService
    {
        /// <summary>
        /// Получить список ролей пользователя.
        /// </summary>
        /// <param name="nodeId">Id узла оргструктуры</param>
        /// <param name="login">Логин пользователя.</param>
        /// <returns>Список Id ролей пользователя системы обучения, соответствующих аутентифицированному системному пользователю.</returns>
        ICollection<int> GetUserGroups(Guid nodeId, string login);

        /// <summary>
        /// Проверить, является ли пользователь системным и соответствует ли хотя бы одна его группа LDAP-каталога.
        /// </summary>
        /// <param name="login">Логин пользователя.</param>
        /// <returns>True, если является системным и хотя бы одна из его ролей LDAP-каталога соответствует ролям системы обучения.</returns>
        bool IsValidLdapSystemUserWithCurrentScheme(string login);
    }
}
