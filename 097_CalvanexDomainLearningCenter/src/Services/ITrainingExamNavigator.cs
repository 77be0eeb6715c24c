/*
 * Is set up with an attempt id and two Double parameters, then hands out CourseQuestion values one
 * at a time from Next.
 */
using System;

namespace Calvanex.Domain.LearningCenter.Services
{
    using Calvanex.Courses;

    public interface ITrainingExamNavigator
    {
        void Initialize(Int32 attemptId, Double questionsByTopicPercentage, Double errorTreshold);
        CourseQuestion Next();
    }
}
