/*
 * Reads, inserts and deletes rows of the AdditionalEventResults table through a native database
 * connection using hand-written SQL. GetAll builds one query that concatenates each row's columns
 * into a single '#*#'-delimited text value. The query can be narrowed by a collection of
 * MonitoringFinishProfile items. GetAll then rebuilds an AdditionalEventResultSchema from each
 * value by position, and attaches the related cached event, employee and profile result only when
 * the caller passed lookup dictionaries for them. Insert writes related objects back as their ids,
 * and Remove deletes rows by id through the base class's ExecuteBatch.
 */
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.Exam.ProfileResults;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    public class DisconnectedAdditionalEventResultsRepository : 
        BaseReadDisconnectedEntityRepositoryWithParams<AdditionalEventResultSchema>, 
        IDisconnectedEntityRepositoryWithInsert<AdditionalEventResultSchema>,
        IDisconnectedEntityRepositoryWithRemove<AdditionalEventResultSchema>
    {
        /// <summary>
        /// The table name given to the base becomes _table, which every statement in this class
        /// interpolates.
        /// </summary>
        public DisconnectedAdditionalEventResultsRepository(INativeDbConnection nativeDbConnection) : 
            base(nativeDbConnection, "AdditionalEventResults")
        {
        }

        public override ICollection<AdditionalEventResultSchema> GetAll(params object[] @params)
        {
            var monitoringResults = TryGetDisorderedParamOrDefault<ICollection<MonitoringFinishProfile>>(@params);

            // A non-null but empty collection returns an empty list without querying, since it
            // would otherwise produce an empty IN () list. A null collection means no filter, and
            // the whole table is read.
            if (monitoringResults != null && monitoringResults.Count == 0)
            {
                return new List<AdditionalEventResultSchema>();
            }

            // Profile ids and employee ids go into two independent IN lists, so a row can match a
            // profile from one item and an employee from another. For example, items (1, A) and
            // (2, B) also match a row with profile 1 and employee B. Employee ids are quoted
            // because the column holds GUID text.
            var whereClause = monitoringResults != null
                ? "WHERE ConcreteProfileId IN (" + string.Join(", ", monitoringResults.Select(fp => fp.ProfileId)) + ")" +
                  "\r\n    AND ConcreteEmployeeId IN ('" + string.Join("', '", monitoringResults.Select(fp => fp.EmployeeId)) + "')"
                : string.Empty;
            
            // The column order here fixes the indexes read below: 0 is Id through 10 is
            // JsonSettings. Nullable columns are wrapped in COALESCE with the literal 'empty',
            // because concatenating a NULL with || makes the whole value NULL.
            var getEventResultEntitiesString = $@"
SELECT (
	Id || '#*#' ||
	IsPassed || '#*#' ||
	IsTemporary || '#*#' ||
	Timestamp || '#*#' ||
	ConcreteProfileId || '#*#' ||
	ConcreteAdditionalEvent || '#*#' ||
	ConcreteEmployeeId || '#*#' ||
	COALESCE(AdditionalEventId::text, 'empty') || '#*#' ||
	COALESCE(CachedEmployeeId::text, 'empty') || '#*#' ||
	COALESCE(ProfileResultId::text, 'empty') || '#*#' ||
	COALESCE(JsonSettings::text, 'empty')
    ) AS Value 
FROM {_table}
{whereClause}
;";

            // These dictionaries are keyed by id and resolve foreign keys in memory instead of by
            // SQL joins.
            var cachedAdditionalEvents = TryGetDisorderedParamOrDefault<Dictionary<int, CachedAdditionalEventSchema>>(@params);
            var cachedEmployees = TryGetDisorderedParamOrDefault<Dictionary<int, CachedEmployeeSchema>>(@params);
            var profileResults = TryGetDisorderedParamOrDefault<Dictionary<int, ProfileResultSchema>>(@params);

            return _nativeDbConnection
                .GetList(getEventResultEntitiesString)
                .Select((e) =>
                {
                    var entityPropertiesStrings = SplitEntityOnProperties(e);

                    CachedAdditionalEventSchema cachedAdditionalEvent = null;

                    // A relation is set only when its dictionary was passed, the column is not
                    // 'empty', and the id is a key. A row whose AdditionalEventId is 5, read with
                    // a dictionary lacking key 5, gets a null AdditionalEventMapped.
                    if (cachedAdditionalEvents != null
                        && entityPropertiesStrings[7] != "empty"
                        && cachedAdditionalEvents.ContainsKey(int.Parse(entityPropertiesStrings[7])))
                    {
                        cachedAdditionalEvent = cachedAdditionalEvents[int.Parse(entityPropertiesStrings[7])];
                    }

                    CachedEmployeeSchema cachedEmployee = null;

                    if (cachedEmployees != null
                        && entityPropertiesStrings[8] != "empty"
                        && cachedEmployees.ContainsKey(int.Parse(entityPropertiesStrings[8])))
                    {
                        cachedEmployee = cachedEmployees[int.Parse(entityPropertiesStrings[8])];
                    }

                    ProfileResultSchema profileResult = null;

                    if (profileResults != null
                        && entityPropertiesStrings[9] != "empty"
                        && profileResults.ContainsKey(int.Parse(entityPropertiesStrings[9])))
                    {
                        profileResult = profileResults[int.Parse(entityPropertiesStrings[9])];
                    }

                    // The booleans compare against "true", the text PostgreSQL gives when a
                    // boolean is cast during concatenation. JsonSettings turns the 'empty' marker
                    // back into null.
                    return new AdditionalEventResultSchema
                    {
                        Id = int.Parse(entityPropertiesStrings[0]),
                        IsPassed = entityPropertiesStrings[1] == "true",
                        IsTemporary = entityPropertiesStrings[2] == "true",
                        Timestamp = DateTime.Parse(entityPropertiesStrings[3]),
                        ConcreteProfileId = int.Parse(entityPropertiesStrings[4]),
                        ConcreteAdditionalEvent = int.Parse(entityPropertiesStrings[5]),
                        ConcreteEmployeeId = Guid.Parse(entityPropertiesStrings[6]),
                        AdditionalEventMapped = cachedAdditionalEvent,
                        EmployeeMapped = cachedEmployee,
                        ProfileResultMapped = profileResult,
                        JsonSettings = entityPropertiesStrings[10] != "empty" ? entityPropertiesStrings[10] : null
                    };
                }).ToList();
        }

        /// <summary>
        /// Sends one statement per entity, with no batching. Id is left out of the column list, so
        /// its value comes from the database. A null related object is written as a null id.
        /// </summary>
        public void Insert(params AdditionalEventResultSchema[] entities)
        {
            var insertStatement = $@"
INSERT INTO {_table} 
(IsPassed, IsTemporary, Timestamp, ConcreteProfileId, ConcreteAdditionalEvent, ConcreteEmployeeId, AdditionalEventId, CachedEmployeeId, ProfileResultId, JsonSettings) 
VALUES (@ispassed, @istemporary, @timestamp, @concreteprofileid, @concreteadditionalevent, @concreteemployeeid, @additionaleventmapped, @employeemapped, @profileresultmapped, @jsonsettings)";
            foreach (var result in entities)
            {
                var queryParams = new Dictionary<string, object>
                {
                    { "@ispassed", result.IsPassed },
                    { "@istemporary", result.IsTemporary },
                    { "@timestamp", result.Timestamp },
                    { "@concreteprofileid", result.ConcreteProfileId },
                    { "@concreteadditionalevent", result.ConcreteAdditionalEvent },
                    { "@concreteemployeeid", result.ConcreteEmployeeId },
                    { "@additionaleventmapped", result.AdditionalEventMapped?.Id },
                    { "@employeemapped", result.EmployeeMapped?.Id },
                    { "@profileresultmapped", result.ProfileResultMapped?.Id },
                    { "@jsonsettings", result.JsonSettings }
                };

                _nativeDbConnection.ExecuteScalar(insertStatement, queryParams);
            }
        }

        public void Remove(params AdditionalEventResultSchema[] entities)
        {
            // Uses only each entity's Id, building one DELETE per entity and handing them to
            // ExecuteBatch with 10 as its batch argument.
            ExecuteBatch(entities, 10, (e) => $"DELETE FROM {_table} WHERE Id = {e.Id}");
        }
    }
}
