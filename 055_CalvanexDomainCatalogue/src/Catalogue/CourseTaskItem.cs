/*
 * Plain data holder for one course as a task entry: branch id, unique id, area, code, name, ticket
 * count, and flags for training and SCORM content. It has no behaviour.
 */
using System;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Simple;
using PredefinedBranches = Calvanex.Domain.Catalogue.I18N.PredefinedBranches;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    public class CourseTaskItem
    {
        public int BranchId { get; set; }

        public Guid UniqueId { get; set; }

        public string Area { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public int TicketsCount { get; set; }

        public bool IsTraining { get; set; }

        public bool HasScorms { get; set; }
    }
}
