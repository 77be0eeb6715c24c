/*
 * Supplies default overloads for units of work: they use ReadCommitted, and a plain Create is a
 * write unit. Subclasses only need to implement the two isolation-level methods.
 */
using System.Data;

namespace JALNOTIX.Core.Data
{
    public abstract class UnitOfWorkFactory : IUnitOfWorkFactory
    {
        public abstract IUnitOfWork CreateRead(IsolationLevel isolationLevel);

        public abstract IUnitOfWork CreateWrite(IsolationLevel isolationLevel);

        /// <summary>
        /// A plain unit of work is a write unit, and overriding this method also changes Create()
        /// with no arguments.
        /// </summary>
        public virtual IUnitOfWork Create(IsolationLevel isolationLevel) {
            return CreateWrite(isolationLevel);
        }

        public virtual IUnitOfWork Create()
        {
            // Create() calls Create(ReadCommitted), which by default calls
            // CreateWrite(ReadCommitted).
            return Create(IsolationLevel.ReadCommitted);
        }

        public virtual IUnitOfWork CreateRead()
        {
            return CreateRead(IsolationLevel.ReadCommitted);
        }

        public virtual IUnitOfWork CreateWrite()
        {
            return CreateWrite(IsolationLevel.ReadCommitted);
        }
    }
}
