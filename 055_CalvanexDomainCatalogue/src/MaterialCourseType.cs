/*
 * How a test's question source is chosen: one course, several courses, a profile or a tag, plus
 * FakeTest and OneQuestionPerTopic. Only the first four carry display names from the
 * TicketDistributionType resources.
 */
using System.ComponentModel.DataAnnotations;
using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue
{
    public enum MaterialCourseType
    {
        [Display(ResourceType = typeof(TicketDistributionType), Name = "Course")]
        Course = 0, 

        [Display(ResourceType = typeof(TicketDistributionType), Name = "Courses")]
        Courses = 1,

        [Display(ResourceType = typeof(TicketDistributionType), Name = "Profile")]
        Profile = 2,

        [Display(ResourceType = typeof(TicketDistributionType), Name = "Tag")]
        Tag = 3,

        FakeTest = 4,

        OneQuestionPerTopic = 5
    }
}
