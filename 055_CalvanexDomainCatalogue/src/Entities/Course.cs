using System;
using ServiceStack.DataAnnotations;
using Type = System.Type;

namespace Calvanex.Domain.Catalogue.Entities
{
    /// <summary>
    /// Курс
    /// </summary>
    public class Course : MaterialBase
    {
        /// <summary>
        /// Количество билетов
        /// </summary>
        public virtual int TicketsCount { get; set; }

        /// <summary>
        /// Признак того, что курс содержит документы
        /// </summary>
        public virtual bool HasDocuments { get; set; }

        /// <summary>
        /// Признак того, что курс содержит SCORM-модули
        /// </summary>
        public virtual bool HasScorms { get; set; }

        /// <summary>
        /// Nullable, unlike HasDocuments and HasScorms, so readers must handle an unset value.
        /// </summary>
        public virtual bool? HasMultimedia { get; set; }

        /// <summary>
        /// Кол-во вопросов в курсе
        /// </summary>
        public virtual int QuestionsCount { get; set; }

        /// <summary>
        /// UniqueId создавшего узла (для материалов созданных пользователем)
        /// </summary>
        public virtual Guid? UserCourseCreatorNodeId { get; set; }

        /// <summary>
        /// Id тэга
        /// </summary>
        public virtual Int32? TagId { get; set; }

        /// <summary>
        /// Максимальное количество ошибок которые не приведут к провалу теста
        /// </summary>
        public virtual Int32? AllowedMistakesCount { get; set; }

    }
}
