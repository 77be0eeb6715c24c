/*
 * Exposes a session manager through one getter.
 */
namespace JALNOTIX.Core.Data.NHibernate
{
	public interface ISessionManagerProvider
	{
		ISessionManager GetSessionManager();
	}
}
