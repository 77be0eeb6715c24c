/*
 * Lets an exam assessor grade a stored attempt. The attempt's saved test results are loaded from
 * the repository and turned into one AnswerAttempt per result, keyed by the course question. These
 * go to the assessor together with the attempt's ticket id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Core;

namespace Calvanex.Domain.LearningCenter.Entities
{
    public static class ExamAssessorExtensions
    {
		private static IEnumerable<Courses.Exam.AnswerAttempt> GetAnswerAttempts(Calvanex.Domain.LearningCenter.Interfaces.IAttempt attempt)
		{
			// The id is copied to a local so the query captures a plain int rather than the
			// attempt object.
			int attemptId = attempt.Id;
			var results = JALNOTIX.Core.Data.Repository.Of<TestResult>().Where(t => t.Attempt.Id == attemptId);
			var answerAttempts = new List<Courses.Exam.AnswerAttempt>();
			foreach (var r in results)
			{
				Courses.CourseQuestion question = attempt.Material.Questions.GetById(r.QuestionId);
				// A question left unanswered, or answered with no selected answer, still goes in
				// with an empty array, so the assessor receives a record for every stored result.
				if (r.Answered && r.Answers.Count > 0)
				{
					var answers = new Int32[r.Answers.Count];
					int answerIndex = 0;
					foreach (var answer in r.Answers)
					{
						// Each stored answer id is matched to the course question's answer with
						// that id; the ids are kept in their stored order.
						var courseAnswer = question.Answers.FirstOrDefault(an => an.Id == answer.AnswerId);
						answers[answerIndex++] = courseAnswer.Id;
					}
					answerAttempts.Add(new Courses.Exam.AnswerAttempt(question.Id, answers));
				}
				else
				{
					answerAttempts.Add(new Courses.Exam.AnswerAttempt(question.Id, new int[0]));
				}
			}
			return answerAttempts;
		}

        /// <summary>
        /// Проверить результаты экзамена.
        /// </summary>
        /// <param name="assessor">Проверятель результатов экзамена.</param>
        /// <param name="attempt">Попытка сдачи экзамена.</param>
        /// <param name="errorsCount">Возвращает кол-во ошибок.</param>
        /// <returns>Результат проверки экзамена.</returns>
        public static Boolean Assess(this Calvanex.Courses.Exam.IExamAssessor assessor, Calvanex.Domain.LearningCenter.Interfaces.IAttempt attempt, out int errorsCount)
        {
			// The verdict and errorsCount both come from the assessor.
			return assessor.Assess(attempt.TicketId, GetAnswerAttempts(attempt), out errorsCount);
        }

    }
}
