/*
 * Hands out the current NHibernate session and releases it when asked.
 */
using NHibernate;

namespace JALNOTIX.Core.Data.NHibernate
{
	public interface ISessionManager
	{
		ISession Get();
		void Release();
	}
}
