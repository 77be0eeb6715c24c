using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Dal.Ef.EntityConfigurations
{
    /// <summary>
    /// Applied schemes, one row a scheme. The table name is the one the delete SQL in
    /// LdapAuthSchemeRepository names; Scope is stored as its int value, as that SQL compares it.
    /// </summary>
    public class LdapAuthSchemeConfiguration : IEntityTypeConfiguration<LdapAuthScheme>
    {
        public void Configure(EntityTypeBuilder<LdapAuthScheme> builder)
        {
            builder.ToTable("AppliedLdapAuthSchemes");
            builder.HasKey(e => e.Id);
        }
    }
}
