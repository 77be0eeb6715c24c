/*
 * Looks up a display name for an exam attempt by its Guid, using one native SQL query.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
  /// <summary>
  /// Способ нативного получения названия курса попытки
  /// </summary>
  public class DisconnectedAttemptCourseNameRepository : IReadOnlyByIdDisconnectedEntityRepository<string, Guid>
  {
    /// <summary>
    /// Нативное подключение к базе данных
    /// </summary>
    private INativeDbConnection _nativeDbConnection;

    /// <summary>
    /// Конструктор для отсоединенного репозитория
    /// </summary>
    /// <param name="nativeDbConnection">сессия</param>
    public DisconnectedAttemptCourseNameRepository(INativeDbConnection nativeDbConnection)
    {
      _nativeDbConnection = nativeDbConnection;
    }

    public string GetBy(Guid id)
    {
      var parameters = new Dictionary<string, object>
      {
        { "@attemptId", id }
      };

      // The first CTE gives the code and name of the attempt's cached course. The second gives the
      // alphabetically first cached profile name linked to the attempt through profile results,
      // and min() makes it return exactly one row. The cross join therefore yields a row whenever
      // the attempt exists, and coalesce prefers the course name, falling back to the profile
      // name.
      var sql = @"
WITH commonAttempt AS (
SELECT (c.code || ' '::text) || c.name AS mname 
  FROM attempts a 
  LEFT JOIN cachedcourses c ON c.id = a.courseid 
  WHERE a.id = @attemptId
),
profileAttempt AS (
SELECT min(c.""name"") AS mname
  FROM profileresultattempts pra, profileresults p, cachedprofiles c
  WHERE pra.examattemptschemaid = @attemptId
    AND pra.profileresultschemaid = p.id 
    AND p.profileid = c.id 
)
SELECT coalesce(ca.mname, pa.mname )
  FROM commonAttempt ca, profileAttempt pa";
      var attemps = _nativeDbConnection.GetList<string>(
        sql,
        parameters,
        reader => reader.IsDBNull(0) ? null : reader.GetString(0))
        .ToList();

      // An unknown attempt produces no row, so null is returned. A known attempt with neither name
      // also yields null through the reader delegate.
      return attemps.FirstOrDefault();
    }
  }
}
