namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// One line of a study flow's training request: an employee (name, company, SNILS, appointment)
    /// with one exam area and its courses.
    /// </summary>
    public class EmployeeTrainingRequest
    {
        public string FullName { get; set; }

        public string CompanyName { get; set; }

        public string Snils { get; set; }

        public string AppointmentName { get; set; }

        public string ExamArea { get; set; }

        public string Courses { get; set; }
    }
}
