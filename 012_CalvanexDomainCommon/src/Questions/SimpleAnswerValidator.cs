using Calvanex.Domain.Common.Content;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Domain.Common.Questions
{
	/// <summary>
	/// Provides simple validation of give answers to an assignment.
	/// </summary>
	public class SimpleAnswerValidator : IAnswerValidator
	{
		/// <summary>
		/// Fixes given or correct answer numbers collection (dedups it, sorts asc.)
		/// </summary>
		protected virtual IEnumerable<int> FixAnswerNumbers(IEnumerable<int> answerNumbers) =>
			AnswersUtility.NormalizeAnswerNumbers(answerNumbers);

		/// <inheritdoc />
		public bool Validate(
			IEnumerable<IAnswer> originalAnswers,
			IEnumerable<int> givenAnswerNubmbers)
		{
			var fixedGivenAnswerNumbers = FixAnswerNumbers(givenAnswerNubmbers);

			return FixAnswerNumbers(originalAnswers.Where(a => a.IsCorrect).Select(a => a.Id))
					.SequenceEqual(fixedGivenAnswerNumbers);
		}
	}
}
