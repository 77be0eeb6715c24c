/*
 * Provides the EF Core context that the repositories here create for each call, bound to the
 * database schema given to its constructor. Model building maps the key-value setting, exam
 * settings and group types, and the nested cache-key factory lets EF hold one model per schema.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Calvanex.Exam.Dal.Ef.CalvanexDb.EntityConfigurations;
using Calvanex.Exam.Domain.Entities;
using Calvanex.Exam.Domain.Repositories;
using Calvanex.Exam.Domain.ValueObjects;

namespace Calvanex.Exam.Dal.Ef.CalvanexDb
{
    /// <summary>
    /// Контекст EF оболочки LMS
    /// </summary>
    public class CalvanexNodeDbContext : DbContext
    {
        private string _calvanexNodeSchema;
        public CalvanexNodeDbContext(DbContextOptions<CalvanexNodeDbContext> options,
            string calvanexNodeSchema) : base(options)
        {
            _calvanexNodeSchema = calvanexNodeSchema;
        }

        /// <summary>
        /// The model holds the node's schema, so EF keeps one model per schema, not one per context
        /// type.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.ReplaceService<IModelCacheKeyFactory, NodeSchemaModelCacheKeyFactory>();
        }

        private class NodeSchemaModelCacheKeyFactory : IModelCacheKeyFactory
        {
            /// <summary>
            /// With schemas "a" and "b" the keys differ, so each gets its own model built by
            /// OnModelCreating, while two contexts on "a" reuse one cached model.
            /// </summary>
            public object Create(DbContext context, bool designTime)
                => (context.GetType(), (context as CalvanexNodeDbContext)?._calvanexNodeSchema, designTime);
        }

        /// <inheritdoc />
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // None of the three mapped tables names a schema of its own, so all of them resolve
            // into this one.
            modelBuilder.HasDefaultSchema(_calvanexNodeSchema);

            modelBuilder.ApplyConfiguration(new KVPartitionConfiguration());
            modelBuilder.ApplyConfiguration(new ExamSettingsConfiguration());
            modelBuilder.ApplyConfiguration(new GroupConfiguration());
        }
    }
}
