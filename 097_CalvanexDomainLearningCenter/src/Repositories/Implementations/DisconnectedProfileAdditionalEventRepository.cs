/*
 * Reads, inserts and removes the links between profiles and additional events in the
 * additionalevent___profile table. Reading joins each link to its profile and event to return
 * their names, type and settings. Inserting can first create the event itself when the entry
 * carries no event id, and then writes the link with the id that came back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// The additional events of profiles (AdditionalEvent___Profile with the event and profile
    /// rows) in a node's database. An entry with AdditionalEventId 0 names an event the node does
    /// not hold: inserting it adds that event ("additionalevent") first.
    /// </summary>
    public class DisconnectedProfileAdditionalEventRepository : BaseReadDisconnectedEntityRepositoryWithParams<ProfileAdditionalEvent>,
        IDisconnectedEntityRepositoryWithInsert<ProfileAdditionalEvent>,
        IDisconnectedEntityRepositoryWithRemove<ProfileAdditionalEvent>
    {
        public DisconnectedProfileAdditionalEventRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "additionalevent___profile")
        {
        }

        public override ICollection<ProfileAdditionalEvent> GetAll(params object[] @params)
        {
            // The inner joins drop links whose profile or event row is missing. Rows are ordered
            // by profile, then by event id. Type is stored as an AdditionalEventType name and
            // parsed back to its int value, with NULL giving 0.
            return _nativeDbConnection.GetList($@"SELECT ap.ProfileId, p.Name, ap.AdditionalEventId, ae.Name, ae.Type, ae.JsonSettings
  FROM {_table} ap
  JOIN profile p ON p.Id = ap.ProfileId
  JOIN additionalevent ae ON ae.Id = ap.AdditionalEventId
 ORDER BY ap.ProfileId, ap.AdditionalEventId", new Dictionary<string, object>(), r => new ProfileAdditionalEvent
                {
                    ProfileId = r.GetInt32(0),
                    ProfileName = r.IsDBNull(1) ? null : r.GetString(1),
                    AdditionalEventId = r.GetInt32(2),
                    AdditionalEventName = r.IsDBNull(3) ? null : r.GetString(3),
                    AdditionalEventType = r.IsDBNull(4) ? 0 : (int)Enum.Parse(typeof(AdditionalEventType), r.GetString(4)),
                    AdditionalEventJsonSettings = r.IsDBNull(5) ? null : r.GetString(5)
                })
                .ToList();
        }

        public void Insert(params ProfileAdditionalEvent[] entities)
        {
            foreach (var e in entities)
            {
                // An id of 0 means the event is not in this database yet. A new additionalevent
                // row is made from the entry's name, type and settings, and the returned id is
                // written back onto the entry, so inserting the same object again reuses it.
                if (e.AdditionalEventId == 0)
                {
                    // The int type is cast to AdditionalEventType and stored by name, matching how
                    // GetAll parses it. A null name or settings value is sent as DBNull.
                    e.AdditionalEventId = _nativeDbConnection.UniqueResult("INSERT INTO additionalevent (Name, Type, JsonSettings) VALUES (@name, @type, @settings) RETURNING Id;",
                        new Dictionary<string, object>
                        {
                            { "@name", (object)e.AdditionalEventName ?? DBNull.Value },
                            { "@type", ((AdditionalEventType)e.AdditionalEventType).ToString() },
                            { "@settings", (object)e.AdditionalEventJsonSettings ?? DBNull.Value }
                        });
                }

                // The link uses the entry's event id, whether it was given or just created.
                _nativeDbConnection.ExecuteUpdate($"INSERT INTO {_table} (ProfileId, AdditionalEventId) VALUES (@profileid, @eventid)",
                    new Dictionary<string, object> { { "@profileid", e.ProfileId }, { "@eventid", e.AdditionalEventId } });
            }
        }

        public void Remove(params ProfileAdditionalEvent[] entities)
        {
            foreach (var e in entities)
            {
                // Removes only the link. The additionalevent row stays, including one that Insert
                // created.
                _nativeDbConnection.ExecuteUpdate($"DELETE FROM {_table} WHERE ProfileId = @profileid AND AdditionalEventId = @eventid",
                    new Dictionary<string, object> { { "@profileid", e.ProfileId }, { "@eventid", e.AdditionalEventId } });
            }
        }
    }
}
