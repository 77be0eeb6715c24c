/*
 * Base repository for user-created material branches, where every read and the activation update
 * are limited to rows of the subclass's BranchType created by the current node. Lists and
 * MapEntity use the short DTO and the ultra-lazy mapping, while GetById reads the long DTO and
 * maps it lazily after closing the connection. Deleting first switches off the branch's activation
 * rows and then removes the branch through the base class. Share sets the global sharing flag and,
 * when sharing, activates the material on other nodes, both in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using JALNOTIX.Core;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
	public abstract class OrmLiteUserMaterialBranchRepository
		<TEntity, TShortDto, TLongDto> :
		OrmLiteDeleteOnlyRepository<TEntity, TShortDto, int>,
		IShareableMaterialBranchRepository<TEntity>
		where TEntity : UserMaterialBranch
		where TShortDto : UserMaterialBranchShortDto, new()
		where TLongDto : TShortDto, new()
	{
		protected abstract BranchType BranchType { get; }

		protected OrmLiteUserMaterialBranchRepository(
			IDbConnectionFactory factory,
			NodeData nodeData)
			: base(factory)
		{
			if (nodeData == null)
				throw new ArgumentNullException("nodeData");

			NodeData = nodeData;
		}

		protected NodeData NodeData { get; private set; }

		protected virtual TLongDto SelectByIdLong(IDbConnection db, int id)
		{
			// Same filter as SelectById but reads the long DTO; SingleOrDefault returns null when
			// no row matches and throws if more than one does.
			return db.Query<TLongDto>(
				"Id = @id AND Type = @type AND UserMaterialBranchCreatorNodeId = @nodeId",
				new { id, type = BranchType.ToString(), nodeId = NodeData.Id })
				.SingleOrDefault();
		}

		protected override IEnumerable<TShortDto> SelectAll(IDbConnection db)
		{
			return db.Query<TShortDto>(
				"Type = @type AND UserMaterialBranchCreatorNodeId = @nodeId",
				new { type = BranchType.ToString(), nodeId = NodeData.Id });
		}

		protected override TShortDto SelectById(IDbConnection db, int id)
		{
			return db.Query<TShortDto>(
				"Id = @id AND Type = @type AND UserMaterialBranchCreatorNodeId = @nodeId",
				new { id, type = BranchType.ToString(), nodeId = NodeData.Id })
				.SingleOrDefault();
		}

		protected virtual void DeleteFromActiveMaterials(IDbConnection db, int id)
		{
			// Activation rows are kept with IsTurnedOn false; only rows for a branch matching the
			// id, type and creator node are touched.
			db.ExecuteSql(
			(@"UPDATE ActiveMaterialsOnNodes SET IsTurnedOn = false WHERE ActiveMaterialsOnNodes.Id IN " +
			@"(SELECT amon.Id FROM ActiveMaterialsOnNodes amon" +
			@" INNER JOIN Branches b ON b.UniqueId = amon.MaterialUniqueId" +
			@" WHERE b.Id = {0} AND b.Type = {1} AND b.UserMaterialBranchCreatorNodeId = {2});")
				.SqlFormat(id, BranchType.ToString(), NodeData.Id));
		}

		protected override void DeleteById(IDbConnection db, int id)
		{
			// Runs before the base delete because the switch-off query joins on the Branches row
			// that the base delete removes.
			DeleteFromActiveMaterials(db, id);
			base.DeleteById(db, id);
		}

		protected abstract TEntity MapEntityLazy(TLongDto dto);
		protected abstract TEntity MapEntityUltraLazy(TShortDto dto);

		protected override TEntity MapEntity(TShortDto dto)
		{
			return MapEntityUltraLazy(dto);
		}

		public override TEntity GetById(int id)
		{
			TLongDto dto;
			using (IDbConnection db = ConnectionFactory.OpenDbConnection())
			{
				// The connection is disposed before mapping, so MapEntityLazy runs without an open
				// connection.
				dto = SelectByIdLong(db, id);
				if (dto == null)
					return null;
			}
			return MapEntityLazy(dto);
		}

		public virtual void Share(TEntity branch, bool shareState)
		{
			using (IDbConnection db = ConnectionFactory.OpenDbConnection())
			using (IDbTransaction transaction = db.OpenTransaction())
			{
				// The update also matches CatalogueType, so it changes nothing when the entity's
				// CatalogueType differs from the stored row.
				db.Update<Schema.Branch>(new { UserMaterialBranchIsSharedGlobally = shareState },
										 b =>
										 b.Id == branch.Id &&
										 b.CatalogueType == branch.CatalogueType &&
										 b.Type == BranchType &&
										 b.UserMaterialBranchCreatorNodeId == NodeData.Id);

				// When sharing, copies the current node's activation row to every node that has no row for this
				// material, with IsTurnedOn set. If the current node has no row, the join is empty
				// and nothing is inserted. Nodes that already have a row, on or off, are left
				// unchanged.
				if (shareState)
				db.ExecuteSql(
					(@"INSERT INTO ActiveMaterialsOnNodes " +
					@"(MaterialUniqueId, ConcreteMaterialId, NodeId, CatalogueType, IsTurnedOn) " +
					@"SELECT {0}, amonSample.ConcreteMaterialId, n.Id, {2}, true " +
					@"FROM Nodes n, ActiveMaterialsOnNodes amonSample " +
					@"WHERE n.Id NOT IN (SELECT NodeId FROM ActiveMaterialsOnNodes WHERE MaterialUniqueId = {0}) " +
					@"AND amonSample.MaterialUniqueId = {0} AND amonSample.NodeId = {1};").SqlFormat(branch.UniqueId, NodeData.Id, MaterialType.Course.ToString()));
				// If either statement throws, Commit is not reached and neither change is
				// committed.
				transaction.Commit();
			}
		}
	}
}
