using System;
using System.Collections.Generic;
using System.Linq;

using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Repositories
{
  /// <summary>
  /// Способ получения результатов профилей по идентификатору результата
  /// </summary>
  public class DisconnectedProfileAttempRepository : IReadOnlyByIdDisconnectedEntityRepository<int, Guid>
  {
    /// <summary>
    /// Нативное подключение к базе данных
    /// </summary>
    private readonly INativeDbConnection _nativeDbConnection;

    /// <summary>
    /// Конструктор для отсоединенного репозитория
    /// </summary>
    /// <param name="nativeDbConnection">сессия</param>
    public DisconnectedProfileAttempRepository(INativeDbConnection nativeDbConnection)
    {
      _nativeDbConnection = nativeDbConnection;
    }

    /// <inheritdoc />
    public int GetBy(Guid id)
    {
      var parameters = new Dictionary<string, object>();

      var sql = "SELECT profileresultschemaid FROM profileresultattempts WHERE examattemptschemaid = @attemptId";
      parameters.Add("@attemptId", id);

      var profileAttempt = _nativeDbConnection.GetList<int>(
        sql,
        parameters,
        reader => reader.GetInt32(0))
        .ToList();

      return profileAttempt.FirstOrDefault();
    }
  }
}
