/*
 * Reports whether the Company employee field is required, from settings read over the native
 * database connection. Unlike its sibling providers, it implements no interface.
 */
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter
{
    public class DefaultCompanyRequirementProvider
    {
        private readonly INativeDbConnection _nativeDbConnection;

        public DefaultCompanyRequirementProvider(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        public bool IsCompanyRequired()
        {
            return new UserFieldsSettingsProvider(_nativeDbConnection).Fetch().Company.IsRequired;
        }
    }
}
