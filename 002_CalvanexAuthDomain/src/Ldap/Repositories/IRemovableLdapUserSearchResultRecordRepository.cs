/*
 * Supports cleanup in two cancellable steps: fetch up to take ids of records older than the given
 * hours, then remove those ids.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Calvanex.Auth.Domain.Ldap.Repositories
{
	public interface IRemovableLdapUserSearchResultRecordRepository
	{
		Task<List<int>> GetRemovableIdsAsync(int moreThanHoursAgo, int take, CancellationToken cancellationToken);

		Task RemoveAsync(ICollection<int> ids, CancellationToken cancellationToken);
	}
}
