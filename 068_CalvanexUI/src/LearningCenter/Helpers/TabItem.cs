namespace Calvanex.UI.LearningCenter.Helpers
{
    /// <summary>
    /// One tab of a tab strip (TabsHelper.Tabs): its index, which ties it to the index-th tab-block,
    /// its title and icon, whether it opens active, and the page's script function that loads its block.
    /// </summary>
    public class TabItem
    {
        public TabItem(int index, string title, string iconClass, bool isActive, string loader = null)
        {
            Index = index;
            Title = title;
            IconClass = iconClass;
            IsActive = isActive;
            Loader = loader;
        }

        public int Index { get; set; }

        public string Title { get; set; }

        public string IconClass { get; set; }

        public bool IsActive { get; set; }

        public string Loader { get; set; }
    }
}
