/*
 * Maps a Position to a cached employee-position entity, keyed and searched by its exact Name.
 * Blank names are folded into one special key. They also get a filter that matches no rows and no
 * new entity, so a position of "" or "  " yields key "Calvanex.Positions.Null" and a null entity.
 */
using System;
using System.Linq.Expressions;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Service.Contract.SyncService.Attempts;
using JALNOTIX.Core.Data;

namespace Calvanex.Logic.Converters.Attempts
{
    public class PositionsConverter : CachedEntityConverter<Position, string, CachedEmployeePositionSchema, int>
    {
        public PositionsConverter(IRepositoryFactory repositoryFactory)
            : base(repositoryFactory)
        {
        }

        public override string ExtractKey(Position source)
        {
            if (source == null) {
                throw new ArgumentNullException("source");
            }

            // IsNullOrWhiteSpace treats null, empty and spaces-only names alike, so all three
            // produce the same special key.
            if (string.IsNullOrWhiteSpace(source.Name)) {
                return "Calvanex.Positions.Null";
            }
            return source.Name;
        }

        protected override Expression<Func<CachedEmployeePositionSchema, bool>> GetEntitySearchFilter(Position source)
        {
            if (string.IsNullOrWhiteSpace(source.Name)) {
                // For a blank name the filter always returns false, so no stored position is ever
                // matched.
                return positions => false;
            }
            return position => position.Name == source.Name;
        }

        protected override CachedEmployeePositionSchema CreateNewEntity(Position source)
        {
            // Returning null means blank names never create a position row.
            if (string.IsNullOrWhiteSpace(source.Name)) {
                return null;
            }

            return new CachedEmployeePositionSchema {
                Name = source.Name
            };
        }
    }
}
