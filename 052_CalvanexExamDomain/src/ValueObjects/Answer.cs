/*
 * Simple answer record: an id, its text, and whether it is correct.
 */
namespace Calvanex.Exam.Domain.ValueObjects
{
    public class Answer
    {
        public int Id { get; set; }

        public string Text { get; set; }

        public bool IsCorrect { get; set; }
    }
}
