/*
 * Sets the request thread's culture before an action runs, choosing the source by scope: exam and
 * preparation pages use the employee plus the language cookie, other known scopes use the cookie
 * alone, and the configured UILocale is passed to both as the default.
 */
using System;
using System.Web.Mvc;
using Calvanex.Configuration;
using Calvanex.Domain.Exam.NHibernate.Auth;
using Calvanex.Domain.LearningCenter;
using Calvanex.Web.Controllers.Base;

namespace Calvanex.Web.Controllers.Security
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
	public class ThreadLocaleAttribute : ActionFilterAttribute
	{
		private readonly ThreadLocaleScope _scope;

		public ThreadLocaleAttribute(ThreadLocaleScope scope)
		{
			_scope = scope;
		}

		public override void OnActionExecuting(ActionExecutingContext filterContext)
		{
			if (filterContext.ActionDescriptor.IsDefined(typeof(IgnoreThreadLocaleAttribute), false))
			{
				return;
			}

			var defaultCulture = FetchDefaultCulture(filterContext);
			// Unknown or unlisted scopes return without touching the culture, though the default
			// culture has already been fetched.
			switch (_scope)
			{
				case ThreadLocaleScope.ExamAndPreparation:
					ThreadLocale.BasedOnEmployeeAndLanguageCookie(filterContext.HttpContext, defaultCulture);
					break;
				case ThreadLocaleScope.Administration:
				case ThreadLocaleScope.Splash:
				case ThreadLocaleScope.Auth:
				case ThreadLocaleScope.Briefing:
				case ThreadLocaleScope.Competition:
					ThreadLocale.BasedOnLanguageCookie(filterContext.HttpContext, defaultCulture);
					break;
				case ThreadLocaleScope.Unknown:
				default:
					return;
			}

		}

		private static string FetchDefaultCulture(ControllerContext filterContext)
		{
			// A unit of work is opened only when the controller is a PController; otherwise using
			// receives null and the configuration is read without one.
			using ((filterContext.Controller as PController)?.UnitOfWork.Create())
			{
				var config = Config.Get<CalvanexConfiguration>();
				return config.UILocale;
			}
		}
	}
}
