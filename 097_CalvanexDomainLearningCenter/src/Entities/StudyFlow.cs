/*
 * Holds only data and no logic; its Guid id comes from Entity<Guid>, and its employees and
 * profiles are collections of other entities.
 */
using System;
using System.Collections.Generic;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// A study flow: a named group of employees learning together between two dates.
    /// </summary>
    public class StudyFlow : Entity<Guid>
    {
        public virtual string Name { get; set; }

        public virtual DateTime? BeginDate { get; set; }

        public virtual DateTime? EndDate { get; set; }

        public virtual string CloudUrl { get; set; }

        public virtual string Description { get; set; }

        /// <summary>
        /// Null when no count is given; it is stored apart from Employees, and this class does not
        /// keep the two in step.
        /// </summary>
        public virtual int? NumberOfMembers { get; set; }

        public virtual string ResponsibleEmail { get; set; }

        public virtual bool NotifyOnce { get; set; }

        public virtual ICollection<Employee> Employees { get; set; }

        public virtual ICollection<Profile> Profiles { get; set; }
    }
}
