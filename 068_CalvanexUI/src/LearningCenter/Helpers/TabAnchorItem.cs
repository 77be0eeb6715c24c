namespace Calvanex.UI.LearningCenter.Helpers
{
    /// <summary>
    /// One tab of a vertical tab strip (TabsHelper.VerticalTabs): its index, its title and icon, whether
    /// it opens active or is hidden, and the id of the section of the page it scrolls to.
    /// </summary>
    public class TabAnchorItem
    {
        public TabAnchorItem(int index, string title, string iconClass, bool isActive, string anchor)
            : this(index, title, iconClass, isActive, false, anchor)
        {
        }

        public TabAnchorItem(int index, string title, string iconClass, bool isActive, bool isHidden, string anchor)
        {
            Index = index;
            Title = title;
            IconClass = iconClass;
            IsActive = isActive;
            IsHidden = isHidden;
            Anchor = anchor;
        }

        public int Index { get; set; }

        public string Title { get; set; }

        public string IconClass { get; set; }

        public bool IsActive { get; set; }

        public bool IsHidden { get; set; }

        public string Anchor { get; set; }
    }
}
