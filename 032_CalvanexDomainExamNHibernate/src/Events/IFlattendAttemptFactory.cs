/*
 * Builds an AttemptSchema from an AddAttemptEvent.
 */
using Calvanex.Domain.Exam.NHibernate.Schema;

namespace Calvanex.Domain.Exam.NHibernate.Events
{
    public interface IFlattendAttemptFactory
    {
        AttemptSchema CreateAttempt(AddAttemptEvent addAttemptEvent);
    }
}
