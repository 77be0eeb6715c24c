/*
 * Authenticates an employee for a request and logs them out. Authorize takes the identity from the
 * integration cookie when present, otherwise from the access token. It then requires an active
 * employee and a workplace token, and checks workplace registration for non-integration logins
 * under W2PersonalKeys. Only then does it fill the result's claims from the employee and the
 * configuration. Both Logout overloads release the employee's activity state and unregister them,
 * then either leave integration mode or clear the access token.
 */
using System;
using System.Linq;
using System.Web;
using NHibernate.Linq;
using Calvanex.Configuration;
using Calvanex.Core.Mvc.Security;
using Calvanex.Core.Security;
using Calvanex.Core.Web;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Auth
{
    using RegistrationType = Calvanex.Domain.LearningCenter.NotPersisted.RegistrationType;
    public static class EmployeeAuthorization
    {
        public static EmployeeAuthorizationResult Authorize(HttpContextBase httpContext, IRepository<Employee, Guid> repository)
        {
            var integrationContext = IntegrationAuthorization.FetchIntegrationContext(httpContext);
            var authorizationResult = integrationContext.IsIntegration()
                ? integrationContext.ToAuthorizationResult()
                : new EmployeeAuthorizationResult(EmployeeAccessTokenAuthorization.Authorize(httpContext.Request));

            // Failed token or integration results are returned as they are, with their error and
            // cookie advice.
            if (!authorizationResult.IsAuthenticated)
            {
                return authorizationResult;
            }

            var employeeId = authorizationResult.EmployeeId;
            // Group is fetched in the same query because its exam settings and flags are read
            // below.
            var employee = repository
                .Where(o => o.Id == employeeId && o.IsActive)
                .Fetch(o => o.Group)
                .FirstOrDefault();

            if (employee == null)
            {
                // The id authenticated, but the employee is missing or inactive.
                return EmployeeAuthorizationResult.AsUnauthorized("Employee does not exist", false);
            }

            var (token, success, error) = httpContext.TryFetchWorkPlaceToken();
            if (!success)
            {
                return EmployeeAuthorizationResult.AsUnauthorized($"Workplace token: [{error}]", false);
            }

            CalvanexConfiguration configuration = Config.Get<CalvanexConfiguration>(null as ISessionManager);

            // Integration logins skip this check. IsRegistered receives the group's
            // BlockExamFromDifferentWorkplaces flag, and a false result comes back with advice to
            // delete cookies.
            if (configuration.RegistrationType == RegistrationType.W2PersonalKeys && !authorizationResult.IsIntegration)
            {
                var blockRegisterFromAnotherWorkplace = employee.Group.ExamSettings.BlockExamFromDifferentWorkplaces;
                var employeeIsRegistered = AuthenticatedEmployeeRegister.IsRegistered(
                    employeeId, token, blockRegisterFromAnotherWorkplace);

                if (!employeeIsRegistered)
                {
                    return EmployeeAuthorizationResult.AsUnauthorized("Different workplace token is already registered", true);
                }
            }

            // Claims are set only after every check passes, so the earlier unauthorized results
            // carry no login or workplace token.
            authorizationResult.InitClaims(
                token,
                employee.IsAnonymous,
                employee.IsVerified,
                employee.Group.IsEmployeeVerificationRequired,
                employee.Group.RequireConfirmationPersonalData,
                employee.Group.RequireConsentProcessingPersonalData,
                employee.PersonalDataConfirmed,
                employee.ProcessingPersonalDataConsented,
                employee.Login,
                employee.ToString(),
                employee.UILocale,
                configuration.RegistrationType);

            return authorizationResult;
        }

        public static void Logout(HttpContextBase httpContext)
        {
            var identity = httpContext.User.FetchEmployeeIdentity();
            // Release runs before the mode is exited, while the identity still tells whether it is
            // briefing, SCORM or a plain login.
            EmployeeActivity.Release(identity, httpContext.Response);
            AuthenticatedEmployeeRegister.Unregister(identity.EmployeeId);

            if (identity.IsIntegration)
            {
                IntegrationAuthorization.ExitIntegrationMode(httpContext);
            }
            else
            {
                EmployeeAccessTokenAuthorization.Logout(httpContext.Response);
            }
        }

        public static string Logout(HttpContextBase httpContext, string defaultReferer)
        {
            var identity = httpContext.User.FetchEmployeeIdentity();
            EmployeeActivity.Release(identity, httpContext.Response);
            AuthenticatedEmployeeRegister.Unregister(identity.EmployeeId);

            if (identity.IsIntegration)
            {
                // The referer is read before ExitIntegrationMode, so the caller gets the
                // integration's return address instead of defaultReferer.
                var integrationReferer = identity.IntegrationReferer;
                IntegrationAuthorization.ExitIntegrationMode(httpContext);
                return integrationReferer;
            }
            else
            {
                EmployeeAccessTokenAuthorization.Logout(httpContext.Response);
                return defaultReferer;
            }
        }
    }
}
