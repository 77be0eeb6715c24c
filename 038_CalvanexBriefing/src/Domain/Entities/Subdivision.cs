using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Calvanex.Core.ComponentModel;
using Calvanex.I18N;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;

namespace Calvanex.Briefing.Domain.Entities
{
    /// <summary>
    /// Working subdivision.
    /// </summary>
    public class Subdivision : Entity<int>, INamedEntity
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public Subdivision()
        {
            SystemUsers = new Collection<SystemUser>();
            Workers = new Collection<Worker>();
            Terminals = new Collection<Terminal>();
            Professions = new Collection<Profession>();
            Adverts = new Collection<Advert>();
        }

        #endregion
        #region Properties

        /// <summary>
        /// Name.
        /// </summary>
        /// 
        public virtual string Name { get; set; }
        public virtual int OrderInSubdivisionsStructure { get; set; }
        /// <summary>
        /// List of system users of subdivision.
        /// </summary>
        public virtual ICollection<SystemUser> SystemUsers { get; set; }

        /// <summary>
        /// List of workers in subdivision.
        /// </summary>
        public virtual ICollection<Worker> Workers { get; set; }

        /// <summary>
        /// List of subdivision terminals.
        /// </summary>
        public virtual ICollection<Terminal> Terminals { get; set; }

        /// <summary>
        /// List of subdivision professions.
        /// </summary>
        public virtual ICollection<Profession> Professions { get; set; }

        /// <summary>
        /// List of subdivision adverts.
        /// </summary>
        public virtual ICollection<Advert> Adverts { get; set; }
        /// <summary>
        /// List of subdivision instructors.
        /// </summary>
        public virtual ICollection<Instructor> Instructors { get; set; }

        /// <summary>
        /// Preshift briefing count per day.
        /// SubdivisionManager can set.
        /// </summary>
        public virtual int PreshiftBriefingsPerDay { get; set; }
        #endregion
        public virtual string TerminalsToString(string separator)
        {
            return string.Join(separator, Terminals.Select(t => t.Name));
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
