using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.Entities
{
    /// <summary>
    /// Нормативы
    /// </summary>
    public class Normative : MaterialBase
    {
        /// <summary>
        /// Количество вопросов в нормативах
        /// </summary>
        public virtual int QuestionsCount { get; set; }

        /// <summary>
        /// Количество пунктов в нормативах
        /// </summary>
        public virtual int ItemsCount { get; set; }
    }
}
