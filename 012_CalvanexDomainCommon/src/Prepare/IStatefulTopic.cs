using Calvanex.Domain.Common.Content;

namespace Calvanex.Domain.Common.Prepare
{
    /// <summary>
    /// Предоставляет доступ к теме с состоянием
    /// </summary>
    public interface IStatefulTopic : ITopic
    {
        /// <summary>
        /// Состояние темы
        /// </summary>
        PrepareState State { get; }
    }
}
