using System;
using System.Collections.Generic;
using System.IO;

namespace JALNOTIX.Core.Packing
{
    /// <summary>
    /// Некоторая сущность, которая может быть смонтирована
    /// </summary>
    public interface IMountable {

        /// <summary>
        /// Формируется заголовок, содержащий все пути, доступные для данной сущности
        /// </summary>
        /// <returns>
        ///     Заголовок - набор ключей (строк), каждый из которых имеет хендлер, 
        ///     возвращающий открытый поток по данному пути
        /// </returns>
        IDictionary<string, Func<Stream>> ExportHeader();
    }
}
