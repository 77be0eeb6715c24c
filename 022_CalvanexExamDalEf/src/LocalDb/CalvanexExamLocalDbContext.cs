/*
 * Entity Framework context for the local exam database, applying six entity configurations under
 * one default schema.
 */
using Microsoft.EntityFrameworkCore;
using Calvanex.Exam.Dal.Ef.LocalDb.EntityConfigurations;
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Dal.Ef.LocalDb
{
    public class CalvanexExamLocalDbContext : DbContext
    {
        /// <summary>
        /// Used here as the default schema and by CalvanexExamLocalDbInitializer to check whether
        /// the schema exists, so the two always agree.
        /// </summary>
        public static readonly string SchemaName = "olimpexam";

        public CalvanexExamLocalDbContext(DbContextOptions<CalvanexExamLocalDbContext> options) : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.HasDefaultSchema(SchemaName);

            modelBuilder.ApplyConfiguration(new AttemptConfiguration());
            modelBuilder.ApplyConfiguration(new EmployeeConfiguration());
            modelBuilder.ApplyConfiguration(new TicketQuestionsDumpConfiguration());
            modelBuilder.ApplyConfiguration(new QuestionImagesConfiguration());
            modelBuilder.ApplyConfiguration(new EventConfiguration());
            modelBuilder.ApplyConfiguration(new UnhandledEventConfiguration());
        }
    }
}
