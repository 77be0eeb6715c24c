/*
 * Extends the shareable branch repository for user material branches with content operations.
 * These are: adding a course package from a stream into a category, replacing an existing course's
 * content, generating tickets from a weighted topic distribution, and reopening a branch's source
 * stream with its package format.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Catalogue
{
    public interface ICreatableByUserMaterialBranchRepository<T> : IShareableMaterialBranchRepository<T>
        where T : UserMaterialBranch
    {
        CreateCourseDto Include(Stream source, string categoryName, CoursePackageFormat format);

        void UpdateCourse(Stream source, System.Guid materialId, CoursePackageFormat format, string category);

        void GenerateTickets(int branchId, ITicketOptions options, IDictionary<System.Guid, double> distribution, TopicDistributionType distributionType);
        Stream OpenSourcesStream(int branchId, out CoursePackageFormat format);
    }
}
