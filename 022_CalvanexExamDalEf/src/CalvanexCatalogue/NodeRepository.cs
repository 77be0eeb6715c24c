/*
 * Tells whether a node's params text contains the substring iddqd, reading the params column of
 * the nodes row with the given id.
 */
using Microsoft.EntityFrameworkCore;
using Calvanex.Exam.Domain.Repositories;
using System;
using System.Data.Common;
using System.Threading.Tasks;

namespace Calvanex.Exam.Dal.Ef.CalvanexCatalogue
{
    public class NodeRepository : INodeRepository
    {
        private readonly CalvanexCatalogueDbContext _context;

        public NodeRepository(CalvanexCatalogueDbContext context)
        {
            _context = context;
        }

        public async Task<bool> HasGodModeAsync(Guid calvanexNodeId)
        {
            string nodeParams = string.Empty;
            using (DbCommand command = _context.Database.GetDbConnection().CreateCommand())
            {
                await _context.Database.OpenConnectionAsync().ConfigureAwait(false);

                command.CommandText =
                    $"SELECT params FROM \"CalvanexCatalogue\".Nodes WHERE id = '{calvanexNodeId}'";
                using DbDataReader result = await command.ExecuteReaderAsync().ConfigureAwait(false);
                // A missing row or a null params value leaves the empty string, so the result is
                // false.
                if (await result.ReadAsync().ConfigureAwait(false) && result["params"] != DBNull.Value)
                    nodeParams = (string)result["params"];
            }

            // string.Contains compares ordinally, so the match is case-sensitive.
            return nodeParams.Contains("iddqd");
        }
    }
}
