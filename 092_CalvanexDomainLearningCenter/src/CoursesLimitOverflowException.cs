using System;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// An update would add more courses and trainings than the subscription has free slots for;
    /// the update is aborted before anything is applied.
    /// </summary>
    public class CoursesLimitOverflowException : Exception
    {
        public CoursesLimitOverflowException()
            : base("Courses count more than available by subscription")
        {
        }
    }
}
