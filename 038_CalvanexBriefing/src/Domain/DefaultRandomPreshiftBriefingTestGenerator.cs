/*
 * Picks random questions for a pre-shift briefing test while rotating through the question pool.
 * The history stores the Ids already asked, and these are avoided until the pool runs out or the
 * briefing's UniqueId changes. The history is updated in place and returned with the chosen
 * questions and the serialized names of attached materials.
 */
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;
using Calvanex.Briefing.Domain.Repositories;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Calvanex.Briefing.Domain
{
    public class DefaultRandomPreshiftBriefingTestGenerator : IRandomBriefingTestGenerator
    {
        private readonly BriefingTestResult _result;
        private readonly int _questionsCount;
        private readonly BriefingHistory _history;
        private readonly IAttachedMaterialsService _attachedMaterialsService;

        public DefaultRandomPreshiftBriefingTestGenerator(IAttachedMaterialsService attachedMaterialsService, BriefingTestResult result, int questionsCount, BriefingHistory history)
        {
            _result = result;
            _questionsCount = questionsCount;
            _history = history;
            _attachedMaterialsService = attachedMaterialsService;
        }

        /// <summary>
        ///     Создает результат с набором случайных вопросов теста для использования на странице выполнения.
        /// </summary>
        public CreateRandomBriefingTestResult CreateRandomTest()
        {
            var random = new RNGCryptoServiceProvider();
            var lastQuestions = !string.IsNullOrWhiteSpace(_history.LastQuestions)
                ? JsonSerializer.DeserializeFromString<List<Guid>>(_history.LastQuestions)
                : new List<Guid>();
            // Если брифинги не одинаковые (т.е. изменили вопросы, напр.), тогда заново подбираем вопросы для прокрутки
            if (_result.Briefing.UniqueId != _history.BriefingUniqueId || lastQuestions.Count >= _result.Briefing.Questions.Count)
            {
                lastQuestions = new List<Guid>();
            }
            var questions = _result.Briefing.Questions
                .Where(e => !lastQuestions.Contains(e.Id))
                .OrderBy((q) => Next(random))
                .Take(_questionsCount)
                .ToList();
            random.Dispose();
            _history.LastUpdated = DateTime.Now;
            _history.BriefingUniqueId = _result.Briefing.UniqueId;
            _history.LastQuestions = JsonSerializer.SerializeToString(lastQuestions.Union(questions.Select((e) => e.Id)).ToList());
            if (questions.Count < _questionsCount)
            {
                // Top-up questions are the earliest Ids in the previous history, not a random
                // choice, and they are added in the briefing's question order.
                var additionalQuestions = lastQuestions.Take(_questionsCount - questions.Count).ToList();
                questions.AddRange(_result.Briefing.Questions.Where(e => additionalQuestions.Contains(e.Id)));
            }
            var materials = _attachedMaterialsService.GetAttachedMaterials(_result, null, null);
            return new CreateRandomBriefingTestResult
            {
                History = _history,
                Questions = questions,
                SerializedMaterialsNames = materials.Serialize()
            };
        }

        /// <summary>
        /// Turns 8 random bytes into a double that serves only as a sort key, so its size and sign
        /// do not matter.
        /// </summary>
        private static double Next(RandomNumberGenerator random)
        {
            var rnd = new byte[8];
            random.GetBytes(rnd);
            return BitConverter.ToDouble(rnd, 0);
        }
    }
}
