namespace Calvanex.Domain.Exam {
    /// <expand target="ProfileResult">
    /// Перечислитель причины проверки знаний
    /// </expand>
    public enum KnowledgeControlReason {
        /// <expand target="KnowledgeControlReason">
        /// Неизвестный
        /// </expand>
        Unknown = 0,
        
        /// <expand target="KnowledgeControlReason">
        /// Первичный
        /// </expand>
        Primary = 1,
        
        /// <expand target="KnowledgeControlReason">
        /// Плановый
        /// </expand>
        Scheduled = 2,

        /// <expand target="KnowledgeControlReason">
        /// Внеплановый
        /// </expand>
        Unscheduled = 3,

        /// <expand target="KnowledgeControlReason">
        /// Периодический
        /// </expand>
        Periodical = 4,
        Certification,
        Changed,
        FirstAdmission,
        First
    }
}
