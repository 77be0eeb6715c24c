/*
 * Numbers the reasons for a knowledge check from 1: Primary=1, Scheduled=2, Unscheduled=3,
 * Periodical=4 and KnowledgeControl=5. The first four have localized Display names;
 * KnowledgeControl has none. A stored 0, the enum's default, matches no member.
 */
using System.ComponentModel.DataAnnotations;

namespace Calvanex.Domain.LearningCenter.NotPersisted
{
    using Calvanex.I18N;

    public enum KnowledgeControlReason : int
    {
        [Display(Name = "Primary", ResourceType = typeof(Calvanex.I18N.Domain.KnowledgeControlReason))]
        Primary = 1,
        [Display(Name = "Scheduled", ResourceType = typeof(Calvanex.I18N.Domain.KnowledgeControlReason))]
        Scheduled,
        [Display(Name = "Unscheduled", ResourceType = typeof(Calvanex.I18N.Domain.KnowledgeControlReason))]
        Unscheduled,
        [Display(Name = "Periodical", ResourceType = typeof(Calvanex.I18N.Domain.KnowledgeControlReason))]
        Periodical,
        /// <summary>
        /// The reason a directory (LDAP) employee is created with.
        /// </summary>
        KnowledgeControl
    }
}
