/*
 * Carries text fields about one person and their company for a message; every value, including the
 * finish time, is held as a string.
 */
namespace Calvanex.Domain.Exam.NHibernate
{
    public class MessageData
    {
        public string Fullname { get; set; }

        public string ExamAreas { get; set; }

        public string FinishTime { get; set; }

        public string SnilsOrForeignSnils { get; set; }

        public string Positions { get; set; }

        public string CompanyINN { get; set; }

        public string CompanyName { get; set; }
    }
}
