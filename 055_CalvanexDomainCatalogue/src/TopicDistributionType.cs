/*
 * How topic weights are read, as percentages or as ticket counts; ICourseOptions holds it as a
 * nullable property, and display names come from the TicketDistributionType resources.
 */
using System.ComponentModel.DataAnnotations;
using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue
{
    public enum TopicDistributionType
    {
        [Display(ResourceType = typeof(TicketDistributionType), Name = "PercentageRatio")]
        PercentageRatio = 0, 

        [Display(ResourceType = typeof(TicketDistributionType), Name = "TicketsCountRatio")]
        TicketsCountRatio = 1 
    }
}
