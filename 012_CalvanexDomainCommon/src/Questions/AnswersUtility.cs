/*
 * Normalizes answer number lists so they can be compared in order.
 */
using Calvanex.Domain.Common.Content;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Domain.Common.Questions
{
	/// <summary>
	/// Represents utility class for answers.
	/// </summary>
	public static class AnswersUtility
	{
		/// <summary>
		/// Null becomes empty; e.g. {3, 1, 3} yields {1, 3}. The result is evaluated lazily when
		/// enumerated.
		/// </summary>
		public static IEnumerable<int> NormalizeAnswerNumbers(this IEnumerable<int> numbers) =>
			(numbers ?? new int[0]).Distinct().OrderBy(n => n);
	}
}
