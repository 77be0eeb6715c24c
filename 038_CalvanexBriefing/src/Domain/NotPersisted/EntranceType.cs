/*
 * Entry modes: select from a list (0) or enter a number (1). Each is labeled through a localized
 * CommonSettings resource.
 */
using System.ComponentModel.DataAnnotations;
using Calvanex.I18N.Briefing;

namespace Calvanex.Briefing.Domain.NotPersisted
{
    public enum EntranceType
    {
        [Display(Name = "SelectFromList", ResourceType = typeof(CommonSettings))]
        SelectFromList = 0,

        [Display(Name = "EnterNumber", ResourceType = typeof(CommonSettings))]
        EnterNumber = 1
    }
}
