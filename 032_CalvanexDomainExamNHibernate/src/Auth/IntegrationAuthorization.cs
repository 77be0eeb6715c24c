/*
 * Handles the integration mode, in which an external referer signs an employee in through a cookie
 * instead of an access token. The entry methods find or create the employee and write the
 * IntegrationContext cookie with the referer and extra keys. They then parse that same cookie back
 * into an authorization result, fill its claims and set it as the current user, so the identity
 * already applies in the entering request. Later requests read the cookie through
 * FetchIntegrationContext, and ExitIntegrationMode expires it.
 */
using System;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using Calvanex.Configuration;
using Calvanex.Core.Web;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.DataServices;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.I18N;

namespace Calvanex.Domain.Exam.NHibernate.Auth
{
    public static class IntegrationAuthorization
    {
        private const string _integrationCookieName = "IntegrationContext";

        /// <summary>
        /// Prefers the cookie sent with the request and falls back to the response, so a cookie
        /// written earlier in this request is also found.
        /// </summary>
        public static IntegrationAuthorizationContext FetchIntegrationContext(this HttpContextBase httpContext)
        {
            var integrationCookie = httpContext.Request.Cookies[_integrationCookieName];
            if (integrationCookie == null)
            {
                integrationCookie = httpContext.Response.Cookies[_integrationCookieName];
            }
            // A cookie with no values is not parsed as found; it is looked up again by name
            // through Response.Cookies.Get.
            if (integrationCookie is {Values: {Count: 0}}) // если это не удалить, будет ошибка Multiple Set-Cookie
            {
                integrationCookie = httpContext.Response.Cookies.Get(_integrationCookieName);
            }

            return FetchIntegrationContext(integrationCookie);
        }

        /// <summary>
        /// A null cookie yields an empty context, and a cookie whose referer is not an absolute URI
        /// yields a NoReferer context with no keys. Otherwise every value, referer included, is
        /// copied by key. Example: an absolute referer plus employeeId and lmsProfileId give a
        /// context with all three keys.
        /// </summary>
        public static IntegrationAuthorizationContext FetchIntegrationContext(HttpCookie integrationCookie)
        {
            var state = new IntegrationAuthorizationContext();
            if (integrationCookie != null)
            {
                if (Uri.TryCreate(integrationCookie.Values["referer"], UriKind.Absolute, out var uri))
                {
                    state = new IntegrationAuthorizationContext(uri);
                    foreach (var key in integrationCookie.Values)
                    {
                        state[key.ToString()] = integrationCookie.Values[key.ToString()];
                    }
                }
                else
                {
                    state.IntegrationState = IntegrationAuthorizationContextState.NoReferer;
                }
            }

            return state;
        }

        public static void EnterScormIntegration(
            Guid employeeId,
            Guid workplaceToken,
            string login,
            string fullname,
            int profileId,
            string referer,
            ILmsIntegrationEmployeeService employeeService,
            HttpContextBase httpContext)
        {
            var employee = employeeService.FetchBy(employeeId);

            if (employee == null) 
            {
                // Под этим аккаунтом никогда не заходили в 23ю главу

                // Такая ситуация возникает в том случае, если производится интеграция с 23м факультетом, но 
                // данные о сотруднике перед этим не синхронизировались.
                // Или же, если произошла ошибка во время синхронизации сотрудника.

                // Оба этих случая не должны происходить в продакшене.

                var employeeInfo = new Domain.LearningCenter.Dto.LmsEmployeeInfo
                {
                    Id = employeeId,
                    Login = login,
                    FullName = fullname
                };

                employee = employeeService.CreateEmployeeForLmsIntegration(
                    employeeInfo,
                    workplaceToken,
                    false);
            }

            // The cookie is written to the response and parsed straight back, so this request gets
            // the same context that later requests will read.
            var authorizationResult = FetchIntegrationContext(
                    EnterIntegrationMode(
                        httpContext: httpContext,
                        referer: referer,
                        data: new
                        {
                            returnUrl = "Prepare/StHome/Index",
                            employeeId = employee.Id,
                            lmsProfileId = profileId
                        }))
                .ToAuthorizationResult();

            // Every verification and personal-data flag is passed as false for SCORM entry.
            authorizationResult.InitClaims(
                workplaceToken, 
                employee.IsAnonymous,
                false,
                false,
                false,
                false,
                false,
                false,
                employee.Login,
                employee.ToString(),
                employee.UILocale,
                Config.Get<CalvanexConfiguration>().RegistrationType);

            httpContext.User = new EmployeePrincipal(authorizationResult);
        }

        public static void EnterBriefingIntegration(string referer, Guid employeeId, string integrationRoot, IEmployeeService employeeService, HttpContextBase httpContext)
        {
            Employee integrationEmployee = null;
            // Guid.Empty skips the lookup and always creates a new anonymous employee.
            if (employeeId != Guid.Empty)
            {
                integrationEmployee = employeeService.FetchBy(employeeId);
            }
            if (integrationEmployee == null)
            {
                // The name pattern gets the current employee count plus one, and the login gets a
                // fresh GUID, so logins differ even when names repeat. Example: 41 employees give
                // 42.
                var employeeName = string.Format(Calvanex.I18N.Calvanex.Auth.UnregisteredNamePattern, employeeService.Count() + 1);
                var integrationEmployeeLogin = $"Anonymous_{Guid.NewGuid().ToString()}";
                var employeeSurname = Calvanex.I18N.Calvanex.Auth.UnregisteredSurname;
                integrationEmployee = employeeService.CreateUnregisteredAnonymous(
                    employeeName,
                    employeeSurname,
                    integrationEmployeeLogin);

            }

            var authorizationResult = FetchIntegrationContext(
                    EnterIntegrationMode(
                        httpContext: httpContext,
                        referer: referer,
                        data: new
                        {
                            integrationRoot,
                            employeeId = integrationEmployee.Id
                        }))
                .ToAuthorizationResult();

            var registrationType = Config.Get<CalvanexConfiguration>().RegistrationType;

            // The workplace token is read from the request here, while SCORM entry receives it
            // from the caller.
            authorizationResult.InitClaims(
                httpContext.FetchWorkPlaceToken(),
                integrationEmployee.IsAnonymous,
                false,
                false,
                false,
                false,
                false,
                false,
                integrationEmployee.Login,
                integrationEmployee.ToString(),
                integrationEmployee.UILocale,
                registrationType);

            httpContext.User = new EmployeePrincipal(authorizationResult);
        }

        public static void ExitIntegrationMode(HttpContextBase httpContext)
        {
            var cookie = httpContext.Request.Cookies[_integrationCookieName];
            if (cookie == null)
            {
                cookie = httpContext.Response.Cookies[_integrationCookieName];
            }
            if (cookie == null)
            {
                return;
            }
            // Only a cookie sent by the browser is expired; one found only on the response is left
            // as it is. The replacement uses Path "/", like the created cookie, and an expiry ten
            // years in the past.
            if (httpContext.Request.Cookies[_integrationCookieName] != null)
            {
                httpContext.Response.Cookies.Add(new HttpCookie(_integrationCookieName)
                {
                    Expires = DateTime.Today.AddYears(-10),
                    Path = "/"
                });
            }
        }

        private static HttpCookie EnterIntegrationMode(HttpContextBase httpContext, string referer, object data = null)
        {
            // new Uri throws UriFormatException for a referer that is not absolute, so entry fails
            // before any cookie is written.
            var integrationContext = new IntegrationAuthorizationContext(new Uri(referer, UriKind.Absolute));
            // Property names of the anonymous object become keys and values go through
            // Convert.ToString. Example: lmsProfileId = 5 gives key "lmsProfileId" with value "5".
            foreach (var kv in HtmlHelper.AnonymousObjectToHtmlAttributes(data))
            {
                integrationContext[kv.Key] = Convert.ToString(kv.Value);
            }

            var cookie = CreateIntegrationCookie(integrationContext);
            httpContext.Response.Cookies.Add(cookie);
            return cookie;
        }

        private static HttpCookie CreateIntegrationCookie(IntegrationAuthorizationContext context)
        {
            // The cookie covers the whole site, lasts two days from now and is hidden from page
            // scripts by HttpOnly.
            var cookie = new HttpCookie(_integrationCookieName)
            {
                Path = "/",
                Expires = DateTime.Now.AddDays(2),
                HttpOnly = true
            };

            foreach (var kv in context)
            {
                cookie.Values.Add(kv.Key, kv.Value);
            }
            // Written last, so the context's referer overrides any copied "referer" key and
            // FetchIntegrationContext can parse it back.
            cookie.Values["referer"] = context.IntegrationReferer.ToString();

            return cookie;
        }
    }
}
