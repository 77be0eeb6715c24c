/*
 * Base controller that resolves the visitor's profile from a user cookie and switches the thread
 * culture to that profile's UI locale before each action. Subclasses supply the cookie name and
 * path, which are used both to read the profile id and to delete the cookie. The profile id and
 * the profile are each worked out once per controller instance and then reused.
 */
using System;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using Calvanex.Domain.LearningCenter.Caching;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Interfaces;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Web.Mvc;
using System.Globalization;

namespace Calvanex.Domain.LearningCenter.Mvc
{
	public abstract class UserController : PController
	{
		public const int UserAuthorizing = -9000;

		private int? _profileId;
		private Lazy<IProfile> _profile;

		public UserController()
		{
			// Lazy keeps GetProfile from running until CurrentProfile is first read, by which time
			// the request is available.
			_profile = new Lazy<IProfile>(GetProfile);
		}

		private IProfile GetProfile()
		{
			IProfile profile = null;
			// An id of 0 means no usable cookie and goes straight to the default profile. An
			// unknown id also falls back to the default, and null is returned only when no default
			// exists.
			if (ProfileId > 0)
				profile = ProfileCache.GetProfile(ProfileId);
			if (profile == null)
				profile = ProfileCache.DefaultProfile;
			if (profile == null)
				return null;
			return profile;
		}
		public virtual void DeleteUserCookie()
		{
			HttpCookieCollection cookies = Response.Cookies;
			HttpCookie cookie = new HttpCookie(UserCookieName);
			// Replacing the cookie with one of the same name and path whose expiry is ten years
			// back makes the browser discard it.
			cookie.Expires = DateTime.Today.AddYears(-10);
			cookie.Path = UserCookiePath;
			cookies.Add(cookie);
		}
		public virtual int ProfileId
		{
			get
			{
				if (_profileId.HasValue)
					return _profileId.Value;
				int id;
				var userCookie = Request.Cookies[UserCookieName];
				string profileIdStr = userCookie != null ? userCookie.Values["profileId"] : null;
				// A missing cookie, a missing value or a non-numeric value all give 0, and that 0
				// is cached like a real id.
				if (profileIdStr == null || !int.TryParse(profileIdStr, out id))
					_profileId = 0;
				else
					_profileId = id;
				return _profileId.Value;
			}
		}

		public virtual bool IsAuthorizing
		{
			get
			{
				return false;
			}
		}

		public IProfile CurrentProfile
		{
			get
			{
				return _profile.Value;
			}
		}

		protected abstract string UserCookieName { get; }
		protected abstract string UserCookiePath { get; }

		protected override void OnActionExecuting(ActionExecutingContext filterContext)
		{
			base.OnActionExecuting(filterContext);

			var profile = CurrentProfile;

			if (profile != null)
			{
				// Both the culture and the UI culture follow the profile; with no profile, the
				// thread keeps its current culture.
				Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo(profile.UILocale);
			}

		}
	}
}
