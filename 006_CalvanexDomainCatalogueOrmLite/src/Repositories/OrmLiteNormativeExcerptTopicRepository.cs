/*
 * Stores and edits the topics of normative excerpts through OrmLite, limiting reads and deletes to
 * the current node by joining topics to excerpts on NodeId. Reads reuse SelectAllQuery with extra
 * filters appended, and every row becomes a lazy topic that loads its normative only when asked.
 * Creating, renaming and adding questions each run in one ReadCommitted transaction that first
 * confirms the excerpt or topic exists. Topic names are kept unique within an excerpt, ignoring
 * case. Deletes remove questions and percents before the topics themselves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calvanex.Core;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Catalogue.Normatives;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy;
using ServiceStack.OrmLite;
using Calvanex.Domain.Catalogue.I18N;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Logging;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
	public class OrmLiteNormativeExcerptTopicRepository : OrmLiteDeleteOnlyRepository<NormativeExcerptTopic, Schema.NormativeExcerptTopic, int>, INormativeExcerptTopicRepository
	{
		/// <summary>
		/// The join to NormativeExcerpts is the only thing that limits topics to the current node.
		/// Callers append "AND ..." filters, so this query must keep ending in a WHERE clause.
		/// </summary>
		private const string SelectAllQuery = "SELECT t.Id, t.Name, t.ExcerptId FROM NormativeExcerptTopics t INNER JOIN NormativeExcerpts e ON t.ExcerptId = e.Id WHERE e.NodeId = @nodeId";

		private readonly NodeData _node;
		private readonly LazyNormativeProvider<int> _lazyNormativeProvider;
		private readonly ExcerptTopicQuestionsManager _topicQuestionsManager;

		public OrmLiteNormativeExcerptTopicRepository(NodeData nodeData, IDbConnectionFactory connectionFactory, INormativeRepository normativeRepository, global::Calvanex.Core.IMaterialRepository<INormativeFacade> materialRepository)
		: base(connectionFactory)
		{
			if (nodeData == null)
			{
				throw new ArgumentNullException(nameof(nodeData));
			}
			if (normativeRepository == null)
			{
				throw new ArgumentNullException(nameof(normativeRepository));
			}
			if (materialRepository == null)
			{
				throw new ArgumentNullException(nameof(materialRepository));
			}

			_node = nodeData;
			// The manager receives the same node and material repository, and it does the actual
			// question writes for AddQuestions.
			_topicQuestionsManager = new ExcerptTopicQuestionsManager(nodeData, materialRepository);
			// Wrapping GetById lets mapped topics resolve their normative on demand instead of at
			// query time.
			_lazyNormativeProvider = new LazyNormativeProvider<int>(normativeRepository.GetById);
		}

		public IEnumerable<NormativeExcerptTopic> GetByExcerptId(int id)
		{
			using (IDbConnection db = ConnectionFactory.OpenDbConnection())
			{
				// An excerpt id from another node, or one that does not exist, gives an empty
				// list. ToList runs the query before the connection is disposed.
				return db
				.Query<Schema.NormativeExcerptTopic>($"{SelectAllQuery} AND e.Id = @excerptId", new { nodeId = _node.Id, excerptId = id })
				.Select(MapEntity)
				.ToList();
			}
		}

		public NormativeExcerptTopic CreateTopic(int excerptId, string topicName)
		{
			return CreateTopic(excerptId,
				(db) =>
				{
					// Both sides are lowercased, so "Topic A" clashes with "topic a". The throw
					// leaves the outer transaction uncommitted, so nothing is inserted.
					if (db.Count<Schema.NormativeExcerptTopic>(t => t.ExcerptId == excerptId && t.Name.ToLower() == topicName.ToLower()) > 0)
						throw new InvalidOperationException(string.Format(EntityStrings.NormativeExcerptTopicAlreadyExists, topicName));
						
					return topicName;
				});
		}

		public NormativeExcerptTopic CreateTopic(int excerptId)
		{
			return CreateTopic(excerptId,
				(db) =>
				{
					// Numbering starts at the current topic count plus one and moves up while the
					// generated name is taken. For example, with 2 topics, one of which already
					// has the name generated for 3, number goes 3 → 4, and the name for 4 is
					// returned.
					long number = db.Count<Schema.NormativeExcerptTopic>(t => t.ExcerptId == excerptId) + 1;
					while (db.Count<Schema.NormativeExcerptTopic>(t => t.ExcerptId == excerptId && t.Name.ToLower() == string.Format(EntityStrings.NormativeExcerptTopicDefaultFormat, number).ToLower()) > 0) { ++number; }
				
					return string.Format(EntityStrings.NormativeExcerptTopicDefaultFormat, number);
				});
		}

		public void Rename(int topicId, string topicName)
		{
			Log.TryLogOperation(_log, topicId, RepositoryAction.Update);
			using (IDbConnection db = ConnectionFactory.OpenDbConnection())
			using (IDbTransaction transaction = db.OpenTransaction(IsolationLevel.ReadCommitted))
			{
				// SelectById is node-scoped, so a topic from another node is reported as not
				// found.
				var updatingSchema = SelectById(db, topicId);
				if (updatingSchema == null)
				{
					throw new InvalidOperationException($"Topic #{topicId} wasn't found");
				}

				var excerptId = updatingSchema.ExcerptId;

				// Excluding the topic's own id lets a topic be renamed to a different casing of
				// its current name.
				if (db.Count<Schema.NormativeExcerptTopic>(t => t.Name.ToLower() == topicName.ToLower() && t.ExcerptId == excerptId && t.Id != topicId) > 0)
					throw new InvalidOperationException(string.Format(EntityStrings.NormativeExcerptTopicAlreadyExists, topicName));
				
				// UpdateNonDefaults writes only the non-default fields of the new object, so Name
				// changes while ExcerptId and Id are left untouched.
				db.UpdateNonDefaults(new Schema.NormativeExcerptTopic { Name = topicName }, t => t.Id == topicId);

				transaction.Commit();
			}
		}

		public NormativeQuestionsModifiedInfo AddQuestions(int topicId, ModifyNormativeQuestionsData addQuestionsData)
		{
			if (addQuestionsData == null)
			{
				throw new ArgumentNullException(nameof(addQuestionsData));
			}

			using (IDbConnection db = ConnectionFactory.OpenDbConnection())
			using (IDbTransaction transaction = db.OpenTransaction(IsolationLevel.ReadCommitted))
			{
				var addingSchema = SelectById(db, topicId);
				if (addingSchema == null)
					throw new InvalidOperationException($"Topic #{topicId} wasn't found");

				// The topic lookup and the manager's writes share one connection and transaction,
				// so the added questions commit together or not at all.
				var questionsModifiedInfo = _topicQuestionsManager.AddQuestions(db, addingSchema, addQuestionsData);

				transaction.Commit();
				return questionsModifiedInfo;
			}
		}
		/// <summary>
		/// Children go first: questions and percents that point at the topic are deleted before the
		/// topic row. Every subquery joins to NormativeExcerpts on NodeId, so an id from another
		/// node deletes nothing. Params places id into {0} and the node id into {1}.
		/// </summary>
		protected override void DeleteById(IDbConnection db, int id)
		{
			Log.TryLogOperation(_log, id, RepositoryAction.Delete);
			using (IDbTransaction transaction = db.BeginTransaction(IsolationLevel.ReadCommitted))
			{
				db.ExecuteSql(@"
				DELETE FROM NormativeExcerptTopicQuestions
				WHERE NormativeExcerptTopicQuestions.Id IN (SELECT netq.Id
							FROM NormativeExcerptTopicQuestions netq
							INNER JOIN NormativeExcerptTopics net ON netq.NormativeExcerptTopicId = net.Id
							INNER JOIN NormativeExcerpts ne ON net.ExcerptId = ne.Id
							WHERE net.Id = {0} AND ne.NodeId = {1});

				DELETE FROM NormativeExcerptTopicPercents
				WHERE NormativeExcerptTopicPercents.Id IN (SELECT netp.Id
							FROM NormativeExcerptTopicPercents netp
							INNER JOIN NormativeExcerptTopics net ON netp.NormativeExcerptTopicId = net.Id
							INNER JOIN NormativeExcerpts ne ON net.ExcerptId = ne.Id
							WHERE net.Id = {0} AND ne.NodeId = {1});

				DELETE FROM NormativeExcerptTopics 
				WHERE NormativeExcerptTopics.Id IN (SELECT net.Id
							FROM NormativeExcerptTopics net
							INNER JOIN NormativeExcerpts ne ON net.ExcerptId = ne.Id
							WHERE net.Id = {0} AND ne.NodeId = {1});".Params(id, _node.Id));

				transaction.Commit();
			}
		}

		/// <summary>
		/// This is the same three-step cascade as DeleteById, but keyed by excerpt id, so all of
		/// that excerpt's topics go. The excerpt row itself stays.
		/// </summary>
		public void DeleteByExcerptId(int id)
		{
			using (IDbConnection db = ConnectionFactory.OpenDbConnection())
			using (IDbTransaction transaction = db.OpenTransaction(IsolationLevel.ReadCommitted))
			{
				db.ExecuteSql(@"
				DELETE FROM NormativeExcerptTopicQuestions
				WHERE NormativeExcerptTopicQuestions.Id IN (SELECT netq.Id
							FROM NormativeExcerptTopicQuestions netq
							INNER JOIN NormativeExcerptTopics net ON netq.NormativeExcerptTopicId = net.Id
							INNER JOIN NormativeExcerpts ne ON net.ExcerptId = ne.Id
							WHERE ne.Id = {0} AND ne.NodeId = {1});

				DELETE FROM NormativeExcerptTopicPercents
				WHERE NormativeExcerptTopicPercents.Id IN (SELECT netp.Id
							FROM NormativeExcerptTopicPercents netp
							INNER JOIN NormativeExcerptTopics net ON netp.NormativeExcerptTopicId = net.Id
							INNER JOIN NormativeExcerpts ne ON net.ExcerptId = ne.Id
							WHERE ne.Id = {0} AND ne.NodeId = {1});

				DELETE FROM NormativeExcerptTopics 
				WHERE NormativeExcerptTopics.Id IN (SELECT net.Id
							FROM NormativeExcerptTopics net
							INNER JOIN NormativeExcerpts ne ON net.ExcerptId = ne.Id
							WHERE ne.Id = {0} AND ne.NodeId = {1});".Params(id, _node.Id));

				transaction.Commit();
			}
		}

		protected override NormativeExcerptTopic MapEntity(Schema.NormativeExcerptTopic dto)
		{
			// Only Id and Name reach the entity; the row's ExcerptId is not copied here.
			return new LazyNormativeExcerptTopic(ConnectionFactory, _lazyNormativeProvider, dto.Id) { Name = dto.Name };
		}

		protected override IEnumerable<Schema.NormativeExcerptTopic> SelectAll(IDbConnection db)
		{
			return db.Query<Schema.NormativeExcerptTopic>(SelectAllQuery, new { nodeId = _node.Id });
		}

		protected override Schema.NormativeExcerptTopic SelectById(IDbConnection db, int id)
		{
			// FirstOrDefault yields null for a missing or foreign-node topic, and Rename and
			// AddQuestions check for that null.
			return db.Query<Schema.NormativeExcerptTopic>($"{SelectAllQuery} AND t.Id = @topicId", new { nodeId = _node.Id, topicId = id }).FirstOrDefault();
		}

		/// <summary>
		/// Shared path for both public CreateTopic overloads. getName runs inside the same
		/// transaction as the insert, so the uniqueness check and the insert use one connection.
		/// </summary>
		private NormativeExcerptTopic CreateTopic(int excerptId, Func<IDbConnection, string> getName)
		{
			using (IDbConnection db = ConnectionFactory.OpenDbConnection())
			using (IDbTransaction transaction = db.OpenTransaction(IsolationLevel.ReadCommitted))
			{
				// The excerpt must exist within the current node; otherwise no topic is created.
				if (db.QueryScalar<int>("SELECT Count(*) FROM normativeexcerpts where Id = @excerptId AND NodeId = @nodeId", new { excerptId, nodeId = _node.Id }) == 0)
				{
					throw new InvalidOperationException("Excerpt doesn't exist");
				}
				
				var name = getName(db);

				db.Insert(new CreateNormativeExcerptTopicDto { ExcerptId = excerptId, Name = name });
				// GetLastInsertId is read on the same connection right after the insert, then cast
				// from long to int below.
				var id = db.GetLastInsertId();

				transaction.Commit();
				// The entity is built from the values just written rather than read back from the
				// table.
				return MapEntity(new Schema.NormativeExcerptTopic { Id = (int)id, ExcerptId = excerptId, Name = name });
			}
		}
	}
}
