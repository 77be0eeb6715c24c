/*
 * Test status filter values, each shown through a display name from the Courses resources. The
 * names match BranchStatus, but every value is one higher because All takes 0:
 * BranchStatus.NotFound is 3 while TestStatus.NotFound is 4, so converting between the two needs
 * that offset, not a plain cast.
 */
using System.ComponentModel.DataAnnotations;
using Calvanex.I18N.Calvanex;

namespace Calvanex.Domain.Catalogue.Entities.Filters
{
    // The resource class, not the Calvanex.Courses namespace that the outer namespace would find first.
    using Courses = global::Calvanex.I18N.Calvanex.Courses;

    public enum TestStatus
    {
        /// <summary>
        /// All has no BranchStatus counterpart.
        /// </summary>
        [Display(ResourceType = typeof(Courses), Name = "StatusAll")]
        All = 0,

        [Display(ResourceType = typeof(Courses), Name = "StatusActual")]
        Actual = 1,

        [Display(ResourceType = typeof(Courses), Name = "StatusNotActual")]
        NotActual = 2,

        [Display(ResourceType = typeof(Courses), Name = "StatusSourseChanged")]
        SourseChanged = 3,

        [Display(ResourceType = typeof(Courses), Name = "StatusNotFound")]
        NotFound = 4,

        [Display(ResourceType = typeof(Courses), Name = "StatusTurnOff")]
        TurnOff = 5,

        [Display(ResourceType = typeof(Courses), Name = "StatusProfileChanged")]
        ProfileChanged = 6
    }
}
