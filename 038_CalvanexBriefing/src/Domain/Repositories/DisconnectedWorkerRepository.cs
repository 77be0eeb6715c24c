/*
 * Loads Worker entities through a hand-written SQL query instead of mapped objects. Each row is
 * flattened into one string with '#*#' between its eleven columns. A callback handed to the
 * inherited GetAll rebuilds a Worker from the value array it receives. Only the WorkerParams entry
 * can narrow rows by subdivision and attach subdivisions and profession references from lookups
 * the caller already holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Briefing.Domain.Entities;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Briefing.Domain.Repositories.Params;

namespace Calvanex.Briefing.Domain.Repositories
{
    public class DisconnectedWorkerRepository : BaseDisconnectedEntityRepository<Worker>, IReadOnlyDisconnectedEntityRepository<Worker>, IReadOnlyDisconnectedEntityRepositoryWithParams<Worker, WorkerParams>
    {
        public DisconnectedWorkerRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "Worker") { }

        /// <summary>
        /// The arguments are never read, so every row loads with Subdivision unset and no
        /// profession references.
        /// </summary>
        public ICollection<Worker> GetAll(params object[] @params)
        {
            return InternalGetAll();
        }

        public ICollection<Worker> GetAll(WorkerParams @params)
        {
            return InternalGetAll(@params);
        }

        private ICollection<Worker> InternalGetAll(WorkerParams @params = null)
        {
            // COALESCE turns each NULL into the text 'empty' so every row yields all eleven
            // values. The column order here fixes the indexes 0 to 10 read in the callback, so the
            // two must change together. {10} is the table name given to the base constructor.
            var query = string.Format(
@"
SELECT (
    Id || '{0}' || 
    Guid || '{1}' || 
    COALESCE(CreateDate::text, 'empty') || '{2}' || 
    COALESCE(Name::text, 'empty') || '{3}' || 
    COALESCE(SecondName::text, 'empty') || '{4}' || 
    COALESCE(ThirdName::text, 'empty') || '{5}' || 
    COALESCE(BirthYear::text, 'empty') || '{6}' || 
    COALESCE(Number::text, 'empty') || '{7}' || 
    COALESCE(IsActive::text, 'empty') || '{8}' || 
    COALESCE(SubdivisionId::text, 'empty') || '{9}' ||
    COALESCE(BirthDate::text, 'empty')
) AS Value 
FROM {10}
", "#*#", "#*#", "#*#", "#*#", "#*#", "#*#", "#*#", "#*#", "#*#", "#*#", _table);

            // A null or empty id list adds no WHERE clause. Ids 3 and 7 append WHERE SubdivisionId
            // IN (3, 7) after the FROM clause.
            if (@params?.SubdivisionIds != null && @params.SubdivisionIds.Any())
            {
                query = $" {query} WHERE SubdivisionId IN ({string.Join(", ", @params.SubdivisionIds)})";
            }

            return GetAll(query, (properties) =>
            {
                var workerId = int.Parse(properties[0]);

                // 'empty' maps back to null for text fields, and to 0 or DateTime.MinValue for
                // BirthYear and BirthDate. IsActive is true only for the text 'true'. A
                // subdivision id missing from SubdivisionsById leaves Subdivision null.
                var worker = new Worker
                {
                    Id = workerId,
                    Guid = Guid.Parse(properties[1]),
                    CreateDate = DateTime.Parse(properties[2]),
                    Name = properties[3] != "empty" ? properties[3] : null,
                    SecondName = properties[4] != "empty" ? properties[4] : null,
                    ThirdName = properties[5] != "empty" ? properties[5] : null,
                    BirthYear = properties[6] != "empty" ? int.Parse(properties[6]) : default(int),
                    Number = properties[7] != "empty" ? properties[7] : null,
                    IsActive = properties[8] != "empty" && (properties[8] == "true"),
                    Subdivision = (properties[9] != "empty" && @params?.SubdivisionsById != null && @params.SubdivisionsById.ContainsKey(int.Parse(properties[9])))
                        ? @params.SubdivisionsById[int.Parse(properties[9])]
                        : null,
                    BirthDate = properties[10] != "empty" ? DateTime.Parse(properties[10]) : default(DateTime)
                };

                // References are attached only when the params hold an entry for this worker's id.
                if (@params?.ProfessionReferencesByWorkerId != null && @params.ProfessionReferencesByWorkerId.ContainsKey(workerId))
                    worker.AddProfessionReferences(@params.ProfessionReferencesByWorkerId[workerId].ToList());

                return worker;
            });
        }
    }
}
