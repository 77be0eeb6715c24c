/*
 * Chooses questions for a practice test, with no history. If QuestionsInTicket is at least the
 * pool size, the whole pool is shuffled. Otherwise questions are drawn round-robin from shuffled
 * groups of the same instruction code, each group itself shuffled. Example: groups A(2) and B(2)
 * with 3 requested yield one question from each group, then one more from the first group.
 */
using Calvanex.Briefing.Domain.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Briefing.Domain.DataServices
{
    public class QuestionSetPrepareBriefingTestGenerator : IRandomPrepareTestGenerator
    {
        /// <summary>
        /// A shared Random locked on every use, because Random is not safe for concurrent use.
        /// </summary>
        protected static Random _rand = new Random();
        protected BriefingTestResult _briefingTestResult;

        public QuestionSetPrepareBriefingTestGenerator(BriefingTestResult briefingTestResult)
        {
            this._briefingTestResult = briefingTestResult;
        }

        public IEnumerable<BriefingQuestion> CreateRandomTest()
        {
            List<BriefingQuestion> questions = new List<BriefingQuestion>();
            int questionsCount = this._briefingTestResult.Briefing.QuestionsInTicket;

            var qsts = GetQuestions();
            if (questionsCount >= qsts.Count())
            {
                questions = qsts.OrderBy(q => { lock (_rand) return _rand.Next(); }).ToList();
            }
            else
            {

                List<Stack<BriefingQuestion>> questionsList = qsts
                    .GroupBy(q => q.InstructionCode)
                    .OrderBy(g => { lock (_rand) return _rand.Next(); })
                    .Select(g => new Stack<BriefingQuestion>(g.OrderBy(q => { lock (_rand) return _rand.Next(); })))
                    .ToList();

                int listsCount = questionsList.Count;

                // The loop ends because this branch runs only when questionsCount is below the
                // pool size, so some group still has questions. Empty groups are skipped without
                // using a slot.
                for (int counter = 0, kCounter = 0; counter < questionsCount; counter++, kCounter++)
                {

                    if (kCounter == listsCount)
                        kCounter = 0;

                    if (questionsList[kCounter].Count == 0)
                    {
                        counter--;
                        continue;
                    }
                    BriefingQuestion instructionQuestion = questionsList[kCounter].Pop();
                    questions.Add(instructionQuestion);
                }
            }

            return questions;
        }

        /// <summary>
        /// Overridable source of the candidate questions; by default, the briefing's own question
        /// list.
        /// </summary>
        protected virtual IEnumerable<BriefingQuestion> GetQuestions()
        {
            return this._briefingTestResult.Briefing.Questions;
        }
    }
}
