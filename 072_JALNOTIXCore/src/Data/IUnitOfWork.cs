/*
 * Disposable unit of work that ends with Commit.
 */
using System;

namespace JALNOTIX.Core.Data
{
    public interface IUnitOfWork : IDisposable
    {
        void Commit();
    }
}
