/*
 * Randomises the order of a question's answers for display. For matched questions, each answer
 * text is split on a "*###*" separator, and only the right-hand sides are shuffled while the
 * left-hand sides keep their places. Sorted questions, or any question when shuffleAll is set,
 * have the whole array reordered. godMode turns off the matched and sorted shuffles but not
 * shuffleAll.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Domain.Implementations
{
    public class AnswerShuffler : IAnswerShuffler
    {
        private Random _rand;

        public AnswerShuffler()
        {
            _rand = new Random();
        }

        public CourseQuestionAnswer[] Shuffle(CourseQuestionAnswer[] answers, CourseAnswerType answerType, bool shuffleAll, bool godMode)
        {
            // Every matched answer text must contain the separator; if one does not, sides[1]
            // throws.
            if (answerType == CourseAnswerType.Matched && !godMode)
            {
                var leftSides = new Collection<string>();
                var rightSides = new Collection<string>();
                foreach (var sides in answers.Select(a => a.Text.Split("*###*")))
                {
                    leftSides.Add(sides[0]);
                    rightSides.Add(sides[1]);
                }

                var shuffleRightSides = Shuffle(rightSides).ToList();

                // Creates new answer objects that set only Text, so other properties take their
                // defaults.
                answers = Enumerable.Range(0, answers.Length).Select((a, i) => new CourseQuestionAnswer { Text = leftSides[i] + "*###*" + shuffleRightSides[i] }).ToArray();
            }
            else if (shuffleAll || answerType == CourseAnswerType.Sorted && !godMode)
            {
                answers = Shuffle(answers).ToArray();
            }


            return answers;
        }

        private ICollection<T> Shuffle<T>(ICollection<T> collection)
        {
            // Orders by a random key for each element, giving a new list and leaving the input
            // unchanged.
            return collection.OrderBy(e => _rand.Next()).ToList();
        }
    }
}
