using System;

namespace Calvanex.Package.Contracts
{
    /// <summary>
    /// Carries no ProtoContract attributes, unlike the package contracts beside it.
    /// </summary>
    public class MaterialInfo
    {
        /// <summary>
        /// Уникальный идентификатор.
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// Наименование темы.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Код.
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// Версия.
        /// </summary>
        public int Version { get; set; }
        /// <summary>
        /// Признак обучения.
        /// </summary>
        public bool IsTraining { get; set; }
    }
}
