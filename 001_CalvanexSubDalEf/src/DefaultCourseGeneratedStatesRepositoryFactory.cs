/*
 * Factory that builds, for each caller, a generated-course-state repository backed by a new
 * context made from shared options. Separate repositories therefore never share a change tracker.
 */
using Microsoft.EntityFrameworkCore;
using Calvanex.Sub.Dal.Ef.Repositories;
using Calvanex.Sub.Domain;
using Calvanex.Sub.Domain.Repositories;

namespace Calvanex.Sub.Dal.Ef;

public class DefaultCourseGeneratedStatesRepositoryFactory : ICourseGeneratedStatesRepositoryFactory
{
    private readonly DbContextOptions<CalvanexSubLocalDbContext> _options;

    public DefaultCourseGeneratedStatesRepositoryFactory(DbContextOptions<CalvanexSubLocalDbContext> options)
    {
        _options = options;
    }

    public ICourseGeneratedStatesRepository Make()
    {
        return new DefaultCourseGeneratedStatesRepository(new CalvanexSubLocalDbContext(_options));
    }
}
