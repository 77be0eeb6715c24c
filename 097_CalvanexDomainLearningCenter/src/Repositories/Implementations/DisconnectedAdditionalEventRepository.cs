/*
 * Reads every row of the additional event table into AdditionalEvent objects through the native
 * connection, with no filter and no ORDER BY, turning the stored type name back into the enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// The additional events (the AdditionalEvent table; the type stored by name), read natively.
    /// </summary>
    public class DisconnectedAdditionalEventRepository : BaseDisconnectedEntityRepository<AdditionalEvent>,
        IReadOnlyDisconnectedEntityRepository<AdditionalEvent>
    {
        public DisconnectedAdditionalEventRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "additionalevent")
        {
        }

        /// <summary>
        /// The params are not used, so every row is always read.
        /// </summary>
        public ICollection<AdditionalEvent> GetAll(params object[] @params)
        {
            // A null type column gives the enum's default value. A name that is not a member of
            // AdditionalEventType makes Enum.Parse throw, which ends the whole read.
            return _nativeDbConnection.GetList($"SELECT id, name, type, jsonsettings FROM {_table}",
                    new Dictionary<string, object>(),
                    reader => new AdditionalEvent
                    {
                        Id = reader.GetInt32(0),
                        Name = reader.IsDBNull(1) ? null : reader.GetString(1),
                        Type = reader.IsDBNull(2) ? default(AdditionalEventType) : (AdditionalEventType)Enum.Parse(typeof(AdditionalEventType), reader.GetString(2)),
                        JsonSettings = reader.IsDBNull(3) ? null : reader.GetString(3)
                    })
                .ToList();
        }
    }
}
