/*
 * A group with its id and name, and whether it is allowed to take the exam and exam preparation.
 */
namespace Calvanex.Exam.Domain.ValueObjects
{
    public class Group
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool AllowExam { get; set; }

        public bool AllowExamPreparation { get; set; }
    }
}
