/*
 * Reads, saves and deletes the LDAP auth scheme stored for a scope and node id. Lookups and saves
 * go through the EF set and the shared context. Deletion skips change tracking and sends a
 * parameterised SQL DELETE on the context's connection.
 */
using Microsoft.EntityFrameworkCore;

using Calvanex.Auth.Domain.Ldap.Entities;
using Calvanex.Auth.Domain.Ldap.Repositories;

namespace Calvanex.Auth.Dal.Ef.Repositories
{
    public class LdapAuthSchemeRepository : ILdapAuthSchemeRepository
    {
        private readonly CalvanexAuthLocalDbContext _dbContext;
        private readonly DbSet<LdapAuthScheme> _ldapAuthSchemeSet;

        public LdapAuthSchemeRepository(CalvanexAuthLocalDbContext dbContext)
        {
            _dbContext = dbContext;
            _ldapAuthSchemeSet = dbContext.Set<LdapAuthScheme>();
        }

        public Task<LdapAuthScheme> GetAsync(CalvanexScope scope, Guid calvanexNodeId)
        {
            // Both enums are cast to int so that the filter compares numeric values.
            // FirstOrDefaultAsync yields null when no row matches.
            return _ldapAuthSchemeSet.FirstOrDefaultAsync(e => (int)e.Scope == (int)scope && e.CalvanexNodeId == calvanexNodeId);
        }

        public async Task SaveAsync(LdapAuthScheme scheme)
        {
            // IsNew chooses between insert and update. A new scheme gets CreatedBy stamped with
            // local time and is added. An existing one gets LastUpdated stamped and is marked
            // modified.
            if (scheme.IsNew)
            {
                scheme.CreatedBy = DateTime.Now;
                await _ldapAuthSchemeSet.AddAsync(scheme);
            }
            else
            {
                scheme.LastUpdated = DateTime.Now;
                _ldapAuthSchemeSet.Update(scheme);
            }

            // Changes reach the database only here, and this call also flushes any other pending
            // changes on the shared context.
            await _dbContext.SaveChangesAsync();
        }

        public async Task RemoveAsync(CalvanexScope scope, Guid calvanexNodeId)
        {
            await _dbContext.Database.OpenConnectionAsync();
            var command = _dbContext.Database.GetDbConnection().CreateCommand();
            try
            {
                // Schema and table names are written into the SQL text rather than taken from the
                // model, so renaming either one means changing this string too. Scope is sent as
                // its int value.
                command.CommandText = @"DELETE FROM olimpauth.""AppliedLdapAuthSchemes"" WHERE ""Scope"" = @scope AND ""CalvanexNodeId"" = @calvanexNodeId;";

                var scopeParameter = command.CreateParameter();
                scopeParameter.ParameterName = "@scope";
                scopeParameter.Value = (int)scope;
                command.Parameters.Add(scopeParameter);

                var nodeIdParameter = command.CreateParameter();
                nodeIdParameter.ParameterName = "@calvanexNodeId";
                nodeIdParameter.Value = calvanexNodeId;
                command.Parameters.Add(nodeIdParameter);

                await command.ExecuteNonQueryAsync();
            }
            finally
            {
                if (command != null)
                {
                    await command.DisposeAsync();
                }
            }
        }
    }
}
