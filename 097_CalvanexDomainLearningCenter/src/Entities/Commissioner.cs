/*
 * Persists one member of a commission, validated by data annotations whose display names and error
 * messages come from localized resources. FullName and Position are required; Role may be empty.
 * IsChairman is a plain flag, and nothing here limits a commission to one chairman.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Calvanex.Domain.LearningCenter.Entities
{
    using JALNOTIX.Core.Data;
    using Calvanex.Core.ComponentModel;
    using Calvanex.I18N;

    public class Commissioner : Entity<System.Int32>
    {
        [LocalizedDisplayName(DisplayNameResourceType = typeof(Calvanex.I18N.Domain.Commissioner), DisplayNameResourceName = "FullName")]
        [Required(ErrorMessageResourceType = typeof(PlatformShared),    ErrorMessageResourceName = "RequiredInvalid")]
        [StringLength(160, ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "StringLengthInvalid")]
        public virtual String FullName { get; set; }

        [LocalizedDisplayName(DisplayNameResourceType = typeof(Calvanex.I18N.Domain.Commissioner), DisplayNameResourceName = "Position")]
        [Required(ErrorMessageResourceType = typeof(PlatformShared),    ErrorMessageResourceName = "RequiredInvalid")]
        [StringLength(250, ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "StringLengthInvalid")]
        public virtual String Position { get; set; }

        [LocalizedDisplayName(DisplayNameResourceType = typeof(Calvanex.I18N.Domain.Commissioner), DisplayNameResourceName = "Role")]
        [StringLength(160, ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "StringLengthInvalid")]
        public virtual String Role { get; set; }

        public virtual Commission Commission { get; set; }

        public virtual Boolean IsChairman { get; set; }
    }
}
