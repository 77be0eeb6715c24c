/*
 * Loads every row of the Briefing table as Briefing entities. The database joins each row's
 * columns into one '#*#'-delimited text value, and the mapper reads the fields back by position in
 * SELECT order.
 */
using System;
using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.Domain.Repositories
{
    public class DisconnectedBriefingRepository : BaseDisconnectedEntityRepository<Entities.Briefing>, IReadOnlyDisconnectedEntityRepository<Entities.Briefing>
    {
        public DisconnectedBriefingRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "Briefing")
        {

        }

        public ICollection<Entities.Briefing> GetAll(params object[] @params)
        {
            // Nullable columns are wrapped in COALESCE with the marker 'empty', because
            // concatenating a NULL with || would make the whole value NULL. Id is left unwrapped
            // and must be present.
            string query = $@"
SELECT (
Id || '#*#' || 
COALESCE(Name::text, 'empty') || '#*#' || 
COALESCE(UniqueId::text, 'empty') || '#*#' || 
COALESCE(Code::text, 'empty') || '#*#' || 
COALESCE(Path::text, 'empty') || '#*#' || 
COALESCE(QuestionsInTicket::text, 'empty') || '#*#' || 
COALESCE(IsActive::text, 'empty') || '#*#' || 
COALESCE(IsLocked::text, 'empty')
) AS Value 
FROM {_table};
";
            // Each 'empty' marker maps to a default: an empty string, Guid.Empty, 0 or false.
            // IsActive and IsLocked are true only when the text is exactly 'true'.
            return GetAll(query, (properties) => new Entities.Briefing()
            {
                Id = int.Parse(properties[0]),
                Name = properties[1] != "empty" ? properties[1] : string.Empty,
                UniqueId = properties[2] != "empty" ? Guid.Parse(properties[2]) : new Guid(),
                Code = properties[3] != "empty" ? properties[3] : string.Empty,
                Path = properties[4] != "empty" ? properties[4] : string.Empty,
                QuestionsInTicket = properties[5] != "empty" ? int.Parse(properties[5]) : 0,
                IsActive = (properties[6] != "empty") && (properties[6] == "true"),
                IsLocked = (properties[7] != "empty") && (properties[7] == "true"),
            });
        }
    }
}
