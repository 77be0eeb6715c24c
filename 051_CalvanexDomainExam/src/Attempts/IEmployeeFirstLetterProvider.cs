/*
 * Yields surname first letters for the employees selected by an attempts filter.
 */
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.Attempts
{
    public interface IEmployeeFirstLetterProvider
    {
        IEnumerable<string> GetSurnameFirstLetters(AttemptsFilter filter);
    }
}
