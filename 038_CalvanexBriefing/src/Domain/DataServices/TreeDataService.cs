/*
 * Turns flat tree elements into one list in depth-first display order, setting each item's level
 * for indentation. Elements are first mapped to items keyed by id string, then each non-root item
 * is attached to its parent. The walk starts from the roots, and siblings are ordered by
 * SortingOrder descending, then by Name.
 */
using Calvanex.Briefing.Domain.NotPersisted;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Briefing.Domain.DataServices
{
    public class TreeDataService
    {
        /// <summary>
        /// Fixed row height assigned to every item.
        /// </summary>
        private static readonly int scrollItemHeight = 40;

        /// <summary>
        /// ToDictionary throws ArgumentException if two elements share an Id.
        /// </summary>
        public static ICollection<ScrollItem> CreateItems(ICollection<TreeElementData> elements, bool markSelected)
        {
            return IntetnalCreateItems(elements.Select(Map).ToDictionary(k => k.Id, v => v), 
                markSelected); 
        }

        private static ICollection<ScrollItem> IntetnalCreateItems(IDictionary<string, ScrollItem> items, 
            bool markSelected)
        {
            List<ScrollItem> rootItems = new List<ScrollItem>();
            foreach (var kv in items)
            {
                ScrollItem item = kv.Value;
                // Every item, root or child, gets the same Selected value.
                item.Selected = markSelected;
                if (!string.IsNullOrEmpty(item.Parent))
                {
                    // A ParentId that matches no element throws KeyNotFoundException.
                    items[item.Parent].Children.Add(item);
                }
                else 
                {
                    rootItems.Add(item);
                }
            }
            return BuildScrollableList(rootItems); 
        }

        /// <summary>
        /// Roots get level 0; AddItems handles everything below them.
        /// </summary>
        private static ICollection<ScrollItem> BuildScrollableList(ICollection<ScrollItem> roots) 
        {
            roots = roots.OrderByDescending(x => x.SortingOrder).ThenBy(x => x.Name).ToList();
            List<ScrollItem> scrollList = new List<ScrollItem>();
            foreach (ScrollItem root in roots) 
            {
                int level = 0;
                root.Level = 0; 
                scrollList.Add(root);
                if (root.Children.Count > 0) 
                {
                    AddItems(scrollList, root.Children, level); 
                }
            }
            return scrollList; 
        }

        /// <summary>
        /// level is incremented on entry, so children of a root get 1 and grandchildren get 2. Each
        /// child is added right after its parent, ahead of the parent's next sibling.
        /// </summary>
        private static void AddItems(ICollection<ScrollItem> scrollList, ICollection<ScrollItem> children, int level) 
        {
            level++;
            children = children.OrderByDescending(x => x.SortingOrder).ThenBy(x => x.Name).ToList();
            foreach (ScrollItem item in children) {
                item.Level = level;
                scrollList.Add(item);
                if (item.Children.Count > 0) {
                    AddItems(scrollList, item.Children, level);
                }
            }
        }

        /// <summary>
        /// A ParentId of 0 marks a root with an empty Parent; otherwise ids become strings, for
        /// example ParentId 7 becomes "7", matching the dictionary keys.
        /// </summary>
        private static ScrollItem Map(TreeElementData element)
        {
            return new ScrollItem {
                Id = string.Format("{0}", element.Id),
                Name = element.Name, 
                Height = scrollItemHeight, 
                Parent = element.ParentId != 0? string.Format("{0}", element.ParentId) : string.Empty, 
                Children = new List<ScrollItem>(),
                Expanded = true, 
                Enabled = true,
                SortingOrder = element.SortingOrder,
                Value = element.Value,
                ValueHidden = element.ValueHidden,
                ShowMonths = element.ShowMonths,
                Months = element.Months
            }; 
        }
    }
}
