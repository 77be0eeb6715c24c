/*
 * Stores a cached group with an int key and a Prefix text that the base type lacks; IEntity.Id
 * forwards to the key.
 */
using Calvanex.Domain.Exam.Entities;
using JALNOTIX.Core.Data;
using ServiceStack.Text;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    public class CachedGroupSchema : CachedGroup, IEntity<int>
    {
        public virtual string Prefix { get; set; }
        public virtual int Id { get; set; }


        #region IEntity


        object IEntity.Id
        {
            get { return Id; }
            set { Id = (int)value; }
        }
        #endregion IEntity
    }
}
