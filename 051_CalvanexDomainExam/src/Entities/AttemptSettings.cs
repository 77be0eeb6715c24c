namespace Calvanex.Domain.Exam.Entities
{
    /// <summary>
    /// EnableProctoring, TimeLimit and FinishProfilesAfterProctoringResultReceived are nullable,
    /// and this class gives no default for them. Readers must decide how to treat null, which
    /// differs from false or zero.
    /// </summary>
    public class AttemptSettings
    {
        /// <summary>
        /// Тип регистрации
        /// </summary>
        public virtual RegistrationType RegistrationType { get; set; }

        /// <summary>
        /// Тип логина в сессии тестирования
        /// </summary>
        public virtual LoginType LoginType { get; set; }

        /// <summary>
        /// Флаг навигации по вопросам в тесте
        /// </summary>
        public virtual bool AllowNavigateQuestions { get; set; }

        /// <summary>
        /// Перемешать варианты ответов
        /// </summary>
        public virtual bool ShuffleAnswers { get; set; }

        /// <summary>
        /// Режим таймера тестового задания
        /// </summary>
        public virtual ExamTimeLimit TimeMode { get; set; }

        /// <summary>
        /// Время тестовой сессии
        /// </summary>
        public virtual int? TimeLimit { get; set; }

        public virtual bool? EnableProctoring { get; set; }

        public virtual string ProctoringSystemUrl { get; set; }

        public virtual string ProctoringResultApiUrl { get; set; }

        public virtual string ProctoringTags { get; set; }

        public virtual string ProctoringTemplate { get; set; }

        public virtual bool ExamPhotoFixation { get; set; }

        public virtual bool? FinishProfilesAfterProctoringResultReceived { get; set; }
    }
}
