namespace Calvanex.Domain.Exam {
    /// <expand target="ProfileResult">
    /// Спецификатор типа сдачи контроля знаний
    /// </expand>
    public enum ProfileExamType {
        /// <expand target="ProfileExamType">
        /// ППЗ/периодическая
        /// </expand>
        Common,

        /// <expand target="ProfileExamType">
        /// Внеплановая
        /// </expand>
        Unscheduled,

        /// <expand target="ProfileExamType">
        /// Отчетный месяц переходит к следующему году
        /// </expand>
        Exceeded,
        Default,
        Entry,
        Exames,
        ExceededAttemptsReason,
        Final,
        FinalOrPassed,
        Home,
        MainExam,
        NextPass,
        Planned,
        Promo,
        Regular,
        Temporary,
        Trainings,
        InducementOnWork
    }
}
