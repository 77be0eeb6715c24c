/*
 * Adds or removes a normative's questions on topics of a normative excerpt. It reads the excerpt's
 * current question-to-topic rows and then issues raw SQL on the connection it is given. The
 * requested questions are the explicit question ids plus the leaf questions of the selected
 * document items, taken from the normative that the material repository loads by file name. Adding
 * skips questions already in the target topic, moves those found in other topics of the same
 * excerpt, and inserts the rest. Removing deletes only questions the excerpt already holds. Both
 * return counts together with the container item ids looked up for the excerpt.
 */
using System;
using Calvanex.Courses.Model;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Calvanex.Core;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using JALNOTIX.Core;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
	/// <summary>
	/// Holds the current node, which scopes deletions, and the repository that loads normative
	/// documents.
	/// </summary>
	internal class ExcerptTopicQuestionsManager
	{
		/// <summary>
		/// Lists one row per question-topic link in the excerpt, limited to links whose concrete
		/// normative is a 'Normative' material with the given MaterialId; a question may appear in
		/// several rows.
		/// </summary>
		private const string GetAllNormativeExcerptQuestions =
			@"SELECT netq.QuestionId, netq.NormativeExcerptTopicId AS TopicId" +
			@" FROM NormativeExcerptTopicQuestions netq" +
			@" INNER JOIN NormativeExcerptTopics net ON netq.NormativeExcerptTopicId = net.Id" +
			@" INNER JOIN Materials m ON m.Id = netq.ConcreteNormativeId" +
			@" WHERE net.ExcerptId = @excerptId AND m.MaterialId = @materialId AND m.MaterialType = 'Normative' ";

		/// <summary>
		/// Placeholders are {0} excerpt id, {1} target topic id and {2} question id; every link of
		/// that question in any topic of the excerpt is reassigned, not just one row.
		/// </summary>
		private const string MoveExcerptQuestionsQueryPattern =
			@"UPDATE NormativeExcerptTopicQuestions SET NormativeExcerptTopicId = {1}" +
			@" WHERE NormativeExcerptTopicQuestions.Id IN (" +
			@"SELECT netq.Id FROM NormativeExcerptTopicQuestions netq" +
			@" INNER JOIN NormativeExcerptTopics net ON netq.NormativeExcerptTopicId = net.Id" +
			@" WHERE QuestionId = '{2}' AND net.ExcerptId = {0});";

		/// <summary>
		/// Placeholders are {0} excerpt id, {1} node id and {2} question id; the join to
		/// NormativeExcerpts limits the delete to an excerpt whose NodeId is the current node.
		/// </summary>
		private const string RemoveSingleQuestionFromExcerptQuery =
			@"DELETE FROM NormativeExcerptTopicQuestions WHERE NormativeExcerptTopicQuestions.Id IN (" +
			@"SELECT netq.Id FROM NormativeExcerptTopicQuestions netq" +
			@" INNER JOIN NormativeExcerptTopics net ON netq.NormativeExcerptTopicId = net.Id" +
			@" INNER JOIN NormativeExcerpts ne ON net.ExcerptId = ne.Id" +
			@" WHERE ne.Id = {0} AND ne.NodeId = {1} AND netq.QuestionId = {2});";

		/// <summary>
		/// Placeholders are {0} topic id, {1} concrete normative id and {2} question id, so the
		/// argument order differs from the column order.
		/// </summary>
		private const string AddQuestionToExcerptQueryPattern =
			@"INSERT INTO NormativeExcerptTopicQuestions" +
			@" (NormativeExcerptTopicId, QuestionId, ConcreteNormativeId)" +
			@" VALUES ({0}, '{2}', {1});";

		private readonly NodeData _nodeData;
		private readonly global::Calvanex.Core.IMaterialRepository<INormativeFacade> _materialRepository;

		public ExcerptTopicQuestionsManager(
			NodeData nodeData,
			global::Calvanex.Core.IMaterialRepository<INormativeFacade> materialRepository)
		{
			if (materialRepository == null)
				throw new ArgumentNullException("materialRepository");
			if (nodeData == null)
				throw new ArgumentNullException("nodeData");

			_materialRepository = materialRepository;
			_nodeData = nodeData;
		}

		/// <summary>
		/// Example: target topic 5 holds A, topic 7 holds B, and the request is A, B, C. A is
		/// dropped as already present, B is moved from 7 to 5 and C is inserted, which gives 1
		/// moved and 1 added.
		/// </summary>
		public NormativeQuestionsModifiedInfo AddQuestions(IDbConnection db, NormativeExcerptTopic topicDto,
			ModifyNormativeQuestionsData addQuestionsData)
		{
			if (addQuestionsData == null) throw new ArgumentNullException("addQuestionsData");

			INormativeFacade facade = _materialRepository.Load(addQuestionsData.Normative.FileName);
			if (facade == null)
				throw new InvalidOperationException("Failed to load normative");
			// Read once and used by both the affected and the move calculations, so both see the
			// state before any statement runs.
			IList<GetNormativeExcerptQuestionsDto> excerptQuestionsDto =
				GetExcerptQuestions(db, topicDto.ExcerptId, addQuestionsData.Normative.MaterialId);

			IList<Guid> affectedQuestions =
				GetAllAffectedQuestions(topicDto.Id, facade, excerptQuestionsDto, addQuestionsData);

			// Except and Intersect yield distinct values, so a question requested twice is moved
			// or inserted once; questionsToDetach is a subset of affectedQuestions, which keeps
			// the added count in CreateResult from going negative.
			IList<Guid> questionsToDetach = GetAllQuestionsToMove(topicDto.Id, excerptQuestionsDto, affectedQuestions);
			// Lazy sequence, evaluated when BuildAddQuestionsQueries enumerates it.
			var actualQuestionsToAdd = affectedQuestions.Except(questionsToDetach);

			BuildMoveQuestionsQueries(topicDto.Id, topicDto.ExcerptId, questionsToDetach, db);
			BuildAddQuestionsQueries(topicDto.Id, addQuestionsData.Normative.Id, actualQuestionsToAdd, db);

			var result = CreateResult(questionsToDetach, affectedQuestions, addQuestionsData.ItemIds);
			// Replaces the item ids that CreateResult stored with the ones read from the database
			// for this normative and excerpt.
			result.ContainerItemIds = ExcerptAffectedItemsProvider.GetContainerItems(db, addQuestionsData.Normative.Id,
				topicDto.ExcerptId);
			return result;
		}

		public NormativeQuestionsModifiedInfo RemoveQuestions(IDbConnection db, int excerptId,
			ModifyNormativeQuestionsData removeQuestionsData)
		{
			if (removeQuestionsData == null) throw new ArgumentNullException("removeQuestionsData");

			INormativeFacade facade = _materialRepository.Load(removeQuestionsData.Normative.FileName);
			if (facade == null)
				throw new InvalidOperationException("Failed to load normative");

			var result = new NormativeQuestionsModifiedInfo();

			// Distinct because a question can be linked to several topics of the excerpt.
			IEnumerable<Guid> excerptQuestions = GetExcerptQuestions(db, excerptId,
				removeQuestionsData.Normative.MaterialId)
				.Select(q => q.QuestionId)
				.Distinct();

			IEnumerable<Guid> questionsToRemove = GetAllOperationQuestions(facade, removeQuestionsData);
			// Only questions the excerpt already holds for this normative are deleted, so unknown
			// ids are ignored and not counted.
			IEnumerable<Guid> validQuestionsToRemove = questionsToRemove.Intersect(excerptQuestions).Distinct();

			// All deletes are concatenated and sent in one ExecuteSql call; the count is one per
			// distinct question, not one per deleted row.
			var queryBuilder = new StringBuilder();
			foreach (var questionToRemove in validQuestionsToRemove)
			{
				queryBuilder.Append(RemoveSingleQuestionFromExcerptQuery.Params(excerptId, _nodeData.Id, questionToRemove));
				result.TotalQuestionsRemoved++;
			}

			// Skips the database call when nothing matched.
			if (queryBuilder.Length > 0)
			{
				db.ExecuteSql(queryBuilder.ToString());
			}

			result.ContainerItemIds = ExcerptAffectedItemsProvider.GetContainerItems(db, removeQuestionsData.Normative.Id,
				excerptId);
			return result;
		}

		/// <summary>
		/// Depth-first: an item with children contributes only its descendants' questions, and its
		/// own Questions are read only when it has no children. Duplicates are kept.
		/// </summary>
		private IEnumerable<Guid> FlattenItemsToQuestions(IEnumerable<NormativeDocumentItem> items)
		{
			foreach (var item in items)
			{
				if (item.Items.Count > 0)
				{
					foreach (var childItemQuestion in FlattenItemsToQuestions(item.Items))
					{
						yield return childItemQuestion;
					}
				}
				else if (item.Questions.Count > 0)
				{
					foreach (var question in item.Questions)
					{
						yield return question.Id;
					}
				}
			}
		}

		private static IList<GetNormativeExcerptQuestionsDto> GetExcerptQuestions(IDbConnection db, int excerptId,
			Guid normativeUniqueId)
		{
			return db
				.Query<GetNormativeExcerptQuestionsDto>(
					GetAllNormativeExcerptQuestions, new { excerptId, materialId = normativeUniqueId });
		}

		private static IEnumerable<Guid> GetCurrentTopicQuestions(int topicId,
			IList<GetNormativeExcerptQuestionsDto> excerptQuestions)
		{
			return excerptQuestions.Where(t => t.TopicId == topicId).Select(q => q.QuestionId);
		}

		/// <summary>
		/// Explicit question ids come first, followed by the leaf questions of each selected item
		/// looked up by id in the loaded normative; the result is lazy and may hold duplicates.
		/// </summary>
		private IEnumerable<Guid> GetAllOperationQuestions(INormativeFacade facade,
			ModifyNormativeQuestionsData addQuestionsData)
		{
			IEnumerable<NormativeDocumentItem> selectedItems = addQuestionsData.ItemIds.Select(facade.Items.GetById);
			IEnumerable<Guid> selectedQuestions = addQuestionsData.QuestionIds;
			return selectedQuestions.Concat(FlattenItemsToQuestions(selectedItems));
		}

		/// <summary>
		/// Requested questions minus those already in the target topic, materialised as a distinct
		/// list.
		/// </summary>
		private IList<Guid> GetAllAffectedQuestions(int topicId, INormativeFacade facade,
			IList<GetNormativeExcerptQuestionsDto> excerptQuestions, ModifyNormativeQuestionsData addQuestionsData)
		{
			/* questions from new include items*/
			IEnumerable<Guid> finalQuestions = GetAllOperationQuestions(facade, addQuestionsData);

			IEnumerable<Guid> currentTopicQuestions = GetCurrentTopicQuestions(topicId, excerptQuestions);

			return finalQuestions.Except(currentTopicQuestions).ToList();
		}

		/// <summary>
		/// Affected questions that the excerpt already links to another topic; these are moved
		/// rather than inserted.
		/// </summary>
		private static IList<Guid> GetAllQuestionsToMove(int topicId,
			IList<GetNormativeExcerptQuestionsDto> excerptQuestions, IList<Guid> affectedQuestions)
		{
			return excerptQuestions.Where(t => t.TopicId != topicId).Select(q => q.QuestionId)
				.Intersect(affectedQuestions).ToList();
		}

		/// <summary>
		/// Runs one UPDATE per question.
		/// </summary>
		private static void BuildMoveQuestionsQueries(int topicId, int excerptId, IList<Guid> questionsToDetach,
			IDbConnection dbConnection)
		{
			foreach (var questionId in questionsToDetach)
			{
				dbConnection.ExecuteSql(
					string.Format(
						MoveExcerptQuestionsQueryPattern, excerptId, topicId, questionId));
			}
		}

		/// <summary>
		/// Runs one INSERT per question, tying it to the target topic and the concrete normative
		/// id.
		/// </summary>
		private static void BuildAddQuestionsQueries(int topicId, int normativeId, IEnumerable<Guid> questionsToAdd, IDbConnection dbConnection)
		{
			foreach (var questionId in questionsToAdd)
			{
				dbConnection.ExecuteSql(
					string.Format(
						AddQuestionToExcerptQueryPattern, topicId, normativeId, questionId));
			}
		}

		/// <summary>
		/// Example: 3 affected and 1 detached gives 1 moved and 2 added.
		/// </summary>
		private static NormativeQuestionsModifiedInfo CreateResult(ICollection<Guid> questionsToDetach, ICollection<Guid> affectedQuestions, ICollection<Guid> items)
		{
			return new NormativeQuestionsModifiedInfo
			{
				TotalQuestionsMoved = questionsToDetach.Count,
				TotalQuestionsAdded = affectedQuestions.Count - questionsToDetach.Count,
				ContainerItemIds = items
			};
		}
	}
}
