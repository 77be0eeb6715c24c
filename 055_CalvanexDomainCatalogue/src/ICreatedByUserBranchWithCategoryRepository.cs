using System;
using System.Collections.Generic;
using System.IO;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue
{
    /// <summary>
    /// The courses users upload into their categories (written from its implementation and the
    /// permission wrapper that hands it on): including a course package, generating its tickets,
    /// reading its sources back and replacing it.
    /// </summary>
    public interface ICreatedByUserBranchWithCategoryRepository : IShareableMaterialBranchRepository<CreatedByUserMaterialBranchWithCategory>
    {
        CreateCourseDto Include(Stream source, string categoryName, CoursePackageFormat format);

        void GenerateTickets(int branchId, ITicketOptions options, IDictionary<Guid, double> distribution, TopicDistributionType distributionType);

        Stream OpenSourcesStream(int branchId, out CoursePackageFormat format);

        void UpdateCourse(Stream source, Guid materialId, CoursePackageFormat format, string category);
    }
}
