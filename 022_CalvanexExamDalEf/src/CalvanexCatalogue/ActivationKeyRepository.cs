/*
 * Reads one activation key string from the catalogue's nodes table, taking it from the row with
 * the fixed id in the query. A missing row or a null value becomes an empty string.
 */
using System;
using System.Data.Common;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Calvanex.Exam.Domain.Repositories;

namespace Calvanex.Exam.Dal.Ef.CalvanexCatalogue
{
    public class ActivationKeyRepository : IActivationKeyRepository
    {
        private readonly CalvanexCatalogueDbContext _context;

        public ActivationKeyRepository(CalvanexCatalogueDbContext context)
        {
            _context = context;
        }

        public async Task<string> GetAsync()
        {
            using var command = _context.Database.GetDbConnection().CreateCommand();

            // The command uses the context's own connection, so the connection is opened through
            // the context before the command runs.
            await _context.Database.OpenConnectionAsync().ConfigureAwait(false);
            
            command.CommandText =
                @"
SELECT activatablenodeactivationkey
FROM ""CalvanexCatalogue"".nodes
WHERE id = '00000000-0000-0000-0000-000000000000'";

            using var reader = await command.ExecuteReaderAsync().ConfigureAwait(false);

            await reader.ReadAsync().ConfigureAwait(false);

            // Only the first row is read; HasRows is false when the query matched nothing, and
            // that case falls through to the empty-string result.
            if (reader.HasRows)
            {
                return reader.IsDBNull(0) ? string.Empty : reader.GetString(0);
            }

            return string.Empty;
        }
    }
}
