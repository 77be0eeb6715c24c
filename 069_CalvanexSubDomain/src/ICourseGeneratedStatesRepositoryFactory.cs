/*
 * Factory contract whose Make returns an ICourseGeneratedStatesRepository.
 */
using Calvanex.Sub.Domain.Repositories;

namespace Calvanex.Sub.Domain;

public interface ICourseGeneratedStatesRepositoryFactory
{
    ICourseGeneratedStatesRepository Make();
}
