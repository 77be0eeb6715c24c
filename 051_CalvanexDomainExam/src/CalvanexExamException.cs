/*
 * Exception type for the exam domain, with a parameterless constructor and a message-only
 * constructor.
 */
using System;

namespace Calvanex.Domain.Exam
{
    public class CalvanexExamException : Exception
    {
        public CalvanexExamException()
        {
        }

        public CalvanexExamException(string message) : base(message)
        {
        }
    }
}
