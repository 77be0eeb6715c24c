namespace Calvanex.Domain.Exam.Entities
{
    /// <summary>
    /// Класс представляет кешированный ответ
    /// </summary>
    public class CachedAnswer
    {
        public virtual string Text { get; set; }

        public virtual bool IsCorrect { get; set; }

        /// <summary>
        /// An int, like the entries of AttemptQuestionTask.GivenAnswerNumbers.
        /// </summary>
        public virtual int Number { get; set; }
    }
}
