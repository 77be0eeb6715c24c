using System.Collections.Generic;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.Repositories
{
    /// <summary>
    /// Loads the profiles of the profile list (all, or those named) with their courses, and says
    /// which were ignored and why.
    /// </summary>
    public interface IProfileLoader
    {
        (IEnumerable<Profile> Profiles, IEnumerable<ProfileCourse> ProfileCourses,
            IEnumerable<string> IgnoredAsNotContentCourses, IEnumerable<string> IgnoredAsProfileAlreadyExists)
            Load(IEnumerable<string> profileNames = null);
    }
}
