/*
 * Authenticates a learning-system employee by posting the login and password to a remote LDAP
 * authentication endpoint in the Educational scope, then mapping the returned claims to employee
 * properties through the configured scheme. The stored employee is looked up by the mapped Id and
 * must exist, be active and not be locked. When the scheme says an update is required, the stored
 * entity is refreshed from the claims, using repositories built in the constructor. Missing input,
 * a remote failure or a rejected employee yields an unsuccessful result with no employee.
 */
using Calvanex.Auth.Domain.Ldap.Entities;
using Calvanex.Ldap.Web;
using System;
using Calvanex.Core;
using Calvanex.Core.Web;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.Auth;
using Calvanex.Domain.LearningCenter.DataServices;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Ldap.EntryMapping;
using log4net;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Logging;

namespace Calvanex.Ldap.Auth
{
    /// <summary>
    /// Аутентификатор сотрудников системы обучения через LDAP.
    /// </summary>
    public class LdapEmployeeAuthenticator : IEmployeeAuthenticator
    {
        private readonly IRepository<Employee, Guid> _employeeRepository;
        private readonly IRepository<Company, int> _companyRepository;
        private readonly IRepository<Placement, int> _placementRepository;
        private readonly IRepository<Appointment, int> _appointmentRepository;
        /// <summary>
        /// The scheme is used both to build the claims mapper and to decide whether, and how, the
        /// stored employee is updated.
        /// </summary>
        private readonly LdapAuthScheme _authScheme;
        /// <summary>
        /// The logger is static, so all instances share it; only failures of the remote call are
        /// logged.
        /// </summary>
        private static readonly ILog _log = Log.CreateLogger("ldap-authentication");

        public LdapEmployeeAuthenticator(IRepositoryFactory repositoryFactory, LdapAuthScheme authScheme)
        {
            if (repositoryFactory == null)
            {
                throw new ArgumentNullException("repositoryFactory");
            }
            if (authScheme == null)
            {
                throw new ArgumentNullException("authScheme");
            }
            // A disabled scheme is rejected here, so the scheme is enabled at the time the
            // instance is built.
            if (!authScheme.IsEnabled)
            {
                throw new ArgumentException("authScheme is disabled");
            }
            _authScheme = authScheme;
            // The repositories are created once per instance; the company, placement and
            // appointment repositories are needed only when an update runs.
            _employeeRepository = repositoryFactory.CreateFor<Employee, Guid>();
            _companyRepository = repositoryFactory.CreateFor<Company, int>();
            _placementRepository = repositoryFactory.CreateFor<Placement, int>();
            _appointmentRepository = repositoryFactory.CreateFor<Appointment, int>();
        }

        public virtual AuthenticateResult<Employee> Authenticate(string login, string password)
        {
            // An empty or whitespace login or password fails at once, without contacting the
            // remote service.
            if (string.IsNullOrWhiteSpace(login))
            {
                return new AuthenticateResult<Employee>(null, false);
            }
            if (string.IsNullOrWhiteSpace(password))
            {
                return new AuthenticateResult<Employee>(null, false);
            }
            var authenticateResponse = LdapAuthenticate(login, password);
            // A null response means the call failed and has already been logged; a response that
            // is not authenticated means the credentials were rejected.
            if ((authenticateResponse == null) || !authenticateResponse.IsAuthenticated)
            {
                return new AuthenticateResult<Employee>(null, false);
            }
            // A mapper is built from the scheme on each call and turns the claims dictionary into
            // employee properties, including the Id used for the lookup.
            var actualEmployeeProperties = new LdapEmployeeConverter().ActualEmployeePropertiesMapper
                .CreateLdapEntryMapper(_authScheme)
                .Map(authenticateResponse.Claims);
            var entity = _employeeRepository.GetById(actualEmployeeProperties.Id);
            // A lock flag in the claims rejects the user even when the database record is active;
            // a missing record is not created here.
            if (actualEmployeeProperties.IsLocked || entity == null || !entity.IsActive)
            {
                return new AuthenticateResult<Employee>(null, false);
            }
            // Both requirement providers receive the same native connection object, while the two
            // validators are created fresh for this call.
            if (actualEmployeeProperties.IsUpdateRequired(entity, _authScheme))
            {
                var nativeDbConnection = new NativeDbConnectionBasedOnSessionManager();
                actualEmployeeProperties.Update(entity, _companyRepository, _placementRepository, _appointmentRepository,
                    _employeeRepository,
                    new DefaultBirthdayRequirementProvider(nativeDbConnection),
                    new DefaultSnilsRequirementProvider(nativeDbConnection),
                    new DefaultAppointmentRequirementProvider(nativeDbConnection),
                    new DefaultSnilsValidator(), new DefaultPersonnelNumberValidator(), _authScheme);

            }
            // The entity is returned whether or not it was updated, so a successful result always
            // carries a non-null employee.
            return new AuthenticateResult<Employee>(entity, true);
        }

        /// <summary>
        /// Returns the response only when the call succeeded without an error and, if
        /// authenticated, carries claims; otherwise it returns null after logging. A response
        /// without an error that is not authenticated is returned unchanged.
        /// </summary>
        private static LdapAuthenticateResponse LdapAuthenticate(string login, string password)
        {
            var request = new LdapAuthenticateRequest(login, password, CalvanexScope.Educational);
            // The message includes the login and scope but never the password.
            var unexpectedErrorMessage = $"Unexpected error occurred while [{login}] is authenticating in [{CalvanexScope.Educational}] scope";
            try
            {
                var response = CalvanexHttpRequest.PostJson<LdapAuthenticateRequest, LdapAuthenticateResponse>(CalvanexPaths.CalvanexLdapAuthenticateUri, request);
                if (response == null)
                {
                    return LogAndReturnNull($"{unexpectedErrorMessage}: authentication service is unavailable.");
                }
                if (response.Error != LdapResponseError.None)
                {
                    return LogAndReturnNull($"{unexpectedErrorMessage}: [{response.Error}], {response.Message}.");
                }
                // Authenticated with no claims is treated as an error, since the caller maps the
                // claims to the employee Id.
                if (response.IsAuthenticated && (response.Claims == null || response.Claims.Count == 0))
                {
                    return LogAndReturnNull($"{unexpectedErrorMessage}: is authenticated, but claims is empty.");
                }
                return response;
            }
            catch (Exception exc)
            {
                // Any exception from the post, including transport failures, is logged with its
                // full text and reported to the caller as null, the same as an unavailable
                // service.
                return LogAndReturnNull($"{unexpectedErrorMessage}: {exc}.");
            }
        }

        private static LdapAuthenticateResponse LogAndReturnNull(string error)
        {
            _log.Error(error);
            return null;
        }
    }
}
