/*
 * Stores search result records and reads their claims for one request hash. Reads can hide
 * incorrect records, sort by a named field in either direction and page with skip and take,
 * returning a count alongside the claims.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Calvanex.Auth.Domain.Ldap.Entities;

namespace Calvanex.Auth.Domain.Ldap.Repositories
{
	public interface ILdapUserSearchResultRecordRepository
	{
    public Task<(int Count, List<string> Claims)> GetUsersClaimsAsync(string requestHash, bool hideIncorrect, string sortField, bool sortAsc, int skip, int take);

		Task AddAsync(ICollection<LdapUserSearchResultRecord> records);
	}
}
