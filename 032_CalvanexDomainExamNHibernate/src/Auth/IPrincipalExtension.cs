/*
 * Reads the employee identity from a principal and never returns null. A missing principal or a
 * foreign identity type gives UnknownEmployeeIdentity.
 */
using System.Security.Principal;

namespace Calvanex.Domain.Exam.NHibernate.Auth
{
	public static class IPrincipalExtension
	{
		public static IEmployeeIdentity FetchEmployeeIdentity(this IPrincipal principal)
		{
			if (principal == null)
				return new UnknownEmployeeIdentity();

			return principal.Identity is IEmployeeIdentity identity ? identity : new UnknownEmployeeIdentity();
		}
	}
}
