/*
 * Table view model that adds a PeriodPassCourse filter value to TableViewModel.
 */
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Exam;
using Calvanex.UI.ViewModels;

namespace Calvanex.Domain.Exam.NHibernate.Profiles
{
    public class ProfileCourseViewModel : TableViewModel
    {
        public PeriodPassCourse PeriodPassCourseFilter { get; set; }
    }
}
