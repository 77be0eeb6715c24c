using Calvanex.Domain.Common.Nodes;

namespace Calvanex.Domain.Catalogue.Nodes
{
    /// <summary>
    /// Инициализатор для нод
    /// </summary>
    public interface INodeInitializer
    {
        /// <summary>
        /// Выполнить инициализацию
        /// </summary>
        /// <param name="node">Инициализируемая нода</param>
        void Initialize(Node node);
    }
}
