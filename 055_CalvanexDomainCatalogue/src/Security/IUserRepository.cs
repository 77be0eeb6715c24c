/*
 * Declares the storage contract for User entities keyed by int, with DateTime as the optimistic
 * lock type. It adds local and cross-node listings, lookup by login, and filtering by roles.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Catalogue.Security
{
    public interface IUserRepository : 
        IOptimisticLockedRepository<User, int, DateTime>,
        IInsertableRepository<User, int>,
        IEntityProvider<User, int>
    {
        IEnumerable<User> GetLocal();

        IEnumerable<User> GetCrossNode();

        User GetByLogin(string login, bool localOnly);

        /// <summary>
        /// Both role filters take a sequence of role name strings.
        /// </summary>
        IEnumerable<User> WhereRoles(IEnumerable<string> roles);

        IEnumerable<User> WhereRolesLocal(IEnumerable<string> roles);
    }
}
