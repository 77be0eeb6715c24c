/*
 * Stores normative excerpts for the node given at construction, keyed by integer id. Reads,
 * renames and deletes are filtered by that node's id. Results are LazyNormativeExcerpt objects
 * built from a row's id and name together with the topic repository. Deletion clears an excerpt's
 * topic questions, topic percents and topics, detaches generated branches and then removes the
 * excerpt, all in one transaction. Creation and renaming check for lowercased name clashes before
 * writing. Question removal is handed to an ExcerptTopicQuestionsManager, which shares the same
 * node.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;

	using Calvanex.Core;
	using Calvanex.Courses;

	using Calvanex.Domain.Catalogue.Entities;
	using Calvanex.Domain.Catalogue.Entities.Pseudo;
	using Calvanex.Domain.Catalogue.I18N;
	using Calvanex.Domain.Catalogue.Normatives;
	using Calvanex.Domain.Catalogue.OrmLite.Schema;

	using JALNOTIX.Core;
	using JALNOTIX.Core.Data;
	using JALNOTIX.Core.Logging;

	using ServiceStack.OrmLite;
	using global::Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
	using global::Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy;

	using NormativeExcerpt = Calvanex.Domain.Catalogue.Entities.NormativeExcerpt;


	public class OrmLiteNormativeExcerptRepository : OrmLiteDeleteOnlyRepository<NormativeExcerpt, Schema.NormativeExcerpt, int>, INormativeExcerptRepository
	{
		private const string SelectByTopicIdQuery = @"SELECT e.* FROM NormativeExcerpts e INNER JOIN NormativeExcerptTopics t ON t.ExcerptId = e.Id WHERE t.Id = @topicId AND e.NodeId = @nodeId";
		/// <summary>
		/// Three deletes, where {0} is the excerpt id and {1} the node id: questions, then
		/// percents, then topics. The question and percent subqueries reach the excerpt by joining
		/// through topics, so topics must be deleted last or those subqueries would find nothing.
		/// The constant is internal, so other classes in the assembly can use it.
		/// </summary>
		internal const string DeleteCascadeOfExcerptQuery = @"DELETE FROM NormativeExcerptTopicQuestions WHERE NormativeExcerptTopicQuestions.Id IN (SELECT netq.Id FROM NormativeExcerptTopicQuestions netq INNER JOIN NormativeExcerptTopics net ON netq.NormativeExcerptTopicId = net.Id INNER JOIN NormativeExcerpts ne ON net.ExcerptId = ne.Id WHERE ne.Id = {0} AND ne.NodeId = {1}); DELETE FROM NormativeExcerptTopicPercents WHERE NormativeExcerptTopicPercents.Id IN (SELECT netp.Id FROM NormativeExcerptTopicPercents netp INNER JOIN NormativeExcerptTopics net ON netp.NormativeExcerptTopicId = net.Id INNER JOIN NormativeExcerpts ne ON net.ExcerptId = ne.Id WHERE ne.Id = {0} AND ne.NodeId = {1}); DELETE FROM NormativeExcerptTopics WHERE NormativeExcerptTopics.Id IN (SELECT net.Id FROM NormativeExcerptTopics net INNER JOIN NormativeExcerpts ne ON net.ExcerptId = ne.Id WHERE ne.Id = {0} AND ne.NodeId = {1});";

		private readonly NodeData _node;
		private readonly INormativeExcerptTopicRepository _topicRepository;
		private readonly ExcerptTopicQuestionsManager _topicQuestionsManager;

		public OrmLiteNormativeExcerptRepository(NodeData node, IDbConnectionFactory connectionFactory, INormativeExcerptTopicRepository topicRepository, global::Calvanex.Core.IMaterialRepository<INormativeFacade> materialRepository)
			: base(connectionFactory)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}
			if (topicRepository == null)
			{
				throw new ArgumentNullException("topicRepository");
			}

			if (materialRepository == null)
			{
				throw new ArgumentNullException("materialRepository");
			}

			this._node = node;
			this._topicRepository = topicRepository;
			// Built with the same node as this repository, so question changes apply to that node.
			this._topicQuestionsManager = new ExcerptTopicQuestionsManager(node, materialRepository);
		}

		protected override void DeleteById(IDbConnection db, int id)
		{
			this._log.TryLogOperation(id, RepositoryAction.Delete);
			using (IDbTransaction transaction = db.BeginTransaction(IsolationLevel.ReadCommitted))
			{
			    // Appends two steps to the cascade. First, branches of type
			    // GeneratedFromNormativeMaterialBranch that point at the excerpt get that
			    // reference set to NULL. Then the excerpt row itself is deleted. Params fills {0}
			    // with id and {1} with the node id, so an id from another node matches no rows.
			    db.ExecuteSql((DeleteCascadeOfExcerptQuery + @"UPDATE Branches SET GeneratedFromNormativesUserMaterialBranchExcerptId = NULL WHERE Branches.Id IN (SELECT b.Id FROM Branches b INNER JOIN NormativeExcerpts ne ON b.GeneratedFromNormativesUserMaterialBranchExcerptId = ne.Id WHERE ne.Id = {0} AND ne.NodeId = {1} AND b.Type = 'GeneratedFromNormativeMaterialBranch'); DELETE FROM NormativeExcerpts WHERE Id = {0} AND NodeId = {1};").Params(id, _node.Id));
				transaction.Commit();
			}
		}

		protected override IEnumerable<Schema.NormativeExcerpt> SelectAll(IDbConnection db)
		{
			return db.Select<Schema.NormativeExcerpt>(t => t.NodeId == _node.Id);
		}

		protected override Schema.NormativeExcerpt SelectById(IDbConnection db, int id)
		{
			return db.Select<Schema.NormativeExcerpt>(t => t.NodeId == _node.Id && t.Id == id).FirstOrDefault();
		}

		protected override NormativeExcerpt MapEntity(Schema.NormativeExcerpt dto)
		{
		    // Only Id and Name come from the row; the topic repository is passed in for topic
		    // access.
		    return new LazyNormativeExcerpt(dto.Id, this._topicRepository) {
		        Name = dto.Name
		    };
		}

		/// <summary>
		/// Calls getName inside the transaction, so its name check and the insert share one
		/// transaction. It inserts a row for this node and builds the returned excerpt from the
		/// last insert id, without reading the row back.
		/// </summary>
		private NormativeExcerpt Create(Func<IDbConnection, string> getName)
		{
			using (IDbConnection db = this.ConnectionFactory.OpenDbConnection())
			using (IDbTransaction transaction = db.OpenTransaction(IsolationLevel.ReadCommitted))
			{
				string name = getName(db);
				db.Insert(
					new CreateNormativeExcerptDto
					{
						Name = name, 
						NodeId = _node.Id
					});
				// Read on the same connection as the insert and before Commit; it is narrowed to
				// int for the entity.
				long lastId = db.GetLastInsertId();
				transaction.Commit();
				return MapEntity(new Schema.NormativeExcerpt
				{
					Id = (int)lastId,
					Name = name,
					NodeId = this._node.Id
				});
			}
		}

		public NormativeExcerpt GetByTopicId(int topicId)
		{
			using (IDbConnection db = this.ConnectionFactory.OpenDbConnection())
			{
				Schema.NormativeExcerpt row = db.Query<Schema.NormativeExcerpt>(SelectByTopicIdQuery, new { topicId, nodeId = this._node.Id }).FirstOrDefault();
				return row == null ? null : MapEntity(row);
			}
		}

		public NormativeExcerpt Create()
		{
			return this.Create(db =>
			{
				// Starts at the node's excerpt count plus one and counts up until the formatted
				// name is free. For example, a node with 3 excerpts tries 4, and if that name
				// exists it tries 5.
				long number = db.Count<Schema.NormativeExcerpt>(e => e.NodeId == this._node.Id) + 1;
				// This taken-name check has no NodeId filter, so a name used on any node is
				// skipped.
				while (db.Count<Schema.NormativeExcerpt>(t => t.Name.ToLower() == string.Format(EntityStrings.NormativeExcerptDefaultFormat, number).ToLower()) > 0)
				{
					number++;
				}
				return string.Format(EntityStrings.NormativeExcerptDefaultFormat, number);
			});
		}

		public NormativeExcerpt Create(string excerptName)
		{
			return this.Create(db =>
			{
				// Case-insensitive clash check within this node; a clash throws with the
				// NormativeExcerptAlreadyExists message before anything is inserted.
				if (db.Count<Schema.NormativeExcerpt>(e => e.Name.ToLower() == excerptName.ToLower() && e.NodeId == this._node.Id) > 0)
				{
					throw new InvalidOperationException(string.Format(EntityStrings.NormativeExcerptAlreadyExists, excerptName));
				}
				return excerptName;
			});
		}

		public void Rename(int excerptId, string excerptName)
		{
			this._log.TryLogOperation(excerptId, RepositoryAction.Update);
			using (IDbConnection db = this.ConnectionFactory.OpenDbConnection())
			using (IDbTransaction transaction = db.OpenTransaction(IsolationLevel.ReadCommitted))
			{
				// Excludes the excerpt being renamed, so giving it its own name, even in a
				// different case, passes.
				if (db.Count<Schema.NormativeExcerpt>(e => e.Name.ToLower() == excerptName.ToLower() && e.NodeId == _node.Id && e.Id != excerptId) > 0L)
				{
					throw new InvalidOperationException(string.Format(EntityStrings.NormativeExcerptAlreadyExists, excerptName));
				}
				// UpdateNonDefaults writes only the fields that differ from their defaults, here
				// just Name. The row must match both excerptId and this node, so an id from
				// another node updates nothing.
				db.UpdateNonDefaults(new Schema.NormativeExcerpt
				{
					Name = excerptName
				}, (Schema.NormativeExcerpt e) => e.Id == excerptId && e.NodeId == _node.Id);
				transaction.Commit();
			}
		}

		public IEnumerable<Guid> GetNormativeContainerItemIds(int excerptId, int normativeBranchId)
		{
            using (IDbConnection db = this.ConnectionFactory.OpenDbConnection())
            {
                using (db.BeginTransaction())
                {
                    // Finds the concrete material behind a turned-on normative branch that is
                    // active on this node. QueryScalar yields null when no row matches.
                    var materialId = db.QueryScalar<int?>(
                        @"SELECT m.Id FROM ActiveMaterialsOnNodes amon INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id INNER JOIN Branches b ON b.UniqueId = amon.MaterialUniqueId WHERE amon.NodeId = @nodeId AND amon.CatalogueType = @materialType AND amon.IsTurnedOn = true  AND b.Id = @id ", 
                        new { id = normativeBranchId, nodeId = this._node.Id, materialType = MaterialType.Normative.ToString() });

                    // A null result becomes 0, which the check below treats as not found.
                    int materialIdNotNull = materialId ?? 0;
                    if(materialIdNotNull == 0)
                    {
                        throw new InvalidOperationException("Normative wasn't found");
                    }

                    // The material id found above and excerptId are passed to the provider on this
                    // open connection.
                    return ExcerptAffectedItemsProvider.GetContainerItems(db, materialIdNotNull, excerptId);
                }
            }
		}

		public NormativeQuestionsModifiedInfo RemoveQuestions(int excerptId, ModifyNormativeQuestionsData removeQuestionsData)
		{
		    if (removeQuestionsData == null)
		    {
		        throw new ArgumentNullException(nameof(removeQuestionsData));
		    }

			using (IDbConnection db = this.ConnectionFactory.OpenDbConnection())
			using (IDbTransaction transaction = db.OpenTransaction(IsolationLevel.ReadCommitted))
			{
				// The manager works on this connection inside the transaction; Commit runs only if
				// it returns without throwing.
				NormativeQuestionsModifiedInfo normativeQuestionsModifiedInfo = this._topicQuestionsManager.RemoveQuestions(db, excerptId, removeQuestionsData);
				transaction.Commit();
				return normativeQuestionsModifiedInfo;
			}
		}

		public bool Exists(string name)
		{
			bool result;
			using (IDbConnection db = this.ConnectionFactory.OpenDbConnection())
			{
				// Unlike the checks in Create and Rename, this compares Name with == and no
				// ToLower.
				result = db.Count<Schema.NormativeExcerpt>(e => e.Name == name && e.NodeId == _node.Id) > 0L;
			}
			return result;
		}
	}
}
