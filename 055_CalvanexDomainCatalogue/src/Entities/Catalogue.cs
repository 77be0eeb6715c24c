using System;

namespace Calvanex.Domain.Catalogue.Entities
{
    /// <summary>
    /// Каталог для пользователя
    /// </summary>
    public abstract class Catalogue
    {
        /// <summary>
        /// Хэш каталога
        /// </summary>
        public abstract string Hash { get; }

        /// <summary>
        /// Время создания каталога
        /// </summary>
        public abstract DateTime Timestamp { get; }

        /// <summary>
        /// Ветки каталога
        /// </summary>
        public abstract ContainerBranch[] Branches { get; }
    }
}
