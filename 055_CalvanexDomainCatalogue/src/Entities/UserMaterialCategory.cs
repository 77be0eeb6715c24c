using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using Calvanex.Domain.Catalogue.I18N;
using Calvanex.I18N;
using JALNOTIX.Core.Data.Entities;

namespace Calvanex.Domain.Catalogue.Entities
{
    /// <summary>
    /// Категория для теста, созданного пользователем
    /// </summary>
    public class UserMaterialCategory : IDirectoryEntity<int>, IComparable<UserMaterialCategory>, ITreeElementEntity
    {
        /// <summary>
        /// Id категории
        /// </summary>
        public virtual int Id { get; set; }

        /// <summary>
        /// Название категории
        /// </summary>
        [Display(Name = "Name", ResourceType = typeof(I18N.UserMaterialCategory))]
        [Required(ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
        [StringLength(50, ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "StringLengthInvalid50")]
        public virtual string Name { get; set; }

        /// <summary>
        /// Показывать категорию в списке
        /// </summary>
        public virtual bool IsActive { get; set; }

        /// <summary>
        /// Название файла изображения категории
        /// </summary>
        public virtual string IconFileName { get; set; }

        /// <summary>
        /// Файл изображения
        /// </summary>
        [Display(Name = "IconFile", ResourceType = typeof(I18N.UserMaterialCategory))]
        public HttpPostedFileBase IconFile { get; set; }
        /// <summary>
        /// Links categories into a tree. Null means the category has no parent, and GetParentId
        /// passes it through unchanged.
        /// </summary>
        public int? ParentId { get; set; }

        /// <summary>
        /// сравнить текущую категорию с другой категорией
        /// </summary>
        /// <param name="other">Вторая категория</param>
        /// <returns>Результат сравнения, см. описание <see cref="IComparable{UserMaterialCategory}.CompareTo"/>.</returns>
        public int CompareTo(UserMaterialCategory other)
        {
            // A null other sorts before this category. This Name must be non-null or the
            // comparison throws NullReferenceException. Names are compared with culture-sensitive
            // ordering.
            if (other == null) return 1;
            return Name.CompareTo(other.Name);
        }

        /// <summary>
        /// Exposes Id and ParentId through methods for tree-building code.
        /// </summary>
        public int GetId()
        {
            return Id;
        }

        public int? GetParentId()
        {
            return ParentId;
        }
    }
}
