namespace Calvanex.Domain.Exam {
    /// <summary>
    /// Values start at 1, so a default AttemptType of zero matches no named member. The numbers are
    /// explicit and are not tied to the order of the members.
    /// </summary>
    public enum AttemptType {
        /// <summary>
        /// Проверка знаний
        /// </summary>
        Exam = 1,

        /// <summary>
        /// Тренировочный экзамен
        /// </summary>
        TrainingExam = 2,

        /// <summary>
        /// Экспресс-тест по теме
        /// </summary>
        ExpressTestOnTopic = 3,

        /// <summary>
        /// Экспресс-тест по курсу
        /// </summary>
        ExpressTestOnCourse = 4,

        /// <summary>
        /// Предварительный экзамен (+материалы для подготовки)
        /// </summary>
        PreliminaryExam = 5,

        /// <summary>
        /// Попытка сдачи профиля/аттестации
        /// </summary>
        ProfileAttempt = 6,
        BaseExam,
        Course,
        ExamHomeWork,
        Example,
        KnowledgeControl,
        OnCourseAttempt,
        Preliminary,
        PrepareExam,
        PrepareExamFull,
        PrepareOnCourse,
        PrepareOnTopic,
        Profile,
        PublicEducation,
        Questionnaire,
        Test,
        Topic,
        Ordinary,
        Routing,
        Prepare,
        Regular,
        Research,
        Simple,
        Final,
        ProfTrening,
        PracticalTask
    }
}
