using Calvanex.Domain.Exam.ProfileResults;
using Calvanex.Domain.LearningCenter.NotPersisted;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories
{
    /// <summary>
    /// The employees' profiles not passed by the given date, as profiles to finish.
    /// </summary>
    public interface IDisconnectedEmployeeNotPassedProfilesPartitionRepository
        : IReadOnlyDisconnectedEntityRepositoryWithParams<MonitoringFinishProfile, FlattenedProfileResultFilterWithSpecificDate>
    {
    }
}
