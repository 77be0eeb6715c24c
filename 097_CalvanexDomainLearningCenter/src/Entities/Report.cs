/*
 * Persists a report definition: a required localized Name of up to 100 characters, its ReportType,
 * a Guid, a template path and a user-template flag. IsLocked is a plain settable flag that
 * implements ILockable, and nothing in this class enforces the lock.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace Calvanex.Domain.LearningCenter.Entities
{
    using JALNOTIX.Core.Data;
    using JALNOTIX.Core.Data.Entities;
    using Calvanex.Core.ComponentModel;
    using Calvanex.Domain.LearningCenter.Services;
    using Calvanex.I18N;
    using Calvanex.Reporting;

    public class Report : Entity<Int32>, ILockable
    {
        [LocalizedDisplayName(DisplayNameResourceType = typeof(Calvanex.I18N.Domain.Report), DisplayNameResourceName = "Name")]
        [Required(ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
        [StringLength(100, ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "StringLengthInvalid")]
        public virtual string Name { get; set; }

        public virtual ReportType ReportType { get; set; }

        public virtual Guid Guid { get; set; }

        public virtual string TemplatePath { get; set; }

        public virtual bool IsUserTemplate { get; set; }

        public virtual bool IsLocked { get; set; }
    }
}
