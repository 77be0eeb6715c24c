/*
 * Maps an additional event result for persistence: the Mapped properties hold the schema-typed
 * references, and the read-only overrides expose them as the base entity types.
 */
using JALNOTIX.Core.Data;
using Calvanex.Domain.Exam.Entities;
using ServiceStack.Text;
using Calvanex.Domain.Exam.Entities.Pseudo;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
	/// <summary>
	/// Результат проведения дополнительного мероприятия
	/// </summary>
	public class AdditionalEventResultSchema : AdditionalEventResult, IEntity<int>
	{
        /// <summary>
        /// ID сущности
        /// </summary>
        public virtual int Id { get; set; }
        /// <summary>
        /// Дополнительное мероприятие
        /// </summary>
        public virtual CachedAdditionalEventSchema AdditionalEventMapped { get; set; }
        /// <summary>
        /// The override has no setter, so the reference is assigned through AdditionalEventMapped.
        /// </summary>
        public override Entities.CachedAdditionalEvent AdditionalEvent { get { return AdditionalEventMapped; } }
        /// <summary>
        /// Сотрудник
        /// </summary>
        public virtual CachedEmployeeSchema EmployeeMapped { get; set; }
        public override Entities.CachedEmployee Employee { get { return EmployeeMapped; } }
        /// <summary>
        /// Результат завершения профессиональной сдачи
        /// </summary>
        public virtual ProfileResultSchema ProfileResultMapped { get; set; }
        public override Entities.ProfileResult ProfileResult { get { return ProfileResultMapped; } }
        /// <summary>
        /// Untyped IEntity access to Id; the setter casts, so anything but a boxed int throws
        /// InvalidCastException.
        /// </summary>
        object IEntity.Id { get { return Id; } set { Id = (int)value; } }
    }
}
