/*
 * Answers whether Birthday is a required employee field, reading the settings through the injected
 * native database connection.
 */
using Calvanex.Domain.LearningCenter.Interfaces;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// Whether the node's employee field settings mark the Birthday field as required.
    /// </summary>
    public class DefaultBirthdayRequirementProvider : IBirthdayRequirementProvider
    {
        private readonly INativeDbConnection _nativeDbConnection;

        public DefaultBirthdayRequirementProvider(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        public bool IsBirthdayRequired()
        {
            // Settings are fetched anew through a fresh provider on each call, and only the
            // Birthday flag is read.
            return new UserFieldsSettingsProvider(_nativeDbConnection).Fetch().Birthday.IsRequired;
        }
    }
}
