/*
 * Common base for stubs: each one carries an identity and turns itself into its runtime member
 * type using a facade that the caller supplies.
 */
using System;
using ProtoBuf;

namespace Calvanex.Courses.Stubs
{
    public abstract class StubBase<TFacade, TMember> : IUnique, IStub<TFacade, TMember>
        where TMember : class, IUnique
    {
        #region IStub Members

        public abstract TMember ToMember(TFacade facade);

        #endregion

        #region IUnique Members

        public virtual Guid Id { get; set; }
        public virtual int Version { get; set; }
        #endregion
    }
}
