/*
 * MVC action filter that lets an action run only from a registered terminal. A request without a
 * binding key is redirected to the cookie request page with its path, method and query. An unknown
 * binding key clears the terminal cookies and throws. PIN terminals that disallow mobile login
 * admit one user at a time through a static, process-wide map from binding key to last user and
 * time. On success it writes host registration cookies carrying the terminal Id and a token from
 * the binding and registration keys.
 */
using Calvanex.Core.Activation;
using Calvanex.Briefing.Domain;
using Calvanex.Briefing.Domain.NotPersisted;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Calvanex.I18N.Core;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Web
{
   
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class CheckHostRegistrationAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// Ten minutes in milliseconds: 600000 / 60000 = 10.
        /// </summary>
        private const int userSessionLogoutInterval = 600000;
        /// <summary>
        /// Shared by every filter instance in the process and guarded by locking on itself; entries
        /// are overwritten but never removed.
        /// </summary>
        private static readonly Dictionary<string, Tuple<Guid, DateTime>> AuthUserDict =
            new Dictionary<string, Tuple<Guid, DateTime>>();

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var terminalType = TerminalType.Calvanex;
            string bindingKey = CurrentHost.BindingKey;

            // This cookie only decides which exception is thrown when the terminal is unknown.
            if (CurrentHost.GetCookieValue("TerminalType") == TerminalType.Pin.ToString())
                terminalType = TerminalType.Pin;

            if (string.IsNullOrEmpty(bindingKey))
            {
                var returnUrl = filterContext.HttpContext.Request.Url?.AbsolutePath;
                var method = filterContext.HttpContext.Request.HttpMethod;
                var query = !string.IsNullOrWhiteSpace(filterContext.HttpContext.Request.Url?.Query)
                    ? filterContext.HttpContext.Request.Url.Query.TrimStart('?')
                    : string.Empty;

                // The original query is escaped into one parameter, e.g. "?a=1&b=2" becomes
                // query=a%3D1%26b%3D2.
                filterContext.Result = new RedirectResult($"~/RequestCookie/Index?returnUrl={returnUrl}&method={method}&query={Uri.EscapeDataString(query)}");
                return;
            }

            var terminal =
                TerminalCache.GetCachedTerminal(bindingKey);

            if (terminal == null)
            {
                // Cookies are dropped before throwing, so the next request arrives without them.
                CurrentHost.RemovePreshiftBriefingModeCookie();
                RemoveTerminalCookies();

                if (terminalType == TerminalType.Calvanex)
                    throw new NotRegisteredHostException();
                else
                    throw new Exception(Messages.WrongPin);
            }

            if (terminal.Type == TerminalType.Pin && !terminal.AllowLoginFromMobile)
            {
                //Check if another user have already logged in pin terminal
                lock (AuthUserDict)
                {
                if (AuthUserDict.TryGetValue(bindingKey, out var loginDate))
                {
                    // Another user is refused only while the previous login is under ten minutes
                    // old; the same user, or anyone after that, takes over the slot.
                    if ((DateTime.Now - loginDate.Item2).TotalMilliseconds < userSessionLogoutInterval
                        && loginDate.Item1 != CurrentHost.GetUserGuid())
                    {
                        RemoveTerminalCookies();
                        throw new Exception(Messages.TerminalIsOccupiedException);
                    }
                }
                // Refreshed on every accepted request, so continued use keeps the slot held.
                AuthUserDict[bindingKey] =
                    new Tuple<Guid, DateTime>(CurrentHost.GetUserGuid(), DateTime.Now);
                }
            }

            // The cookie value joins terminal Id and token with an underscore, e.g. "12_" followed
            // by the token.
            CurrentHost.AddHostRegistrationCookies($"{terminal.Id}_{TerminalHelper.GenerateHostToken(bindingKey, terminal.RegistrationKey)}");
        }

        private void RemoveTerminalCookies()
        {
            CurrentHost.RemoveCookiesbyName("HostToken");
            CurrentHost.RemoveCookiesbyName("BindingKey");
            CurrentHost.RemoveCookiesbyName("IsPinTerminal");
        }
    }
}
