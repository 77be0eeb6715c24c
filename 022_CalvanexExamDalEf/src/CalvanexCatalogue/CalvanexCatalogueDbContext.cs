/*
 * Entity Framework context for the catalogue database: mapped tables default to the
 * CalvanexCatalogue schema, and Course is the one entity configured, through CourseConfiguration.
 */
using Microsoft.EntityFrameworkCore;
using Calvanex.Exam.Dal.Ef.CalvanexCatalogue.EntityConfigurations;
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Dal.Ef.CalvanexCatalogue
{
    public class CalvanexCatalogueDbContext : DbContext
    {
        public CalvanexCatalogueDbContext(DbContextOptions<CalvanexCatalogueDbContext> options) : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.HasDefaultSchema("CalvanexCatalogue");

            modelBuilder.ApplyConfiguration(new CourseConfiguration());
        }
    }
}
