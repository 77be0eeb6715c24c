namespace Calvanex.Models
{
    /// <summary>The model of the shared main header: which of its buttons are hidden.</summary>
    public class HeaderMainViewModel
    {
        public bool HideChangeNodeButton { get; set; }

        public bool HideSystemManagementButton { get; set; }
    }
}
