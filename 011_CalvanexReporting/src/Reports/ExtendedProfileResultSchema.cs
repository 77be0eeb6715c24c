/*
 * Adds to the profile result schema a nullable learning duration in hours and a text form of the
 * actual duration.
 */
using Calvanex.Domain.Exam.NHibernate.Schema;

namespace Calvanex.Reporting.Reports
{
    public class ExtendedProfileResultSchema : ProfileResultSchema
    {
        public virtual double? LearningDurationInHours { get; set; }
        public virtual string ActualLearningDurationInHours { get; set; }
    }
}
