/*
 * Reads catalogue branch rows through OrmLite and re-links a node's user-category branches to
 * their parents. GetBranch and GetBranchByQuery run SQL supplied by the caller and return the
 * first row, or null when nothing matches. ChangeUserCategoryParent loads the node's categories
 * into a dictionary and finds the edited category's branch. It then walks up the parent chain with
 * CreateBranchIfNotExist, inserting missing container branches and writing each parent's branch id
 * into its child's Order column. Every write in that walk uses one connection and one transaction,
 * committed only at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using ServiceStack.OrmLite;
using ContainerBranchDto = Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto.ContainerBranchDto;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
	public class BranchService : IBranchService
	{
		private readonly IDbConnectionFactory _connectionFactory;

		public BranchService(IDbConnectionFactory connectionFactory)
		{
			_connectionFactory = connectionFactory;

		}

		public MaterialBranchDto GetBranch<T>(string query, Guid nodeId, IEnumerable<T> values)
		{
			using ( var db = _connectionFactory.OpenDbConnection() )
			{
				using ( var tx = db.OpenTransaction() )
				{
					// SqlInValues expands the values into a comma-separated IN list, so the query
					// is expected to hold its own IN placeholder after the node id.
					return db.Select<MaterialBranchDto>(query, nodeId, new SqlInValues(values)).FirstOrDefault();
				}
			}
		}

		public BranchShortDto GetBranchByQuery(string query, Dictionary<string, object> paramsList)
		{
			using (var db = _connectionFactory.OpenDbConnection())
			{
				using (var tx = db.OpenTransaction())
				{
					return db.Query<BranchShortDto>(query,  paramsList).FirstOrDefault();
				}
			}
		}

		public void ChangeUserCategoryParent(int categoryId, Guid nodeId)
		{
			using ( var db = _connectionFactory.OpenDbConnection() )
			{
				using ( var transaction = db.OpenTransaction() )
				{
					var categoriesDictionary = db
						.Select<UserMaterialCategory>(CatalogueQueryParts.SelectUserMaterialCategories, nodeId)
						.ToDictionary(c => c.Id, c => c);

					// Throws KeyNotFoundException when categoryId is not among the node's
					// categories, and nothing has been written at that point.
					var category = categoriesDictionary[categoryId];

					var branchForEdditedCategory = db.Query<BranchShortDto>(
						CatalogueQueryParts.BranchesByUserCategoryOnNode,
						new Dictionary<string, object>()
						{
							{"nodeId", nodeId},
							{"categoryName", category.Name},
							{"categoryId", categoryId}
						}).FirstOrDefault();

					// When the edited category has no branch, nothing is updated, but the empty
					// transaction is still committed.
					if ( branchForEdditedCategory != null )
					{
						if ( !category.ParentId.HasValue )
						{
							db.Update<UserMaterialBranchInsertDtoWithCategoryId>(
								new
								{
									Order = 1,
									LastModified = DateTime.Now
								},
								b => b.Id == branchForEdditedCategory.Id);
						}
						else
						{
							// Example: category 5 with parent 3, where 3 is a root. Branch 40
							// belongs to 5 and 3 has no branch, so a container branch is inserted
							// (say id 41). Branch 40 gets Order 41, and branch 41 gets Order 1.
							CreateBranchIfNotExist(categoriesDictionary, categoriesDictionary[categoryId].ParentId.Value,
								nodeId,
								branchForEdditedCategory.Id, db);
						}
					}

					transaction.Commit();
				}
			}
		}

		private void CreateBranchIfNotExist(Dictionary<int, UserMaterialCategory> allCategoriesDictionary, int currentId, Guid nodeId, int childId, IDbConnection db)
		{
			var branch = db.Query<BranchShortDto>(
				CatalogueQueryParts.BranchesByUserCategoryOnNode,
				new Dictionary<string, object>()
				{
					{"nodeId", nodeId},
					{"categoryName", allCategoriesDictionary[currentId].Name},
					{"categoryId", allCategoriesDictionary[currentId].Id}
				}).FirstOrDefault();

			// Zero is only a placeholder; the insert below replaces it when no branch exists yet.
			var idForUpdate = branch != null ? branch.Id : 0;

			if (branch == null)
			{
				db.Insert(new ContainerBranchDto()
				{
					UniqueId = Guid.NewGuid(),
					CreatorNodeId = nodeId,
					Name = allCategoriesDictionary[currentId].Name,
					Order = 0,
					CatalogueType = MaterialType.Course,
					Origin = CourseSource.Personal,
					Type = BranchType.ContainerBranch,
					CategoryId = currentId
				});
				// GetLastInsertId returns a long, so the cast to int assumes the new branch id
				// fits in Int32.
				idForUpdate = (int)db.GetLastInsertId();
			}
			db.Update<UserMaterialBranchInsertDtoWithCategoryId>(
				new
				{
					Order = idForUpdate,
					LastModified = DateTime.Now
				},
				b => b.Id == childId);


			// Recursion ends at a category with no ParentId, and that category's branch is then
			// marked with Order 1.
			if ( allCategoriesDictionary[currentId].ParentId.HasValue )
			{
				CreateBranchIfNotExist(allCategoriesDictionary, allCategoriesDictionary[currentId].ParentId.Value, nodeId, idForUpdate, db);
			}
			else
			{
				db.Update<UserMaterialBranchInsertDtoWithCategoryId>(
					new
					{
						Order = 1,
						LastModified = DateTime.Now
					},
					b => b.Id == idForUpdate);
			}
		}
	}
}
