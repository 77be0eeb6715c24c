/*
 * Stores the result of one profile for one employee: an int key, the profile, the employee and the
 * group, plus lists of exam attempts and additional event results. Each base property that reads
 * one of these is overridden to return the stored schema object or list, so code working with
 * ProfileResult sees the loaded data directly.
 */
using System.Collections.Generic;
using Calvanex.Domain.Exam.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    public class ProfileResultSchema : ProfileResult, IEntity<int>
    {
        public ProfileResultSchema()
        {
            // Both lists start empty so a new result can collect attempts and event results before
            // it is saved.
            AttemptsMapped = new List<ExamAttemptSchema>();
            AdditionalEventResultsMapped = new List<AdditionalEventResultSchema>();
        }

        public virtual int Id { get; set; }
        public virtual CachedProfileSchema ProfileMapped { get; set; }

        public override CachedProfile Profile
        {
            get
            {
                return ProfileMapped;
            }
        }
        public virtual CachedEmployeeSchema EmployeeMapped { get; set; }

        public override CachedEmployee Employee
        {
            get
            {
                return EmployeeMapped;
            }
        }
        public virtual CachedGroupSchema GroupMapped { get; set; }

        public override CachedGroup Group
        {
            get
            {
                return GroupMapped;
            }
        }
        public virtual IList<ExamAttemptSchema> AttemptsMapped { get; set; }

        public virtual IList<AdditionalEventResultSchema> AdditionalEventResultsMapped { get; set; }

        /// <summary>
        /// Returns the stored list itself, typed as Attempt items, without copying it.
        /// </summary>
        public override IEnumerable<Attempt> Attempts
        {
            get
            {
                return AttemptsMapped;
            }
        }

        public override IEnumerable<AdditionalEventResult> AdditionalEventResults
        {
            get
            {
                return this.AdditionalEventResultsMapped;
            }
        }

        #region IEntity
        
        object IEntity.Id
        {
            get { return Id; }
            set { Id = (int)value; }
        }
        #endregion IEntity
    }
}
