/*
 * Reads whether the Appointments field is required from the employee field settings, reached
 * through the native database connection.
 */
using Calvanex.Domain.LearningCenter.Interfaces;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// Whether the node's employee field settings mark the Appointments field as required.
    /// </summary>
    public class DefaultAppointmentRequirementProvider : IAppointmentRequirementProvider
    {
        private readonly INativeDbConnection _nativeDbConnection;

        public DefaultAppointmentRequirementProvider(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        public bool IsAppointmentRequired()
        {
            // A new settings provider is built and fetched on every call, so this class keeps no
            // copy of the settings between calls.
            return new UserFieldsSettingsProvider(_nativeDbConnection).Fetch().Appointments.IsRequired;
        }
    }
}
