/*
 * Defines the EF Core model for the supervisor database. It applies the table and column mappings
 * for the process and key-value partition entities, then rewrites every table, column, key,
 * foreign-key and index name in the model to lower case. Lowercase names match how PostgreSQL
 * folds unquoted identifiers, so hand-written SQL can refer to them without quotes.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Calvanex.Supervisor.EfDal.EntityConfigurations;
using Calvanex.Supervisor.Domain.Entities;

namespace Calvanex.Supervisor.EfDal
{
    public class CalvanexContext : DbContext
    {
        public CalvanexContext(DbContextOptions<CalvanexContext> options) : base(options)
        { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.ApplyConfiguration(new CalvanexProcessConfiguration());
            modelBuilder.ApplyConfiguration(new KVPartitionConfiguration());

            // Must run after the ApplyConfiguration calls so the names they set are lowered too;
            // for example, table "Nodes" becomes "nodes" and column "LocalNodeQuota" becomes
            // "localnodequota".
            FixLowerCaseNames(modelBuilder);
        }

        private void FixLowerCaseNames(ModelBuilder modelBuilder)
        {
            foreach (var entity in modelBuilder.Model.GetEntityTypes())
            {
                ConvertToLower(entity);

                foreach (var property in entity.GetProperties())
                    ConvertToLower(property);

                foreach (var key in entity.GetKeys())
                    ConvertToLower(key);

                foreach (var relationship in entity.GetForeignKeys())
                    ConvertToLower(relationship);

                foreach (var index in entity.GetIndexes())
                    ConvertToLower(index);
            }
        }

        /// <summary>
        /// Dispatches on the metadata kind and writes back the lowered name; FixLowerCaseNames only
        /// passes the five handled kinds, so the default branch throws for anything else.
        /// </summary>
        private static void ConvertToLower(object entity)
        {
            switch (entity)
            {
                case IMutableEntityType table:
                    table.SetTableName(table.GetTableName().ToLower());
                    break;

                case IMutableProperty column:
                    column.SetColumnName(column.GetColumnName().ToLower());
                    break;

                case IMutableKey key:
                    key.SetName(key.GetName().ToLower());
                    break;

                case IMutableForeignKey relationship:
                    relationship.SetConstraintName(relationship.GetConstraintName().ToLower());
                    break;

                case IMutableIndex index:
                    index.SetDatabaseName(index.GetDatabaseName().ToLower());
                    break;

                default:
                    throw new System.NotImplementedException("Unexpected type was provided to snake case converter");
            };
        }
    }
}
