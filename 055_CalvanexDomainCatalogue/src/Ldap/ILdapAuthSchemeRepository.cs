/*
 * Stores LDAP authentication schemes by int id and finds them by id or by name, giving the default
 * when none matches.
 */
using System;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Nodes;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Catalogue.Ldap
{
    public interface ILdapAuthSchemeRepository : IRepository<LdapAuthScheme, int>
    {
        LdapAuthScheme GetByIdOrDefault(int id);
        LdapAuthScheme GetByNameOrDefault(string name);
        /// <summary>
        /// System users and employers each keep their own current scheme per node id, with a
        /// separate getter and setter for each.
        /// </summary>
        LdapAuthScheme GetCurrentForSystemUsers(Guid nodeId);
        LdapAuthScheme GetCurrentForEmployers(Guid nodeId);
        void SetCurrentFromSystemUsers(LdapAuthScheme currentScheme, Guid nodeId);
        void SetCurrentFromEmployers(LdapAuthScheme currentScheme, Guid nodeId);
        void Rename(int id, string name);
    }
}
