using System.ComponentModel.DataAnnotations;
using Calvanex.Domain.Catalogue.I18N;
using Calvanex.Domain.Common.Nodes;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.Entities
{
    /// <summary>
    /// Курс, созданный пользователем
    /// </summary>
    public abstract class UserCourse : Course
    {
        /// <summary>
        /// Узел, создавший курс
        /// </summary>
        public abstract Node CreatorNode { get; }
    }
}
