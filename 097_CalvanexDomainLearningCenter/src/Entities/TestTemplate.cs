/*
 * Describes a test template for a course and profile. It carries the required localized
 * TicketsAmount, TicketSize, MaxErrors and Name. MaterialsDistribution lists the courses the
 * template draws on, each with a Double percent share.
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

    public class TestTemplate : Entity<Int32>, INamedEntity
    {
        public TestTemplate()
        {
            MaterialsDistribution = new List<TestTemplatePercent>();
        }

        public virtual Course Material { get; set; }
        public virtual IList<TestTemplatePercent> MaterialsDistribution { get; protected set; }

        [LocalizedDisplayName(DisplayNameResourceType = typeof(Calvanex.I18N.Domain.TestTemplate), DisplayNameResourceName = "TicketsAmount")]
        [Required(ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
        public virtual Int32 TicketsAmount { get; set; }

        [LocalizedDisplayName(DisplayNameResourceType = typeof(Calvanex.I18N.Domain.TestTemplate), DisplayNameResourceName = "TicketSize")]
        [Required(ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
        public virtual Int32 TicketSize { get; set; }

        [LocalizedDisplayName(DisplayNameResourceType = typeof(Calvanex.I18N.Domain.TestTemplate), DisplayNameResourceName = "MaxErrors")]
        [Required(ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
        public virtual Int32 MaxErrors { get; set; }

        public virtual Profile Profile { get; set; }

        [LocalizedDisplayName(DisplayNameResourceType = typeof(Calvanex.I18N.Domain.TestTemplate), DisplayNameResourceName = "Name")]
        [Required(ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
        public virtual string Name { get; set; }

        /// <summary>
        /// Creates a TestTemplatePercent linked both ways and appends it to MaterialsDistribution.
        /// Nothing checks the percent range, the total, or whether the course is already listed, so
        /// a second call with the same course adds a second row. For example, AddMaterial(a, 60)
        /// and AddMaterial(b, 40) give two entries that total 100 only because the caller chose
        /// those values.
        /// </summary>
        public virtual void AddMaterial(Course material, Double percent)
        {
            var item = new TestTemplatePercent { Material = material, TestTemplate = this, Percent = percent };
            MaterialsDistribution.Add(item);
        }
    }
}
