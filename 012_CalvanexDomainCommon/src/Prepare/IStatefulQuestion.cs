using Calvanex.Domain.Common.Content;

namespace Calvanex.Domain.Common.Prepare
{
    /// <summary>
    /// Предоставляет доступ к заданию, имеющего состояние
    /// </summary>
    public interface IStatefulQuestion : IQuestion
    {
        /// <summary>
        /// Состояние задания
        /// </summary>
        PrepareState State { get; }
    }
}
