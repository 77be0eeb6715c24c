using Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using System.Linq;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    /// <summary>
    /// Проверка данныхна пустоту
    /// </summary>
    public static class CatalogueExstension
    {
        /// <summary>
        /// Проверка списка элементов каталога
        /// </summary>
        /// <param name="item">Список элементов каталога</param>
        /// <returns>является пустым или нет</returns>
        public static bool IsNullOrEmptyNodes(this WholeCatalogueDto item)
        {
            // These checks treat null and empty alike. A null item itself throws
            // NullReferenceException, because its members are read directly.
            return item.Nodes == null || !item.Nodes.Any();
        }

        /// <summary>
        /// Проверка списка элементов каталога
        /// </summary>
        /// <param name="item">Список элементов каталога</param>
        /// <returns>является пустым или нет</returns>
        public static bool IsNullOrEmptyNodes(this ContainerBranchDto item)
        {
            return item.Nodes == null || (item.Nodes.Count == 0);
        }

        /// <summary>
        /// Проверка списка материалов
        /// </summary>
        /// <param name="item">Список материалов</param>
        /// <returns>является пустым или нет</returns>
        public static bool IsNullOrEmptyMaterials(this ContainerBranchDto item)
        {
            return item.Materials == null || (item.Materials.Count == 0);
        }
    }
}
