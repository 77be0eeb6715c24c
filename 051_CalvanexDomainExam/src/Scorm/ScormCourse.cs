/*
 * A course material id with its question count, which GetPercent sums as the denominator.
 */
using System;

namespace Calvanex.Domain.Exam.Scorm
{
    public class ScormCourse
    {
        public Guid MaterialId { get; set; }
        public int QuestionsCount { get; set; }
    }
}
