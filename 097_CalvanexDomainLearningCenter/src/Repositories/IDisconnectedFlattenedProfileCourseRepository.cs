using System.Collections.Generic;
using Calvanex.Domain.LearningCenter.Views;

namespace Calvanex.Domain.LearningCenter.Repositories
{
    /// <summary>
    /// The materials of the given profiles, read flat (profile id, material id).
    /// </summary>
    public interface IDisconnectedFlattenedProfileCourseRepository
    {
        ICollection<FlattenedProfileCourse> GetAll(IReadOnlyCollection<int> profileIds);
    }
}
