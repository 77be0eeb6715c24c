using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Dal.Ef.EntityConfigurations
{
    /// <summary>
    /// Stored user search results, one row a user of one search (RequestHash).
    /// </summary>
    public class LdapUserSearchResultRecordConfiguration : IEntityTypeConfiguration<LdapUserSearchResultRecord>
    {
        public void Configure(EntityTypeBuilder<LdapUserSearchResultRecord> builder)
        {
            builder.ToTable("LdapUserSearchResultRecords");
            builder.HasKey(e => e.Id);
        }
    }
}
