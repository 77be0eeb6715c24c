namespace Calvanex.Domain.Catalogue.Entities.Pseudo
{
    /// <summary>
    /// Содержит в себе код и имя темы
    /// </summary>
    public class ExamAreaEntry
    {
        /// <summary>
        /// Код темы
        /// </summary>
        public virtual string Code { get; set; }

        /// <summary>
        /// Имя темы
        /// </summary>
        public virtual string Name { get; set; }

        public override string ToString()
        {
            // Code "1.2" and Name "Fire" give "1.2. Fire". A null part still keeps the separator.
            return string.Join(". ", Code, Name);
        }
    }
}
