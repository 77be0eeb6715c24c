/*
 * Builds a shuffled test ticket from a briefing's questions, reaching questions through the
 * instruction codes that each theme lists. CreateRandomTest first maps each theme to its
 * questions. If the ticket size covers every distinct question, it returns them all. Otherwise it
 * fills the ticket in two passes: first each theme's percentage quota, then a round-robin top-up
 * of one question per theme. All random ordering comes from one Random shared by every instance.
 */
using Calvanex.Briefing.Briefings;
using Calvanex.Briefing.Domain.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Briefing.Domain.DataServices
{
    public class ByThemesPrepareTestGenerator : IRandomPrepareTestGenerator
    {
        /// <summary>
        /// Static, so it is shared across instances; each constructor call replaces it with a fresh
        /// Random.
        /// </summary>
        static Random _rand;
        Entities.Briefing _briefing;

        public ByThemesPrepareTestGenerator(Entities.Briefing briefing)
        {
            _rand = new Random();
            _briefing = briefing;
        }

        public virtual IEnumerable<BriefingQuestion> CreateRandomTest()
        {
            var ticket = new List<BriefingQuestion>();
            var questionsInTicket = _briefing.QuestionsInTicket;
            var themesQuestionsDictionary = new Dictionary<BriefingTheme, List<BriefingQuestion>>();
            
            //Group questions by instruction codes 
            var questionsByInstructionCodes = _briefing.Questions.GroupBy(e => e.InstructionCode)
                .ToDictionary(k => k.Key, g => g.ToList());

            // Group questions by Themes
            foreach (var theme in _briefing.Themes)
            {
                if (!themesQuestionsDictionary.ContainsKey(theme))
                    themesQuestionsDictionary.Add(theme, new List<BriefingQuestion>());

                // Codes with no matching question are skipped, so the indexer on the next line
                // never misses a key.
                foreach (var ic in theme.InstructionsCodes.Where(ic => questionsByInstructionCodes.Keys.Contains(ic)))
                {
                    themesQuestionsDictionary[theme].AddRange(questionsByInstructionCodes[ic]);
                }
            }

            // A question reachable from several themes is counted once, and this count decides
            // whether quotas are needed at all.
            var distinctQuestions = themesQuestionsDictionary.Values.SelectMany(e => e).Distinct().ToList();

            // Add all questions to ticket if questionsInTicket equals or greater than number by questions in briefing
            if (questionsInTicket >= distinctQuestions.Count)
            {
                ticket = distinctQuestions.OrderBy(q => _rand.Next()).ToList();
                return ticket;
            }
            
            // Choose all questions in percentage from themes.
            var themesQuestions =
                themesQuestionsDictionary.Where(e => e.Value.Count > 0)
                .ToDictionary(e => e.Key, e =>
                        new
                        {
                            Percent = (int)Math.Min(Math.Ceiling(questionsInTicket * e.Key.Percent / 100.0), e.Value.Count),
                            Questions = e.Value.OrderBy(x => _rand.Next()).ToList()
                        });

                // A theme's quota is ceil(questionsInTicket * Percent / 100) capped at its
                // question count, so 10 questions at 25 percent give ceil(2.5) = 3. Themes run
                // from the smallest quota up, and themes whose quota rounds to zero are left to
                // the top-up pass.
                foreach (var theme in themesQuestions.OrderBy(e => e.Value.Percent).Where(e => e.Value.Percent != 0))
                {
                    // Questions already taken through an overlapping theme are dropped, so the
                    // ticket never holds one twice.
                    theme.Value.Questions.RemoveAll(q => ticket.Contains(q));
                    var countQO = Math.Min(Math.Min(theme.Value.Percent, questionsInTicket), theme.Value.Questions.Count);
                    ticket.AddRange(theme.Value.Questions.Take(countQO));
                    theme.Value.Questions.RemoveRange(0, countQO);
                    questionsInTicket -= countQO;

                    if (questionsInTicket <= 0)
                        break;
                }

            // if questionsInTicket more than zero, and previous steps fail - add random questions to ticket
            while (questionsInTicket > 0)
            {
                // Each round takes the first remaining question of every theme that still has any,
                // until the requested count is reached.
                foreach (var theme in themesQuestions.Where(e => e.Value.Questions.Count > 0))
                {
                    theme.Value.Questions.RemoveAll(q => ticket.Contains(q));
                    if (theme.Value.Questions.Count == 0)
                        continue;
                    ticket.Add(theme.Value.Questions.First());
                    theme.Value.Questions.RemoveAt(0);
                    questionsInTicket--;

                    if (questionsInTicket <= 0)
                        break;
                }
            }

            // Reshuffled so the ticket order does not follow theme order.
            ticket = ticket.OrderBy(q => _rand.Next()).ToList();
            return ticket;
        }
    }
}
