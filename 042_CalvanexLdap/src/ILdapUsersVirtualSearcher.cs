/*
 * Declares overloads of a search over LDAP users for one auth scheme, each returning a result
 * typed to the entity the caller chooses. The overloads differ by filter: login and name, a set of
 * ids, or all users. Some are paged with skip, take, sorting and a seed, and others are batched.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Ldap
{
    /// <summary>
    /// TEntity must have a parameterless constructor, so implementations can create result entities
    /// themselves.
    /// </summary>
    public interface ILdapUsersVirtualSearcher<TEntity>
        where TEntity : class, new()
    {
        LdapUsersVirtualSearchResult<TEntity> Search(LdapAuthScheme scheme, string schemeFilterKey, string login, string name, bool hideIncorrect, int skip, int take, string sortField, bool sortAsc, string seed);

        LdapUsersVirtualSearchResult<TEntity> Search(LdapAuthScheme scheme, string schemeFilterKey, int skip, int take, string sortField, bool sortAsc, string seed);

        LdapUsersVirtualSearchResult<TEntity> Search(LdapAuthScheme scheme, string schemeFilterKey, ICollection<Guid> ids, int batchSize);

        LdapUsersVirtualSearchResult<TEntity> Search(LdapAuthScheme scheme, string schemeFilterKey, bool hideIncorrect, int batchSize);

        LdapUsersVirtualSearchResult<TEntity> Search(LdapAuthScheme scheme, string schemeFilterKey, string login, string name, bool hideIncorrect, int batchSize);

        LdapUsersVirtualSearchResult<TEntity> Search(LdapAuthScheme scheme, ICollection<Guid> ids, int batchSize);

        LdapUsersVirtualSearchResult<TEntity> Search(LdapAuthScheme scheme, bool hideIncorrect, int batchSize);

        /// <summary>
        /// Unlike the other paged overload, this one takes a raw filter string instead of a scheme
        /// filter key, login or name, and it has no sort arguments.
        /// </summary>
        LdapUsersVirtualSearchResult<TEntity> Search(LdapAuthScheme scheme, string seed, string adFilter, bool hideIncorrect, int skip, int take);
    }
}
