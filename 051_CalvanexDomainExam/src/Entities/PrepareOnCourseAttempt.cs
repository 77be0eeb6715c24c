namespace Calvanex.Domain.Exam.Entities {
    using System.Collections.Generic;
    using Entities.Pseudo;

    /// <summary>
    /// Запись о подготовке к экзамену на курсе
    /// </summary>
    public abstract class PrepareOnCourseAttempt : Attempt {
        /// <summary>
        /// Состояния проверки тем
        /// </summary>
        public abstract IEnumerable<CachedPrepareTopic> TopicsState { get; }
        
        /// <summary>
        /// Процент вопросов на экзамене по теме
        /// </summary>
        public virtual double QuestionsFromTopicPercent { get; set; }
        
        /// <summary>
        /// Процент допустимых ошибок на экзамене
        /// </summary>
        public virtual double AllowedMistakesPercent { get; set; }

        /// <summary>
        /// Each derived type supplies the topic states. Both percentages are plain settable values
        /// that nothing in this class checks or keeps in range.
        /// </summary>
        protected PrepareOnCourseAttempt() {
        }
    }
}
