/*
 * Brings an additional event result up to date with its event when needed, returning a bool.
 */
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.Exam.NHibernate
{
    public interface IPreparationAdditionalEventResultActualizer
    {
        bool ActualizeIfNeeded(AdditionalEventResultSchema aer, AdditionalEvent ae);
    }
}
