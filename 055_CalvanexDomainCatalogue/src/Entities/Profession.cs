using System;
using Calvanex.Domain.Common.Security;
using ServiceStack.DataAnnotations;
using Type = System.Type;

namespace Calvanex.Domain.Catalogue.Entities
{
    /// <summary>
    /// Профессия
    /// </summary>
    public class Profession : IDirectoryEntity<int>
    {
        /// <summary>
        /// Id
        /// </summary>
        public virtual int Id { get; set; }

        /// <summary>
        /// Название
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// Показывать ли
        /// </summary>
        public virtual bool IsActive { get; set; }
    }
}
