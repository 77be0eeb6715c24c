/*
 * Reads course branches from the Branches table and turns each row into a LazyCourseBranch.
 * SelectById and SelectAll use the same filter: the row must not be a container branch and its
 * catalogue type must be Course. MapEntity gives every entity the course and container branch
 * repositories this provider was built with.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy;
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    public class OrmLiteCourseBranchProvider : OrmLiteEntityProvider<MaterialBranch, Branch, int>, ICourseBranchProvider
    {
        /// <summary>
        /// Both repositories are required by the constructor. Each LazyCourseBranch made in
        /// MapEntity receives them, so they must be set before any mapping happens.
        /// </summary>
        private IContainerBranchRepository _containerBranchRepository;
        private ICourseRepository _courseRepository;

        public OrmLiteCourseBranchProvider(IDbConnectionFactory connectionFactory, IContainerBranchRepository containerBranchRepository,
            ICourseRepository courseRepository) : base(connectionFactory)
        {
            if (containerBranchRepository == null)
                throw new ArgumentNullException(nameof(containerBranchRepository));
            if (courseRepository == null)
                throw new ArgumentNullException(nameof(courseRepository));
            _containerBranchRepository = containerBranchRepository;
            _courseRepository = courseRepository;
        }

        protected override Branch SelectById(IDbConnection db, int id)
        {
            // FirstOrDefault gives null when the id is missing, belongs to a container branch, or
            // has a catalogue type other than Course.
            return db.Select<Branch>(b => b.Id == id && b.Type != BranchType.ContainerBranch && b.CatalogueType == MaterialType.Course).FirstOrDefault();
        }

        protected override IEnumerable<Branch> SelectAll(IDbConnection db)
        {
            // This is the SelectById filter without the id condition. Container branches and
            // branches from other catalogue types never appear in the result.
            return db.Select<Branch>(b => b.Type != BranchType.ContainerBranch && b.CatalogueType == MaterialType.Course);
        }

        protected override MaterialBranch MapEntity(Branch dto)
        {
            return new LazyCourseBranch(dto, _courseRepository, _containerBranchRepository);
        }
    }
}
