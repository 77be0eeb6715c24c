using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Filters;

namespace Calvanex.Domain.Catalogue.Entities
{
    /// <summary>
    /// Отфильтрованная коллекция веток курсов, созданных пользователем
    /// </summary>
    public class GeneratedByUserMaterialBranchCollection
    {
        /// <summary>
        /// Коллекция веток для страницы (страница заканчивается выбором пользователя)
        /// </summary>
        public IEnumerable<GeneratedByUserMaterialBranch> Collection { get; set; }

        /// <summary>
        /// Общее количество элементов
        /// </summary>
        public int Count { get; set; }
    }
}
