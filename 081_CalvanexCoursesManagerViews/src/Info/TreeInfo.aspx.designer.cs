namespace Calvanex.CoursesManager.Views.Info
{
    public partial class TreeInfoPage {
    }
}
