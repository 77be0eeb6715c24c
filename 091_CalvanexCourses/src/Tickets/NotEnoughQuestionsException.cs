/*
 * Thrown when a distribution's questions, counted together, are fewer than one ticket needs.
 */
using System;

namespace Calvanex.Courses.Tickets
{
    public class NotEnoughQuestionsException : Exception
    {
        public NotEnoughQuestionsException()
            : base("Not enough questions")
        {
        }
    }
}
