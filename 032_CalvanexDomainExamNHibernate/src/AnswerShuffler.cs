/*
 * Reorders a question's answers for display according to the answer type and two flags, leaving
 * the order itself to the injected IShuffler. Matched answers are split into left and right
 * halves, only the right halves are shuffled, and the pairs are rebuilt. Multiple-choice answers
 * are shuffled unless godMode is set, and other types are shuffled only when shuffleAll is set.
 */
using Calvanex.Domain.Common.Content;
using Calvanex.Domain.Common.Questions;
using JALNOTIX.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Calvanex.Domain.Exam.NHibernate
{
    public class AnswerShuffler<TIAnswerImplementation> : IAnswerShuffler where TIAnswerImplementation : IAnswer, new()
    {
        private readonly IShuffler _shuffler;

        public AnswerShuffler(IShuffler shuffler)
        {
            _shuffler = shuffler;
        }

        public ICollection<IAnswer> Shuffle(ICollection<IAnswer> answers, CourseAnswerType answerType, Boolean shuffleAll, Boolean godMode)
        {
            // Left halves keep their places, so the pairings break: "A*###*1","B*###*2" may become
            // "A*###*2","B*###*1". A text without the separator makes answer[1] throw.
            if (answerType == CourseAnswerType.Matched && !godMode)
            {
                var leftSides = new Collection<string>();
                var rightSides = new Collection<string>();

                foreach (var answer in answers.Select(a => a.Text.Split(new[] { "*###*" })))
                {
                    leftSides.Add(answer[0]);
                    rightSides.Add(answer[1]);
                }

                var shuffleRightSides = _shuffler.Shuffle(rightSides).ToList();

                // The rebuilt answers are new instances that carry only Text and take no other
                // property from the originals.
                answers = Enumerable.Range(0, answers.Count)
                    .Select<int, IAnswer>(i => new TIAnswerImplementation { Text = leftSides[i] + "*###*" + shuffleRightSides[i] }).ToList();
            }
            else if (answerType == CourseAnswerType.Multiple)
            {
                if (!godMode)
                {
                    answers = _shuffler.Shuffle(answers).ToList();
                }
            }           
            else if (shuffleAll)
            {
                answers = _shuffler.Shuffle(answers).ToList();
            }

            // When no branch applies, the collection passed in is returned as is.
            return answers;
        }
    }
}
