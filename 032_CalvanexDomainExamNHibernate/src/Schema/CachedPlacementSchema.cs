/*
 * Gives the cached placement entity an int Id so it can be stored through IEntity.
 */
using JALNOTIX.Core.Data;
using ServiceStack.Text;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    /// <summary>
	/// Размешения
	/// </summary>
	public class CachedPlacementSchema : Entities.CachedPlacement, IEntity<int>
	{
        /// <summary>
        /// ID
        /// </summary>
        public virtual int Id { get; set; }

        /// <summary>
        /// The setter casts, so only a boxed int is accepted.
        /// </summary>
        object IEntity.Id { get { return Id; } set { Id = (int)value; } }
    }
}
