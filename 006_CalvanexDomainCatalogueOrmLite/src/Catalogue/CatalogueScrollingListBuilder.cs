/*
 * Flattens a catalogue tree into one list of scroll items in depth-first order and also links each
 * item into its parent's Children. BuildScrollableList adds every top-level node at level 0 and
 * passes it to AddItems. AddItems appends the container's materials first, then each sub-container
 * followed at once by its own descendants, one level deeper at each step.
 */
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto;
using System.Collections.Generic;
using ContainerBranchDto = Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto.ContainerBranchDto;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    /// <summary>
    /// Построитель списка каталога курсов
    /// </summary>
    public class CatalogueScrollingListBuilder
    {
        /// <summary>
        /// Построить список с курсами
        /// </summary>
        /// <param name="catalogue">Контейнер с дынными из каталога</param>
        /// <param name="selectMaterials">Выбранные материалы</param>
        /// <returns>Список с курсами из каталога</returns>
        public ICollection<CatalogueScrollItem> BuildScrollableList(WholeCatalogueDto catalogue, bool selectMaterials = false)
        {
            // A null catalogue, or one without nodes, gives an empty list and never null.
            if (catalogue == null || catalogue.IsNullOrEmptyNodes())
            {
                return new List<CatalogueScrollItem>();
            }
            // Each call fills a new list, so a list returned by an earlier call is left as it was.
            var items = new List<CatalogueScrollItem>();
            // Stays 0 for every top-level node; AddItems raises only its own copy.
            var level = 0;
            foreach (var catalogueContainerBranchDtoWrapper in catalogue.Nodes)
            {
                var root = new CatalogueScrollItem()
                {
                    Id = $"{catalogueContainerBranchDtoWrapper.Id}",
                    Name = catalogueContainerBranchDtoWrapper.Name,
                    Level = level,
                    Parent = "",
                    Enabled = true
                };
                items.Add(root);
                // Descendants are appended straight after their root. For root A with material M
                // and sub-container B holding material N, the list reads A, M, B, N at levels 0,
                // 1, 1, 2.
                AddItems(items, catalogueContainerBranchDtoWrapper, root, level, selectMaterials);
            }
            return items;
        }

        /// <summary>
        /// Добавить элементы из контейнера
        /// </summary>
        /// <param name="items">Список, в который добавляются элементы</param>
        /// <param name="node">Контейнер из дерева каталога</param>
        /// <param name="item">Рут узел</param>
        /// <param name="level">Уровень вложенности</param>
        /// <param name="selected">Флаг выделения материала</param>
        private void AddItems(List<CatalogueScrollItem> items, ContainerBranchDto node, CatalogueScrollItem item, int level, bool selected)
        {
            // level is a by-value copy, so raising it here does not change the caller's value for
            // the next sibling.
            level++;
            if (!node.IsNullOrEmptyMaterials())
            {
                foreach (var child in node.Materials)
                {
                    // Parent comes from the material's own ParentId, not from the item argument,
                    // and is empty when that is null. Only materials carry UniqueId and the
                    // Selected flag. HasTickets is the negation of Locked.
                    var itemChild = new CatalogueScrollItem()
                    {
                        Id = $"{string.Format("{0}", child.Id)}",
                        Name = child.Code + " " + child.Name,
                        Level = level,
                        Enabled = true,
                        UniqueId = child.UniqueId,
                        Selected = selected,
                        Parent = child.ParentId == null ? "" : $"{string.Format("{0}", child.ParentId.Value)}",
                        HasTickets = !child.Locked
                    };
                    item.Children.Add(itemChild);
                    // The same object goes into both the parent's Children and the flat list, so a
                    // later change to it shows in both.
                    items.Add(itemChild);
                }
            }

            if (!node.IsNullOrEmptyNodes())
            {
                foreach (var child in node.Nodes)
                {
                    var itemChild = new CatalogueScrollItem()
                    {
                        Id = $"{string.Format("{0}", child.Id)}",
                        Name = child.Name,
                        Level = level,
                        Enabled = true,
                        Parent = child.ParentId == null ? "" : $"{string.Format("{0}", child.ParentId.Value)}",
                        HasTickets = false,
                    };
                    item.Children.Add(itemChild);
                    items.Add(itemChild);

                    // The recursion goes as deep as the containers are nested.
                    AddItems(items, child, itemChild, level, selected);
                }
            }
        }
    }
}
