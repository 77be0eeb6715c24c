/*
 * Both Create overloads go through CreateWith, which subclasses implement; the parameterless
 * overload uses ReadCommitted isolation.
 */
using System.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace JALNOTIX.Core.Data
{
    public abstract class UnitOfWorkFactory : IUnitOfWorkFactory
    {
        public virtual IUnitOfWork Create(IsolationLevel isolationLevel)
        {
            return CreateWith(isolationLevel);
        }

        public abstract IUnitOfWork CreateWith(IsolationLevel isolationLevel);

        public virtual IUnitOfWork Create() => CreateWith(IsolationLevel.ReadCommitted);

    }
}
