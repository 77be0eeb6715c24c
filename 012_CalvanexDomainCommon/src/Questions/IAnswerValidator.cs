/*
 * Declares a check of chosen answer numbers against a question's answers, yielding one boolean.
 */
using System.Collections.Generic;
using Calvanex.Domain.Common.Content;

namespace Calvanex.Domain.Common.Questions
{
    public interface IAnswerValidator
    {
        bool Validate(IEnumerable<IAnswer> originalAnswers, IEnumerable<int> givenAnswerNubmbers);
    }
}
