/*
 * Decides whether a submitted answer to a test question is correct for the given answer type.
 * Choice-based types compare answer numbers with the question's correct answer numbers. Text-based
 * types compare trimmed, lower-cased strings, and both sides go through the same markup cleanup.
 * Unknown types always fail.
 */
using System;
using System.Linq;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;
using Calvanex.Courses;
using JALNOTIX.Core.Extensions;

namespace Calvanex.Briefing.Domain.DataServices
{
	public class AnswersChecker : IAnswersChecker
	{
		/// <summary>
		/// Code point of the non-breaking space, which is turned into a plain space during cleanup.
		/// </summary>
		internal const int nbspCode = 160;

		public bool Check(TestQuestion question, int[] answers, string[] content, CourseAnswerType type)
		{
			switch (type)
			{
				case CourseAnswerType.Single:
				case CourseAnswerType.Multiple:
				case CourseAnswerType.Sorted:
					// Sorted keeps the submitted order, while the others are sorted first. With
					// correct numbers 1 and 3, [3,1] passes for Multiple but fails for Sorted. An
					// extra or repeated number fails because the lengths differ.
					var givenAnswersNumbers = type == CourseAnswerType.Sorted ? answers : answers.OrderBy(a => a).ToArray();
					return question.Answers.Where(a => a.IsCorrect).OrderBy(a => a.Number).ToArray().Select(a => a.Number).SequenceEqual(givenAnswersNumbers);
				case CourseAnswerType.Matched:
				case CourseAnswerType.HandWritten:
					var givenContent = content.Select(a => RemoveHtmlDefaultMarkupForHandWrittenAnswer(a.Trim().ToLower())).ToArray();
					var correctAnswers = GetCorrectAnswers(question);

					if (type != CourseAnswerType.HandWritten)
					{
						// Matched passes only when every correct text appears among the given
						// texts. Extra given texts do not cause a failure.
						return correctAnswers.Count(ca => givenContent.Contains(ca)) == correctAnswers.Count();
					}
					// For a handwritten answer, a single exact match between any correct text and
					// any given text is enough.
					return correctAnswers.Any(ca => givenContent.Any(a => a == ca));
				default:
					return false;
			}
		}

		private static string RemoveHtmlDefaultMarkupForHandWrittenAnswer(string answer)
		{
			return answer.Replace("<div>", string.Empty).
				Replace("</div>", string.Empty).
				Replace(" />", ">").
				Replace(Environment.NewLine, "").
				Replace(Convert.ToChar(nbspCode), ' ');
		}
		
		private static System.Collections.Generic.ICollection<string> GetCorrectAnswers(TestQuestion question)
		{
			return question.Answers.Where(a => a.IsCorrect)
				.OrderBy(a => a.Number).Select(a => RemoveHtmlDefaultMarkupForHandWrittenAnswer(a.GetText.Trim().ToLower()))
				.ToList();
		}
	}
}
