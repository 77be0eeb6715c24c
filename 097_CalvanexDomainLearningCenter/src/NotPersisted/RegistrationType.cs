/*
 * Numbers registration modes from 0, so default(RegistrationType) is Anonymous, and the values run
 * to UrfoClosed at 11. Only the first five, up to PinCode=4, have localized Display names; those
 * from IndividualRequestForRegistration=5 onward do not. Values are implicit, so inserting a
 * member shifts every later stored number.
 */
using System.ComponentModel.DataAnnotations;

namespace Calvanex.Domain.LearningCenter.NotPersisted
{
    using Calvanex.I18N;

    public enum RegistrationType : int
    {
        [Display(Name = "Anonymous", ResourceType = typeof(Calvanex.I18N.Domain.RegistrationType))]
        Anonymous = 0,
        [Display(Name = "PreRegistration", ResourceType = typeof(Calvanex.I18N.Domain.RegistrationType))]
        PreRegistration,
        [Display(Name = "ByFullName", ResourceType = typeof(Calvanex.I18N.Domain.RegistrationType))]
        ByFullName,
        [Display(Name = "ByFullNameExpanded", ResourceType = typeof(Calvanex.I18N.Domain.RegistrationType))]
        ByFullNameExpanded,
        [Display(Name = "PinCode", ResourceType = typeof(Calvanex.I18N.Domain.RegistrationType))]
        PinCode,
        IndividualRequestForRegistration,
        RequestForRegistration,
        OAuth,
        SelfRegistration,
        W2PersonalKeys,
        Employee,
        UrfoClosed
    }
}
