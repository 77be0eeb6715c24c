/*
 * Loads employees from a stream into a given profile and group.
 */
using System.IO;

namespace Calvanex.Domain.LearningCenter.Services
{
    using Calvanex.Domain.LearningCenter.Entities;

    public interface IEmployeeBulkLoader
    {
        void Load(Stream source, Profile targetProfile, Group targetGroup);
    }
}
