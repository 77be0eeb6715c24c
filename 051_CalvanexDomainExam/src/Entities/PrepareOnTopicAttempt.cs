namespace Calvanex.Domain.Exam.Entities {
    /// <summary>
    /// Запись о подготовке к экзамену по теме на курсе
    /// </summary>
    public abstract class PrepareOnTopicAttempt : PrepareOnCourseAttempt {
        /// <summary>
        /// Each derived type supplies the topic this preparation covers.
        /// </summary>
        public abstract CachedTopic Topic { get; }

        protected PrepareOnTopicAttempt() {
        }
    }
}
