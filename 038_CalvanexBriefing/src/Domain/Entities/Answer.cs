/*
 * Plain answer option for a test question: its number, its text in GetText, and whether it is the
 * correct one.
 */
namespace Calvanex.Briefing.Domain.Entities
{
    public class Answer : IAnswer
    {
        public int Number { get; set; }
        public string GetText { get; set; }
        public bool IsCorrect { get; set; }
    }
}
