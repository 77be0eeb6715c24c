using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.LearningCenter.NotPersisted;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// Settings of <see cref="CalvanexConfiguration"/> read natively from the node's setting table
    /// (stored there by the configuration under their config keys).
    /// </summary>
    public static class DisconnectedConfig
    {
        /// <summary>
        /// The key of <see cref="CalvanexConfiguration.RegistrationType"/>.
        /// </summary>
        private const string RegistrationTypeKey = "calvanex/config-login/registration-type";

        /// <summary>
        /// The registration type; the default one (Anonymous) when none or no valid one is stored,
        /// as the configuration reads it.
        /// </summary>
        public static RegistrationType GetRegistrationType(INativeDbConnection nativeDbConnection)
        {
            var value = nativeDbConnection.GetList("SELECT value FROM setting WHERE id = @id",
                    new Dictionary<string, object> { { "id", RegistrationTypeKey } },
                    r => r.IsDBNull(0) ? null : r.GetString(0))
                .FirstOrDefault();
            RegistrationType registrationType;
            return Enum.TryParse(value, out registrationType) ? registrationType : default(RegistrationType);
        }
    }
}
