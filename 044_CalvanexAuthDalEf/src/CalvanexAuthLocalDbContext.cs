/*
 * Entity Framework Core context for the local auth store. It places its mapped entities in one
 * default schema and takes their mappings from two configuration classes.
 */
using Microsoft.EntityFrameworkCore;
using Calvanex.Auth.Dal.Ef.EntityConfigurations;
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Dal.Ef
{
    public class CalvanexAuthLocalDbContext : DbContext
    {
        /// <summary>
        /// The initializer also reads this constant and looks the schema up by this name.
        /// </summary>
        public const string SchemaName = "olimpauth";

        public CalvanexAuthLocalDbContext(DbContextOptions<CalvanexAuthLocalDbContext> options)
            : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.HasDefaultSchema(SchemaName);

            modelBuilder.ApplyConfiguration(new LdapAuthSchemeConfiguration());
            modelBuilder.ApplyConfiguration(new LdapUserSearchResultRecordConfiguration());
        }
    }
}
