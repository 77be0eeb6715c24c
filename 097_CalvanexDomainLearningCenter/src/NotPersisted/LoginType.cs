/*
 * Chooses how a user logs in: by Password (1) or by selecting from a list (2), each with a
 * localized display name.
 */
using System.ComponentModel.DataAnnotations;

namespace Calvanex.Domain.LearningCenter.NotPersisted
{
    using Calvanex.I18N;

    public enum LoginType : int
    {
        [Display(Name = "Password", ResourceType = typeof(Calvanex.I18N.Domain.LoginType))]
        Password = 1,
        [Display(Name = "SelectFromList", ResourceType = typeof(Calvanex.I18N.Domain.LoginType))]
        SelectFromList
    }
}
