/*
 * Guards an MVC controller or action with a Boolean property of the profile that applies to the
 * current user, named by FieldName. IsAllowed picks the profile by registration type and reads the
 * property by reflection. OnActionExecuting deletes the user cookie whenever the base check throws
 * or sets a result.
 */
using System;
using System.Web.Mvc;
using Calvanex.Core;
using Calvanex.Domain.LearningCenter;
using System.Security.Principal;
using System.Reflection;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.LearningCenter.Interfaces;
using Calvanex.Domain.LearningCenter.Caching;

namespace Calvanex.Domain.LearningCenter.Mvc {
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
	public class AllowByProfileAttribute : AllowAttribute {

		public AllowByProfileAttribute() {
			this.Message = I18N.Core.Messages.DisallowedByProfileSettings;
		}

		public String FieldName { get; set; }

		public override bool IsAllowed(ActionExecutingContext filterContext) {
			var controller = filterContext.Controller as UserController;
			// Controllers other than UserController, and requests made during authorization, pass
			// without any check.
			if (controller == null || controller.IsAuthorizing)
				return true;
			// Under pre-registration the controller's current profile applies; otherwise the
			// cached default profile applies. No profile means the request is denied.
			var profile = (ProfileCache.RegistrationType == RegistrationType.PreRegistration ?
							controller.CurrentProfile :
							ProfileCache.DefaultProfile);
			if (profile == null)
				return false;

			var propInfo = profile.GetType().GetProperty(FieldName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
			// A FieldName that names no public instance property, or one that is not exactly bool,
			// lets the request through.
			if (propInfo == null || propInfo.PropertyType != typeof(bool))
				//неправильно задан атрибут, пропускаем
				return true;

			return (bool)propInfo.GetValue(profile, null);
		}

		private void DeleteCookie(ControllerBase controller) {
			var usercontroller = controller as UserController;
			if (usercontroller == null) return;

			usercontroller.DeleteUserCookie();			
		}

		public override void OnActionExecuting(ActionExecutingContext filterContext) {
			try {
				// The base filter is taken to set filterContext.Result when it refuses the action,
				// so a result present here is treated as a refusal and the cookie is removed as
				// well.
				base.OnActionExecuting(filterContext);
			} catch {
				DeleteCookie(filterContext.Controller);
				throw;
			}
			if (filterContext.Result != null)
				DeleteCookie(filterContext.Controller);
		}
	}
}
