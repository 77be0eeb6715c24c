/*
 * Persisted, named work shift holding the collection of workers assigned to it.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Calvanex.Briefing.Domain.NotPersisted;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;

namespace Calvanex.Briefing.Domain.Entities
{
    /// <summary>
    /// Scheduled working times.
    /// </summary>
    public class WorkShift : Entity<int>, INamedEntity
    {
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public WorkShift()
        {
            // Created empty so workers can be added to a new shift without a null check; the
            // public setter can still replace the whole collection.
            Workers = new Collection<Worker>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Name.
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// Workers.
        /// </summary>
        public virtual ICollection<Worker> Workers { get; set; }

        #endregion
    }
}
