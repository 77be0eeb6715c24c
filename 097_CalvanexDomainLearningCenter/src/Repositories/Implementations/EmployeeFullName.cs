using System;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// An employee's full name ("Surname Name GivenName") and placement, as the activity reports
    /// show them.
    /// </summary>
    public class EmployeeFullName
    {
        public Guid Id { get; set; }

        public string FullName { get; set; }

        public string PlacementName { get; set; }
    }
}
