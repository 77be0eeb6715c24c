/*
 * Holds system-user roles as combinable bit flags: Teacher=2, Administrator=4 and Instructor=8.
 * Value 1 has no member, 0 means no role, and Teacher|Administrator is 6.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Calvanex.Domain.LearningCenter.NotPersisted
{
    using Calvanex.I18N;
    using System.Security.Cryptography;

    [Flags]
    public enum SystemUserRole
    {
        [Display(Name = "Teacher", ResourceType = typeof(Calvanex.I18N.Domain.SystemUserRole))]
        Teacher = 1 << 1,
        [Display(Name = "Administrator", ResourceType = typeof(Calvanex.I18N.Domain.SystemUserRole))]
        Administrator = 1 << 2,
        [Display(Name = "Instructor", ResourceType = typeof(Calvanex.I18N.Domain.SystemUserRole))]
        Instructor = 1 << 3
    }
}
