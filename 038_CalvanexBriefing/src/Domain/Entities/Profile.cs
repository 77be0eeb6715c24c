using System.Collections.Generic;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;

namespace Calvanex.Briefing.Domain.Entities
{
    /// <summary>
    /// Calendar profile.
    /// </summary>
    public class Profile : Entity<int>
    {
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Profile()
        {
            Workers = new HashSet<Worker>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Name.
        /// </summary>
        public virtual string Name { get; set; }



        /// <summary>
        /// List of workers. Effectively belongs to worker
        /// and has own set of exceptions for each member.
        /// </summary>
        public virtual ICollection<Worker> Workers { get; set; }

        /// <summary>
        /// Id in sync service (for update/delete purposes)
        /// </summary>
        public virtual int SyncProfileId { get; set; }
        #endregion
    }
}
