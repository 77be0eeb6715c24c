namespace Calvanex.LocalClusterManagement.ViewModels
{
    /// <summary>
    /// The local cluster's nodes page: whether the user may manage the nodes, and whether adding nodes is hidden.
    /// </summary>
    public class IndexViewModel
    {
        public bool CanManage { get; set; }

        public bool ExcludeForOlimpoks { get; set; }
    }
}
