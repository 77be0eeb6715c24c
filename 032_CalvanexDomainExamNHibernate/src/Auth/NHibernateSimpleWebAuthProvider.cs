/*
 * Decides whether a web request may take an exam or open preparation material. It finds the
 * employee from an explicit id or the auth cookie, and for SCORM integration may create that
 * employee. It rejects missing or inactive employees. Under OAuth registration it also requires
 * workplace authentication, unless the request comes from the briefing cabinet. Both entry points
 * load the employee inside a unit of work and, only on success, write the registration cookie and
 * a day-long "info" cookie and then commit. The configured registration type chooses between
 * anonymous, self-registration and OAuth behaviour, and Logout clears the cookie and tells the
 * authentication service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Routing;
using Calvanex.Configuration;
using Calvanex.Core.Mvc.Security;
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.Auth;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.NHibernate.Attempts;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.DataServices;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Repositories;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Extensions;
using CalvanexConfiguration = Calvanex.Domain.LearningCenter.CalvanexConfiguration;
using RegistrationType = Calvanex.Domain.LearningCenter.NotPersisted.RegistrationType;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Domain.LearningCenter.Dto;
using Calvanex.Domain.LearningCenter.NotPersisted;

namespace Calvanex.Domain.Exam.NHibernate.Auth
{
    using RegistrationType = Calvanex.Domain.LearningCenter.NotPersisted.RegistrationType;
    public class NHibernateSimpleWebAuthProvider : ISimpleWebAuthProvider
    {
        private readonly IUnitOfWorkFactory _uowFactory;
        private readonly IRepositoryFactory _repoFactory;
        private readonly ISessionManager _sessionManager;
        private readonly IAuthenticationService _authenticationService;
        /// <summary>
        /// Built in the constructor from the repository factory rather than injected; used only by
        /// AuthorizeForExam.
        /// </summary>
        private readonly IPassedMaterialsProvider _passedMaterialsProvider;
        /// <summary>
        /// Used only by the SCORM branch of AuthorizeForPrepare to create employees that are not
        /// yet stored.
        /// </summary>
        private readonly ILmsIntegrationEmployeeService _employeeService;

        /// <summary>
        /// Path fragment that exempts a request from the OAuth workplace check when it appears
        /// anywhere in the decoded URL path.
        /// </summary>
        private const string BriefingCabinetUrl = "Briefing/Cabinet/";

        public NHibernateSimpleWebAuthProvider(IUnitOfWorkFactory uowFactory
            , IRepositoryFactory repoFactory
            , ISessionManager sessionManager
            , IOptimisticLockDisconnectedEmployeeRepository optimisticLockDisconnectedEmployeeRepository
            , IAuthenticationService authenticationService)
        {
            if (uowFactory == null) throw new ArgumentNullException("uowFactory");
            if (repoFactory == null) throw new ArgumentNullException("repoFactory");
            if (sessionManager == null) throw new ArgumentNullException("sessionManager");

            _uowFactory = uowFactory;
            _repoFactory = repoFactory;
            _sessionManager = sessionManager;
            _authenticationService = authenticationService;
            _passedMaterialsProvider = new NHibernatePassedMaterialsInternalProvider(repoFactory);
            // The employee service shares the repository factory and takes the optimistic-lock
            // repository passed to the constructor.
            _employeeService = new LmsIntegrationEmployeeService(repoFactory, optimisticLockDisconnectedEmployeeRepository, null);
        }

        public SimpleAuthExamResult AuthorizeForExam(AuthCookieRegistration cookieRegistration, RequestContext requestContext, Guid? employeeId)
        {
            // Starts unauthorized with empty material lists, so every early return still hands
            // back a non-null PassedMaterials.
            var retVal = new SimpleAuthExamResult
            {
                IsAnonymous = false,
                IsAuthorized = false,
                PassedMaterials = new ExamPassedMaterials
                {
                    PassedMaterials = new List<Guid>(),
                    PreliminaryPassedMaterials = new List<Guid>()
                }
            };

            var anonEmployeeId = GetAnonymousEmployeeIdOrDefault(requestContext, cookieRegistration);
            // An explicit id overrides the cookie's anonymous id: with cookie id A and argument B,
            // B is used; with a null argument the cookie value or Guid.Empty stays.
            if (employeeId.HasValue && employeeId.Value != anonEmployeeId)
            {
                anonEmployeeId = employeeId.Value;
            }

            var employeesRepository = _repoFactory.CreateFor<Employee, Guid>();
            using (var uow = _uowFactory.Create())
            {
                var config = Config.Get<CalvanexConfiguration>(null);

                var isSelfRegistration =
                    config.RegistrationType == RegistrationType.Anonymous;

                // Only under Anonymous registration does a known anonymous id replace the
                // argument; otherwise employeeId is looked up unchanged, and it may be null.
                if (anonEmployeeId != Guid.Empty && isSelfRegistration)
                {
                    retVal.IsAnonymous = true;
                    employeeId = anonEmployeeId;
                }

                var employee = employeesRepository.GetById(employeeId);
                if (employee == null ||
                    employee.IsActive == false)
                {
                    return retVal;
                }

                var isOauthRegistration = config.RegistrationType == RegistrationType.OAuth;

                // IsAuthenticated may throw CookiesDisabledException when no workplace token
                // cookie can be read, so the briefing exemption does not prevent that call.
                if (isOauthRegistration &&
                    IsAuthenticated(requestContext, employee) == false &&
                    IsRequestFromBriefing(requestContext) == false)
                {
                    return retVal;
                }

                retVal.ConcreteEmployeeId = employee.Id;
                retVal.IsAuthorized = true;
                retVal.EmployeeFullName = employee.ToString();

                retVal.PassedMaterials = _passedMaterialsProvider.GetPassedMaterials(employee.Id);
                // Self-registration stores the real employee id; otherwise an anonymous id in play
                // is written back as anonymousEmployeeId so GetAnonymousEmployeeIdOrDefault finds
                // it next time.
                if (isSelfRegistration)
                {
                    cookieRegistration.Set(requestContext.HttpContext.Response,
                        new { employeeId = employee.Id });
                }
                else if (anonEmployeeId != Guid.Empty)
                {
                    cookieRegistration.Set(requestContext.HttpContext.Response,
                        new { anonymousEmployeeId = employee.Id });
                }
                SetCookieInfo(requestContext.HttpContext.Response, employee.Login);
                // Early returns leave the using block without committing, so only a successful
                // authorization commits.
                uow.Commit();
            }

            return retVal;
        }

        public SimpleAuthResult AuthorizeForPrepare(AuthCookieRegistration cookieRegistration, RequestContext requestContext, Guid? employeeId,
            bool isScormIntegration = false, Guid? workplaceToken = null, string fullname = null)
        {
            var retVal = new SimpleAuthResult
            {
                IsAnonymous = false,
                IsAuthorized = false
            };

            // A cookie marked inactive by an earlier call short-circuits here without opening a
            // unit of work; a missing or unparsable flag is ignored.
            var authCookie = cookieRegistration.Get(requestContext.HttpContext.Request);
            if (authCookie != null)
            {
                bool employeeIsActive;
                if (bool.TryParse(authCookie.Values.Get("employeeIsActive") ?? "", out employeeIsActive) &&
                    employeeIsActive == false)
                {
                    return retVal;
                }
            }

            using (var uow = _uowFactory.Create())
            {
                // Besides returning the employee, this fills retVal.ConcreteEmployeeId and
                // retVal.IsAnonymous.
                var employee = GetEmployee(requestContext, cookieRegistration, retVal, employeeId);

                var scormIntegrationCookie = requestContext.HttpContext.Request.Cookies["employeeScormIntegration"];

                var config = Config.Get<CalvanexConfiguration>(null);

                // SCORM case: an id is known but no stored employee exists, so one is created from
                // cookie data, or failing that from the URL parameters.
                if (employee == null && isScormIntegration && retVal.ConcreteEmployeeId.HasValue && retVal.ConcreteEmployeeId.Value != Guid.Empty)
                {
                    if (scormIntegrationCookie?.Value != null)
                    {
                        var scormIntegrationCookieValue = HttpUtility.UrlDecode(scormIntegrationCookie.Value).FromLegacyCookieString();
                        // An unparsable token leaves workPlaceToken as Guid.Empty and it is passed
                        // on as is.
                        Guid.TryParse(scormIntegrationCookieValue["workPlaceToken"], out var workPlaceToken);

                        var scormEmployeeInfo = new LmsEmployeeInfo
                        {
                            Id = retVal.ConcreteEmployeeId.Value,
                            FullName = scormIntegrationCookieValue["fullName"]
                        };

                        employee = _employeeService.CreateEmployeeForLmsIntegration(scormEmployeeInfo, workPlaceToken, false);
                    }
                    else
                    {
                        // Both a non-blank name and a non-empty token are required when the SCORM
                        // cookie is absent.
                        if (!string.IsNullOrWhiteSpace(fullname) && workplaceToken.HasValue && workplaceToken.Value != Guid.Empty)
                        {
                            var scormEmployeeInfo = new LmsEmployeeInfo
                            {
                                Id = retVal.ConcreteEmployeeId.Value,
                                FullName = fullname
                            };

                            employee = _employeeService.CreateEmployeeForLmsIntegration(scormEmployeeInfo, workplaceToken.Value, false);
                        }
                        else
                        {
                            throw new Exception("Params [FullName] and [workplaceToken] must be presented either in cookie or in url`s params.");
                        }
                    }
                } 
                else if (employee == null || !employee.IsActive)
                {
                    cookieRegistration.Set(requestContext.HttpContext.Response, new { employeeIsActive = false });
                    return retVal;
                }

                var isOauthRegistration = config.RegistrationType == RegistrationType.OAuth;

                // SCORM integration skips the OAuth check. The workplaceToken argument is used
                // when given, so the cookie is read only when it is null.
                if (isScormIntegration == false &&
                    isOauthRegistration &&
                    IsAuthenticated(requestContext, employee, workplaceToken) == false &&
                    IsRequestFromBriefing(requestContext) == false)
                {
                    return retVal;
                }

                retVal.IsAuthorized = true;
                retVal.EmployeeFullName = employee.ToString();

                // Records the id for GetEmployee and the active flag for the early cookie check on
                // later calls.
                cookieRegistration.Set(requestContext.HttpContext.Response,
                    new { employeeId = employee.Id, employeeIsActive = employee.IsActive });
                SetCookieInfo(requestContext.HttpContext.Response, employee.Login);
                uow.Commit();
            }

            return retVal;
        }

        /// <summary>
        /// Returns Guid.Empty when the cookie is absent or its anonymousEmployeeId value is not a
        /// GUID; virtual so subclasses can change where the id comes from.
        /// </summary>
        protected virtual Guid GetAnonymousEmployeeIdOrDefault(RequestContext requestContext, AuthCookieRegistration cookieRegistration)
        {
            var authCookie = cookieRegistration.Get(requestContext.HttpContext.Request);
            if (authCookie == null)
            {
                return Guid.Empty;
            }

            Guid anonEmployeeId;
            if (Guid.TryParse(authCookie["anonymousEmployeeId"] ?? string.Empty, out anonEmployeeId) == false)
            {
                return Guid.Empty;
            }

            return anonEmployeeId;
        }

        /// <summary>
        /// A non-empty employeeId argument wins over the cookie's employeeId value; with argument
        /// null and cookie value X, X is loaded. Returns null when neither yields a non-empty id.
        /// </summary>
        protected virtual Employee GetEmployee(RequestContext requestContext, AuthCookieRegistration cookieRegistration,
            SimpleAuthResult result, Guid? employeeId)
        {
            var config = Config.Get<CalvanexConfiguration>(_sessionManager);
            // IsAnonymous is true for every registration type other than OAuth.
            result.IsAnonymous = !(config.RegistrationType == RegistrationType.OAuth);

            var authCookie = cookieRegistration.Get(requestContext.HttpContext.Request);
            if (employeeId.HasValue && employeeId != Guid.Empty)
            {
                result.ConcreteEmployeeId = employeeId.Value;
            }
            else if (authCookie != null && Guid.TryParse(authCookie.Values.Get("employeeId"), out var employeeIdGuid))
            {
                result.ConcreteEmployeeId = employeeIdGuid;
            }

            if (result.ConcreteEmployeeId != null && result.ConcreteEmployeeId != Guid.Empty)
            {
                var employeesRepository = _repoFactory.CreateFor<Employee, Guid>();
                return employeesRepository.GetById(result.ConcreteEmployeeId.Value);
            }

            return null;
        }

        /// <summary>
        /// Writes the login into an "info" cookie at the site root that expires at the start of the
        /// next local day, not 24 hours from now.
        /// </summary>
        private static void SetCookieInfo(HttpResponseBase res, string value)
        {
            var cookie = new HttpCookie("info");
            cookie.Expires = DateTime.Today.AddDays(1);
            cookie.Path = "/";
            cookie.Values.Add("employee", value);
            res.Cookies.Add(cookie);
        }
        
        /// <summary>
        /// Clears the registration cookie on the response, then asks the authentication service to
        /// log the employee out.
        /// </summary>
        public void Logout(AuthCookieRegistration cookieRegistration, RequestContext requestContext, Guid employeeId)
        {
            cookieRegistration.Unset(requestContext.HttpContext.Response);
            _authenticationService.Logout(employeeId);
        }

        /// <summary>
        /// The request cookie is checked first, then the response cookie, so a token set earlier in
        /// the same request is still found.
        /// </summary>
        private static Guid GetWorkPlaceToken(RequestContext requestContext)
        {
            var cookie = requestContext.HttpContext.Request.Cookies["WorkplaceToken"]
                         ?? requestContext.HttpContext.Response.Cookies["WorkplaceToken"];
            
            // A missing cookie or a non-GUID value is reported as CookiesDisabledException.
            if (cookie == null || Guid.TryParse(cookie.Value, out var workPlaceToken) == false)
            {
                throw new CookiesDisabledException();
            }

            return workPlaceToken;
        }

        private static bool IsRequestFromBriefing(RequestContext requestContext)
        {
            // The path is URL-decoded before the case-sensitive substring check, so an encoded
            // form of the briefing path also matches.
            var path = HttpUtility.UrlDecode(requestContext.HttpContext.Request.Url.AbsolutePath) ?? string.Empty;
            return path.Contains(BriefingCabinetUrl);
        }

        /// <summary>
        /// Exclusive mode comes from the employee's group exam settings, and an explicit token
        /// takes priority over the WorkplaceToken cookie.
        /// </summary>
        private bool IsAuthenticated(RequestContext requestContext, Employee employee, Guid? workPlaceToken = null)
        {
            var exclusiveEmployeeMode = employee.Group.ExamSettings.BlockExamFromDifferentWorkplaces;

            return  _authenticationService.IsAuthenticated(employee.Id,
                workPlaceToken ?? GetWorkPlaceToken(requestContext),
                exclusiveEmployeeMode);
        }
    }
}
