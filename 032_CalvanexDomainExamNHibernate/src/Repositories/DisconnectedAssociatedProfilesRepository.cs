/*
 * Lists the ids of profiles associated with a given profile through that profile's final test on
 * one node. The repository is built with a native connection and a node id, and each GetAll call
 * runs one SQL query.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Repositories
{
  /// <summary>
  /// Способ получения профилей ассоциированных по экзаменационному курсу
  /// </summary>
  public class DisconnectedAssociatedProfilesRepository
  {
    /// <summary>
    /// Нативное подключение к базе данных
    /// </summary>
    private INativeDbConnection _nativeDbConnection;

    /// <summary>
    /// Идентификатор ноды
    /// </summary>
    private Guid _nodeId;

    /// <summary>
    /// Конструктор для отсоединенного репозитория
    /// </summary>
    /// <param name="nativeDbConnection">Подключение к БД</param>
    /// <param name="nodeId">Идентификатор ноды</param>
    public DisconnectedAssociatedProfilesRepository(INativeDbConnection nativeDbConnection, Guid nodeId)
    {
      _nativeDbConnection = nativeDbConnection;
      _nodeId = nodeId;
    }

    public IEnumerable<int> GetAll(int profileId)
    {
      var parameters = new Dictionary<string, object>
      {
        { "@profileId", profileId },
        { "@nodeId", _nodeId }
      };

      // The query follows the source profile's final-test branch to a turned-on material on this
      // node that was generated from a tag. It then returns every profile whose tags string
      // contains that tag name as a whole #**#-delimited item; wrapping both sides in the
      // delimiter stops tag math from matching math2. The source profile itself is returned if its
      // own tags contain the name.
      var sql = @"
SELECT p.id
  FROM profile p0, profile p, ""CalvanexCatalogue"".tags t, ""CalvanexCatalogue"".branches b, ""CalvanexCatalogue"".materials m, ""CalvanexCatalogue"".activematerialsonnodes aon
 WHERE p0.id = @profileId
   AND p0.finaltestid = b.uniqueid  
   AND b.uniqueid = aon.materialuniqueid 
   AND aon.nodeid = @nodeId
   AND aon.isturnedon
   AND aon.concretematerialid = m.id 
   AND m.coursesource = 'GeneratedFromTag'
   AND b.tagid = t.id 
   AND POSITION(('#**#'|| t.""name"" ||'#**#') IN ('#**#' || p.tags || '#**#')) > 0";
      // A missing profile, a missing final test or no active tag-generated material each yield an
      // empty list.
      return _nativeDbConnection.GetList<int>(
        sql,
        parameters,
        reader => reader.GetInt32(0))
        .ToList();
    }
  }
}
