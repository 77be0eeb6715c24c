using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using ServiceStack.Text;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    /// <summary>
    /// Данные для события "Дополнительное мероприятие"
    /// </summary>
    public class CachedAdditionalEventSchema : Entities.CachedAdditionalEvent, IEntity<int>
    {
        /// <summary>
        /// ID
        /// </summary>
        public virtual int Id { get; set; }

        /// <summary>
        /// The non-generic Id casts to int, so any other value type throws InvalidCastException.
        /// </summary>
        object IEntity.Id { get { return Id; } set { Id = (int)value; } }
    }
}
