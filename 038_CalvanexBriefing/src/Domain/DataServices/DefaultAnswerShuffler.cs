/*
 * Reorders or rebuilds a question's answers for display according to the answer type. Choice and
 * hand-written answers are shuffled unless godMode is set, and sorted answers are copied in order.
 * Matched answers keep their left sides in place while the right sides are shuffled among them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Courses;
using JALNOTIX.Core.Extensions;

namespace Calvanex.Briefing.Domain.DataServices
{
    public class DefaultAnswerShuffler : IAnswerShuffler
    {
        private Random _rand;

        public DefaultAnswerShuffler()
        {
            _rand = new Random();
        }

        public IEnumerable<IAnswer> ShuffleAnswers(ICollection<IAnswer> answers, CourseAnswerType type, bool godMode)
        {
            switch (type)
            {
                case CourseAnswerType.Single:
                case CourseAnswerType.Multiple:
                case CourseAnswerType.HandWritten:
                    if (godMode)
                        return answers;
                    else
                        return Shuffle(answers);
                case CourseAnswerType.Sorted:
                    // Sorted answers keep their given order but come back as new Answer objects
                    // with the same number, text and correctness.
                    return answers.Select(a => new Answer {Number = a.Number, GetText = a.GetText, IsCorrect = a.IsCorrect}).ToList();
                case CourseAnswerType.Matched:
                    var leftSides = new Collection<string>();
                    var rightSides = new Collection<string>();
                    // Each text must hold a left and a right side separated by "*###*", since both
                    // parts are indexed below.
                    foreach (var answerVariant in answers.Select(a => a.GetText.Split("*###*", StringSplitOptions.RemoveEmptyEntries)))
                    {
                        leftSides.Add(answerVariant[0]);
                        rightSides.Add(answerVariant[1]);
                    }
                    var shuffleRightSides = Shuffle(rightSides).ToList();
                    if (godMode)
                        return answers;
                    else
                    {
                        // Number is the index into both side lists, so numbers must run from 0 in
                        // enumeration order. "A*###*1" and "B*###*2" with right sides shuffled to
                        // [2, 1] become "A*###*2" and "B*###*1".
                        return
                            answers.Select(
                                a =>
                                    new Answer
                                    {
                                        Number = a.Number,
                                        GetText = string.Format("{0}{1}{2}", leftSides[a.Number], "*###*", shuffleRightSides[a.Number]),
                                        IsCorrect = a.IsCorrect
                                    }).ToList();
                    }
                default:
                    return answers;
            }
        }

        public ICollection<T> Shuffle<T>(ICollection<T> collection)
        {
            // Sorting by random keys returns a new list and leaves the input collection unchanged.
            return collection.OrderBy(e => _rand.Next()).ToList();
        }
    }
}
