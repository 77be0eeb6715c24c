using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using Calvanex.Core.ComponentModel;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;

namespace Calvanex.Domain.LearningCenter.Entities
{
    public class Company : Entity<int>, IPermanent, INamedEntity
    {
        public Company()
        {
            IsActive = true;
        }

        [LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Company), DisplayNameResourceName = "Name")]
        [Required(ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
        [StringLength(500, ErrorMessageResourceType = typeof(I18N.PlatformShared), ErrorMessageResourceName = "StringLengthInvalid")]
        public virtual String Name { get; set; }

        #region IPermanent Members

        public virtual String INN { get; set; }

        public virtual Boolean IsActive { get; set; }

        /// <summary>
        /// The profiles assigned to everyone in the company.
        /// </summary>
        public virtual ICollection<Profile> Profiles { get; set; } = new List<Profile>();

        /// <summary>
        /// The company's address, as the Company/Edit form edits it.
        /// </summary>
        public virtual String Address { get; set; }

        /// <summary>
        /// The company's description, as the Company/Edit form edits it.
        /// </summary>
        public virtual String Description { get; set; }

        /// <summary>
        /// The company's key of the labour ministry's registry, as the Company/Edit form edits it.
        /// </summary>
        public virtual String RosMinTrudApiKey { get; set; }

        #endregion

        public override string ToString() {
            return Name;
        }
    }
}
