/*
 * Abstract base for the stored site kinds. It adds an int key and a stored site type, and the base
 * SiteType property returns that stored type.
 */
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Common.Sites;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    public abstract class SiteSchema : Site, IEntity<int>
    {
        public virtual int Id { get; set; }

        /// <summary>
        /// The protected setter keeps assignment within the site class hierarchy.
        /// </summary>
        public virtual SiteType SiteTypeMapped { get; protected set; }

        public override SiteType SiteType
        {
            get
            {
                return SiteTypeMapped;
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
