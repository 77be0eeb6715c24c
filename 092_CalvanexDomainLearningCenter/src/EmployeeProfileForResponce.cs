namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// One profile of an employee as returned in responses (the QR code data): its name and what
    /// is known of passing it; DatePassed is already formatted text.
    /// </summary>
    public class EmployeeProfileForResponce
    {
        public string ProfileName { get; set; }

        public string DatePassed { get; set; }

        public bool IsExceeded { get; set; }

        public bool HasProctoringResult { get; set; }

        public bool NotApprovedByProctoring { get; set; }

        public string AttemptsScores { get; set; }
    }
}
