/*
 * Holds one printed employee row: every column is a ready-made string except
 * KnowledgeControlReason, which keeps the domain type from the imported namespace.
 */
using Calvanex.Domain.LearningCenter.NotPersisted;

namespace Calvanex.Employees.ViewModels
{
    /// <summary>
    /// One employee of Employee/Print: the columns of the printed table.
    /// </summary>
    public class EmployeePrintRowViewModel
    {
        public string FullName { get; set; }

        public string Login { get; set; }

        public string Password { get; set; }

        public string Email { get; set; }

        public string CompanyName { get; set; }

        public string PlacementName { get; set; }

        public string Number { get; set; }

        public KnowledgeControlReason KnowledgeControlReason { get; set; }

        public string ProfilesList { get; set; }
    }
}
