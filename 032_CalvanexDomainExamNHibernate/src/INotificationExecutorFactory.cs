/*
 * Creates an INotificationExecutor for a given NodeData node.
 */
using JALNOTIX.Core;

namespace Calvanex.Domain.Exam.NHibernate
{
    public interface INotificationExecutorFactory
    {
        INotificationExecutor Make(NodeData node);
    }
}
