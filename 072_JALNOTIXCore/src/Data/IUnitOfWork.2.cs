using System;

namespace JALNOTIX.Core.Data
{
	public interface IUnitOfWork : IDisposable
	{
		void Commit();
	}
}
