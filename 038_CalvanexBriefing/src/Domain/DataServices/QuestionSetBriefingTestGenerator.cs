/*
 * Chooses questions for a briefing test and rotates through the question pool across runs, using
 * JSON lists of question ids kept in BriefingHistory. LastQuestions accumulates the ids already
 * served in the current cycle. The cycle restarts when the briefing changes or when that list
 * covers the whole pool. If the requested count is at least the pool size, the whole pool is
 * shuffled. Otherwise unseen questions are drawn round-robin from shuffled instruction-code
 * groups, and any shortfall is filled from already served ids. The history object is updated in
 * place and returned in the result.
 */
using Calvanex.Briefing.Domain.Entities;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Calvanex.Briefing.Domain.DataServices
{
    public class QuestionSetBriefingTestGenerator : IRandomBriefingTestGenerator
	{
		/// <summary>
		/// A single Random shared across instances; every call locks on it, because Random is not
		/// safe for concurrent use.
		/// </summary>
		protected static readonly Random _random = new Random();

		protected readonly BriefingTestResult _result;
		protected readonly int _questionsCount;
		protected readonly BriefingHistory _history;
		protected readonly IAttachedMaterialsService _attachedMaterialsService;

		public QuestionSetBriefingTestGenerator(IAttachedMaterialsService attachedMaterialsService, BriefingTestResult result, int questionsCount, BriefingHistory history)
		{
			this._result = result;
			this._questionsCount = questionsCount;
			this._history = history;
			this._attachedMaterialsService = attachedMaterialsService;
		}

		public virtual CreateRandomBriefingTestResult CreateRandomTest()
		{
			// A null or blank history field deserializes to an empty list.
			var lasts = !string.IsNullOrWhiteSpace(this._history.LastQuestions) ? JsonSerializer.DeserializeFromString<List<Guid>>(this._history.LastQuestions) : new List<Guid>();
			var prevs = !string.IsNullOrWhiteSpace(this._history.PreviousQuestions) ? JsonSerializer.DeserializeFromString<List<Guid>>(this._history.PreviousQuestions) : new List<Guid>();

			var result = new CreateRandomBriefingTestResult { History = this._history, Questions = new Collection<BriefingQuestion>() };
			var notIncludeInLastQuestion = new List<Guid>();

            var questAndMat = GetQuestionsAndMaterialsNames();
            var questions = questAndMat.Item1;
            var materials = questAndMat.Item2;

            // When no materials are attached, an empty string is stored.
            result.SerializedMaterialsNames = materials?.Serialize() ?? string.Empty;
	        
			// Итерация закончилась. Начинаем все заново. 
			if (this._result.Briefing.UniqueId != this._history.BriefingUniqueId || lasts.Count >= questions.Count())
			{
				lasts = new List<Guid>(); 
			} 
			// Example: 5 requested from a pool of 4 returns all 4 shuffled, so the result can be
			// smaller than requested.
			if (this._questionsCount >= questions.Count())
			{
				foreach (var q in questions.OrderBy(q => { lock (_random) return _random.Next(); }))
				{
					result.Questions.Add(q);
				}
			}
			else
			{
				// Only questions not served in this cycle are grouped. Both the group order and
				// the order inside each stack are shuffled.
				List<Stack<BriefingQuestion>> questionsList = questions.Where(e => !lasts.Contains(e.Id))
					.GroupBy(q => q.InstructionCode)
					.OrderBy(g => { lock (_random) return _random.Next(); })
					.Select(g => new Stack<BriefingQuestion>(g.OrderBy(q => { lock (_random) return _random.Next(); })))
					.ToList();

				int listsCount = questionsList.Count;
				// Caps the draw at the number of unseen questions, so the loop below always ends.
				int stacksSize = Math.Min(questionsList.Sum(x => x.Count()), this._questionsCount);

				// kCounter cycles through the groups. An empty group is skipped by undoing the
				// counter increment, so it uses no slot. Example: groups A(3) and B(1) with 3
				// requested yield A, B, A.
				for (int counter = 0, kCounter = 0; counter < stacksSize; counter++, kCounter++)
				{
					if (kCounter == listsCount)
						kCounter = 0;

					if (questionsList[kCounter].Count == 0)
					{
						counter--;
						continue;
					}
					BriefingQuestion instructionQuestion = questionsList[kCounter].Pop();
					result.Questions.Add(instructionQuestion);
				}

				// The top-up takes the first ids in LastQuestions order, not random ones, and adds
				// the matching pool questions in pool order. Ids no longer in the pool add
				// nothing.
				if (result.Questions.Count < this._questionsCount)
				{
					var additionalyQuestions = lasts.Take(_questionsCount - result.Questions.Count()).ToList();
					foreach (var q in questions.Where(e => additionalyQuestions.Contains(e.Id)))
					{
						result.Questions.Add(q);
					}
				}
			}

			result.History.LastUpdated = DateTime.Now;
			result.History.BriefingUniqueId = this._result.Briefing.UniqueId;
			// Newly served ids are appended to the cycle list; Union drops duplicates.
			// PreviousQuestions records exactly this run's selection.
			var last = result.Questions.Where(e => !lasts.Contains(e.Id)).Select(e => e.Id).ToList();
			result.History.LastQuestions = JsonSerializer.SerializeToString(lasts.Union(last).Where(a => !notIncludeInLastQuestion.Contains(a)).ToList());
			result.History.PreviousQuestions = JsonSerializer.SerializeToString(result.Questions.Select(e => e.Id).ToList());
			return result;
		}

        /// <summary>
        /// Overridable source of the question pool and its attached materials.
        /// </summary>
        protected virtual Tuple<IEnumerable<BriefingQuestion>, Domain.NotPersisted.AttachedMaterials> GetQuestionsAndMaterialsNames()
        {
            var materials = this._attachedMaterialsService.GetAttachedMaterials(this._result);

            return new Tuple<IEnumerable<BriefingQuestion>, Domain.NotPersisted.AttachedMaterials>(this._result.Briefing.Questions, materials);
        }
    }
}
