/*
 * Persists a course package read from a stream in a given format on an open connection, returning
 * a CreateUserCourseDto. One overload also takes an existing Guid and version. GenerateTickets
 * instead takes a connection factory and builds tickets for a branch from a Guid-to-double
 * distribution and options.
 */
using System;
using System.Data;
using System.IO;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using Calvanex.Domain.Catalogue.Entities;
using System.Collections.Generic;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    public interface ICoursePersister
    {
        CreateUserCourseDto Persist(IDbConnection db, Stream stream, CoursePackageFormat format);
        CreateUserCourseDto Persist(IDbConnection db, Stream stream, CoursePackageFormat format, Guid existingGuid, int version);

        void GenerateTickets(IDbConnectionFactory factory, int branchId, IDictionary<Guid, double> distribution, ITicketOptions options, TopicDistributionType distributionType);
    }
}
