using System.ComponentModel.DataAnnotations;
using Calvanex.Domain.Catalogue.I18N;
using Calvanex.Domain.Common.Nodes;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.Entities
{
    /// <summary>
    /// Обучающие материалы теста, созданного пользователем
    /// </summary>
    public abstract class UserTraining : Training
    {
        /// <summary>
        /// Узел, создавший тест
        /// </summary>
        public abstract Node CreatorNode { get; }
    }
}
