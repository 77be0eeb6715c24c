/*
 * Tells whether the Snils field is required, by fetching the employee field settings through the
 * native database connection.
 */
using Calvanex.Domain.LearningCenter.Interfaces;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// Whether the node's employee field settings mark the Snils field as required.
    /// </summary>
    public class DefaultSnilsRequirementProvider : ISnilsRequirementProvider
    {
        private readonly INativeDbConnection _nativeDbConnection;

        public DefaultSnilsRequirementProvider(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        public bool IsSnilsRequired()
        {
            // Each call builds its own settings provider and does its own fetch. Only the Snils
            // entry's IsRequired flag is returned.
            return new UserFieldsSettingsProvider(_nativeDbConnection).Fetch().Snils.IsRequired;
        }
    }
}
