namespace Calvanex.Domain.Catalogue.Entities
{
    /// <summary>
    /// Обучающие материалы курса
    /// </summary>
    public class Training : MaterialBase
    {
        /// <summary>
        /// Признак того, что курс содержит документы
        /// </summary>
        public virtual bool HasDocuments { get; set; }

        /// <summary>
        /// Признак того, что курс содержит SCORM-модули
        /// </summary>
        public virtual bool HasScorms { get; set; }

        /// <summary>
        /// Unlike HasDocuments and HasScorms, this flag is nullable, so readers must handle a value
        /// that was never set.
        /// </summary>
        public virtual bool? HasMultimedia { get; set; }

        /// <summary>
        /// Кол-во вопросов в курсе
        /// </summary>
        public virtual int QuestionsCount { get; set; }
    }
}
