/*
 * Persists a named group of system users together with the profiles attached to it. Users starts
 * as a HashSet, so an equal user is held once; Profiles is an ordered list that allows repeats.
 * Both setters are protected, so callers change the contents rather than replace the collections.
 * Name is required, at most 100 characters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Calvanex.Domain.LearningCenter.Entities
{
    using JALNOTIX.Core.Data;
    using JALNOTIX.Core.Data.Entities;
    using Calvanex.Core.ComponentModel;
    using Calvanex.I18N;

    public class SystemGroup : Entity<Int32>, INamedEntity
    {
        public SystemGroup()
        {
            Users       = new HashSet<SystemUser>();
            Profiles    = new List<Profile>();
        }

        public virtual ICollection<SystemUser> Users { get; protected set; }

        public virtual IList<Profile> Profiles { get; protected set; }

        [LocalizedDisplayName(DisplayNameResourceType = typeof(Calvanex.I18N.Domain.SystemGroup), DisplayNameResourceName = "Name")]
        [Required(ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
        [StringLength(100, ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "StringLengthInvalid")]
        public virtual string Name { get; set; }
    }
}
