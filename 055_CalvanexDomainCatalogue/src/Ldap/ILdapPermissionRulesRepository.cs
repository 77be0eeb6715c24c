using System;
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Nodes;
using Calvanex.Domain.Common;
using Calvanex.Domain.Common.Security;

namespace Calvanex.Domain.Catalogue.Ldap
{
    /// <summary>
    /// Репозиторий разрешений ролей на доступ к группам LDAP
    /// </summary>
    public interface ILdapPermissionRulesRepository : IRepository<LdapPermissionRule, int>
    {
        /// <summary>
        /// Пересечь роли с группами LDAP
        /// </summary>
        /// <param name="currentNodeId">Ид текущей ноды</param>
        /// <param name="groupDns">DN-ы групп</param>
        /// <returns>Пересеченные роли</returns>
        IEnumerable<Role> IntersectWithLdapGroups(Guid currentNodeId, string[] groupDns);

        /// <summary>
        /// Найти разрешения ролей
        /// </summary>
        /// <param name="currentNodeId">Ид текущей ноды</param>
        /// <param name="groupDns">DN-ы групп</param>
        /// <returns>Разрешения ролей</returns>
        IEnumerable<LdapPermissionRule> GetPermissions(Guid currentNodeId, string[] groupDns);
    }
}
