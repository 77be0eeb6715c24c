namespace Calvanex.Domain.Catalogue.Entities.Pseudo
{
    /// <summary>
    /// Topic is abstract. Unlike Id, MaterialId is not virtual.
    /// </summary>
    public abstract class NormativeExcerptQuestion : Question
    {
        public virtual int Id { get; set; }
        public abstract NormativeExcerptTopic Topic { get; }

        /// <summary>
        /// Ссылать курс с этим билетом
        /// </summary>
        public int MaterialId { get; set; }
    }
}
