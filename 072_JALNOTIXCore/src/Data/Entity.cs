/*
 * Base entity with a typed Id; the non-generic IEntity.Id setter casts its value to TId and throws
 * on a mismatch.
 */
using NHibernate;
using NHibernate.Proxy;
using NHibernate.Proxy.DynamicProxy;

namespace JALNOTIX.Core.Data
{
    public abstract class Entity<TId> : IEntity<TId>
    {
        public virtual TId Id { get; set; }

        object IEntity.Id
        {
            get { return Id; }
            set { Id = (TId)value; }
        }
    }
}
