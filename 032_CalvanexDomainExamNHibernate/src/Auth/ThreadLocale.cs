/*
 * Sets the current thread's culture and UI culture for a web request. A "lang" or "language"
 * request parameter wins and is saved to a cookie; next comes that cookie, then the employee's UI
 * locale, then a supplied default.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Web;

namespace Calvanex.Domain.Exam.NHibernate.Auth
{
	public static class ThreadLocale
	{
		private const string userCookieCalvanexLanguage = "calvanexUserLanguage";

		/// <summary>
		/// The request parameter is tried first. If it changes the culture, the cookie and employee
		/// locale are ignored for this request.
		/// </summary>
		public static void BasedOnEmployeeAndLanguageCookie(HttpContextBase httpContext, string defaultCulture)
		{
			if (TryForceSetBasedOnLanguageParamFromRequest(httpContext))
				return;

			var employeeIdentity = httpContext.User.FetchEmployeeIdentity();
			var languageCookie = httpContext.Request.Cookies[userCookieCalvanexLanguage];
			var culture = languageCookie != null && !string.IsNullOrWhiteSpace(languageCookie.Value)
				? languageCookie.Value
				: (employeeIdentity is UnknownEmployeeIdentity ? string.Empty : employeeIdentity.EmployeeUILocale);
			if (string.IsNullOrWhiteSpace(culture))
			{
				culture = defaultCulture;
			}

			SetCulture(culture);
		}

		/// <summary>
		/// The same as BasedOnEmployeeAndLanguageCookie, but without the request parameter or the
		/// employee identity.
		/// </summary>
		public static void BasedOnLanguageCookie(HttpContextBase httpContext, string defaultCulture)
		{
			var languageCookie = httpContext.Request.Cookies[userCookieCalvanexLanguage];
			var culture = languageCookie != null && !string.IsNullOrWhiteSpace(languageCookie.Value)
				? languageCookie.Value
				: defaultCulture;

			SetCulture(culture);
		}

		public static bool TryForceSetBasedOnLanguageParamFromRequest(HttpContextBase httpContext)
		{
			// "lang" takes precedence over "language" when both are present.
			var langParameter = httpContext.Request.Params["lang"] ?? httpContext.Request.Params["language"];
			if (string.IsNullOrWhiteSpace(langParameter))
				return false;

			var culture = GetCultureName(langParameter);

			var languageCookie = httpContext.Request.Cookies[userCookieCalvanexLanguage];
			var currentCulture = languageCookie != null && !string.IsNullOrWhiteSpace(languageCookie.Value)
				? languageCookie.Value
				: string.Empty;
			// Returns false for an unrecognized code, or when the cookie already holds that
			// culture. For example, ?lang=en with a cookie of "ru-RU" switches to "en-US" and
			// returns true.
			if (string.IsNullOrEmpty(culture) || currentCulture == culture)
				return false;

			ForceSet(httpContext, culture);
			return true;
		}

		public static void ForceSet(HttpContextBase httpContext, string culture)
		{
			// The cookie lasts twenty years from today, covers the whole site and is readable from
			// script.
			var cookie = new HttpCookie(userCookieCalvanexLanguage)
			{
				Expires = DateTime.Today.AddYears(20),
				Path = "/",
				HttpOnly = false,
				Value = culture
			};

			SetCulture(culture);
			httpContext.Response.SetCookie(cookie);
		}

		/// <summary>
		/// Only the exact lower-case codes "ru" and "en" are recognized; anything else gives an
		/// empty name.
		/// </summary>
		private static string GetCultureName(string language)
		{
			switch (language)
			{
				case "ru":
					return "ru-RU";
				case "en":
					return "en-US";
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// A blank name is ignored, and an unknown culture name leaves the thread culture as it
		/// was. Any culture that is set has its short date pattern replaced with "dd.MM.yyyy".
		/// </summary>
		public static void SetCulture(string culture)
		{
			if (string.IsNullOrWhiteSpace(culture))
				return;

			var current = Thread.CurrentThread;
			CultureInfo info;
			try
			{
				info = new CultureInfo(culture)
				{
					DateTimeFormat =
					{
						ShortDatePattern = "dd.MM.yyyy"
					}
				};
			}
			catch (CultureNotFoundException)
			{
				return;
			}

			current.CurrentCulture = info;
			Thread.CurrentThread.CurrentUICulture = info;
		}
	}
}
