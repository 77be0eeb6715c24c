using System;

namespace Calvanex.Exam.ViewModels
{
    /// <summary>
    /// The result of an exam attempt (Test/Result): the attempt, the employee, the course and the answers table.
    /// </summary>
    public class TestResultsViewModel
    {
        public Guid AttemptId { get; set; }

        public string EmployeeFullName { get; set; }

        public string Company { get; set; }

        public string Job { get; set; }

        public string MaterialFullName { get; set; }

        public int TicketNumber { get; set; }

        public DateTime StartTime { get; set; }

        public string MaxErrorsCount { get; set; }

        public int ErrorsCount { get; set; }

        public bool Finished { get; set; }

        public bool Passed { get; set; }

        public object TableData { get; set; }
    }
}
