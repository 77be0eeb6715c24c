/*
 * Reports whether the global ProxyServerSettings deny access to the API.
 */
using Calvanex.Domain.Common.Nodes;

namespace Calvanex.Domain.Common.Security
{
	public static class ApiAccessor
	{
		public static bool IsForbidden() =>
			GlobalConfiguration.Get<ProxyServerSettings>().DenyAccessApi;
	}
}
