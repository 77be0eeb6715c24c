namespace Calvanex.Domain.Exam.Entities
{
    /// <summary>
    /// Объект класса, содержащий информацию об учебных материала в Calvanex2.E-Learning
    /// </summary>
    public class ForeignLink
    {
        /// <summary>
        /// Ссылка на учебный материал
        /// </summary>
        public string Link { get; set; }

        /// <summary>
        /// Тип ссылки на учебный материал
        /// </summary>
        public LinkType Type { get; set; }

    }
}
