using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using JALNOTIX.Core;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    /// <summary>
    /// Finds the predefined personal branches, and finds or creates category sub-branches under
    /// them. Only deletion is inherited; the base reads always throw.
    /// </summary>
    public class OrmLiteContainerBranchRepository
        : OrmLiteDeleteOnlyRepository<ContainerBranch, ContainerBranchDto, int>, IContainerBranchRepository
    {
        private const string SelectExistingSubBranchQuery
            = "SELECT sub.Id " +
              "FROM Branches sub " +
              "INNER JOIN Branches sup ON sup.Id = sub.ParentId " +
              "WHERE sub.Name = @name AND sup.UniqueId = @uniqueId";
        /// <summary>
        /// Finds the direct child of a given parent by its category id. The child's name is not
        /// used.
        /// </summary>
        private const string SelectExistingSubBranchQueryByUsermaterialbranchcategoryid
            = "SELECT sub.Id " +
              "FROM Branches sub " +
              "INNER JOIN Branches sup ON sup.Id = sub.ParentId " +
              "WHERE sub.Usermaterialbranchcategoryid = @usermaterialbranchcategoryid AND sup.Id = @id";

        private IPredefinedCatalogueBranchesProvider _predefinedBranchesProvider;
        private NodeData _nodeData;

        public OrmLiteContainerBranchRepository(NodeData nodeData,
                                                IDbConnectionFactory factory,
                                                IPredefinedCatalogueBranchesProvider predefinedBranchesProvider)
            : base(factory)
        {
            if (nodeData == null)
            {
                throw new ArgumentNullException(nameof(nodeData));
            }
            if (predefinedBranchesProvider == null)
            {
                throw new ArgumentNullException(nameof(predefinedBranchesProvider));
            }
            _nodeData = nodeData;
            _predefinedBranchesProvider = predefinedBranchesProvider;
        }

        #region Method_stubs

        protected override IEnumerable<ContainerBranchDto> SelectAll(IDbConnection db)
        {
            throw new NotSupportedException();
        }

        protected override ContainerBranchDto SelectById(IDbConnection db, int id)
        {
            throw new NotSupportedException();
        }

        protected override ContainerBranch MapEntity(ContainerBranchDto dto)
        {
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// The predefined branch must already exist. SingleOrDefault also throws if more than one
        /// row shares its UniqueId.
        /// </summary>
        public int GetPersonalUploadedSubBranchId()
        {
            using(var db = ConnectionFactory.OpenDbConnection())
            {
                var dto = db.Query<GetBranchIdDto>(
                                    "UniqueId = @uniqueId",
                                    new
                                    {
                                        uniqueId = _predefinedBranchesProvider.PersonalUploadedSubBranch.UniqueId
                                    })
                            .SingleOrDefault();
                if (dto == null)
                {
                    throw new InvalidOperationException(
                        $"{nameof(_predefinedBranchesProvider.PersonalUploadedSubBranch)} doesn't exist in database");
                }
                return dto.Id;
            }
        }

        public int GetPersonalGeneratedSubBranchId()
        {
            using(var db = ConnectionFactory.OpenDbConnection())
            {
                var dto = db.Query<GetBranchIdDto>(
                        "UniqueId = @uniqueId",
                        new
                        {
                            uniqueId = _predefinedBranchesProvider.PersonalGeneratedSubBranch.UniqueId
                        }).SingleOrDefault();
                if (dto == null)
                {
                    throw new InvalidOperationException(
                        $"{nameof(_predefinedBranchesProvider.PersonalGeneratedSubBranch)} doesn't exist in database");
                }
                return dto.Id;
            }
        }

        public int GetNormativeDefaultSubBranchId()
        {
            using(var db = ConnectionFactory.OpenDbConnection())
            {
                var dto = db.Query<GetBranchIdDto>(
                                "UniqueId = @uniqueId",
                                new
                                {
                                    uniqueId = _predefinedBranchesProvider.PersonalNormativeDefaultSubBranch.UniqueId
                                })
                            .SingleOrDefault();
                if (dto == null)
                {
                    throw new InvalidOperationException(
                        $"{nameof(_predefinedBranchesProvider.PersonalNormativeDefaultSubBranch)} doesn't exist in database");
                }
                return dto.Id;
            }
        }

        /// <summary>
        /// Walks categoriesIdsWithNames from last to first and goes down one level per item. Each
        /// item's sub-branch is found or created under the previous one, and the deepest id is
        /// returned. For example, [(7,"A"),(3,"B")] under parent P gives P/B/A and returns the id
        /// of A. With no categories, the parent's own id is returned.
        /// </summary>
        private int GetSubBranchId(string name, ContainerBranch branch, bool treatBranchAsParent,
                                   List<(int id, string name)> categoriesIdsWithNames = null)
        {
            // When treatBranchAsParent is false, sub-branches are placed under the parent of the
            // given branch, so branch.Parent must be set.
            var parentBranchUniqueId = treatBranchAsParent ? branch.UniqueId : branch.Parent.UniqueId;
            using(var db = ConnectionFactory.OpenDbConnection())
            {
                // Lookups and inserts share one transaction, so a failure partway through leaves
                // no partial chain of branches.
                using(var transaction = db.OpenTransaction(IsolationLevel.ReadCommitted))
                {
                    var parentBranchDto = db.Query<GetBranchIdDto>("UniqueId = @uniqueId",
                                                        new
                                                        {
                                                            uniqueId = parentBranchUniqueId
                                                        }).SingleOrDefault();
                    if (parentBranchDto == null)
                    {
                        throw new InvalidOperationException("Branch doesn't exist in database");
                    }
                    var parentId = parentBranchDto.Id;

                    if (categoriesIdsWithNames?.Any() == true)
                    {

                        // Reverse enumerates a buffered copy, so the caller's list keeps its
                        // order.
                        foreach (var item in categoriesIdsWithNames.AsEnumerable().Reverse())
                        {
                            var categoryId = item.id;
                            var subBranchName = item.name;
                            var subBranchDto = db.Query<GetBranchIdDto>(SelectExistingSubBranchQueryByUsermaterialbranchcategoryid,
                                                    new
                                                    {
                                                        usermaterialbranchcategoryid = categoryId,
                                                        id = parentId
                                                    }).SingleOrDefault();
                            if (subBranchDto == null)
                            {
                                // New branches take their catalogue type and origin from the
                                // predefined branch. They are owned by this node and store the
                                // category id that finds them on later calls.
                                db.Insert(new ContainerBranchDto
                                {
                                    UniqueId = Guid.NewGuid(),
                                    CreatorNodeId = _nodeData.Id,
                                    Name = subBranchName,
                                    Order = 0,
                                    CatalogueType = branch.CatalogueType,
                                    Origin = branch.Origin,
                                    Type = BranchType.ContainerBranch,
                                    ParentId = parentId,
                                    CategoryId = categoryId
                                });
                            }
                            // GetLastInsertId is read only when an insert has just run on this
                            // connection.
                            parentId = subBranchDto?.Id ?? (int)db.GetLastInsertId();
                        }
                    }

                    transaction.Commit();
                    return parentId;
                }
            }
        }

        /// <summary>
        /// No categories are passed, so this returns the id of PersonalNormativeBranch itself.
        /// </summary>
        public int GetNormativeSubBranchId(string name)
        {
            return GetSubBranchId(name,
                                  _predefinedBranchesProvider.PersonalNormativeBranch, true);
        }

        public int GetGeneratedSubBranchId(string name, List<(int categoryId, string categoryName)> categoriesIdsWithNames)
        {
            return GetSubBranchId(name, _predefinedBranchesProvider.PersonalGeneratedSubBranch, false,
                                  categoriesIdsWithNames);
        }

        public int GetUploadedSubBranchId(string name, List<(int categoryId, string categoryName)> categoriesIdsWithNames)
        {
            return GetSubBranchId(name, _predefinedBranchesProvider.PersonalUploadedSubBranch, false,
                                  categoriesIdsWithNames);
        }
    }
}
