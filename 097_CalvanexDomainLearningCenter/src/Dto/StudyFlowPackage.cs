using System;
using System.Collections.Generic;

namespace Calvanex.Domain.LearningCenter.Dto
{
    /// <summary>
    /// A study flow as it travels to another installation (JSON, then encrypted): the flow, the
    /// distribution it comes from and its employees with their course codes.
    /// </summary>
    public class StudyFlowPackage
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public DateTime? BeginDate { get; set; }

        public DateTime? EndDate { get; set; }

        public TimeSpan UtcOffset { get; set; }

        public string CloudUrl { get; set; }

        public int MaxQuantity { get; set; }

        public string ResponsibleEmail { get; set; }

        public bool NotifyOnce { get; set; }

        public string DistributionId { get; set; }

        public string CompanyName { get; set; }

        public List<StudyFlowEmployee> Employees { get; set; }
    }
}
