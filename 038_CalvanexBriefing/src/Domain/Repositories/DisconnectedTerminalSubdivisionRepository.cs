/*
 * Reads links between terminals and subdivisions, optionally limited to one terminal, and maps
 * each row into a TerminalSubdivision.
 */
using System.Collections.Generic;
using Calvanex.Briefing.Domain.NotPersisted;
using Calvanex.Briefing.Domain.Repositories.Params;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.Domain.Repositories
{
	public class DisconnectedTerminalSubdivisionRepository : BaseDisconnectedEntityRepository<TerminalSubdivision>, IReadOnlyDisconnectedEntityRepositoryWithParams<TerminalSubdivision, TerminalSubdivisionParams>
	{
		public DisconnectedTerminalSubdivisionRepository(INativeDbConnection nativeDbConnection)
			: base(nativeDbConnection, "Subdivision___Terminal")
		{

		}

		public ICollection<TerminalSubdivision> GetAll(TerminalSubdivisionParams @params)
		{
			string query = $@"SELECT (TerminalId || '#*#' || SubdivisionId) AS Value FROM {_table}";

			// A TerminalId of 0 means no filter, so every link is returned. For example,
			// TerminalId 5 appends WHERE TerminalId = 5.
			query = @params.TerminalId != 0 ? $"{query} WHERE TerminalId = {@params.TerminalId}" : $"{query};";

			return GetAll(query, (properties) => new TerminalSubdivision()
			{
				TerminalId = int.Parse(properties[0]), SubdivisionId = int.Parse(properties[1])
			});
		}
	}
}
