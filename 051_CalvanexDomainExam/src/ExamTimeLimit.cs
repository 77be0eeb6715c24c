namespace Calvanex.Domain.Exam {
    public enum ExamTimeLimit {
        /// <summary>
        /// Starts at 1, so TimeForTicket is 2 and TimeForQuestion is 3. Zero is unnamed.
        /// </summary>
        NoLimit = 1,

        /// <summary>
        /// Лимит времени на билет
        /// </summary>
        TimeForTicket,

        /// <summary>
        /// Лимит времени на вопрос
        /// </summary>
        TimeForQuestion,
        ExamFixedTime,
        ExamTotalTime,
        FixedTime,
        MiniTimer,
        QuestionTime,
        QuestionTotalTime,
        StepTimer,
        Unlimited
    }
}
