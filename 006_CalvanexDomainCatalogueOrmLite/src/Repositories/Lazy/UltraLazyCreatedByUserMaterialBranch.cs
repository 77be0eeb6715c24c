/*
 * Created-by-user material branch that defers loading its topic distribution until first read. The
 * constructor hands the repositories and insert DTO to the base class, keeps the connection
 * factory and row id, and wraps GetTopicsDistribution in a Lazy; the first TopicsDistribution read
 * opens a connection, loads the distribution columns by id and caches the result.
 */
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using Calvanex.Domain.Common;
using Calvanex.Domain.Common.Nodes;
using ServiceStack.OrmLite;
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy
{
    internal class UltraLazyCreatedByUserMaterialBranch : LazyCreatedByUserMaterialBranchBase<UserMaterialBranchInsertDtoWithCategoryId>
    {
        private IDbConnectionFactory _connectionFactory;
        private int _id;

        private Lazy<IDictionary<Guid, double>> _topicsDistribution;

        public UltraLazyCreatedByUserMaterialBranch(IRepository<Node, Guid> nodeRepository,
            IRepository<ContainerBranch, int> containerBranchRepository, ICourseRepository courseRepository,
            IDbConnectionFactory connectionFactory, UserMaterialBranchInsertDtoWithCategoryId dto, IDirectoryRepository<UserMaterialCategory, int> materialCategoryRepository)
            : base(nodeRepository, containerBranchRepository, courseRepository, dto, materialCategoryRepository)
        {
            // The factory is checked here because the base class never sees it and the deferred
            // load needs it.
            if (connectionFactory == null)
            {
                throw new ArgumentNullException("connectionFactory");
            }
            this._connectionFactory = connectionFactory;
            this._id = dto.Id;
            // Lazy's default mode is thread-safe, so concurrent first reads run the query once.
            this._topicsDistribution = new Lazy<IDictionary<Guid, double>>(this.GetTopicsDistribution);
        }

        private IDictionary<Guid, double> GetTopicsDistribution()
        {
            using (var dbConnection = this._connectionFactory.OpenDbConnection())
            {

                var dto = dbConnection.GetById<CreatedByUserMaterialBranchDistributionDto>(this._id);
                // A missing row or null column yields an empty dictionary, so callers never get
                // null from this path.
                return dto == null || dto.TopicsDistribution == null ? new Dictionary<Guid, double>() : dto.TopicsDistribution;
            }
        }



        public override IDictionary<Guid, double> TopicsDistribution
        {
            get
            {
                return this._topicsDistribution.Value;
            }
            protected set
            {
                // Setting replaces the Lazy with one returning the given value, so later reads
                // skip the database.
                this._topicsDistribution = new Lazy<IDictionary<Guid, double>>(() => value);
            }
        }
    }
}
