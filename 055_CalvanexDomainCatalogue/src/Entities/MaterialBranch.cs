namespace Calvanex.Domain.Catalogue.Entities
{
    /// <summary>
    /// Ветка материала
    /// </summary>
    public abstract class MaterialBranch : BranchBase
    {
        /// <summary>
        /// Код
        /// </summary>
        public virtual string Code { get; set; }

        /// <summary>
        /// Область экзаменов
        /// </summary>
        public virtual string Area { get; set; }

        /// <summary>
        /// Материал
        /// </summary>
        public abstract MaterialBase Material { get; protected set; }

        /// <summary>
        /// Protected, so concrete subclasses supply the storage for Material and Parent.
        /// </summary>
        protected MaterialBranch()
        {
        }
    }
}
