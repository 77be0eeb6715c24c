/*
 * Builds a random briefing test: questions are grouped by instruction code, gathered per theme
 * through the theme's instruction codes, and drawn per theme in proportion to the theme's percent.
 * The draw prefers questions absent from the history's last-questions list and then those absent
 * from the previous ticket, and tops up from every briefing question if the quotas fall short. The
 * supplied history object is updated in place with the new rotation state and returned inside the
 * result, so the caller's history instance changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Calvanex.Briefing.Briefings;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;
using ServiceStack.Text;

namespace Calvanex.Briefing.Domain.DataServices
{
    /// <summary>
    /// Генератор тестов, вопросы отбираются по листам инструкций, привязанным к темам
    /// </summary>
    public class ByThemesBriefingTestGenerator : IRandomBriefingTestGenerator
    {
        /// <summary>
        /// Shared by every instance; used both to shuffle candidates and to shuffle the final
        /// ticket.
        /// </summary>
        private static readonly Random _random = new Random();
        
        /// <summary>
        /// Source of the briefing (its questions and themes) and the key used to look up attached
        /// materials.
        /// </summary>
        private readonly BriefingTestResult _result;

        private readonly int _questionsCount;

        private readonly BriefingHistory _history;

        private readonly IAttachedMaterialsService _attachedMaterialsService;

        public ByThemesBriefingTestGenerator(IAttachedMaterialsService attachedMaterialsService, BriefingTestResult result, int questionsCount, BriefingHistory history)
        {
            _result = result;
            _questionsCount = questionsCount;
            _history = history;
            _attachedMaterialsService = attachedMaterialsService;
        }

        public CreateRandomBriefingTestResult CreateRandomTest()
        {
            // Both history lists are stored as JSON arrays of question ids; a blank value means no
            // history and yields an empty list.
            var lastQuestions = !string.IsNullOrWhiteSpace(_history.LastQuestions) ? JsonSerializer.DeserializeFromString<List<Guid>>(_history.LastQuestions) : new List<Guid>();
            var previousQuestions = !string.IsNullOrWhiteSpace(_history.PreviousQuestions) ? JsonSerializer.DeserializeFromString<List<Guid>>(_history.PreviousQuestions) : new List<Guid>();
            var result = new CreateRandomBriefingTestResult
            {
                History = _history,
                Questions = new Collection<BriefingQuestion>()
            };
            // Ids taken as the last fresh questions of an exhausted theme; they are excluded from
            // the saved last-questions list so that theme's rotation starts over.
            var notIncludeInLastQuestion = new List<Guid>();
            var attachedMaterials = _attachedMaterialsService.GetAttachedMaterials(_result);
            // Keyed by question id so a question reached through several themes or steps is
            // counted once.
            var resultQuestionDictionary = new Dictionary<Guid, BriefingQuestion>();
            var questionThemeDictionary = new Dictionary<BriefingTheme, List<BriefingQuestion>>();
            //Создаем словарь вопросов по кодам инструкций
            var questionsByInstructionCodes = _result.Briefing.Questions.GroupBy(e => e.InstructionCode)
                         .ToDictionary(k => k.Key, g => g.ToList());
            //Получаем вопросы из листов инструкций, приаттаченных к теме
            foreach (var briefingTheme in _result.Briefing.Themes)
            {
                // Guards against a theme appearing twice in the briefing's theme collection.
                if (!questionThemeDictionary.ContainsKey(briefingTheme))
                {
                    questionThemeDictionary.Add(briefingTheme, new List<BriefingQuestion>());
                }
                // Instruction codes with no questions are skipped, so a theme may end up with an
                // empty list.
                foreach (var instructionCode in briefingTheme.InstructionsCodes.Where(ic => questionsByInstructionCodes.Keys.Contains(ic)))
                {
                    
                    questionThemeDictionary[briefingTheme].AddRange(questionsByInstructionCodes[instructionCode]);
                }
            }




            //There are no enough questions for this ticket generation, must to take all we've got
            if (_questionsCount >= questionThemeDictionary.Values.SelectMany(b => b).Select(b => b.Id).Distinct().Count())
            {
                // Duplicates are possible because one question can be reached through several
                // themes; the id check keeps the first occurrence.
                foreach (var question in questionThemeDictionary.Values.SelectMany(e => e).OrderBy(q => _random.Next()))
                {
                    if (!resultQuestionDictionary.ContainsKey(question.Id))
                        resultQuestionDictionary.Add(question.Id, question);
                }
            }
            else
            {
                var iterativeQuestionsInTicket = _questionsCount;

                // Quotas are computed once from the full requested count, because the dictionary
                // is built before the loop runs. Example: 10 requested, theme A 50% with 3
                // questions gives min(5, 3) = 3, theme B 50% with 20 gives 5. Zero quotas are
                // dropped and themes with smaller quotas are served first.
                foreach (var questionTheme in questionThemeDictionary.Where(e => e.Value.Count > 0)
                                                                   .ToDictionary(e => e.Key,
                                                                                    e =>
                                                                                    new
                                                                                    {
                                                                                        Percent = (int)Math.Min(Math.Ceiling(iterativeQuestionsInTicket * e.Key.Percent / 100.0), e.Value.Count),
                                                                                        Questions = e.Value
                                                                                    }).Where(e => e.Value.Percent != 0)
                                                                                    .OrderBy(e => e.Value.Percent))
                {
                    // Берём столько вопросов, сколько требуется по процентам. Правда, если в теме недостаточно вопросов, то берём все, что есть
                    var cpercent = Math.Min(questionTheme.Value.Percent, iterativeQuestionsInTicket);
                    // Ordering on booleans puts false first: unused-last questions first, then
                    // ones missing from the previous ticket, then random.
                    var questionsList = questionTheme.Value.Questions.Where(a => ! resultQuestionDictionary.ContainsKey(a.Id)).OrderBy(a => lastQuestions.Contains(a.Id)).ThenBy(a => previousQuestions.Contains(a.Id)).ThenBy(x => _random.Next()).ToList();
                    // Counts the fresh candidates, those not in the last-questions list.
                    var availableQuestionsCount = questionsList.Count(a => !lastQuestions.Contains(a.Id));
                    // The theme's fresh questions cannot cover its quota: the theme's ids are
                    // cleared from the last-questions list, all fresh ones are taken, and the rest
                    // comes from already used ones. Example: quota 3, 1 fresh gives 1 fresh plus 2
                    // used.
                    if (cpercent >= availableQuestionsCount)
                    {
                        lastQuestions = lastQuestions.Where(a => !questionTheme.Value.Questions.Select(b => b.Id).Contains(a)).ToList();
                        
                        foreach (var briefingQuestion in questionsList.Take(availableQuestionsCount))
                        {
                            resultQuestionDictionary.Add(briefingQuestion.Id, briefingQuestion);
                            notIncludeInLastQuestion.Add(briefingQuestion.Id);
                        }
                        questionsList.RemoveRange(0, availableQuestionsCount);
                        var lastQuestionList = questionsList.Take(cpercent - availableQuestionsCount);
                        foreach (var briefingQuestion in lastQuestionList)
                        {
                            resultQuestionDictionary.Add(briefingQuestion.Id, briefingQuestion);
                        }
                        questionsList.RemoveRange(0, lastQuestionList.Count());
                  
                    }
                    else
                    {
                        foreach (var briefingQuestion in questionsList.Take(cpercent))
                        {
                            resultQuestionDictionary.Add(briefingQuestion.Id, briefingQuestion);
                        }

                        questionsList.RemoveRange(0, cpercent);
                    }
                    
                    // Capping by the remaining count keeps the total from exceeding the requested
                    // number.
                    iterativeQuestionsInTicket -= cpercent;

                    if (iterativeQuestionsInTicket <= 0)
                        break;
                }

                // Reached when quotas sum below the request, as in the example above (3 + 5 = 8 of
                // 10).
                if (resultQuestionDictionary.Values.Count < _questionsCount)
                {
                    // Draws from every briefing question, not only themed ones, preferring those
                    // not in the last-questions list. This branch runs only when distinct themed
                    // questions exceed the request, and they all belong to the briefing, so the
                    // index stays within the array.
                    var notUsed = _result.Briefing.Questions
                                 .Where(e => !resultQuestionDictionary.Keys.Contains(e.Id))
                                 .OrderBy(a => lastQuestions.Contains(a.Id)).ToArray();
                    var i = 0;
                    while (resultQuestionDictionary.Values.Count < _questionsCount)
                    {
                        var q = notUsed[i];
                        if (!resultQuestionDictionary.ContainsKey(q.Id))
                            resultQuestionDictionary.Add(q.Id, q);
                        i++;
                    }
                }
            }

            // Final shuffle so the ticket order does not reveal theme grouping.
            result.Questions = resultQuestionDictionary.Values.OrderBy(q => _random.Next()).ToList();
            result.History.LastUpdated = DateTime.Now;
            result.History.BriefingUniqueId = _result.Briefing.UniqueId;
            var lastQuestionsFromLast = result.Questions.Where(e => !lastQuestions.Contains(e.Id)).Select(e => e.Id).ToList();
            // The set union adds this ticket's new ids to the rotation list. Ids from exhausted
            // themes are then removed, so the rotation for such a theme restarts after this
            // ticket.
            result.History.LastQuestions = JsonSerializer.SerializeToString(lastQuestions.Union(lastQuestionsFromLast).Where(a => !notIncludeInLastQuestion.Contains(a)).ToList());
            // The whole ticket becomes the previous-ticket list, used as the secondary ordering
            // key next time.
            result.History.PreviousQuestions = JsonSerializer.SerializeToString(result.Questions.Select(e => e.Id).ToList());

            // The attached materials fetched at the start are serialized into the result alongside
            // the questions.
            result.SerializedMaterialsNames = attachedMaterials.Serialize();
            return result;
        }
    }
}
