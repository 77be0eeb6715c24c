/*
 * Defines the stored report template record and its FluentNHibernate mapping to the Reports table.
 * A report has a validated display name, a report type, a Guid, a template file path and a
 * user-template flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using FluentNHibernate.Mapping;
using Calvanex.Domain.Exam;
using Calvanex.I18N;
using JALNOTIX.Core.Data;

namespace Calvanex.Reporting.Entities
{
    public class Report : Entity<int>
    {
        #region Properties
        /// <summary>
        /// Validation messages come from resource classes; the 100-character limit is enforced by
        /// the attribute, not by the mapping.
        /// </summary>
        [Display(ResourceType = typeof(I18N.Domain.Report), Name = nameof(Name))]
        [Required(ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = nameof(PlatformShared.RequiredInvalid))]
        [StringLength(100, ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = nameof(PlatformShared.StringLengthInvalid100))]
        public virtual string Name { get; set; }

        public virtual ReportType ReportType { get; set; }

        public virtual Guid Guid { get; set; }

        public virtual string TemplatePath { get; set; }

        public virtual bool IsUserTemplate { set; get; }
        #endregion

    }
    public class ReportMapping : ClassMap<Report>
    {
        public ReportMapping()
        {
            Table("Reports");

            // The database assigns the key through an identity column, so Id is set only after
            // insert.
            Id(r => r.Id).GeneratedBy.Identity();

            // Guid is mapped without a not-null constraint, unlike Name and TemplatePath.
            Map(r => r.Guid);
            Map(r => r.Name).Not.Nullable();
            // The enum is stored through a custom type mapping.
            Map(r => r.ReportType).CustomType<ReportType>();
            Map(r => r.TemplatePath).Not.Nullable();
            Map(r => r.IsUserTemplate);
        }
    }
}
