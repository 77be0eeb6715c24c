/*
 * Creates units of work in plain, read and write kinds, each with an overload that takes an
 * explicit transaction isolation level.
 */
using System.Data;

namespace JALNOTIX.Core.Data
{
	public interface IUnitOfWorkFactory
	{
		IUnitOfWork Create(IsolationLevel isolationLevel);
		IUnitOfWork Create();

		IUnitOfWork CreateRead(IsolationLevel isolationLevel);
		IUnitOfWork CreateRead();

		IUnitOfWork CreateWrite(IsolationLevel isolationLevel);
		IUnitOfWork CreateWrite();
	}
}
