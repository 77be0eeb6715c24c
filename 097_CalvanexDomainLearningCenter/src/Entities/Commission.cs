/*
 * A named commission that owns a list of its commissioners; the name is required, at most 160
 * characters, and shown under a localized label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Calvanex.Core.ComponentModel;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;

namespace Calvanex.Domain.LearningCenter.Entities
{
    public class Commission : Entity<int>
    {
        public Commission()
        {
            // The list starts empty so commissioners can be added at once; its setter is
            // protected, so outside code changes the list's content but never swaps the list.
            Commissioners = new List<Commissioner>();
        }

        [Required(ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
        [StringLength(160, ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "StringLengthInvalid")]
        [LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Commissioner), DisplayNameResourceName = "CommissionName")]
        public virtual String Name { get; set; }
        public virtual IList<Commissioner> Commissioners { get; protected set; }
    }
}
