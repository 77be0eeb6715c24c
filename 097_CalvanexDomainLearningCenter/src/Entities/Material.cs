using System;
using Calvanex.Courses;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;

namespace Calvanex.Domain.LearningCenter.Entities
{
    public abstract class Material : Entity<int>, IPermanent
    {
        public Material()
        {
            IsActive = true;
        }

        /// <summary>
        /// Идентификатор мастера из каталога курсов
        /// </summary>
		public virtual Guid MaterialId { get; set; }

        public virtual DateTime Timestamp { get; set; }

        public virtual String Checksum { get; set; }

        public virtual String Path { get; set; }

		/// <summary>
		/// Выступает в качестве признака "курс подровнен с каталогом".
		/// </summary>
		public virtual Int32 Version { get; set; }

        /// <summary>
        /// Локальный код учебного материала (группы материалов)
        /// </summary>
		public virtual String Code { get; set; }

        /// <summary>
        /// Доменный код учебного материала (группы материалов)
        /// </summary>
        public virtual String AreaCode { get; set; }

        /// <summary>
        /// Локальное наименование учебного материала (группы материалов)
        /// </summary>
        public virtual String Name { get; set; }

        /// <summary>
        /// Порядок следования внутри раздела
        /// </summary>
		public virtual Int32 Order { get; set; }

        /// <summary>
        /// Описание источника с изложенным материалом
        /// </summary>
        public virtual CourseSource Source { get; set; }

        /// <summary>
        /// Каталог
        /// </summary>
        public virtual CatalogueNode Category { get; set; }

        public override string ToString()
        {
            if (String.IsNullOrWhiteSpace(Code))
                return Name;
            return String.Format("{0}. {1}", Code, Name);
        }

        #region IPermanent Members

        public virtual Boolean IsActive { get; set; }

        #endregion
    }
}
