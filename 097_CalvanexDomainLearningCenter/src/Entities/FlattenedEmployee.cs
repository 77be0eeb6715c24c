using System;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// An employee read in one row with the names of its company, group and placement, as the
    /// employee lists sort them and the reports show them.
    /// </summary>
    public class FlattenedEmployee
    {
        public Guid Id { get; set; }

        public string Surname { get; set; }

        public string Name { get; set; }

        public string GivenName { get; set; }

        public string CompanyName { get; set; }

        public string GroupName { get; set; }

        public string PlacementName { get; set; }
    }
}
