using Calvanex.Core.Mvc;
using Calvanex.Exam.ViewModels;

namespace Calvanex.Exam.Views.Home
{
    /// <summary>
    /// Страница, отображающая список курсов
    /// </summary>
    public partial class CoursesListUserControl : CalvanexViewUserControl<HomeIndexViewModel>
    {
    }
}
