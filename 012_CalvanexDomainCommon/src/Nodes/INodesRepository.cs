using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Common.Nodes
{
    /// <summary>
    /// Репозиторий для доступа к серверам
    /// </summary>
    public interface INodesRepository : IRepository<Node, Guid>
    {
        /// <summary>
        /// Получает набор серверов соответсвующих переданным идентификаторам
        /// </summary>
        IEnumerable<Node> GetMany(params Guid[] ids);

        /// <summary>
        /// Получает сервер по имени сервера
        /// </summary>
        /// <param name="name">Имя сервера</param>
        Node GetByName(string name);

        /// <summary>
        /// Получает сервер по его 'Читабельному имени'
        /// </summary>
        /// <param name="name">'Читабельное имя' сервера</param>
        Node GetByReadableName(string name);

        /// <summary>
        /// Удаляет сервер по имени
        /// </summary>
        /// <param name="name">Имя сервера</param>
        void DeleteByName(string name);

        /// <summary>
        /// Получает сервер по номеру порта
        /// </summary>
        Node GetByPort(int port);

        /// <summary>
        /// Получает сервер по портпрокси
        /// </summary>
        Node GetByProxyPort(int port);

        /// <summary>
        /// Срабатывает при измеении узлов
        /// </summary>
        event EventHandler<NodesChangedEventArgs> NodeChanged;  
    }
}
