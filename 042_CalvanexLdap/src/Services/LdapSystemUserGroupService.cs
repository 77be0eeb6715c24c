namespace Calvanex.Ldap.Services
{
    using Calvanex.Domain.Catalogue.Entities;
    using Calvanex.Domain.Catalogue.Ldap;
    using Calvanex.Domain.Catalogue.Security;
    using Calvanex.Domain.LearningCenter.Entities;
    using Calvanex.Ldap.Auth;
    using JALNOTIX.Core.Data;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>Сервис для получения данных системного пользователя LDAP</summary>
    public class LdapSystemUserGroupService : ILdapSystemUserGroupService
    {
        /// <summary>Репозиторий прав LDAP-схем</summary>
        private readonly ILdapPermissionRulesRepository _ldapPermissionRulesRepository;

        /// <summary>Репозиторий пользователей</summary>
        private readonly IUserRepository _userRepository;

        /// <summary>Провайдер групп пользователей LDAP-схем администрирования</summary>
        private readonly ILdapAdminScopeUserGroupsProvider _ldapAdminScopeUserGroupsProvider;

        /// <summary>
        /// Used only to read the ids of active groups.
        /// </summary>
        private readonly IRepository<Group, int> _groups;

        /// <summary>Конструектор по умолчанию, используемый IoC при разрешении зависимостей</summary>
        /// <param name="ldapPermissionRulesRepository">Репозиторий прав LDAP-схем</param>
        /// <param name="userRepository">Репозиторий пользователей</param>
        /// <param name="ldapAdminScopeUserGroupsProvider">Провайдер групп пользователей LDAP-схем администрирования</param>
        public LdapSystemUserGroupService(
            ILdapPermissionRulesRepository ldapPermissionRulesRepository,
            IUserRepository userRepository,
            ILdapAdminScopeUserGroupsProvider ldapAdminScopeUserGroupsProvider,
            IRepository<Group, int> groupRepository)
        {
            this._ldapPermissionRulesRepository = ldapPermissionRulesRepository;
            this._userRepository = userRepository;
            this._ldapAdminScopeUserGroupsProvider = ldapAdminScopeUserGroupsProvider;
            _groups = groupRepository;
        }

        /// <summary>Проверяет является ли пользователь системным пользователем, который был создан с помощью выбранной LDAP-схемы</summary>
        /// <param name="login">Логин проверяемого пользователя</param>
        /// <returns>Истину, если пользователь является системным пользователем, который был создан с помощью выбранной LDAP-схемы и ложь в обратном случае</returns>
        public bool IsValidLdapSystemUserWithCurrentScheme(string login)
        {
            // With no scheme set for system users, no login qualifies.
            if (LdapScheme.CurrentSchemeForSystemUsers == null)
                return false;

            // The login is valid exactly when the repository returns a user for it.
            var systemUserWithCurrentLdapScheme = _userRepository.GetByLogin(login, true);

            return systemUserWithCurrentLdapScheme != null;
        }

        /// <summary>Получает список групп пользователей, которыми мжет управлять пользователь</summary>
        /// <param name="nodeId">Узел, в котором проверять права</param>
        /// <param name="login">Логин пользователя</param>
        /// <returns>Список групп пользователей, которыми мжет управлять пользователь</returns>
        public ICollection<int> GetUserGroups(Guid nodeId, string login)
        {
            var accessUserGroupNames = this._ldapAdminScopeUserGroupsProvider.FetchUserGroups(login);
            // Rules for the node are taken only for the directory groups of this login.
            var rules = this._ldapPermissionRulesRepository.GetPermissions(nodeId, accessUserGroupNames);
            var accessLevelGroupRepository = Repository.Of<AccessLevelGroup>();
            var result = new HashSet<int>();

            foreach (var rule in rules)
            {
                // Each access level named by a rule contributes all of its groups. The set drops
                // repeats.
                foreach (var accessLevelGroup in accessLevelGroupRepository.Where(e => e.AccessLevelId == rule.AccessLevel.Id))
                {
                    result.Add(accessLevelGroup.Group.Id);
                }
            }

            // Null is returned both when no group was found and when the found set equals the
            // set of active groups. The result does not tell these cases apart.
            if (result.Count == 0)
                return null;

            // The found ids are compared with the ids of all active groups as sets.
            var activeIds = _groups.Where(g => g.IsActive).Select(g => g.Id).ToList();

            if (result.SetEquals(activeIds))
                return null;

            return result.ToList();
        }
    }
}
