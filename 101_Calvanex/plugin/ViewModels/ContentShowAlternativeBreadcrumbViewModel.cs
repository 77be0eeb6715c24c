namespace Calvanex.Prepare.ViewModels
{
    /// <summary>
    /// The breadcrumb in its alternative layout (the home link first unless integrated).
    /// </summary>
    public class ContentShowAlternativeBreadcrumbViewModel : ContentShowBreadcrumbViewModel
    {
    }
}
