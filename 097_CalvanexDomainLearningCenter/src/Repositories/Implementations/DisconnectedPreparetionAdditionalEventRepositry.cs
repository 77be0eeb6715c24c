/*
 * Writes each given event's JSON settings into the additionalevent rows of the same name, one
 * UPDATE per event.
 */
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.OrmLite;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// Writes the settings of preparation additional events into the additionalevent table of the
    /// connection's node, matching the events by name.
    /// </summary>
    public class DisconnectedPreparetionAdditionalEventRepositry
    {
        private readonly INativeDbConnection _nativeDbConnection;

        public DisconnectedPreparetionAdditionalEventRepositry(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        public void Update(params PreparationAdditionalEvent[] additionalEvents)
        {
            foreach (var additionalEvent in additionalEvents)
            {
                // Rows are matched by name, not id. Every row with that name gets the settings, a
                // name with no row changes nothing, and a later event in the array overwrites an
                // earlier one of the same name.
                _nativeDbConnection.ExecuteUpdate(
                    "UPDATE additionalevent SET jsonsettings = @jsonSettings WHERE name = @name",
                    new Dictionary<string, object>
                    {
                        { "@jsonSettings", additionalEvent.JsonSettings },
                        { "@name", additionalEvent.Name }
                    });
            }
        }
    }
}
