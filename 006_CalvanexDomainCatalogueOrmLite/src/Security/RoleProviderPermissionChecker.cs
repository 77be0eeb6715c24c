/*
 * Checks a permission as a role name of the current user via Roles.
 */
using System.Web.Security;

namespace Calvanex.Domain.Catalogue.OrmLite.Security
{
	public class RoleProviderPermissionChecker : IPermissionChecker
	{
		public bool IsPermitted(string permission)
		{
			return Roles.IsUserInRole(permission);
		}
	}
}
