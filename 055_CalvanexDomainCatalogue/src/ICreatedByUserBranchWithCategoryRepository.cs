using System;
using System.Collections.Generic;
using System.IO;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue
{
    /// <summary>
    /// Courses users upload (with a category) and the tickets generated from them; written from
    /// its implementations in 006 (OrmLiteCreatedByUserBranchRepository and its permission wrapper).
    /// </summary>
    public interface ICreatedByUserBranchWithCategoryRepository :
        IShareableMaterialBranchRepository<CreatedByUserMaterialBranchWithCategory>
    {
        CreateCourseDto Include(Stream source, string categoryName, CoursePackageFormat format);

        void GenerateTickets(int branchId, ITicketOptions options, IDictionary<Guid, double> distribution, TopicDistributionType distributionType);

        Stream OpenSourcesStream(int branchId, out CoursePackageFormat format);

        void UpdateCourse(Stream source, Guid materialId, CoursePackageFormat format, string category);
    }
}
