using System;
using Calvanex.Domain.Catalogue.Content;

namespace Calvanex.Domain.Catalogue.Entities
{
    /// <summary>
    /// Ветка каталога материалов
    /// </summary>
    public abstract class BranchBase
    {
        /// <summary>
        /// Id ветки
        /// </summary>
        public virtual int Id { get; set; }

        /// <summary>
        /// Уникальный id ветки
        /// </summary>
        public virtual Guid UniqueId { get; set; }

        /// <summary>
        /// Название ветки
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// Порядковый номер ветки
        /// </summary>
        public virtual int Order { get; set; }

        /// <summary>
        /// Тип ветки
        /// </summary>
        public virtual MaterialType CatalogueType { get; set; }

        /// <summary>
        /// Источник курса: созданный пользователем, общий или созданный из нормативов
        /// </summary>
        public virtual CourseSource Origin { get; set; }

        /// <summary>
        /// Родительская ветка
        /// </summary>
        public abstract BranchBase Parent { get; protected set; }

        /// <summary>
        /// Protected, so only subclasses are created, and each one decides how Parent is stored.
        /// </summary>
        protected BranchBase()
        {   
        }
    }

    /// <summary>
    /// Ветка каталога материалов
    /// </summary>
    public abstract class ContainerBranch : BranchBase
    {
        /// <summary>
        /// Вложенные ветки
        /// </summary>
        public virtual System.Collections.Generic.IList<BranchBase> SubNodes { get; protected set; }

        public ContainerBranch()
        {
            // Starts empty, so child branches can be added to a new container without a null
            // check.
            SubNodes = new System.Collections.Generic.List<BranchBase>();
        }
    }
}
