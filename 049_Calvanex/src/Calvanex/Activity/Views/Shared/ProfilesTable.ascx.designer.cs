namespace Calvanex.Activity.Views.Shared {
    
    
    /// <summary>
    /// ProfilesTableUserControl class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public partial class ProfilesTableUserControl {
    }
}
