/*
 * Makes an action method selectable only under some registration types, so overloads of one action
 * can serve different registration modes.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.Caching;
using Calvanex.Domain.LearningCenter.NotPersisted;

namespace Calvanex.Domain.LearningCenter.Mvc {
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public class RegistrationTypeAttribute : ActionMethodSelectorAttribute {
		private RegistrationType[] _types;
		public RegistrationTypeAttribute(params RegistrationType[] registrationTypes) {
			_types = registrationTypes;
		}
		public override bool IsValidForRequest(ControllerContext controllerContext, MethodInfo methodInfo) {
			// The current ProfileCache.RegistrationType must be among the types given to the
			// constructor; an empty list matches no request.
			return _types.Contains(ProfileCache.RegistrationType);
		}
	}
}
