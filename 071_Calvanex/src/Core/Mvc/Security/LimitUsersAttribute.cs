/*
 * Action filter that caps the number of distinct workplace tokens served at the activation key's
 * MaxUsers. Tokens live in a static set shared by every use of the attribute and guarded by one
 * lock. A background thread started by the static constructor empties the set every 15 minutes,
 * and clients reclaim slots on their next request. After each action the filter reads the token
 * cookie from the request, or from the response if it was set earlier in this request, and issues
 * a new one when it is absent.
 */
using System;
using System.Web.Mvc;
using System.Linq;
using Calvanex.Core.Security;
using System.Web;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.InteropServices;

namespace Calvanex.Core.Mvc.Security
{
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
	public class LimitUsersAttribute : ActionFilterAttribute
	{
		static HashSet<UserSlot> _tokens;
		static object _lock;
		static IModuleActivationContext _activationContext;

		static LimitUsersAttribute()
		{
            if (JALNOTIX.Core.PContext.ExecutingModule is CalvanexModule)
                _activationContext = ((CalvanexModule)JALNOTIX.Core.PContext.ExecutingModule).Activation;
			_lock = new object();
			_tokens = new HashSet<UserSlot>();
            
            Thread thr = 
                new Thread(CleanupThread) { IsBackground = true };
            thr.Start();            
		}

		static int GetMaxUsers()
		{
			var info = _activationContext.GetActivationKeyInfo();
			// Zero means no limit. It is returned when there is no key info or the key provider is
			// exclusive.
			if (info == null || _activationContext.GetKeyInfoProvider().IsExclusive())
				return 0;
			return info.MaxUsers;
		}

		static void CleanupThread()
		{
           
			while (true)
			{
				// 900000 ms is 15 minutes.
				Thread.Sleep(900000);
				lock (_lock)
				{
					if (_tokens.Count > 0)
						CalvanexApplication.Logger.Info("Clearing all consumed tokens");

					_tokens.Clear();
				}
			}
		}

		static bool TryConsumeSlot(UserSlot slot)
		{
			lock (_lock)
			{
				// A token already in the set always passes, so only new tokens count against the
				// limit. With MaxUsers 3 and three tokens held, a fourth token is refused.
				if (_tokens.Contains(slot))
					return true;
				int maxConsumers = GetMaxUsers();
				if (maxConsumers > 0 && _tokens.Count >= maxConsumers)
					return false;

				CalvanexApplication.Logger.InfoFormat("Slot {0} consumed by {1}", slot.Token, slot.IP);
				_tokens.Add(slot);
			}
			return true;
		}

		static bool TrySetTokenCookie(HttpResponseBase response, string ip, string browser)
		{
			UserSlot slot = new UserSlot(Guid.NewGuid(), ip, browser);
			if (!TryConsumeSlot(slot))
				return false;

			HttpCookie token = new HttpCookie("WorkplaceToken", slot.Token.ToString());
			// Expires 500 years ahead, so the cookie persists across browser sessions.
			token.Expires = DateTime.Now.AddYears(500);
			response.Cookies.Add(token);
			return true;
		}

		public static UserSlot[] GetConsumedSlots()
		{
			lock (_lock)
			{
				return _tokens.ToArray();
			}
		}

		public override void OnActionExecuted(ActionExecutedContext filterContext)
		{
			Controller controller = (Controller)filterContext.Controller;

			Guid token;
			string ip = controller.Request.UserHostAddress;
			string browserInfo = 
                string.Format("{0} {1} ({2})", 
                controller.Request.Browser.Browser, 
                controller.Request.Browser.Version, 
                controller.Request.Browser.Platform);
          
			HttpCookie cookie = 
				controller.Request.Cookies.Get("WorkplaceToken") ??
				controller.Response.Cookies.Get("WorkplaceToken");

			if (cookie != null && Guid.TryParse(cookie.Value, out token))
			{
				UserSlot slot = new UserSlot(token, ip, browserInfo);
				if (TryConsumeSlot(slot))
					return;
			}
			else
			{
				if (TrySetTokenCookie(controller.Response, ip, browserInfo))
					return;
			}

			// Reached when the set is full, including for a valid token removed by the last
			// cleanup. The action method has already run by the time this is thrown.
			throw new HttpException(403, "Too many connections");
		}
	}
}
